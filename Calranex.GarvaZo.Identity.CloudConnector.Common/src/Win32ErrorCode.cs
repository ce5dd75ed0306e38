namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Win32 error codes compared with Win32Exception.NativeErrorCode.
    /// </summary>
    public enum Win32ErrorCode
    {
        ERROR_LOG_FILE_FULL = 1502
    }
}
