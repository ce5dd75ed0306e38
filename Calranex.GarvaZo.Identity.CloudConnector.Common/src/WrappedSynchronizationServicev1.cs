using System;
using System.Linq;
using System.Text;

using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// This Class Wraps SynchronizationServicev1_0 with thread safety
    /// </summary>
    public class WrappedSynchronizationServicev1 : SynchronizationServicev1_0
    {
        // URL Utility functions
        private string appendURLInfo(string url, string name, string value)
        {
            return (url.IndexOf('?') == -1) ? url + '?' + name + '=' + value : url + '&' + name + '=' + value;
        }

        /// <summary>
        /// Tags the request URL with organization, session and action so each call can be told
        /// apart in server logs. The order is fixed: oid, then sid, then act.
        /// </summary>
        private string appendDebugInfo(string url, string action)
        {
            string res = url;
            // The organization identifier is held as bytes and is turned back into text as UTF-8
            // before being placed in the query.
            if (Config.OrganizationIdentifier != null) res = appendURLInfo(res, "oid", Encoding.UTF8.GetString(Config.OrganizationIdentifier));
            // The session id is only added once one exists, so calls such as login, made before a
            // session is set, carry no sid.
            if (!string.IsNullOrEmpty(ConnectorWS.Instance.SessionId)) res = appendURLInfo(res, "sid", ConnectorWS.Instance.SessionId);
            // The action is always appended, so every request carries at least act.
            res = appendURLInfo(res, "act", action);
            return res;
        }

        /// <summary>
        /// Every SOAP call goes through here. The shared Url property is rewritten for the duration
        /// of a single call, so calls must never overlap on one instance.
        /// </summary>
        private object wrapper(string action, object request)
        {
            // The lock covers the Url rewrite, the Invoke and the restore as one unit. Without it,
            // a second thread could send its request to a URL tagged with the first thread's
            // action, or restore the wrong base URL.
            lock (this)
            {
                // Keep the untagged URL so that tags never pile up across calls.
                string oriUrl = this.Url;
                this.Url = appendDebugInfo(oriUrl, action);
                object result = null;

                try
                {
                    // Invoke takes the SOAP operation name and a single request object. Element 0
                    // of the result array is the response body, which the typed caller casts.
                    object[] oresult = this.Invoke(action, new object[] { request });
                    result = oresult[0];
                }
                finally
                {
                    // Restore the URL even when Invoke throws, or the next call would append a
                    // second set of tags to this one.
                    this.Url = oriUrl;
                }

                return result;
            }
        }

        public WrappedSynchronizationServicev1()
        {
        }

        /// <summary>
        /// Login to Cloud
        /// </summary>
        /// <param name="LoginRequest">Login parameters</param>
        public LoginResponseType login(LoginRequestType LoginRequest)
        {
            return (LoginResponseType)wrapper("login", LoginRequest);
        }

        /// <summary>
        /// Clears the cached host-to-IP entry for the current Url. A failure here is only logged as
        /// a warning and never reaches the caller.
        /// </summary>
        private void CleanHostsMapRecord()
        {
            try
            {
                HostsUtil.ClearHostToIpMap(this.Url);
            }
            catch (Exception e)
            {
                Logger.Instance.Warn(MessageId.DirSyncBase, "Clean host to ip map failed. \n\tMessages: {0}\n\tStackTrace:{1}", 
                    e.Message, e.StackTrace);
            }
        }
        
        /// <summary>
        /// Logout from Cloud
        /// </summary>
        /// <param name="LogoutRequest">Logout parameters</param>
        public ReturnInformationType logout(LogoutRequestType LogoutRequest)
        {
            return (ReturnInformationType)wrapper("logout", LogoutRequest);
        }
        
        /// <summary>
        /// Returns the current configuration
        /// </summary>
        /// <param name="ConfigurationRequest">Information required to load the confguration</param>
        public ConfigurationResponseType getConfiguration(ConfigurationRequestType ConfigurationRequest)
        {
            return (ConfigurationResponseType)wrapper("getConfiguration", ConfigurationRequest);
        }
        
        /// <summary>
        /// Updates the connector configuration
        /// </summary>
        /// <param name="UpdateConfigurationRequest">Information Required to update the configuration</param>
        public ReturnInformationType setConfiguration(UpdateConfigurationRequestType UpdateConfigurationRequest)
        {
            return (ReturnInformationType)wrapper("setConfiguration", UpdateConfigurationRequest);
        }
        
        /// <summary>
        ///     Used to register a connector with a customer.
        /// </summary>
        /// <param name="RegisterConnectorRequest">Information needed to register with a customer.</param>
        public RegisterConnectorResponseType registerConnector(RegisterConnectorRequestType RegisterConnectorRequest)
        {
            return (RegisterConnectorResponseType)wrapper("registerConnector", RegisterConnectorRequest);
        }

        /// <summary>
        ///     Unregisters the connector. This informs the cloud the connector no longer needs access.  This will also revoke pending sessions.
        /// </summary>
        /// <param name="UnregisterConnectorRequest">security token parameters.</param>
        public ReturnInformationType unregisterConnector(UnregisterConnectorRequestType UnregisterConnectorRequest)
        {
            return (ReturnInformationType)wrapper("unregisterConnector", UnregisterConnectorRequest);
        }
        
        /// <summary>
        ///     Resets the connector's secret and returns the new secret to the connector.
        /// </summary>
        /// <param name="ResetConnectorSecretRequest">password reset request parameters.</param>
        public ResetPasswordMessageResponseType resetConnectorSecret(ConnectorInitiatedResetPasswordMessageType ResetConnectorSecretRequest)
        {
            return (ResetPasswordMessageResponseType)wrapper("resetConnectorSecret", ResetConnectorSecretRequest);
        }
        
        /// <summary>
        /// Synchronization message exchange service calls
        /// </summary>
        /// <param name="ConnectorMessages">batch of connector messages.</param>
        public ServiceMessageType[] exchangeMessages(ConnectorMessagesType ConnectorMessages)
        {
            return (ServiceMessageType[])wrapper("exchangeMessages", ConnectorMessages);
        }

        /// <summary>
        /// Retrieve the status of a current import
        /// </summary>
        /// <param name="GetImportStatusRequest">request parameters.</param>
        public GetImportStatusResponseType getImportStatus(GetImportStatusRequestType GetImportStatusRequest)
        {
            return (GetImportStatusResponseType)wrapper("getImportStatus", GetImportStatusRequest);
        }
        
        /// <summary>
        /// Retrieve the organizations a connector is registered with
        /// </summary>
        /// <param name="OrganizationRequest">request parameters.</param>
        public OrganizationResponseType getOrganizations(OrganizationRequestType OrganizationRequest)
        {
            return (OrganizationResponseType)wrapper("getOrganizations", OrganizationRequest);
        }
        
        /// <summary>
        /// Retrieve a connector's directory information tree.
        /// </summary>
        /// <param name="DITRequest">request parameters.</param>
        public DITResponseType getDIT(DITRequestType DITRequest)
        {
            return (DITResponseType)wrapper("getDIT", DITRequest);
        }
        
        /// <summary>
        /// Update a connector's directory information tree.
        /// </summary>
        /// <param name="UpdateDITRequest">request parameters.</param>
        public DITReturnInformationType setDIT(UpdateDITRequestType UpdateDITRequest)
        {
            return (DITReturnInformationType)wrapper("setDIT", UpdateDITRequest);
        }
        
        /// <summary>
        /// Retrieve a connector's directory information tree configuration.
        /// </summary>
        /// <param name="DITConfigRequest">request parameters.</param>
        public DITConfigResponseType getDITConfig(DITConfigRequestType DITConfigRequest)
        {
            return (DITConfigResponseType)wrapper("getDITConfig", DITConfigRequest);
        }
        
        /// <summary>
        /// Update a connector's directory information tree configuration.
        /// </summary>
        /// <param name="UpdateDITConfigRequest">configuration parameters.</param>
        public DITReturnInformationType setDITConfig(UpdateDITConfigRequestType UpdateDITConfigRequest)
        {
            return (DITReturnInformationType)wrapper("setDITConfig", UpdateDITConfigRequest);
        }
        
        /// <summary>
        /// Send command to service
        /// </summary>
        /// <param name="ServiceCommandRequest">command parameters.</param>
        public ReturnInformationType sendServiceCommand(ServiceCommandRequestType ServiceCommandRequest)
        {
            return (ReturnInformationType)wrapper("sendServiceCommand", ServiceCommandRequest);
        }
        
        /// <summary>
        /// Retrieve information about a service
        /// </summary>
        /// <param name="ServiceInformationRequest">request parameters.</param>
        public ServiceInformationResponseType getServiceInformation(ServiceInformationRequestType ServiceInformationRequest)
        {
            return (ServiceInformationResponseType)wrapper("getServiceInformation", ServiceInformationRequest);
        }
        
        /// <summary>
        /// Retrieve the service log messages
        /// </summary>
        /// <param name="LogMessagesRequest">request parameters.</param>
        public LogMessagesResponseType getLogMessages(LogMessagesRequestType LogMessagesRequest)
        {
            return (LogMessagesResponseType)wrapper("getLogMessages", LogMessagesRequest);
        }
        
        /// <summary>
        /// Upload log messages for a connector
        /// </summary>
        /// <param name="LogMessagesRequest">request parameters.</param>
        public ReturnInformationType setLogMessages(ConnectorLogMessagesRequestType LogMessagesRequest)
        {
            return (ReturnInformationType)wrapper("setLogMessages", LogMessagesRequest);
        }
        
        /// <summary>
        /// Send a notification message
        /// </summary>
        /// <param name="NotificationRequest">request parameters.</param>
        public ReturnInformationType sendNotification(NotificationRequestType NotificationRequest)
        {
            return (ReturnInformationType)wrapper("sendNotification", NotificationRequest);
        }
        
        /// <summary>
        /// Get the notification configuration
        /// </summary>
        /// <param name="NotificationConfigurationRequest">request parameters.</param>
        public NotificationConfigurationResponseType getNotificationConfiguration(NotificationConfigurationRequestType NotificationConfigurationRequest)
        {
            return (NotificationConfigurationResponseType)wrapper("getNotificationConfiguration", NotificationConfigurationRequest);
        }
        
        /// <summary>
        /// Set a notification's configuration
        /// </summary>
        /// <param name="UpdateNotificationConfigurationRequest">request parameters.</param>
        public ReturnInformationType setNotificationConfiguration(UpdateNotificationConfigurationRequestType UpdateNotificationConfigurationRequest)
        {
            return (ReturnInformationType)wrapper("setNotificationConfiguration", UpdateNotificationConfigurationRequest);
        }
        
        /// <summary>
        /// Get the Single Sign-On Information for an Organization.
        /// </summary>
        /// <param name="SSOInformationRequest">request parameters.</param>
        public SSOInformationResponseType getSSOInformation(SSOInformationRequestType SSOInformationRequest)
        {
            return (SSOInformationResponseType)wrapper("getSSOInformation", SSOInformationRequest);
        }

        /// <summary>
        /// Get the Available NT domains in the AD forrest.
        /// </summary>
        /// <param name="DomainRequest">retrieval parameters.</param>
        public DomainResponseType getDomains(DomainRequestType DomainRequest)
        {
            return (DomainResponseType)wrapper("getDomains", DomainRequest);
        }
        
        /// <summary>
        /// Bind a connector instance to a connector.
        /// </summary>
        /// <param name="BindRequest">bind paramters.</param>
        public BindResponseType bind(BindRequestType BindRequest)
        {
            return (BindResponseType)wrapper("bind", BindRequest);
        }

        /// <summary>
        /// Set the extended domain's priority.
        /// </summary>
        /// <param name="DomainPriorityRequest">domainPriority.</param>
        public ReturnInformationType setDomainPriority(DomainPriorityRequestType DomainPriorityRequest)
        {
            return (ReturnInformationType)wrapper("setDomainPriority", DomainPriorityRequest);
        }

        /// <summary>
        /// Get sync control
        /// </summary>
        public SyncControlResponseType getSyncControl(SyncControlRequestType SyncControlRequest)
        {
            return (SyncControlResponseType)wrapper("getSyncControl", SyncControlRequest);
        }

        /// <summary>
        /// Same pattern as getSyncControl: sends the setSyncControl operation through the tagged,
        /// locked wrapper.
        /// </summary>
        public ReturnInformationType setSyncControl(updateSyncControlRequestType updateSyncControlRequest)
        {
            return (ReturnInformationType)wrapper("setSyncControl", updateSyncControlRequest);
        }

        /// <summary>
        /// Verify the attrExpr
        /// </summary>
        /// <returns>VerifyAttrExprResponseType</returns>
        public VerifyAttrExprResponseType verifyAttrExpr(VerifyAttrExprRequestType verifyAttrExprRequest)
        {
            return (VerifyAttrExprResponseType)wrapper("verifyAttrExpr", verifyAttrExprRequest);
        }

        /// <summary>
        /// Sampling the attrExpr
        /// </summary>
        /// <returns>samplingAttrExprResponseType</returns>
        public SamplingAttrExprResponseType samplingAttrExpr(SamplingAttrExprRequestType samplingAttrExprRequest)
        {
            return (SamplingAttrExprResponseType)wrapper("samplingAttrExpr", samplingAttrExprRequest);
        }

        /// <summary>
        /// Get metadata about attrExpr
        /// </summary>
        /// <returns>GetAttrExprMetaResponseType</returns>
        public GetAttrExprMetaResponseType getAttrExprMeta(GetAttrExprMetaRequestType getAttrExprMetaRequestType)
        {
            return (GetAttrExprMetaResponseType)wrapper("getAttrExprMeta", getAttrExprMetaRequestType);
        }

        /// <summary>
        /// Request to download package in case of upgrade
        /// </summary>
        /// <returns>RequestUpgradeResponseType</returns>
        public RequestUpgradeResponseType requestUpgrade(RequestUpgradeRequestType requestUpgradeRequestType)
        {
            return (RequestUpgradeResponseType)wrapper("requestUpgrade", requestUpgradeRequestType);
        }

        /// <summary>
        /// Notify cloud that upgrade completes
        /// </summary>
        /// <returns>CompleteUpgradeResponseType</returns>
        public CompleteUpgradeResponseType completeUpgrade(CompleteUpgradeRequestType completeUpgradeRequestType)
        {
            return (CompleteUpgradeResponseType)wrapper("completeUpgrade", completeUpgradeRequestType);
        }
    }
}
