/*
 * Declares the delegate signatures through which the common connector code calls back into its
 * host: session callbacks, credential get and set, task message and cleanup handlers, the settings
 * folder and the logging hooks. Each delegate holds only a signature, so its behaviour comes from
 * the method a host binds to it.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    // ConnectorWS callbacks
    public delegate void EventNotify();
    public delegate bool ProcessMessage(ServiceMessageType msg);
    public delegate bool SessionExpired();
    public delegate void ReportEventFunction(ServiceLogLevel level, MessageId msgId, string fmt, params object[] args);
    public delegate CredentialConfig GetCreds();
    public delegate void ChangeCreds(CredentialConfig creds);
    public delegate byte[] GetComputerGuid();

    // Task handlers: a false result from MessageHandler ends the task
    public delegate bool MessageHandler(ServiceMessageType msg, object o);
    public delegate void CleanupHandler(object o);

    // Config: folder of the settings file
    public delegate string BasePath();

    // Logger
    public delegate ServiceLogLevel GetLogLevel();
    public delegate string EventFormat(ServiceLogLevel level, MessageId msgId, string fmt);
    public delegate void LogMessageToCloud(ServiceLogLevel level, string msg);
    /// <summary>
    /// Takes the cloud-logging switch and threshold together with one message's level and id, and
    /// returns a bool for that message.
    /// </summary>
    public delegate bool LogToCloud(bool logLevelToCloudEnabled, ServiceLogLevel logLevelToCloud, ServiceLogLevel level, MessageId msgId);
}
