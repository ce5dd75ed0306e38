/*
 * Wraps the connector web service's upgrade calls. RequestUpgrade asks whether an upgrade is
 * offered for this client, and CompleteUpgrade reports how an approved upgrade went. Each method
 * fills a request object from configuration and runtime environment values, then calls the service
 * object returned by ConnectorWS. Any exception is logged and swallowed, and a default-constructed
 * response is returned instead. The constructor sets the service URL from configuration, so it
 * runs before either call.
 */
using System;
using System.Diagnostics;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using log4net;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    public class UpdateWebService
    {
        /// <summary>
        /// Evaluated on every access rather than stored in a field.
        /// </summary>
        private WrappedSynchronizationServicev1 SyncService { get { return ConnectorWS.ConnectorService; } }
        private static readonly ILog gLog = LogManager.GetLogger(typeof (UpdateWebService));
        private static readonly string PRODUCT_ID = "dirsync-win";

        /// <summary>
        /// Null-conditional, so this is null when no credentials are configured, and requests then
        /// carry a null clientId.
        /// </summary>
        private string ConnectorId { get { return DSConfig.Credentials?.Name; } }
        private byte[] OrgId { get { return CloudConnector.Common.Config.OrganizationIdentifier; } }
        private string DoNetFrameworkVersion { get { return Environment.Version.ToString(); } }
        private string OSVersion { get { return Environment.OSVersion.Version.ToString(); } }
        private string OSPlatform { get { return Environment.OSVersion.Platform.ToString(); } }

        public UpdateWebService()
        {
            this.SyncService.Url = CloudConnector.Common.Config.ConnectorServiceUri.AbsoluteUri;
        }
        public RequestUpgradeResponseType RequestUpgrade(bool manualCheck, string currentVersion)
        {
            RequestUpgradeRequestType request = new RequestUpgradeRequestType();
            RequestUpgradeResponseType response = new RequestUpgradeResponseType();

            // A null organization identifier means configuration is not yet loaded, so the service
            // is never called and the caller gets an empty response.
            if (OrgId == null)
            {
                gLog.Info("Wait for connector to complete initialization ");
                return response;
            }

            try
            {
                request.productId = PRODUCT_ID;
                request.organizationId = OrgId;
                request.clientId = ConnectorId;
                request.dotNetFrm = DoNetFrameworkVersion;
                request.osPlatform = OSPlatform;
                request.osVersion = OSVersion;
                request.manualCheck = manualCheck;
                request.version = currentVersion;
                // If this call throws, response keeps the empty object created above, which is
                // what the caller receives.
                response = SyncService.requestUpgrade(request);

            }
            catch (Exception ex)
            {
                gLog.ErrorFormat("Request upgrade failed.\r\nError: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);
            }
            return response;
        }

        /// <summary>
        /// Unlike RequestUpgrade, this does not check OrgId first; requestId identifies the
        /// approved upgrade being reported.
        /// </summary>
        public CompleteUpgradeResponseType CompleteUpgrade(bool successful, string requestId)
        {
            CompleteUpgradeRequestType request = new CompleteUpgradeRequestType();
            CompleteUpgradeResponseType response = new CompleteUpgradeResponseType();

            try
            {
                request.approvedUpgradeRequestId = requestId;
                request.productId = PRODUCT_ID;
                request.clientId = ConnectorId;
                // Each report counts a single install.
                request.installCount = 1;
                request.successful = successful;

                response = SyncService.completeUpgrade(request);
            }
            catch (Exception ex)
            {
                gLog.ErrorFormat("Send upgrade result failed.\r\nError: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);

            }
            return response;
        }
    }
}
