/*
 * Navigation hub for the setup wizard. It exposes one view model per named step and moves to a
 * given step, or to an error step built from an exception. It can also close the wizard and handle
 * the completion of a running setup task.
 */
using System.Threading.Tasks;
using Interfaces.SetupProcedures;

namespace Interfaces.ViewModels
{
    public interface IWizardRouter
    {
        ISetupStepViewModel DriverSetupWarningNoteViewModel { get; }

        ISetupStepViewModel DriverDowngradeSetupWarningNoteViewModel { get; }

        ISetupStepViewModel FinishViewModel { get; }

        ISetupStepViewModel FinishWithoutRestartViewModel { get; }

        ISetupStepViewModel LicenseStepViewModel { get; }

        ISetupStepViewModel TelemetryViewModel { get; }

        ISetupStepViewModel ProgressViewModel { get; }

        ISetupStepViewModel ComponentSelectionViewModel { get; }

        ISetupStepViewModel RestartFailedViewModel { get; }

        ISetupStepViewModel WelcomeViewModel { get; }
        ISetupStepViewModel UnsupportedProductDetectionViewModel { get; }

        void Close();

        void MoveToErrorStep(System.Exception ex);

        void MoveToStep(ISetupStepViewModel step);

        /// <summary>
        /// This overload lets the caller choose the finish view shown once the setup task
        /// completes; the other overload takes only the task.
        /// </summary>
        Task AfterSetup(Task<ISetupResult> setupTask, ISetupStepViewModel finishView);

        Task AfterSetup(Task<ISetupResult> setupTask);
    }
}
