/*
 * Driver update states numbered 1 to 7, each with a localization key; UpdateFail uses the shared
 * Failed key, and zero, the enum default, names no member.
 */
namespace Domain.Interfaces {
    public enum DriverUpdateStatus
    {
        [Localization("NotAvailable")] NotAvailable = 1,
        [Localization("UpToDate")] UpToDate = 2,
        [Localization("Updating")] Updating = 3,
        [Localization("Failed")] UpdateFail = 4,
        [Localization("UpdatePass")] UpdatePass = 5,
        [Localization("OutOfDate")] OutOfDate = 6,
        [Localization("InboxDriver")] InboxDriver = 7
    }
}
