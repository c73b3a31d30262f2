/*
 * Checks for UEFI firmware and whether Windows Boot Manager boots first, and can make it first.
 */
namespace SetupCore.Interfaces.Uefi
{
    public interface IUefiManager
    {
        bool CheckIfUefiBasedSystem();

        bool IsWindowsManagerAtBoot0();

        bool SetWindowsBootManagerAtBoot0();
    }
}
