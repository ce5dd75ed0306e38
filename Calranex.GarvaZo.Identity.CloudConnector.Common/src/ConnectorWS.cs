/*
 * Keeps one client session with the cloud connector SOAP service and runs the message exchange
 * cycle for it. The shared instance builds the SOAP proxy lazily, logs in with credentials from a
 * host delegate, and holds the session ID that each request carries. Callers queue outgoing
 * messages and task status under a lock. Each exchange drains that queue, appends a poll message,
 * sends the batch, and routes the returned service messages to host delegates or to the built-in
 * secret reset handling. ExchangeServiceMessages drives the cycle: authenticate, exchange, sleep
 * for the server's poll interval unless woken, and log out when the server ends the session or the
 * loop is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Singleton: the private constructor and the static syncWS instance mean all callers share one
    /// session, one outgoing queue and one set of delegates.
    /// </summary>
    public sealed class ConnectorWS : IDisposable
    {
        /// <summary>
        /// Joined with the assembly's product version in the constructor to form the version string
        /// sent with every login.
        /// </summary>
        private const string ProtocolVersionString = "1.1";
        private const string ApiVersionString = "D.1.1";
        /// <summary>
        /// Caps how many localizable log entries ConnectorMessageTypeToString lists per message;
        /// the count is traced at the loop that uses it.
        /// </summary>
        private const int MaxDebugLog = 10;
        /// <summary>
        /// Number of handler calls RetryN allows after the first failed exchange, so up to 11
        /// exchange attempts in total with the 30-second pause between retries.
        /// </summary>
        private const int MaxExchangeRetries = 10;

        /// <summary>
        /// Created on the first read of ConnectorService and disposed when that property is
        /// assigned; every request made by this class goes through it.
        /// </summary>
        private static WrappedSynchronizationServicev1 syncService = null;
        /// <summary>
        /// The static initializer runs the private constructor, so the version string is computed
        /// once, when the type is first used.
        /// </summary>
        private static ConnectorWS syncWS = new ConnectorWS();

        /// <summary>
        /// Decides from a SOAP fault whether RetryN tries again; the condition built in
        /// ExchangeMessages may also renew the session as a side effect.
        /// </summary>
        private delegate bool RetryCondition(SoapException e);
        /// <summary>
        /// Zero-argument operation that RetryN invokes again on each attempt.
        /// </summary>
        private delegate T Retry<T>();

        /// <summary>
        /// Set by CancelConnectorMessages and cleared at the start of ExchangeServiceMessages; read
        /// and written only under sessionLock.
        /// </summary>
        private bool cancelSession = false;
        /// <summary>
        /// Taken from the latest PollInMessage; when false and nothing is queued, the exchange loop
        /// ends.
        /// </summary>
        private bool keepSession = true;
        /// <summary>
        /// One-shot flag set by MoreMessages and consumed by AnyConnectorMessages, so the loop runs
        /// one more exchange without waiting even when nothing is queued.
        /// </summary>
        private bool moreMessages = false;
        /// <summary>
        /// Counter behind GetNextMsgID; it is pre-incremented, so the first message ID is 1.
        /// </summary>
        private int msgID = 0;
        /// <summary>
        /// Seconds between exchanges as last sent by the server; ProcessServiceMessages sets it to
        /// 0 when a handler asks for an immediate next round.
        /// </summary>
        private int pollin = 0;
        /// <summary>
        /// Null while logged out; Login sets it, Logout clears it, and the public SessionId
        /// property can replace it. Every request copies it when the request is built.
        /// </summary>
        private string sessionId = null;

        /// <summary>
        /// Host-supplied callbacks. Most are checked for null before use, but GetCredsDelegate and
        /// ChangeCredsDelegate are called directly during login and secret reset, so they must be
        /// set before ExchangeServiceMessages runs.
        /// </summary>
        private ChangeCreds changeCredsDelegate = null;
        private GetCreds getCredsDelegate = null;
        private EventNotify notifyLoginSuccessDelegate = null;
        private EventNotify notifyPreLogoutDelegate = null;
        private EventNotify notifyUnsupportedVersionDelegate = null;
        private EventNotify refreshConfigDelegate = null;
        private ReportEventFunction reportEventDelegate = null;
        /// <summary>
        /// When null, any DirSync service message makes ProcessServiceMessages throw instead of
        /// being skipped.
        /// </summary>
        ProcessMessage dirSyncServiceDelegate = null;
        private ProcessMessage processAbandonMessageDelegate = null;
        private ProcessMessage resultCodeDelegate = null;
        private SessionExpired sessionExpiredDelegate = null;

        /// <summary>
        /// Protocol version, API version and product version joined with colons; sent as the
        /// version field of each login request.
        /// </summary>
        private string compositeVersion = null;
        /// <summary>
        /// Outcome of the previous AuthenticateConnector call; when the next call ends with the
        /// same failure, that failure is logged at Debug instead of Warning or Error.
        /// </summary>
        MessageId lastAuthMessageId = MessageId.Success;
        /// <summary>
        /// Monitor object used only by Wait, Wake and WakeAll.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Guards connectorMessages, taskInfo and moreMessages.
        /// </summary>
        private object msgLock = new object();
        /// <summary>
        /// Guards cancelSession.
        /// </summary>
        private object sessionLock = new object();

        /// <summary>
        /// Supplies the GUID put into each login request; it can be replaced through ComputerGuid.
        /// </summary>
        private GetComputerGuid computerGuid = () => { return ConnectorUtil.ConnectorGUID; };

        /// <summary>
        /// Outgoing messages waiting for the next exchange; drained by GetConnectorMessages.
        /// </summary>
        private List<ConnectorMessageType> connectorMessages = new List<ConnectorMessageType>();
        /// <summary>
        /// Task status entries waiting to ride on the next poll message; drained by
        /// CreatePollMessage.
        /// </summary>
        private List<TaskInformationType> taskInfo = new List<TaskInformationType>();

        private ConnectorWS()
        {
            // Reads the file version resource of the assembly containing this class;
            // ProductVersion becomes the last part of compositeVersion.
            FileVersionInfo f = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Example: with product version 2.0 the result is 1.1:D.1.1:2.0.
            compositeVersion = ProtocolVersionString + ":" + ApiVersionString + ":" + f.ProductVersion;
        }

        #region *** Properties ***

        /// <summary>
        /// Builds the SOAP proxy lazily on first read; later reads return the same object until the
        /// setter replaces it.
        /// </summary>
        public static WrappedSynchronizationServicev1 ConnectorService
        {
            get
            {
                if (syncService == null)
                {
                    syncService = new WrappedSynchronizationServicev1();
                    // Adds this instance's validator to whatever callback is already registered
                    // rather than replacing it. For a combined delegate that returns a value, the
                    // last delegate added decides the result. The callback is process-wide, so it
                    // applies to every HTTPS connection made through ServicePointManager in this
                    // process.
                    ServicePointManager.ServerCertificateValidationCallback = (ServicePointManager.ServerCertificateValidationCallback
                                                                               + new RemoteCertificateValidationCallback(
                                                                                         syncWS.ValidateServerCertificate));
                    syncService.Proxy = NetworkUtil.GetSystemProxy();
                    NetworkUtil.SetSecurityProtocol();

                    //sets SOAP timeout
                    syncService.Timeout = Config.SoapTimeout;
                    // Timeout and decompression are read from Config only here, when the proxy is
                    // built; a changed Config value takes effect only after the proxy is replaced
                    // by assigning ConnectorService.
                    syncService.EnableDecompression = Config.SoapEnableDecompression;
                }

                return syncService;
            }
            // Assigning disposes the current proxy first; assigning null makes the next read build
            // a fresh one, which Dispose relies on.
            set
            {
                if (syncService != null)
                {
                    syncService.Dispose();
                }

                syncService = value;
            }
        }

        /// <summary>
        /// The one shared instance created by the static initializer.
        /// </summary>
        public static ConnectorWS Instance
        {
            get { return syncWS; }
        }

        public static string ProtocolVersion
        {
            get { return ProtocolVersionString; }
        }

        public ChangeCreds ChangeCredsDelegate
        {
            get { return changeCredsDelegate; }
            set { changeCredsDelegate = value; }
        }

        /// <summary>
        /// Invoked on every login to fill the request's guid field.
        /// </summary>
        public GetComputerGuid ComputerGuid
        {
            get { return computerGuid; }
            set { computerGuid = value; }
        }

        public ProcessMessage DirSyncServiceDelegate
        {
            get { return dirSyncServiceDelegate; }
            set { dirSyncServiceDelegate = value; }
        }

        public GetCreds GetCredsDelegate
        {
            get { return getCredsDelegate; }
            set { getCredsDelegate = value; }
        }

        public EventNotify NotifyLoginSuccessDelegate
        {
            get { return notifyLoginSuccessDelegate; }
            set { notifyLoginSuccessDelegate = value; }
        }

        public EventNotify NotifyPreLogoutDelegate
        {
            get { return notifyPreLogoutDelegate; }
            set { notifyPreLogoutDelegate = value; }
        }

        public EventNotify NotifyUnsupportedVersionDelegate
        {
            get { return notifyUnsupportedVersionDelegate; }
            set { notifyUnsupportedVersionDelegate = value; }
        }

        public ProcessMessage ProcessAbandonMessageDelegate
        {
            get { return processAbandonMessageDelegate; }
            set { processAbandonMessageDelegate = value; }
        }

        public EventNotify RefreshConfigDelegate
        {
            get { return refreshConfigDelegate; }
            set { refreshConfigDelegate = value; }
        }

        public ReportEventFunction ReportEventDelegate
        {
            get { return reportEventDelegate; }
            set { reportEventDelegate = value; }
        }

        public ProcessMessage ResultCodeDelegate
        {
            get { return resultCodeDelegate; }
            set { resultCodeDelegate = value; }
        }

        /// <summary>
        /// Lets code outside this class install a session; the retry paths reread sessionId after
        /// SessionExpiredDelegate returns true.
        /// </summary>
        public string SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }

        /// <summary>
        /// The retry paths resend a failed request only when this handler returns true.
        /// </summary>
        public SessionExpired SessionExpiredDelegate
        {
            get { return sessionExpiredDelegate; }
            set { sessionExpiredDelegate = value; }
        }

        private string CompositeVersion
        {
            get { return compositeVersion; }
        }

        #endregion

        #region *** Public methods ***

        /// <summary>
        /// Queues a log entry for the cloud and wakes the exchange loop. The entry is dropped
        /// silently while no session exists.
        /// </summary>
        public void AddLogMessage(LogLevel level, string message)
        {
            if (sessionId == null)
            {
                return;
            }

            // One timestamp feeds both the local debug event and the UTC time in the queued entry.
            DateTime now = DateTime.Now;

            ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "SendLogMessage: '{0}' - {1} - {2}", now, level, message);
            LocalizableLogMessages logMessages = new LocalizableLogMessages();
            logMessages.message = new LocalizableLogMessage[]
            {
                new LocalizableLogMessage()
                {
                    // Only the default text is filled; no localized form is set here.
                    defaultMessage = message,
                    level = level,
                    time = ConnectorUtil.ConvertDateTimeToUtcTime(now),
                    timeSpecified = true
                }
            };
            AddToConnectorMessages(MakeConnectorMessageType(logMessages));
            // Wake pulses the exchange loop if it is waiting, so the entry goes out without
            // waiting out a full poll interval.
            Wake();
        }

        /// <summary>
        /// Only queues; nothing is sent until the next exchange, and this method does not wake the
        /// loop.
        /// </summary>
        public void AddToConnectorMessages(ConnectorMessageType gt)
        {
            lock (msgLock)
            {
                connectorMessages.Add(gt);
            }
        }

        /// <summary>
        /// Appended entries go out in the next poll message.
        /// </summary>
        public void AddToTaskInfo(TaskInformationType ti)
        {
            lock (msgLock)
            {
                taskInfo.Add(ti);
            }
        }

        /// <summary>
        /// True when messages or task status are queued or MoreMessages was called since the last
        /// check. Reading clears the MoreMessages flag, so two calls in a row can return different
        /// results.
        /// </summary>
        public bool AnyConnectorMessages()
        {
            lock (msgLock)
            {
                bool b = moreMessages || (connectorMessages.Count > 0) || (taskInfo.Count > 0);
                moreMessages = false;
                return b;
            }
        }

        /// <summary>
        /// Discards everything queued; ExchangeServiceMessages calls it in its finally block, so
        /// nothing from a closed session is sent in the next one.
        /// </summary>
        public void ClearState()
        {
            lock (msgLock)
            {
                taskInfo.Clear();
                connectorMessages.Clear();
            }
        }

        /// <summary>
        /// Ends the session and disposes the shared proxy through the ConnectorService setter. Both
        /// are shared, so this affects every user of Instance, and the next request builds a new
        /// proxy.
        /// </summary>
        public void Dispose()
        {
            Logout();
            ConnectorService = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sends all queued messages plus a poll message and returns the service's replies, without
        /// naming a service type.
        /// </summary>
        public ServiceMessageType[] ExchangeMessages()
        {
            ConnectorMessagesType gmt = new ConnectorMessagesType();
            gmt.sessionID = sessionId;
            gmt.messages = GetConnectorMessages();
            // With the Specified flag false, the XML serializer leaves serviceType out of the
            // request.
            gmt.serviceTypeSpecified = false;
            LogConnectorMessages(gmt);
            // The private overload holds the retry logic; the outgoing batch and the replies are
            // each written as debug events around it.
            ServiceMessageType[] result = ExchangeMessages(gmt);
            LogServiceMessages(result);
            return result;
        }

        /// <summary>
        /// Same as the overload above, except that the request names the service type.
        /// </summary>
        public ServiceMessageType[] ExchangeMessages(ServiceType serviceType)
        {
            ConnectorMessagesType gmt = new ConnectorMessagesType();
            gmt.sessionID = sessionId;
            gmt.messages = GetConnectorMessages();
            gmt.serviceTypeSpecified = true;
            gmt.serviceType = serviceType;
            LogConnectorMessages(gmt);
            ServiceMessageType[] result = ExchangeMessages(gmt);
            LogServiceMessages(result);
            return result;
        }

        /// <summary>
        /// Sends one service command. Like the other single requests in this class, it retries
        /// exactly once when RetryOperation reports an expired session that was renewed, and
        /// rethrows anything else.
        /// </summary>
        public ReturnInformationType ExecuteCommand(object syncCommand, ServiceType serviceType)
        {
            ServiceCommandRequestType request = new ServiceCommandRequestType();
            request.sessionID = sessionId;
            request.serviceType = serviceType;
            request.organizationId = Config.OrganizationIdentifier;
            request.Item = syncCommand;

            try
            {
                return ConnectorService.sendServiceCommand(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    // Renewal can produce a new session ID, so the request is refreshed before it
                    // is sent again; a second failure propagates.
                    request.sessionID = sessionId;
                    return ConnectorService.sendServiceCommand(request);
                }

                throw;
            }
        }

        /// <summary>
        /// Runs one full session: authenticate, exchange until the server ends the session or
        /// CancelConnectorMessages is called, then log out. Returns -1 when authentication fails or
        /// no positive poll interval arrived; otherwise it returns the last positive poll interval,
        /// in seconds.
        /// </summary>
        public int ExchangeServiceMessages()
        {
            int pollInTime = -1;
            // Reset for each session, so a keepSession of false from a previous session does not
            // end this one before the server has replied.
            keepSession = true;

            // The previous outcome is passed in so repeated identical failures log at Debug. On
            // failure the method returns before any session work, and no logout runs.
            lastAuthMessageId = AuthenticateConnector(lastAuthMessageId);
            if (lastAuthMessageId != MessageId.Success)
            {
                return pollInTime;
            }

            lock (sessionLock)
            {
                // Clears any cancel request left over from an earlier session; a cancel issued
                // before this point is therefore lost.
                cancelSession = false;
            }

            try
            {
                while (true)
                {   
                    lock (sessionLock)
                    {
                        // Checked once per round, so a cancel takes effect after the current
                        // exchange finishes; the Wake in CancelConnectorMessages cuts short any
                        // wait.
                        if (cancelSession)
                        {
                            break;
                        }
                    }

                    // Processing can change pollin and keepSession, or set pollin to 0 when a
                    // handler asks for a quick follow-up.
                    ProcessServiceMessages(ExchangeMessages());

                    // A zero interval is not recorded, so the return value keeps the last positive
                    // interval. Example: intervals of 60 and then 0 return 60.
                    if (pollin > 0)
                    {
                        pollInTime = pollin;
                    }

                    // Queued work or a MoreMessages request skips both the keepSession check and
                    // the wait, so the next round starts at once.
                    if (!AnyConnectorMessages())
                    {
                        if (!keepSession)
                        {
                            break;
                        }

                        // Converts seconds to milliseconds; Wake or WakeAll ends the wait early.
                        // With pollin at 0 the wait returns at once, so the loop exchanges again
                        // right away.
                        Wait(pollin * 1000);
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every exit, including exceptions from the exchange or from message
                // handlers: the host is notified, the queues are emptied and the session is logged
                // out, in that order.
                if (NotifyPreLogoutDelegate != null)
                {
                    NotifyPreLogoutDelegate();
                }

                ClearState();
                Logout();
            }

            return pollInTime;
        }

        /// <summary>
        /// Uses the configured organization; the private overload makes the request and its single
        /// retry.
        /// </summary>
        public ConfigurationResponseType GetConfiguration(ServiceType service)
        {
            return GetConfiguration(Config.OrganizationIdentifier, service);
        }

        /// <summary>
        /// Uses the given organization ID rather than the configured one, with the same single
        /// retry after a renewed session.
        /// </summary>
        public DITConfigResponseType GetDITConfiguration(byte[] orgId, ServiceType service, string domainName)
        {
            DITConfigRequestType request = new DITConfigRequestType();
            request.sessionID = sessionId;
            request.organizationId = orgId;
            request.serviceType = service;
            request.domainName = domainName;

            try
            {
                return ConnectorService.getDITConfig(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    return ConnectorService.getDITConfig(request);
                }

                throw;
            }
        }

        /// <summary>
        /// Sends one setDIT request. The start cookie, checksum type, compression type, force flag,
        /// last sync time and last host are nested in ditConfig. The checksum, domain name, sync ID
        /// and origins sit at the top level of the request. All values are passed through as given.
        /// </summary>
        public DITReturnInformationType UpdateDit(ServiceType service, byte[] origins, string domainName, byte[] orgId,
                                                  byte[] startCookieBytes, string digest, string checkSumType, string compressionType, int forceDitFullSync, string syncId, string lastDitSyncTime, string lastDitHost)
        {
            UpdateDITRequestType request = new UpdateDITRequestType();
            DITConfigType ditConfigType = new DITConfigType();

            request.organizationId = orgId;
            request.sessionID = sessionId;
            request.serviceType = service;
            request.dit = new DITType();
            request.dit.origins = origins;
            request.syncId = syncId;
            ditConfigType.ditCheckSumType = checkSumType;
            ditConfigType.ditCompressionType = compressionType;
            ditConfigType.forceDitFullSync = forceDitFullSync;
            ditConfigType.ditStartCookie = startCookieBytes;
            ditConfigType.ditLastSyncTime = lastDitSyncTime;
            ditConfigType.ditLastHost = lastDitHost;
            request.ditConfig = ditConfigType;
            request.ditCheckSum = digest;
            request.domainName = domainName;

            try
            {
                return ConnectorService.setDIT(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    return ConnectorService.setDIT(request);
                }

                throw;
            }
        }

        /// <summary>
        /// Gets Log level from ConfigurationResponseType
        /// </summary>
        public EventLogLevel? GetLogLevel(ConfigurationResponseType resp)
        {
            // Only a successful response is read; any other code, or a log level outside the four
            // mapped cases, yields null.
            EventLogLevel? logLevel = null;

            if (resp.returnInfo.code == ReturnCode.success)
            {
                switch (resp.configuration.logLevel)
                {
                    case LogLevel.DEBUG:
                        logLevel = EventLogLevel.Debug;
                        break;
                    case LogLevel.INFO:
                        logLevel = EventLogLevel.Info;
                        break;
                    case LogLevel.WARN:
                        logLevel = EventLogLevel.Warning;
                        break;
                    case LogLevel.ERROR:
                        logLevel = EventLogLevel.Error;
                        break;
                }
            }

            return logLevel;
        }

        /// <summary>
        /// True only when the call succeeded and the cloud logging flag is set.
        /// </summary>
        public bool GetLogLevelToCloudEnabled(ConfigurationResponseType resp)
        {
            if ((resp.returnInfo.code == ReturnCode.success) && resp.configuration.logLevelToCloudEnabled)
            {
                return true;
            }

            return false;
        }

        public EventLogLevel? GetLogLevelToCloud(ConfigurationResponseType resp)
        {
            EventLogLevel? logLevel = null;

            if (resp.returnInfo.code == ReturnCode.success)
            {
                // The Specified flag tells whether the service sent a value. When it is false, the
                // method returns null even on success instead of the enum's default.
                if (resp.configuration.logLevelToCloudSpecified)
                {
                    switch (resp.configuration.logLevelToCloud)
                    {
                        case LogLevel.DEBUG:
                            logLevel = EventLogLevel.Debug;
                            break;
                        case LogLevel.INFO:
                            logLevel = EventLogLevel.Info;
                            break;
                        case LogLevel.WARN:
                            logLevel = EventLogLevel.Warning;
                            break;
                        case LogLevel.ERROR:
                            logLevel = EventLogLevel.Error;
                            break;
                    }
                }
            }

            return logLevel;
        }

        /// <summary>
        /// Requests up to numOfLogMessages entries for the service; a non-success result becomes a
        /// CloudConnectorException carrying the return information.
        /// </summary>
        public LogMessage[] GetLogMessages(ServiceType service, int numOfLogMessages)
        {
            LogMessagesRequestType request = new LogMessagesRequestType();
            request.organizationId = Config.OrganizationIdentifier;
            request.sessionID = sessionId;
            request.serviceType = service;
            request.numOfMessages = numOfLogMessages;
            // Without this flag the serializer would leave the count out of the request.
            request.numOfMessagesSpecified = true;
            LogMessagesResponseType response = null;

            try
            {
                response = ConnectorService.getLogMessages(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    response = ConnectorService.getLogMessages(request);
                }
                else
                {
                    throw;
                }
            }

            if (response.returnInfo.code == ReturnCode.success)
            {
                return response.messages;
            }

            throw new CloudConnectorException(response.returnInfo);
        }

        /// <summary>
        /// Returns true only on a success code.
        /// </summary>
        public bool SetLogMessages(ServiceType service, LogMessage[] logs)
        {
            ConnectorLogMessagesRequestType request = new ConnectorLogMessagesRequestType();
            request.organizationId = Config.OrganizationIdentifier;
            request.sessionID = sessionId;
            request.serviceType = service;
            request.messages = logs;
            ReturnInformationType response = new ReturnInformationType();

            try
            {
                response = ConnectorService.setLogMessages(request);
            }
            catch (System.Exception e)
            {
                // An exception that does not lead to a retry is not rethrown here; the result then
                // comes from the ReturnInformationType created above.
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    response = ConnectorService.setLogMessages(request);
                }
            }

            return (response.code == ReturnCode.success);
        }

        /// <summary>
        /// Returns the service information, or throws CloudConnectorException with the service's
        /// message on any non-success code.
        /// </summary>
        public ServiceInformationType GetServiceInformation(ServiceType service)
        {
            ServiceInformationRequestType request = new ServiceInformationRequestType();
            request.sessionID = sessionId;
            request.organizationId = Config.OrganizationIdentifier;
            request.serviceType = service;
            ServiceInformationResponseType response = null;

            try
            {
                response = ConnectorService.getServiceInformation(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    response = ConnectorService.getServiceInformation(request);
                }
                else
                {
                    throw;
                }
            }

            if (response.returnInfo.code != ReturnCode.success)
            {
                throw new CloudConnectorException(response.returnInfo.message);
            }

            return response.serviceInfo;
        }

        /// <summary>
        /// Reads the DirSync configuration for the given organization and returns its domain list.
        /// A non-success code throws CloudConnectorException. The item is cast to
        /// DirSyncConfiguration, so a configuration of another kind throws InvalidCastException.
        /// </summary>
        public SyncDomain[] GetSyncDomains(byte[] orgId)
        {
            try
            {
                ConfigurationResponseType response = GetConfiguration(orgId, ServiceType.dirSync);
                ReturnInformationType returnInformation = response.returnInfo;
                if (returnInformation.code == ReturnCode.success)
                {
                    DirSyncConfiguration dirSyncConfiguration =
                        (DirSyncConfiguration) response.configuration.Item;
                    return dirSyncConfiguration.domain;
                }

                throw new CloudConnectorException(response.returnInfo);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a dry-run request for one domain from its name and sync policy and queues it. It
        /// is sent with the next exchange; the loop is not woken here.
        /// </summary>
        public void InitiateDryRunMessage(SyncDomain domain)
        {
            ConnectorInitiatedDryRunMessage dryRunMessage = new ConnectorInitiatedDryRunMessage();
            DirSyncConnectorMessageType dirSyncMsgType = new DirSyncConnectorMessageType();
            dirSyncMsgType.Item = dryRunMessage;
            dryRunMessage.domainName = domain.domainName;
            dryRunMessage.organizationId = Config.OrganizationIdentifier;
            dryRunMessage.domainSyncPolicy = domain.domainSyncPolicy;

            AddToConnectorMessages(MakeConnectorMessageType(dirSyncMsgType));
        }

        public ReturnInformationType Logout()
        {
            return Logout(false);
        }

        /// <summary>
        /// Logs out on a best-effort basis: failures of the call are only reported as debug events,
        /// and the local session state is cleared in every case. Always returns null.
        /// </summary>
        public ReturnInformationType Logout(bool noWait)
        {
            if (sessionId != null)
            {
                LogoutRequestType request = new LogoutRequestType();
                request.sessionID = sessionId;

                if (noWait)
                {
                    // Shortens the shared proxy's timeout to 100 ms so this call gives up quickly.
                    syncService.Timeout = 100;
                }

                try
                {
                    ReturnInformationType response = ConnectorService.logout(request);
                    if (response.code == ReturnCode.success)
                    {
                        ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Logout from cloud");
                    }
                    else
                    {
                        // Prefers the service's message text and falls back to the name of the
                        // code.
                        string s = (String.IsNullOrEmpty(response.message) ? response.code.ToString() : response.message);
                        ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Logout from cloud: {0}", s);
                    }
                }
                catch (Exception e)
                {
                    ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Logout cloud: {0}", e.Message);
                }
            }

            // Cleared whether or not a session existed or the call succeeded, so the Logger stops
            // tagging entries with the old session.
            sessionId = null;
            Logger.Instance.SessionId = null;
            return null;
        }

        public ConnectorMessageType MakeConnectorMessageType(object msg)
        {
            return MakeConnectorMessageType(msg, null);
        }

        public ConnectorMessageType MakeConnectorMessageType(object msg, string task)
        {
            return MakeConnectorMessageType(msg, task, null);
        }

        /// <summary>
        /// Each call takes the next message ID, so a message that is built but never queued still
        /// uses up an ID.
        /// </summary>
        public ConnectorMessageType MakeConnectorMessageType(object msg, string task,
                                                             ReturnInformationWithLocalizableLogsType rgit)
        {
            return new ConnectorMessageType
            {
                connectorInformation = rgit,
                inResponseTo = null,
                messageID = GetNextMsgID(),
                taskID = task,
                Item = msg
            };
        }

        /// <summary>
        /// Makes the next AnyConnectorMessages call return true once, which keeps the exchange loop
        /// from waiting or stopping.
        /// </summary>
        public void MoreMessages()
        {
            lock (msgLock)
            {
                moreMessages = true;
            }
        }

        /// <summary>
        /// Registers this machine as a connector for the service, named by the machine name and
        /// sent with the connector GUID and the root GUID from ConnectorUtil. Transport failures
        /// are rethrown as CloudConnectorException with the SOAP detail text when present; a
        /// non-success code also throws.
        /// </summary>
        public RegisterConnectorResponseType RegisterService(ServiceType serviceType)
        {
            RegisterConnectorRequestType request = new RegisterConnectorRequestType();
            RegisterConnectorResponseType response = null;
            request.sessionID = sessionId;
            request.organizationId = Config.OrganizationIdentifier;
            request.connector = new ConnectorType();
            request.connector.guid = ConnectorUtil.ConnectorGUID;
            request.connector.name = Environment.MachineName;
            request.connector.serviceType = serviceType;
            request.onPremIdentityStoreId = ConnectorUtil.GetRootGUID();

            try
            {
                response = ConnectorService.registerConnector(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    try
                    {
                        response = ConnectorService.registerConnector(request);
                    }
                    catch (System.Exception ex)
                    {
                        // A failure of the retried call is wrapped the same way as the first one.
                        throw new CloudConnectorException(GetExceptionMessage(ex));
                    }
                }
                else
                {
                    throw new CloudConnectorException(GetExceptionMessage(e));
                }
            }

            if (response.returnInfo.code != ReturnCode.success)
            {
                if (response.returnInfo.message != null)
                {
                    throw new CloudConnectorException(response.returnInfo.message);
                }

                // Fallback text when the service gives no message.
                throw new CloudConnectorException("Registration failure");
            }

            return response;
        }

        /// <summary>
        /// Replaces any queued task status with this single entry, unlike AddToTaskInfo, which
        /// appends.
        /// </summary>
        public void SetTaskInfo(TaskInformationType ti)
        {
            lock (msgLock)
            {
                taskInfo.Clear();
                taskInfo.Add(ti);
            }
        }

        /// <summary>
        /// The configuration's own organization ID is used when set; the configured one is used
        /// only when it is null.
        /// </summary>
        public ReturnInformationType UpdateConfiguration(ServiceType service, ConfigurationType config)
        {
            UpdateConfigurationRequestType request = new UpdateConfigurationRequestType();
            request.sessionID = sessionId;
            request.organizationId = config.organizationId != null
                                         ? config.organizationId
                                         : Config.OrganizationIdentifier;
            request.serviceType = service;
            request.configuration = config;

            try
            {
                return ConnectorService.setConfiguration(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    return ConnectorService.setConfiguration(request);
                }

                throw;
            }
        }

        public bool UnregisterService(ServiceType serviceType)
        {
            return UnregisterService(serviceType, ConnectorUtil.ConnectorGUID);
        }

        /// <summary>
        /// Asks the service for a new connector secret. On success the object passed in is changed
        /// and returned: Name becomes the returned user, Secret becomes the base64 form of the
        /// returned bytes, and any pending NewSecret is dropped. Any other code returns null. No
        /// session retry is made, and the credentials are not saved here.
        /// </summary>
        public CredentialConfig UpdateConnectorSecret(ServiceType service, CredentialConfig creds)
        {
            CredentialConfig newCreds = null;
            ConnectorInitiatedResetPasswordMessageType msg = new ConnectorInitiatedResetPasswordMessageType();
            msg.serviceType = service;
            msg.sessionID = sessionId;
            ResetPasswordMessageResponseType response = ConnectorService.resetConnectorSecret(msg);
            if (response.returnInfo.code == ReturnCode.success)
            {
                newCreds = creds;
                newCreds.Name = response.credentials.user;
                newCreds.Secret = Convert.ToBase64String(response.credentials.sharedSecret);
                newCreds.NewSecret = null;
            }

            return newCreds;
        }

        /// <summary>
        /// Pulses one waiter on locker. A pulse reaches only a thread already blocked in Wait; work
        /// queued before the loop waits is caught by its AnyConnectorMessages check instead.
        /// </summary>
        public void Wake()
        {
            lock (locker)
            {
                Monitor.Pulse(locker);
            }
        }

        /// <summary>
        /// Blocks for up to waitTime milliseconds or until Wake or WakeAll; the lock is released
        /// while waiting.
        /// </summary>
        public void Wait(int waitTime)
        {
            lock (locker)
            {
                Monitor.Wait(locker, waitTime);
            }
        }

        /// <summary>
        /// Releases every thread blocked in Wait, not just one.
        /// </summary>
        public void WakeAll()
        {
            lock (locker)
            {
                Monitor.PulseAll(locker);
            }
        }

        #endregion

        #region *** Public commands ***

        /// <summary>
        /// Asks ExchangeServiceMessages to stop after its current round and wakes it if it is
        /// waiting; the loop then logs out in its finally block.
        /// </summary>
        public void CancelConnectorMessages()
        {
            lock (sessionLock)
            {
                cancelSession = true;
            }

            Wake();
        }

        #endregion

        #region *** Private methods ***

        /// <summary>
        /// Builds multi-line debug text for an outgoing message. The verbose form adds the message
        /// ID and inResponseTo. The type line comes from whichever branch below matches and stays
        /// empty when none does.
        /// </summary>
        private static String ConnectorMessageTypeToString(ConnectorMessageType m, bool verbose)
        {
            string s = String.Empty;
            string type = null;

            if (verbose)
            {
                s += "\nmessageID: " + m.messageID;
                if (!String.IsNullOrEmpty(m.inResponseTo))
                {
                    s += "\ninResponseTo: " + m.inResponseTo;
                }
            }

            if (m.taskID != null)
            {
                s += "\ntaskId: " + m.taskID;
            }

            if (m.connectorInformation != null)
            {
                s += "\nconnectorInformation:";
                s += "\n\tcode: " + m.connectorInformation.code;
                if (m.connectorInformation.serviceCode != null)
                {
                    s += "\n\tserviceCode: " + m.connectorInformation.serviceCode;
                }

                if (m.connectorInformation.messages != null)
                {
                    s += "\n\tmessages: " + m.connectorInformation.messages.Length;
                    int j = 0;
                    foreach (LocalizableLogMessage localMessage in m.connectorInformation.messages)
                    {
                        // j is compared before it is incremented, so up to MaxDebugLog + 1 entries
                        // are printed. Example: with 15 entries, the first 11 appear, and the
                        // twelfth adds More... and stops the listing.
                        if (j++ > MaxDebugLog)
                        {
                            s += "\n\t\tMore...";
                            break;
                        }

                        // The time is printed only when its Specified flag is set.
                        if (localMessage.timeSpecified)
                        {
                            s += "\n\t\t[" + localMessage.time + "] :" + localMessage.level + " :" +
                                 localMessage.defaultMessage;
                        }
                        else
                        {
                            s += "\n\t\t" + localMessage.level + " :" + localMessage.defaultMessage;
                        }
                    }
                }
            }

            if (m.Item is PollMessage)
            {
                PollMessage pm = (PollMessage) m.Item;
                type = pm.GetType().ToString();
                if (pm.taskInformation != null)
                {
                    foreach (TaskInformationType taskInformation in pm.taskInformation)
                    {
                        // Percent complete is appended only when its Specified flag is set.
                        s += "\n\t taskId: " + taskInformation.taskID +
                             " status: " + taskInformation.status +
                             (taskInformation.percentCompleteSpecified
                                  ? " (" + taskInformation.percentComplete + " processed)"
                                  : String.Empty);
                    }
                }
            }

            else if (m.Item is AbandonMessage)
            {
                AbandonMessage am = (AbandonMessage) m.Item;
                type = am.GetType().ToString();
            }

            else if (m.Item is DirSyncConnectorMessageType)
            {
                DirSyncConnectorMessageType dirSyncConnectMessage = (DirSyncConnectorMessageType) m.Item;
                if (dirSyncConnectMessage.Item is ConnectorInitiatedDryRunMessage)
                {
                    ConnectorInitiatedDryRunMessage connectorDryRunMessage =
                        (ConnectorInitiatedDryRunMessage) dirSyncConnectMessage.Item;
                    type = m.GetType().ToString();
                    s += "\ndomainName: " + connectorDryRunMessage.domainName;
                    s += "\nbase: " + connectorDryRunMessage.domainSyncPolicy.@base;
                    s += "\nobjectSelectionCriteria" + connectorDryRunMessage.domainSyncPolicy.objectSelectionCriteria;
                }
                else if (dirSyncConnectMessage.Item is QueryResponseMessage)
                {
                    QueryResponseMessage rm = (QueryResponseMessage) dirSyncConnectMessage.Item;
                    type = rm.GetType().ToString();
                    if (rm.changeCountSpecified)
                    {
                        s += "\nchangeCount: " + rm.changeCount;
                    }

                    if (rm.totalPayloadSizeSpecified)
                    {
                        s += "\ntotalPayloadSize: " + rm.totalPayloadSize;
                    }

                    if (rm.payload != null)
                    {
                        s += "\npayloadSize: " + rm.payload.Length;
                    }

                    if (rm.compression != null)
                    {
                        if (rm.compression.algorithmSpecified)
                        {
                            s += "\ncompression algorithm: " + rm.compression.algorithm;
                        }

                        s += "\nuncompressedSize: " + rm.compression.uncompressedSize;
                    }

                    if (rm.cookie != null)
                    {
                        // Cookie and digest bytes are written as base64 so binary values stay
                        // readable in the log.
                        s += "\ncookie: " + Convert.ToBase64String(rm.cookie);
                    }

                    if (rm.digest != null)
                    {
                        if (!String.IsNullOrEmpty(rm.digest.digestAlgorithm))
                        {
                            s += "\ndigest digestAlgorithm: " + rm.digest.digestAlgorithm;
                        }

                        if (rm.digest.digestValue != null)
                        {
                            s += "\ndigest: " + Convert.ToBase64String(rm.digest.digestValue);
                        }
                    }

                    if (rm.lastHost != null)
                    {
                        s += "\nlastHost: " + rm.lastHost;
                    }
                }
                else if (dirSyncConnectMessage.Item is DeleteThresholdExceededMessage)
                {
                    DeleteThresholdExceededMessage dtm =
                        (DeleteThresholdExceededMessage) dirSyncConnectMessage.Item;
                    type = dtm.GetType().ToString();
                    s += "\ntotalDelete: " + dtm.totalDelete;
                }
                else
                {
                    s += "\nUnknown DirSync Connector Message";
                }
            }

            else if (m.Item is ResultCodeMessage)
            {
                ResultCodeMessage rcm = (ResultCodeMessage) m.Item;
                type = rcm.GetType().ToString();
            }

            else if (m.Item is TwoPCMessage)
            {
                TwoPCMessage mcm = (TwoPCMessage) m.Item;
                type = mcm.GetType().ToString();
                s += "\nstate: " + mcm.state;
                if (mcm.Item is ResetPasswordMessage)
                {
                    ResetPasswordMessage rpm = (ResetPasswordMessage) mcm.Item;
                    type = rpm.GetType().ToString();
                }
                else
                {
                    s += "\nUnknown TwoPC Connector Message";
                }
            }

            else
            {
                // Unknown kinds are still logged, with an empty type line.
                s += "\nUnknown Connector Message";
            }

            return ("ConnectorMessage: " + "\ntype: " + type + s);
        }

        /// <summary>
        /// Gets readable text from a failure. For a SoapException with detail, the text of the
        /// first child of the detail's first node whose name contains message is used; failing
        /// that, the whole detail text. Without detail, and for any other exception, Message is
        /// used.
        /// </summary>
        private static string GetExceptionMessage(Exception e)
        {
            SoapException se = e as SoapException;
            if (se != null)
            {
                string s = se.Message;
                XmlNode soapDetail = se.Detail;
                if (soapDetail != null)
                {
                    s = soapDetail.InnerText;
                    XmlNode firstChild = soapDetail.FirstChild;
                    if ((firstChild != null) && (firstChild.ChildNodes != null))
                    {
                        XmlNodeList xmlNodes = firstChild.ChildNodes;
                        foreach (XmlNode xmlNode in xmlNodes)
                        {
                            if (xmlNode.Name.Contains("message"))
                            {
                                s = xmlNode.InnerText;
                                break;
                            }
                        }
                    }
                }

                return s;
            }

            return e.Message;
        }

        /// <summary>
        /// Builds a failure result that carries only a message; ConnectorLogon uses it to turn a
        /// SoapException into a return value.
        /// </summary>
        private static ReturnInformationType MakeErrorReturn(string msg)
        {
            return new ReturnInformationType
            {
                code = ReturnCode.failure,
                message = msg,
            };
        }

        /// <summary>
        /// Builds debug text for an incoming message, in the same form as
        /// ConnectorMessageTypeToString; ProcessServiceMessages uses the verbose form in the text
        /// of its unexpected-message exceptions.
        /// </summary>
        private static string ServiceMessageTypeToString(ServiceMessageType m, bool verbose)
        {
            string s = String.Empty;
            string type = null;

            if (verbose)
            {
                s += "\nmessageID: " + m.messageID;
                if (!String.IsNullOrEmpty(m.inResponseTo))
                {
                    s += "\ninResponseTo: " + m.inResponseTo;
                }
            }

            if (m.taskID != null)
            {
                s += "\ntaskId: " + m.taskID;
            }

            if (m.serviceInformation != null)
            {
                s += "\nconnectorInformation:";
                s += "\n\tcode: " + m.serviceInformation.code;
                if (m.serviceInformation.serviceCode != null)
                {
                    s += "\n\tserviceCode: " + m.serviceInformation.serviceCode;
                }

                if (m.serviceInformation.message != null)
                {
                    // Writes the length of the message string, not its text.
                    s += "\n\tmessages: " + m.serviceInformation.message.Length;
                }
            }

            if (m.Item is PollInMessage)
            {
                PollInMessage pm = (PollInMessage) m.Item;
                type = pm.GetType().ToString();
                s += "\nkeepSession: " + pm.keepSession;
                s += "\npollIn: " + pm.pollIn;
                if (pm.taskInformation != null)
                {
                    s += "\ntaskInformation:";
                    foreach (TaskInformationType taskInformation in pm.taskInformation)
                    {
                        s += "\n\t taskId: " + taskInformation.taskID +
                             " status: " + taskInformation.status +
                             (taskInformation.percentCompleteSpecified
                                  ? " (" + taskInformation.percentComplete + " processed)"
                                  : String.Empty);
                    }
                }
            }

            else if (m.Item is AbandonMessage)
            {
                AbandonMessage am = (AbandonMessage) m.Item;
                type = am.GetType().ToString();
            }

            else if (m.Item is ResetPasswordMessage)
            {
                ResetPasswordMessage rpm = (ResetPasswordMessage) m.Item;
                type = rpm.GetType().ToString();

                s += "\nuser: " + rpm.user;
                if (rpm.sharedSecret != null)
                {
                    // Only whether a shared secret is present is logged, never its bytes.
                    s += "\nsharedSecret: ****************";
                }
            }

            else if (m.Item is DirSyncServiceMessageType)
            {
                DirSyncServiceMessageType dirSyncServiceMessageType = (DirSyncServiceMessageType) m.Item;
                if (dirSyncServiceMessageType.Item is RunQueryMessage)
                {
                    RunQueryMessage dsm = (RunQueryMessage) dirSyncServiceMessageType.Item;
                    RunSynchronizationQueryMessage rsm = null;
                    // The synchronization variant is handled inside the RunQueryMessage branch, so
                    // it is reached only when the item also passes that test; rsm stays null for a
                    // plain query.
                    if (dirSyncServiceMessageType.Item is RunSynchronizationQueryMessage)
                    {
                        rsm = (RunSynchronizationQueryMessage) dirSyncServiceMessageType.Item;
                    }

                    // The more specific type name is reported when the item is the synchronization
                    // variant.
                    type = rsm == null ? dsm.GetType().ToString() : rsm.GetType().ToString();

                    if (dsm.attribute != null)
                    {
                        s += "\nattribute:";
                        foreach (string attr in dsm.attribute)
                        {
                            s += " " + attr;
                        }
                    }

                    s += "\nbase: " + dsm.@base;
                    s += "\nfilter: " + dsm.filter;
                    s += "\nscope: " + dsm.scope;
                    s += "\nnumBytesPerFragment: " + dsm.numBytesPerFragment;
                    s += "\nreportProgressIn: " + dsm.reportProgressIn;

                    if (rsm != null)
                    {
                        if (rsm.deleteThresholdSpecified)
                        {
                            s += "\ndeleteThreshold: " + rsm.deleteThreshold;
                        }

                        // An empty cookie is logged as none, the same as a missing one.
                        if (rsm.cookie != null && rsm.cookie.Length > 0)
                        {
                            s += "\ncookie: " + Convert.ToBase64String(rsm.cookie);
                        }
                        else
                        {
                            s += "\ncookie: none";
                        }

                        if (rsm.syncBases != null && rsm.syncBases.Length > 0)
                        {
                            s += "\nsyncBases:";
                            foreach (string syncBase in rsm.syncBases)
                            {
                                s += " " + syncBase;
                            }
                        }
                        else
                        {
                            s += "\nsyncBases:";
                        }

                        if (!String.IsNullOrEmpty(rsm.lastHost))
                        {
                            s += "\nlastHost: " + rsm.lastHost;
                        }

                        if (rsm.flag != null && rsm.flag.Length > 0)
                        {
                            s += "\nflag:";
                            foreach (OperationalFlags flag in rsm.flag)
                            {
                                s += " " + flag;
                            }
                        }

                        if (rsm.preferredHost != null && rsm.preferredHost.Length > 0)
                        {
                            s += "\npreferredHost:";
                            foreach (Host preferredHost in rsm.preferredHost)
                            {
                                s += " " + preferredHost.host;
                            }
                        }
                    }
                }

                else if (dirSyncServiceMessageType.Item is UpdateGUIDMessage)
                {
                    UpdateGUIDMessage udm = (UpdateGUIDMessage) dirSyncServiceMessageType.Item;
                    type = udm.GetType().ToString();

                    s += "\ndomainName: " + udm.domainName;
                    // A missing GUID array counts as 0; the count is formatted with the invariant
                    // culture.
                    s += "\nnGuids: " +
                         (udm.guid == null ? "0" : udm.guid.Length.ToString(CultureInfo.InvariantCulture.NumberFormat));
                }

                else if (dirSyncServiceMessageType.Item is DryRunResultMessage)
                {
                    DryRunResultMessage drm = (DryRunResultMessage) dirSyncServiceMessageType.Item;
                    type = drm.GetType().ToString();
                    if (drm.totalPayloadSizeSpecified)
                    {
                        s += "\ntotalPayloadSize: " + drm.totalPayloadSize;
                    }

                    if (drm.payload != null)
                    {
                        s += "\npayloadSize: " + drm.payload.Length;
                    }

                    if (drm.compression != null)
                    {
                        if (drm.compression.algorithmSpecified)
                        {
                            s += "\ncompression algorithm: " + drm.compression.algorithm;
                        }

                        s += "\nuncompressedSize: " + drm.compression.uncompressedSize;
                    }

                    if (drm.digest != null)
                    {
                        if (!String.IsNullOrEmpty(drm.digest.digestAlgorithm))
                        {
                            s += "\ndigest digestAlgorithm: " + drm.digest.digestAlgorithm;
                        }

                        if (drm.digest.digestValue != null)
                        {
                            s += "\ndigest: " + Convert.ToBase64String(drm.digest.digestValue);
                        }
                    }
                }

                else if (dirSyncServiceMessageType.Item is DirSyncRejectMessage)
                {
                    DirSyncRejectMessage jrm = (DirSyncRejectMessage) dirSyncServiceMessageType.Item;
                    type = jrm.GetType().ToString();
                    byte[] cookieBytes = jrm.cookie;
                    if (cookieBytes != null && cookieBytes.Length > 0)
                    {
                        s += "\ncookie: " + Convert.ToBase64String(cookieBytes);
                    }
                    else
                    {
                        s += "\ncookie: none";
                    }

                    s += "\ndomainName: " + jrm.domainName;
                    s += "\nnGuids: " +
                         (jrm.guid == null ? "0" : jrm.guid.Length.ToString(CultureInfo.InvariantCulture.NumberFormat));
                }
                else
                {
                    s += "\nUnknown DirSync Service Message";
                }
            }

            else if (m.Item is ResultCodeMessage)
            {
                ResultCodeMessage rcm = (ResultCodeMessage) m.Item;
                type = rcm.GetType().ToString();
            }
            else
            {
                s += "\nUnknown service message";
            }

            return ("ServiceMessage: " + "\ntype: " + type + s);
        }

        /// <summary>
        /// Checks that credentials exist, logs in, and turns the result into a MessageId for the
        /// caller. A failure repeated from the previous call is logged at Debug; a new one is
        /// logged at Warning or Error.
        /// </summary>
        private MessageId AuthenticateConnector(MessageId lastId)
        {
            CredentialConfig creds = GetCredsDelegate();

            // RefreshConfigDelegate is invoked when the credentials lack a name or a secret.
            if ((creds == null) || String.IsNullOrEmpty(creds.Name) || String.IsNullOrEmpty(creds.Secret))
            {
                if (RefreshConfigDelegate != null)
                {
                    RefreshConfigDelegate();
                }
            }

            // Missing credentials end here with NotProvisioned, before any network call.
            if ((creds == null) || String.IsNullOrEmpty(creds.Name) || String.IsNullOrEmpty(creds.Secret))
            {
                Logger.Instance.LocalLog(lastId == MessageId.NotProvisioned ? ServiceLogLevel.Debug : ServiceLogLevel.Warning,
                                         MessageId.NotProvisioned, "Service not provisioned. Run {0} to provision.",
                                         "Calranex Directory Connector");
                return MessageId.NotProvisioned;
            }

            ReturnInformationType rit = ConnectorLogon();
            if (rit.code != ReturnCode.success)
            {
                // Uses the message text, or the name of the code when there is no text.
                string msg = (rit.message == null) ? String.Empty + rit.code : rit.message;
                // A failure without a service code is classed as an authentication failure; a
                // failure with one is classed as a connection failure.
                bool badAuth = (rit.serviceCode == null);

                // A deprecated code only logs a warning; control then leaves this block and the
                // method reports success.
                if (rit.code == ReturnCode.deprecated)
                {
                    Logger.Instance.LocalLog(ServiceLogLevel.Warning, MessageId.Deprecated, "{0}", msg);
                }
                else if (rit.code == ReturnCode.notSupported)
                {
                    // An unsupported version is logged at Error, whatever the previous outcome,
                    // and the host is told through NotifyUnsupportedVersionDelegate.
                    Logger.Instance.LocalLog(ServiceLogLevel.Error, MessageId.Unsupported, "{0}", msg);
                    if (NotifyUnsupportedVersionDelegate != null)
                    {
                        NotifyUnsupportedVersionDelegate();
                    }

                    return MessageId.Unsupported;
                }
                else if (badAuth)
                {
                    msg = (rit.message == null) ? String.Empty : " : " + rit.message;
                    Logger.Instance.LocalLog(lastId == MessageId.BadAuth ? ServiceLogLevel.Debug : ServiceLogLevel.Error,
                                             MessageId.BadAuth, "Connector authentication failed: {0}{1}", rit.code, msg);
                    return MessageId.BadAuth;
                }
                else
                {
                    Logger.Instance.LocalLog(lastId == MessageId.ConnectionFailure ? ServiceLogLevel.Debug : ServiceLogLevel.Error,
                                             MessageId.ConnectionFailure, "Connection failure: {0}", msg);
                    return MessageId.ConnectionFailure;
                }
            }

            Logger.Instance.Info(MessageId.Connected, "Authenticated to Cloud");

            // Reached on success and after a deprecated code; the host is notified after the
            // Connected entry is logged.
            if (NotifyLoginSuccessDelegate != null)
            {
                NotifyLoginSuccessDelegate();
            }

            return MessageId.Success;
        }

        /// <summary>
        /// Logs in with the stored credentials while handling a pending secret rotation. If the
        /// current secret works, a leftover NewSecret is dropped and the credentials are saved. If
        /// it is refused with permissionDenied while a NewSecret is pending, the new secret is
        /// tried: on success it becomes Secret, on another permissionDenied it is dropped, and
        /// either way the credentials are saved.
        /// </summary>
        private ReturnInformationType ConnectorLogon()
        {
            ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Attempting to authenticate to the {0}",
                        Config.ConnectorServiceUri);
            CredentialConfig creds = GetCredsDelegate();
            string principal = creds.Name;
            // Secrets are stored base64-encoded; a value that is not valid base64 throws
            // FormatException here, before any network call.
            byte[] pw = Convert.FromBase64String(creds.Secret);

            ReturnInformationType response = null;
            if (Config.ConnectorServiceUri == null)
            {
                throw new CloudConnectorException("ConnectorServiceUri is not configured");
            }

            // GetServiceURL points the proxy at the configured URI to look up the sync URL; this
            // line then installs the result.
            ConnectorService.Url = GetServiceURL();
            // A new cookie container for each logon, so cookies from an earlier session are not
            // sent.
            syncService.CookieContainer = new CookieContainer();

            try
            {
                response = Login(principal, pw);
                if (ConnectorUtil.LoginOK(response))
                {
                    if (!String.IsNullOrEmpty(creds.NewSecret))
                    {
                        creds.NewSecret = null;
                        // Saves the cleared NewSecret so the next logon does not try it again.
                        ChangeCredsDelegate(creds);
                    }
                }
                else if (response.code == ReturnCode.permissionDenied && !String.IsNullOrEmpty(creds.NewSecret))
                {
                    // Secret keeps its old value unless this second login succeeds.
                    pw = Convert.FromBase64String(creds.NewSecret);
                    response = Login(principal, pw);
                    if (ConnectorUtil.LoginOK(response))
                    {
                        ReportEvent(ServiceLogLevel.Info, MessageId.Debug, "Connector secret reset");
                        creds.Secret = creds.NewSecret;
                        creds.NewSecret = null;
                    }
                    else if (response.code == ReturnCode.permissionDenied)
                    {
                        ReportEvent(ServiceLogLevel.Info, MessageId.UnexpectedCondition, "Connector secret cannot be reset");
                        creds.NewSecret = null;
                    }

                    // Saves the outcome whether the new secret succeeded, was refused, or failed
                    // another way; in the last case NewSecret is kept.
                    ChangeCredsDelegate(creds);
                }
            }
            catch (SoapException e)
            {
                // Only SOAP faults become a failure result; other exceptions, such as
                // WebException, propagate to the caller.
                response = MakeErrorReturn(e.Message);
            }

            // Every failed logon ends with Logout, so sessionId is null afterwards.
            if (!ConnectorUtil.LoginOK(response))
            {
                Logout();
            }

            return response;
        }

        /// <summary>
        /// Looks up the sync endpoint from the configured service URI. The request carries only the
        /// organization ID, so it works before login. If the lookup throws or returns a non-success
        /// code, the configured URI is returned; otherwise the returned syncServiceURL is.
        /// </summary>
        private string GetServiceURL()
        {
            string url = Config.ConnectorServiceUri.ToString();
            ConnectorService.Url = url;
            SSOInformationRequestType request = new SSOInformationRequestType();
            request.organizationId = Config.OrganizationIdentifier;
            SSOInformationResponseType response = null;

            try
            {
                response = ConnectorService.getSSOInformation(request);
            }
            catch (System.Exception e)
            {
                Logger.Instance.LocalLog(ServiceLogLevel.Error, MessageId.CloudReturnCode, "Get sso information failed. {0}", e.Message);
                // A failed lookup is not fatal: the configured URI serves as the service URL.
                return url;
            }

            ReturnInformationType returnInfo = response.returnInfo;
            if (returnInfo.code != ReturnCode.success)
            {
                Logger.Instance.LocalLog(ServiceLogLevel.Error, MessageId.CloudReturnCode, "Get sso information failed. {0}",
                                         returnInfo.message != null ? returnInfo.message : String.Empty);
                return url;
            }

            url = response.syncServiceURL;
            return url;
        }

        /// <summary>
        /// Wraps queued task status into a poll message and empties taskInfo. It touches taskInfo
        /// without taking a lock, so it must run under msgLock, as it does when called from
        /// GetConnectorMessages.
        /// </summary>
        private ConnectorMessageType CreatePollMessage()
        {
            PollMessage pmt = new PollMessage();

            if (taskInfo.Count > 0)
            {
                pmt.taskInformation = new TaskInformationType[taskInfo.Count];
                int i = 0;
                foreach (TaskInformationType ti in taskInfo)
                {
                    pmt.taskInformation[i++] = ti;
                }

                taskInfo.Clear();
            }

            return MakeConnectorMessageType(pmt);
        }

        /// <summary>
        /// Exchanges a batch and retries on SOAP faults. The retry condition renews an expired
        /// session through SessionExpiredDelegate and writes the new ID into the batch; any other
        /// fault is retried only when it is a server fault. Non-SOAP exceptions are not retried
        /// here.
        /// </summary>
        private ServiceMessageType[] ExchangeMessages(ConnectorMessagesType gmt)
        {
            RetryCondition shouldRetry = null;
            Retry<ServiceMessageType[]> retryExchangeMessages = null;
            try
            {
                return ConnectorService.exchangeMessages(gmt);
            }
            catch (SoapException e)
            {
                shouldRetry = 
                    (e2) => {
                        if (IsSessionExpired(e2))
                        {
                            if (HandleSessionExpired())
                            {
                                // The retry lambda sends this same gmt object, so writing the
                                // renewed ID here makes every later attempt use the new session.
                                gmt.sessionID = sessionId;
                                return true;
                            }

                            return false;
                        }

                        // Client faults and other codes stop retrying at once, and the fault is
                        // rethrown.
                        return IsServerFault(e2);
                    };

                if (shouldRetry(e))
                {
                    retryExchangeMessages = () => { return ConnectorService.exchangeMessages(gmt); };
                    // The first retry call passes times 0, and RetryN makes at most 10 more calls
                    // with 30000 ms pauses between them, on top of the original attempt.
                    return RetryN(retryExchangeMessages, shouldRetry, 0, MaxExchangeRetries, 30000);
                }

                throw;
            }
        }

        /// <summary>
        /// Retries recursively: calls handler, and on a SOAP fault that retryCondition accepts,
        /// sleeps interval milliseconds and recurses with times + 1. Example with times 0 and
        /// maxTimes 10: calls run with times 0 through 9, and a failure at times 9 logs the give-up
        /// error and rethrows, so up to 10 calls and 9 sleeps. A rejected fault or a non-SOAP
        /// exception propagates immediately.
        /// </summary>
        private T RetryN<T>(Retry<T> handler, RetryCondition retryCondition, int times, int maxTimes, int interval)
        {
            try
            {
                return handler();
            }
            catch (SoapException e)
            {
                if (retryCondition(e))
                {
                    if (times + 1 >= maxTimes)
                    {
                        Logger.Instance.Error(MessageId.DsDirSyncException,
                                              "Can't operate successfully after {0} tries.\n" +
                                              "\tMessages: {1}\n" +
                                              "\tStackTrace:{2}",
                                              maxTimes, e.Message, e.StackTrace);
                        // throw without an argument keeps the original fault and its stack trace.
                        throw;
                    }

                    Thread.Sleep(interval);
                    return RetryN(handler, retryCondition, times + 1, maxTimes, interval);
                }

                throw;
            }
        }

        /// <summary>
        /// Recognizes an expired session in two ways: a SOAP fault whose detail holds
        /// sessionExpired as the text of the node reached by three first-child steps, or an HTTP
        /// 401 carried by a WebException.
        /// </summary>
        private bool IsSessionExpired(Exception e)
        {
            if (e is SoapException)
            {
                SoapException ex = (SoapException) e;
                if (ex.Detail != null && ex.Detail.FirstChild != null && ex.Detail.FirstChild.FirstChild != null &&
                    ex.Detail.FirstChild.FirstChild.FirstChild != null &&
                    ex.Detail.FirstChild.FirstChild.FirstChild.InnerText != null &&
                    ex.Detail.FirstChild.FirstChild.FirstChild.InnerText == "sessionExpired")
                {
                    return true;
                }
            }

            // For a SoapException, GetHttpStatusCodeFromException yields 0, so only the detail
            // test above can match.
            return (HttpStatusCode.Unauthorized == GetHttpStatusCodeFromException(e));
        }

        private bool HandleSessionExpired()
        {
            // Returns false when no handler is set, so no retry happens.
            return (SessionExpiredDelegate != null && SessionExpiredDelegate());
        }

        private bool IsServerFault(SoapException e)
        {
            // True for the SOAP Server fault code, which the exchange retry accepts for another
            // attempt.
            return SoapException.IsServerFaultCode(e.Code);
        }

        /// <summary>
        /// Shared by GetConfiguration and GetSyncDomains; retries once after a renewed session.
        /// </summary>
        private ConfigurationResponseType GetConfiguration(byte[] orgId, ServiceType service)
        {
            ConfigurationRequestType request = new ConfigurationRequestType();
            request.sessionID = sessionId;
            request.organizationId = orgId;
            request.serviceType = service;

            try
            {
                return ConnectorService.getConfiguration(request);
            }
            catch (System.Exception e)
            {
                if (RetryOperation(e))
                {
                    request.sessionID = sessionId;
                    return ConnectorService.getConfiguration(request);
                }

                throw;
            }
        }

        /// <summary>
        /// Drains the outgoing queue into an array one element longer than the queue, with the poll
        /// message last. Example: two queued messages give a three-element array with the poll at
        /// index 2. Building the poll under the same lock drains taskInfo together with the queue.
        /// </summary>
        private ConnectorMessageType[] GetConnectorMessages()
        {
            lock (msgLock)
            {
                int count = connectorMessages.Count;
                ConnectorMessageType[] msgs = new ConnectorMessageType[count + 1];
                int i = 0;
                foreach (ConnectorMessageType m in connectorMessages)
                {
                    msgs[i++] = m;
                }

                msgs[i] = CreatePollMessage();
                connectorMessages.Clear();
                return msgs;
            }
        }

        /// <summary>
        /// IDs count up from 1 for the life of the instance; neither ClearState nor Logout resets
        /// msgID.
        /// </summary>
        private string GetNextMsgID()
        {
            int num = ++msgID;
            return num.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Task callback that ResetPasswordRequest registers for the second phase of a secret
        /// reset. On commit it promotes NewSecret to Secret and saves the credentials; with no
        /// pending NewSecret it only reports an error. Any other state or message type is reported.
        /// It returns false in every case.
        /// </summary>
        private bool HandleChangePassword(ServiceMessageType msg, object o)
        {
            if (msg.Item is TwoPCMessage)
            {
                TwoPCMessage twoPCMsg = (TwoPCMessage) msg.Item;
                if (twoPCMsg.state == TwoPCPhases.commit)
                {
                    CredentialConfig creds = GetCredsDelegate();
                    if (String.IsNullOrEmpty(creds.NewSecret))
                    {
                        ReportEvent(ServiceLogLevel.Error, MessageId.UnexpectedCondition,
                                    "No new secret. Connector secret cannot be updated.");
                    }
                    else
                    {
                        creds.Secret = creds.NewSecret;
                        creds.NewSecret = null;
                        ChangeCredsDelegate(creds);
                        ReportEvent(ServiceLogLevel.Info, MessageId.ConnectorSecretUpdated, "Connector secret updated");
                    }
                }
                else
                {
                    ReportEvent(ServiceLogLevel.Error, MessageId.UnexpectedCondition,
                                "Unexpected state in HandleChangePassword: {0}", twoPCMsg.state);
                }
            }
            else
            {
                ReportEvent(ServiceLogLevel.Error, MessageId.UnexpectedCondition,
                            "Unexpected message in HandleChangePassword: {0}", msg.Item);
            }

            return false;
        }

        /// <summary>
        /// Writes one debug event per outgoing message, in the short form.
        /// </summary>
        private void LogConnectorMessages(ConnectorMessagesType gmt)
        {
            bool verbose = false;
            foreach (ConnectorMessageType m in gmt.messages)
            {
                ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "{0}", ConnectorMessageTypeToString(m, verbose));
            }
        }

        /// <summary>
        /// Ends any current session, then logs in. sessionId and the Logger's session are set
        /// whenever ConnectorUtil.LoginOK accepts the result; that check is separate from the
        /// success test used for the log text. Exceptions propagate to ConnectorLogon.
        /// </summary>
        private ReturnInformationType Login(string principal, byte[] password)
        {
            Logout();
            LoginRequestType request = new LoginRequestType();

            request.user = principal;
            request.secret = password;
            request.locale = ConnectorUtil.Locale;
            request.organizationId = Config.OrganizationIdentifier;
            request.guid = ComputerGuid();
            request.version = CompositeVersion;
            LoginResponseType response = null;

            try
            {
                response = ConnectorService.login(request);
                ReturnInformationType rit = response.returnInfo;
                if (ConnectorUtil.LoginOK(rit))
                {
                    sessionId = response.sessionID;
                    Logger.Instance.SessionId = sessionId;
                }

                if (rit.code == ReturnCode.success)
                {
                    ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Login: {0} successfully logged in", principal);
                }
                else if (String.IsNullOrEmpty(rit.message))
                {
                    ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Login: Failure for {0}: {1}", principal, rit.code);
                }
                else
                {
                    ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Login: {0}", rit.message);
                }

                return rit;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one debug event per reply, in the short form.
        /// </summary>
        private void LogServiceMessages(ServiceMessageType[] smt)
        {
            bool verbose = false;
            foreach (ServiceMessageType m in smt)
            {
                ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "{0}", ServiceMessageTypeToString(m, verbose));
            }
        }

        /// <summary>
        /// Dispatches each reply in order. TaskManager.ProcessTask gets the first chance, and a
        /// true result ends handling of that message. PollInMessage updates the interval and
        /// keepSession; abandon, DirSync and result-code messages go to their delegates; a
        /// two-phase reset request starts the secret reset. Any other type throws, leaving the
        /// remaining replies unprocessed.
        /// </summary>
        private void ProcessServiceMessages(ServiceMessageType[] msgs)
        {
            bool doPollInWake = false;

            foreach (ServiceMessageType m in msgs)
            {
                if (TaskManager.ProcessTask(m))
                {
                    //no-op...
                }
                else if (m.Item is PollInMessage)
                {
                    PollInMessage pmsg = (PollInMessage) m.Item;
                    // pollIn is taken as seconds; ExchangeServiceMessages multiplies it by 1000
                    // for the wait.
                    pollin = pmsg.pollIn;
                    keepSession = pmsg.keepSession;
                }
                else if (m.Item is AbandonMessage)
                {
                    if (ProcessAbandonMessageDelegate != null)
                    {
                        // Each handler result overwrites doPollInWake, so the last handler to run
                        // decides.
                        doPollInWake = ProcessAbandonMessageDelegate(m);
                    }
                }
                else if (m.Item is TwoPCMessage)
                {
                    // This is step 2 of sending a new secret. Process it here.
                    TwoPCMessage tpm = (TwoPCMessage) m.Item;
                    if (tpm.Item is ResetPasswordMessage)
                    {
                        // Reset requests are handled inside this class rather than by a delegate;
                        // a two-phase message carrying any other item is ignored.
                        ResetPasswordRequest(m);
                    }
                }
                else if (m.Item is DirSyncServiceMessageType)
                {
                    // DirSync messages require a handler, unlike abandon and result-code messages,
                    // which are skipped when their handler is unset.
                    if (DirSyncServiceDelegate == null)
                    {
                        throw new CloudConnectorException("Unexpected message: " + ServiceMessageTypeToString(m, true));
                    }

                    doPollInWake = DirSyncServiceDelegate(m);
                }
                else if (m.Item is ResultCodeMessage)
                {
                    // The service information of a result-code message is logged even when no
                    // handler is set.
                    Logger.Instance.LogServiceInfo(String.Empty, m.serviceInformation);
                    if (ResultCodeDelegate != null)
                    {
                        doPollInWake = ResultCodeDelegate(m);
                    }
                }
                else
                {
                    throw new CloudConnectorException("Unexpected message: " + ServiceMessageTypeToString(m, true));
                }
            } // next ServiceMessageType in msgs

            // Applied after the loop, so it overrides any interval set by a PollInMessage in the
            // same batch, and the exchange loop then waits 0 ms before the next round.
            if (doPollInWake)
            {
                pollin = 0;
            }
        }

        private void ReportEvent(ServiceLogLevel level, MessageId msgId, string msg, params object[] args)
        {
            // Does nothing while ReportEventDelegate is unset, so all debug events from this class
            // depend on the host setting it.
            if (ReportEventDelegate != null)
            {
                ReportEventDelegate(level, msgId, msg, args);
            }
        }

        /// <summary>
        /// First phase of a secret reset. Only an init state carrying a ResetPasswordMessage is
        /// accepted; anything else throws. The reply is abort when no credentials exist or the user
        /// differs from the stored name; otherwise the offered secret is saved as NewSecret and the
        /// reply is ready. The reply carries the incoming task ID, and HandleChangePassword is
        /// registered for that task.
        /// </summary>
        private void ResetPasswordRequest(ServiceMessageType m)
        {
            TwoPCMessage twoPCMessage = (TwoPCMessage) m.Item;
            if (!(twoPCMessage.Item is ResetPasswordMessage))
            {
                ReportEvent(ServiceLogLevel.Debug, MessageId.Debug,
                            "ResetPasswordRequest: Expecting ResetPasswordMessage, got {0}", twoPCMessage.Item);
                throw new CloudConnectorException("Unexpected two phase commit message");
            }

            if (twoPCMessage.state == TwoPCPhases.init)
            {
                ResetPasswordMessage resetPasswordMessage = (ResetPasswordMessage) twoPCMessage.Item;
                TwoPCMessage replyMessage = new TwoPCMessage();
                CredentialConfig creds = GetCredsDelegate();
                if (creds == null || resetPasswordMessage.user != (creds.Name))
                {
                    replyMessage.state = TwoPCPhases.abort;
                }
                else
                {
                    // Stored as base64 like Secret, so ConnectorLogon decodes both the same way;
                    // the current Secret stays in use until commit.
                    creds.NewSecret = Convert.ToBase64String(resetPasswordMessage.sharedSecret);
                    ChangeCredsDelegate(creds);
                    replyMessage.state = TwoPCPhases.ready;
                }

                AddToConnectorMessages(MakeConnectorMessageType(replyMessage, m.taskID));
                Task.AddTask(m.taskID, HandleChangePassword, null, null);
            }
            else
            {
                ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "ResetPasswordRequest - unexpected state {0}",
                            twoPCMessage.state);
                throw new CloudConnectorException("Unexpected reset password state");
            }
        }

        private bool RetryOperation(Exception e)
        {
            // Test for a single retry, used by the request methods: true only when the session is
            // found expired and the handler reports that it was renewed.
            return IsSessionExpired(e) && HandleSessionExpired();
        }

        /// <summary>
        /// Returns the HTTP status of a WebException's response, or 0 when the exception is of
        /// another type or carries no response. Every call logs the exception message at debug
        /// level.
        /// </summary>
        public HttpStatusCode GetHttpStatusCodeFromException(Exception e)
        {
            HttpStatusCode httpStatusCode = (HttpStatusCode) 0;
            Logger.Instance.Debug("GetHttpStatusCodeFromException: {0}", e.Message);
            
            if (e is WebException)
            {
                HttpWebResponse response = (HttpWebResponse) ((WebException)e).Response;
                if (response != null)
                {
                    httpStatusCode = response.StatusCode;
                }
            }
            return httpStatusCode;
        }

        /// <summary>
        /// Returns true only when the service answers with success; an exception that is not
        /// followed by a retry is rethrown.
        /// </summary>
        private bool UnregisterService(ServiceType serviceType, byte[] guid)
        {
            UnregisterConnectorRequestType request = new UnregisterConnectorRequestType();
            request.sessionID = sessionId;
            request.organizationId = Config.OrganizationIdentifier;
            request.connector = new ConnectorType();
            request.connector.guid = guid;
            request.connector.serviceType = serviceType;

            try
            {
                ReturnInformationType response = null;
                try
                {
                    response = ConnectorService.unregisterConnector(request);
                }
                catch (System.Exception e)
                {
                    if (RetryOperation(e))
                    {
                        request.sessionID = sessionId;
                        response = ConnectorService.unregisterConnector(request);
                    }
                    else
                    {
                        throw;
                    }
                }

                return (response != null && response.code == ReturnCode.success);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Certificate check that ConnectorService chains into ServicePointManager. A certificate
        /// with no policy errors passes. A certificate with errors passes only when
        /// Config.TrustAllCertificates is set, and then the ignored error is logged at debug level.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain,
                                               SslPolicyErrors sslPolicyErrors)
        {
            if (Config.TrustAllCertificates && sslPolicyErrors != SslPolicyErrors.None)
            {
                ReportEvent(ServiceLogLevel.Debug, MessageId.Debug, "Ignoring certificate error {0}",
                            (sslPolicyErrors.ToString()));
            }

            return (Config.TrustAllCertificates || sslPolicyErrors == SslPolicyErrors.None);
        }

        #endregion
    }
}
