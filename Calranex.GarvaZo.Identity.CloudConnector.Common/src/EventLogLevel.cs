namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Log level as kept in the settings (by name) and set from the cloud configuration;
    /// Logger.EventLogLevel2LogLevel maps it to a ServiceLogLevel.
    /// </summary>
    public enum EventLogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
