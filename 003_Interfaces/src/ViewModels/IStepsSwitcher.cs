/*
 * Switches to a given step view model of type T and can request that the application close.
 */
namespace Interfaces.ViewModels
{
    public interface IStepsSwitcher<T> where T: ISetupStepViewModel
    {
        void SwitchStep(T nextStepViewModel);

        void InvokeApplicationClose();
    }
}
