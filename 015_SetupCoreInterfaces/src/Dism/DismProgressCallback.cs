namespace SetupCore.Interfaces.Dism
{
    /// <summary>
    /// Defines a notification callback function.
    /// </summary>
    /// <param name="current">Current unit of work completed.</param>
    /// <param name="total">Total number of units.</param>
    /// <param name="userData">User-defined data that is passed through the DismMountImage, DismUnmountImage, DismRemountImage, DismAppendImage, DismCaptureImage, DismApplyImage, DismDelete, DismGetMountedImageInfo, DismOpenSession, or DismCloseSession method.</param>
    public delegate void DismProgressCallback(
        uint current,
        uint total,
        System.IntPtr userData
    );
}
