namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Levels of the local log. Logger compares them by value, so the order runs from the most
    /// verbose to the most severe.
    /// </summary>
    public enum ServiceLogLevel
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error
    }
}
