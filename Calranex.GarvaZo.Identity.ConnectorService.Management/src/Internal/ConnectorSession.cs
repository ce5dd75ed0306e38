/*
 * Manages one login session with a SOAP directory-sync service and wraps every service call the
 * connector makes. The first constructor looks up SSO details for the user's email, and the second
 * logs in at once. Every request method puts the shared SessionId, and usually OrgId, into a
 * request and calls the shared SyncService client. Any thrown exception goes through
 * ConvertException, and the returned status goes through CheckReturnInfo, which turns failure
 * codes into typed exceptions. The session id and the client live on ConnectorWS rather than on
 * this object, so every ConnectorSession instance reads and changes the same values.
 */
using System;
using System.Text;
using System.Net;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using System.Web.Services.Protocols;
using System.Web;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
    /// <summary>
    /// Represents a connection between a connector and the cloud. Each session must be initiated by
    /// attempting a Login with a username and password.
    /// </summary>
    internal class ConnectorSession : IConnectorSession, IDisposable {
        
        // Expr Meta
        private static readonly string EXPR_PROVIDER = "antlr"; // provider for attribute filters
        /// <summary>
        /// Both expression constants are sent unchanged with every verify, sampling, metadata and
        /// configuration request, so the service reads filters under this provider and syntax
        /// version.
        /// </summary>
        private static readonly int EXPR_VERSION = 1;           // syntax version of attribute filters
        
        /// <summary>
        /// Supplies the service URI, locale, version, connector id and user email that the
        /// constructors and Login read; Reset throws while it is null.
        /// </summary>
        private ConnectorManager connectorManager;
        /// <summary>
        /// False unless GetSSOInformation receives a response that says otherwise.
        /// </summary>
        private bool federatedSSO;
        private string ssoRedirectURL;
        /// <summary>
        /// The first constructor does not reset this field, so it stays null unless the SSO lookup
        /// returns a response.
        /// </summary>
        private string sloRedirectURL;
        private string ssoCookieName;
        /// <summary>
        /// Filled from the login response; empty or null until a Login call succeeds.
        /// </summary>
        private string userName;
        private string globalSsoURL;
        private string scimMeURL;
        private string authorizeURL;
        private string authorizeURLWithOrg;

        /// <summary>
        /// Constructor responsible for initializing a new ConnectorSession.
        /// </summary>
        /// <param name="connectorManager">A ConnectorManager object that holds session details</param>
        internal ConnectorSession(ConnectorManager connectorManager) {
            // The manager is stored first because every later step reads it.
            this.connectorManager = connectorManager;
            // Points the shared client at the manager's URI; GetSSOInformation may replace this
            // URL with one supplied by the service.
            this.SyncService.Url = this.connectorManager.ServiceUri.AbsoluteUri;
            int timeout = Config.SoapTimeout;
            // The timeout is applied only when positive; zero or a negative setting leaves the
            // client's existing timeout.
            if (timeout > 0) {
                this.SyncService.Timeout = timeout;
            }
            // UserEmail must be set before GetSSOInformation runs, because both hashes are derived
            // from it; a null email fails when ToLower is called on it during hashing.
            UserEmail = this.connectorManager.UserEmail;
            OrgId = Config.OrganizationIdentifier;
            // Starting every SSO field at an empty string means the properties return "" rather
            // than null when the lookup gets no response.
            federatedSSO = false;
            ssoRedirectURL = string.Empty;
            ssoCookieName = string.Empty;
            globalSsoURL = string.Empty;
            scimMeURL = string.Empty;
            userName = string.Empty;
            authorizeURLWithOrg = string.Empty;
            authorizeURL = string.Empty;

            // This is a network call made inside the constructor, so service errors reach the
            // caller as converted exceptions and no session object is returned.
            GetSSOInformation();
        }


        /// <summary>
        /// Construct a session and log in with a user id and secret.
        /// </summary>
        /// <param name="connectorManager">Connector manager responsible for tracking the connector id</param>
        /// <param name="userid">Login user id</param>
        /// <param name="secret">Login secret</param>
        internal ConnectorSession(ConnectorManager connectorManager, string userid, byte[] secret) {
            // This path skips the SSO lookup and leaves UserEmail unset, so the SSO properties
            // stay null.
            this.connectorManager = connectorManager;
            this.SyncService.Url = this.connectorManager.ServiceUri.AbsoluteUri;
            int timeout = Config.SoapTimeout;
            if (timeout > 0) {
                this.SyncService.Timeout = timeout;
            }
            OrgId = Config.OrganizationIdentifier;
            // Logging in here means a rejected user id or secret surfaces as an exception from the
            // constructor.
            Login(userid, secret);
        }

        /// <summary>
        /// Points the client back at the manager's URI, which drops any syncServiceURL chosen by
        /// the SSO lookup, and appends "?" plus the org id to both redirect URLs. For example,
        /// "X&amp;email=a%40b.com" with orgId "42" becomes "X&amp;email=a%40b.com?42", and each
        /// further call appends another suffix.
        /// </summary>
        public void Reset(string orgId){
            if (connectorManager == null) {
                throw new Exception("the ConnectorSession has not been initialized");
            }
            this.SyncService.Url = connectorManager.ServiceUri.AbsoluteUri;
            ssoRedirectURL = ssoRedirectURL + "?" + orgId;
            sloRedirectURL = sloRedirectURL + "?" + orgId;
        }

        /// <summary>
        /// Represents the organization id in byte format
        /// </summary>
        public byte[] OrgId {
            // Set from configuration by both constructors; most requests send it as
            // organizationId, and Login sends it only when it is non-null.
            get;
            set;
        }
        
        /// <summary>
        /// Represents the user name in email format
        /// </summary>
        public string UserEmail {
            get;
            set;
        }

        #region public properties
        /// <summary>
        /// Represents whether or not the login is termined.
        /// </summary>
        public bool IsTerminated {
            // Derived from the shared session id, so it is true before any login, after Logout,
            // after a sessionExpired code and after any SOAP fault passes through
            // ConvertException.
            get {
                return SessionId == null;
            }
        }

        public bool IsFederatedSSO {
            get {
                return federatedSSO;
            }
        }

        /// <summary>
        /// Holds the service's SSO URL with an encoded email parameter added; Reset may append an
        /// org id query.
        /// </summary>
        public string SSORedirectURL {
            get {
                return ssoRedirectURL;
            }
        }

        public string SLORedirectURL {
            get {
                return sloRedirectURL;
            }
        }

        public string GlobalSSORedirectURL {
            get {
                return globalSsoURL;
            }
        }

        public string AuthorizationCodeURL {
            get {
                return authorizeURL;
            }
        }

        public string AuthorizationCodeURLWithOrg {
            get {
                return authorizeURLWithOrg;
            }
        }

        /// <summary>
        /// Returned exactly as the service sent it; no email parameter is added.
        /// </summary>
        public string ScimMeURL {
            get {
                return scimMeURL;
            }
        }

        public string SSOCookieName {
            get {
                return ssoCookieName;
            }
        }

        public string UserName {
            get {
                return userName;
            }
        }

        /// <summary>
        /// Kept on ConnectorWS.Instance, so clearing it here ends the session for every object that
        /// reads the same instance.
        /// </summary>
        private string SessionId {
            get {
                return ConnectorWS.Instance.SessionId;
            }
            set {
                ConnectorWS.Instance.SessionId = value;
            }
        }

        /// <summary>
        /// Every request goes through this shared client, so the Url, Timeout and CookieContainer
        /// changes made by this class affect all other users of ConnectorWS.ConnectorService.
        /// </summary>
        private WrappedSynchronizationServicev1 SyncService {
            get {
                return ConnectorWS.ConnectorService;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Return a DirSyncContext associated with this session.
        /// </summary>
        /// <returns>DirSyncContext object</returns>
        public IDirSyncContext GetDirSyncContext() {
            // Each call returns a new context bound to this session.
            return new DirSyncContext(this);
        }
        /// <summary>
        /// Returns one Organization per entry in the response, in the order the service sent them;
        /// an empty array gives an empty list.
        /// </summary>
        public IList<IOrganization> GetOrganizations() {
            OrganizationRequestType request = new OrganizationRequestType();
            request.sessionID = SessionId;
            OrganizationResponseType response = null;
            try {
                response = SyncService.getOrganizations(request);
            } catch (Exception e) {
                throw ConvertException(e);
            }
            // The status is checked before the organizations array is read, so a failure code
            // throws before any entries are used.
            CheckReturnInfo(response.returnInfo);
            IList<IOrganization> organizations = new List<IOrganization>(response.organizations.Length);
            for(int i=0; i < response.organizations.Length; ++i){
                organizations.Add(new Organization(response.organizations[i].organizationId, response.organizations[i].name));
            }
            return organizations;
        }

        /// <summary>
        /// Login using an SSO token and the browser's cookies.
        /// </summary>
        /// <param name="token">SSO token</param>
        /// <param name="cookieHeader">Cookie header to pass along</param>
        public void SSOLogin(string token, string cookieHeader) {
            // Sends an empty user and a null secret so the service authenticates with the token
            // and the forwarded cookies instead.
            Login(string.Empty, null, token, cookieHeader);
        }

        public string OAuthCodeLogin(string code, string cookieHeader)
        {
            // The only login path that returns a value: the org id from the response, which the
            // core Login reads only when an OAuth code is present.
            return Login(string.Empty, null, null, cookieHeader, code);
        }

        /// <summary>
        /// Login using a username/password.
        /// </summary>
        /// <param name="userid">Username/ID</param>
        /// <param name="password">Login secret</param>
        public void Login(string userid, string password) {
            // The password is sent as its UTF-8 bytes through the same path as the byte-array
            // overload.
            Login(userid, Encoding.UTF8.GetBytes(password), String.Empty, string.Empty);
        }

        /// <summary>
        /// Login using a user id and secret.
        /// </summary>
        /// <param name="userid">Login user id</param>
        /// <param name="secret">Login secret</param>
        public void Login(string userid, byte[] secret) {
            Login(userid, secret, String.Empty, String.Empty);
        }

        /// <summary>
        /// Terminates the login session.
        /// </summary>
        public void Logout() {
            // The old id is copied into the request before the shared id is cleared, so the
            // session counts as terminated even if the logout call then fails.
            LogoutRequestType request = new LogoutRequestType();
            request.sessionID = SessionId;
            SessionId = null;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.logout(request);
            } catch (Exception e) {
                throw ConvertException(e);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Disposes the current session.
        /// </summary>
        public void Dispose() {
            // Logs out only when a session exists; if Logout throws, the shared client is not
            // cleared.
            if (SessionId != null) {
                Logout();
            }
            if (this.SyncService != null) {
                // Clearing the shared client affects every other session that uses ConnectorWS.
                ConnectorWS.ConnectorService = null;
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Maps an HTTP status to a typed exception; for example a 404 becomes
        /// NoSuchOrganizationException. Any status not listed returns null, so ConvertException
        /// falls back to a generic ServiceException.
        /// </summary>
        internal ServiceException ConvertWebException(WebException e) {
            HttpStatusCode statusCode = ConnectorWS.Instance.GetHttpStatusCodeFromException(e);
            switch (statusCode) {
                case HttpStatusCode.Unauthorized:
                    return new SessionExpiredException("Session Expired", e, null);
                case HttpStatusCode.Forbidden:
                    return new PermissionDeniedException("Permission Denied", e, null);
                case HttpStatusCode.NotFound:
                    return new NoSuchOrganizationException("No Organization", e, null);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert a framework exception into an exception which has been defined for external consumption.
        /// </summary>
        /// <param name="e">Exception object which could not be caught and identified at runtime.</param>
        /// <returns>ServiceException object.</returns>
        internal ServiceException ConvertException(Exception e) {
            // The exception's own message is preferred; the SOAP branch replaces it only when it
            // is empty.
            string message = e.Message;
            if (e is ServiceException) {
                // An exception that is already converted passes through unchanged, so an exception
                // converted twice is not wrapped again.
                return (ServiceException)e;
            } else if (e is SoapException) {
                // Any SOAP fault ends the shared session, whatever the fault type.
                SessionId = null;
                SoapException soapException = (SoapException)e;
                // Detail is parsed only when it has a first child; without one, control falls
                // through to the generic ServiceException at the end.
                if (soapException.Detail != null && soapException.Detail.FirstChild != null) {
                    string fault = soapException.Detail.FirstChild.LocalName;
                    ReturnInformationType response = new ReturnInformationType();
                    // These defaults remain for any element the fault detail does not supply, so
                    // code keeps its zero value when no readable code element appears.
                    response.code = 0;
                    response.serviceCode = null;
                    response.message = null;
                    // Child elements are matched by local name only, so namespace prefixes do not
                    // matter; unknown names are skipped and a repeated name overwrites the earlier
                    // value.
                    foreach (XmlNode node in soapException.Detail.FirstChild.ChildNodes) {
                        switch (node.LocalName) {
                            case "code":
                                try {
                                    // Text that does not name a ReturnCode member is ignored,
                                    // which leaves the earlier code value in place.
                                    response.code = (ConnectorWebServiceV1.ReturnCode)Enum.Parse(typeof(ConnectorWebServiceV1.ReturnCode), node.InnerText);
                                } catch (Exception) {
                                }
                                break;
                            case "serviceCode":
                                response.serviceCode = node.InnerText;
                                break;
                            case "message":
                                response.message = node.InnerText;
                                break;
                            default:
                                break;
                        }
                    }
                    // An empty exception message falls back to the detail message and then to the
                    // code's name.
                    if (string.IsNullOrEmpty(message)) {
                        if (!string.IsNullOrEmpty(response.message)) {
                            message = response.message;
                        } else {
                            message = ((Enum)response.code).ToString();
                        }
                    }
                    IReturnInformation returnInfo = new ReturnInformation(response);
                    // The detail element's name picks the exception type; ServiceFault and any
                    // unrecognized name both give a plain ServiceException carrying the parsed
                    // return information.
                    switch (fault) {
                        case "SessionExpiredFault":
                            return new SessionExpiredException(message, e, returnInfo);
                        case "PermissionDeniedFault":
                            return new PermissionDeniedException(message, e, returnInfo);
                        case "NoSuchOrganizationFault":
                            return new NoSuchOrganizationException(message, e, returnInfo);
                        case "ServiceFault":
                            return new ServiceException(message, e, returnInfo);
                        default:
                            return new ServiceException(message, e, returnInfo);
                    }
                }
            } else if ( e is WebException){
                // A WebException with an unmapped status falls through to the generic exception
                // below.
                ServiceException ser = ConvertWebException((WebException)e);
                if (ser != null) {
                    return ser;
                }
            }
            // Reached for any other exception type, and for SOAP faults without detail, with the
            // original exception kept as the cause.
            return new ServiceException(message, e);
        }

        /// <summary>
        /// Check the status of the operation return, and throw an exception accordingly.
        /// </summary>
        /// <param name="webReturnInfo">ReturnInformationType object.</param>
        internal void CheckReturnInfo(ReturnInformationType webReturnInfo) {
            // successWithErrors counts as success, so callers must inspect the response to find
            // which items failed.
            if (webReturnInfo.code != ConnectorWebServiceV1.ReturnCode.success && webReturnInfo.code != ConnectorWebServiceV1.ReturnCode.successWithErrors) {
                // The service message is preferred; when it is empty the code's name is used, so
                // noSuchDomain with no message gives "noSuchDomain".
                string  message = null;
                if (!string.IsNullOrEmpty(webReturnInfo.message)) {
                    message = webReturnInfo.message;
                } else {
                    message = ((Enum)webReturnInfo.code).ToString();
                }
                IReturnInformation returnInfo = new ReturnInformation(webReturnInfo);
                switch (webReturnInfo.code) {
                    case ConnectorWebServiceV1.ReturnCode.failure:
                        throw new ServiceFailureException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.permissionDenied:
                        throw new PermissionDeniedException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.sessionExpired:
                        // The shared session id is cleared before throwing so IsTerminated turns
                        // true, unlike the other failure codes, which leave the session in place.
                        SessionId = null;
                        throw new SessionExpiredException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.noSuchOrganization:
                        throw new NoSuchOrganizationException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.notSupported:
                        throw new UnsupportedVersionException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.noSuchDomain:
                        throw new NoSuchDomainException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.noSuchConnector:
                        throw new NoSuchConnectorException(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.noSuchCICluster:
                        throw new NoSuchCIClusterExecption(message, returnInfo);
                    case ConnectorWebServiceV1.ReturnCode.ciClusterMismatch:
                        throw new CIClusterMismatchExecption(message, returnInfo);

                        // codes that has not been handled yet
                    case ConnectorWebServiceV1.ReturnCode.alreadyExist:
                    case ConnectorWebServiceV1.ReturnCode.authenticationFailed:
                    case ConnectorWebServiceV1.ReturnCode.invalid:
                    case ConnectorWebServiceV1.ReturnCode.ioError:
                    case ConnectorWebServiceV1.ReturnCode.licenseExpired:
                    case ConnectorWebServiceV1.ReturnCode.noData:
                    case ConnectorWebServiceV1.ReturnCode.noPendingResetPassword:
                    case ConnectorWebServiceV1.ReturnCode.noSynchronizer:
                    case ConnectorWebServiceV1.ReturnCode.pendingResetPassword:
                    case ConnectorWebServiceV1.ReturnCode.tooMany:
                    case ConnectorWebServiceV1.ReturnCode.unimplemented:
                    case ConnectorWebServiceV1.ReturnCode.versionMismatch:
                    case ConnectorWebServiceV1.ReturnCode.invalidWebexAccessToken:
                    case ConnectorWebServiceV1.ReturnCode.noSuchIdStore:
                    case ConnectorWebServiceV1.ReturnCode.connectorMaxVersionUnsupported:
                    case ConnectorWebServiceV1.ReturnCode.connectorUserNotManager:
                    case ConnectorWebServiceV1.ReturnCode.connectorDirectoryFilterNotDefined:
                    // The listed codes and any other value all produce a plain ServiceException
                    // carrying the return information.
                    default:
                        throw new ServiceException(message, returnInfo);
                }
            }
        }

        /// <summary>
        /// The command object is placed in the request's Item field unchanged, together with the
        /// service type, session and org id.
        /// </summary>
        internal void SendServiceCommand(ConnectorWebServiceV1.ServiceType serviceType, Object command, String commandName) {
            ServiceCommandRequestType request = new ServiceCommandRequestType();
            request.sessionID = SessionId;
            request.serviceType = serviceType;
            request.organizationId = OrgId;
            request.Item = command;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.sendServiceCommand(request);
            } catch (Exception e) {
                throw ConvertException(e);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Registers the connector's guid, name and service type under the org, linked to the given
        /// on-premises identity store id.
        /// </summary>
        internal RegisterConnectorResponseType RegisterConnector(ConnectorWebServiceV1.ServiceType serviceType, byte[] connectorGuid, string connectorName, byte[] onPremIdentityStoreId) {
            RegisterConnectorRequestType request = new RegisterConnectorRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.connector = new ConnectorWebServiceV1.ConnectorType();
            request.connector.guid = connectorGuid;
            request.connector.name = connectorName;
            request.connector.serviceType = serviceType;
            request.onPremIdentityStoreId = onPremIdentityStoreId;
            RegisterConnectorResponseType response = null;
            try {
                response = SyncService.registerConnector(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            // The manager's URI is saved to configuration only after a successful registration and
            // only when none is stored yet, so an existing stored URI is never replaced here.
            if (Config.ConnectorServiceUri == null) {
                Config.ConnectorServiceUri = this.connectorManager.ServiceUri;
                Config.Save();
            }
            return response;
        }

        /// <summary>
        /// Identifies the connector by guid and service type only; no name is sent.
        /// </summary>
        internal void UnregisterConnector(ConnectorWebServiceV1.ServiceType serviceType, byte[] connectorGuid) {
            UnregisterConnectorRequestType request = new UnregisterConnectorRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.connector = new ConnectorWebServiceV1.ConnectorType();
            request.connector.guid = connectorGuid;
            request.connector.serviceType = serviceType;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.unregisterConnector(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// This request carries only the session and the service type, with no organization id.
        /// </summary>
        internal ResetPasswordMessageResponseType ResetConnectorSecret(ConnectorWebServiceV1.ServiceType serviceType) {
            ConnectorInitiatedResetPasswordMessageType request = new ConnectorInitiatedResetPasswordMessageType();
            request.sessionID = SessionId;
            request.serviceType = serviceType;
            ResetPasswordMessageResponseType response = null;
            try {
                response = SyncService.resetConnectorSecret(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }


        /// <summary>
        /// Returns the full response so callers can read the domains and the return information.
        /// </summary>
        internal DomainResponseType GetDomains() {
            DomainRequestType request = new DomainRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            DomainResponseType response = null;
            try {
                response = SyncService.getDomains(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// The newBinding flag is passed through as given for the service to interpret.
        /// </summary>
        internal BindResponseType Bind(ConnectorWebServiceV1.SyncDomain domain, bool newBinding) {
            BindRequestType request = new BindRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.domain = domain;
            request.newBinding = newBinding;
            BindResponseType response = null;
            try {
                response = SyncService.bind(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// The domain array is sent exactly as given, in the caller's order.
        /// </summary>
        internal void SetDomainPriority(ConnectorWebServiceV1.SyncDomain[] domainList ) {
            DomainPriorityRequestType request = new DomainPriorityRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.domains = domainList;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.setDomainPriority(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Reads the sync control for the session's org; the matching setter is SetSyncControl.
        /// </summary>
        internal SyncControlResponseType GetSyncControl() {
            SyncControlRequestType request = new SyncControlRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            SyncControlResponseType response = null;
            try {
                response = SyncService.getSyncControl(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// Writes the whole sync control object in one request.
        /// </summary>
        internal void SetSyncControl(ConnectorWebServiceV1.SyncControl syncControl) {
            updateSyncControlRequestType request = new updateSyncControlRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.syncControl = syncControl;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.setSyncControl(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Always uses the dirSync service type, whatever connector type the session belongs to.
        /// </summary>
        internal VerifyAttrExprResponseType VerifyAttrExpr(String expression) {
            VerifyAttrExprRequestType request = new VerifyAttrExprRequestType {
                sessionID = SessionId,
                organizationId = OrgId,
                serviceType = ConnectorWebServiceV1.ServiceType.dirSync,
                exprProvider = EXPR_PROVIDER,
                exprVersion = EXPR_VERSION,
                
                expr = expression,
            };
            VerifyAttrExprResponseType response = null;
            try {
                response = SyncService.verifyAttrExpr(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }
        
        /// <summary>
        /// Each dictionary pair becomes one key/value entry in the dictionary's enumeration order;
        /// an empty dictionary sends an empty array, and a null one throws before any request is
        /// made.
        /// </summary>
        internal SamplingAttrExprResponseType SamplingAttrExpr(String expression, IDictionary<string, string> props) {
            SamplingAttrExprRequestType request = new SamplingAttrExprRequestType {
                sessionID = SessionId,
                organizationId = OrgId,
                serviceType = ConnectorWebServiceV1.ServiceType.dirSync,
                exprProvider = EXPR_PROVIDER,
                exprVersion = EXPR_VERSION,
                
                expr = expression,
            };
            List<SamplingAttrExprRequestTypeEntry> entries = new List<SamplingAttrExprRequestTypeEntry>();
            foreach(KeyValuePair<string,string> kvp in props){
                SamplingAttrExprRequestTypeEntry entry = new SamplingAttrExprRequestTypeEntry();
                entry.key = kvp.Key;
                entry.value = kvp.Value;
                entries.Add(entry);
            }
            request.entries = entries.ToArray();
            SamplingAttrExprResponseType response = null;
            try {
                response = SyncService.samplingAttrExpr(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// Asks for the metadata of the expression provider and version set in the constants, for
        /// dirSync only.
        /// </summary>
        internal GetAttrExprMetaResponseType GetAttrExprMeta() {
            GetAttrExprMetaRequestType request = new GetAttrExprMetaRequestType {
                sessionID = SessionId,
                organizationId = OrgId,
                serviceType = ConnectorWebServiceV1.ServiceType.dirSync,
                exprProvider = EXPR_PROVIDER,
                exprVersion = EXPR_VERSION,
            };
            GetAttrExprMetaResponseType response = null;
            try {
                response = SyncService.getAttrExprMeta(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// Unlike the expression calls, the service type comes from the caller; the expression
        /// provider and version are still sent.
        /// </summary>
        internal ConfigurationResponseType GetConfiguration(ConnectorWebServiceV1.ServiceType serviceType) {
            ConfigurationRequestType request = new ConfigurationRequestType {
                sessionID = SessionId,
                organizationId = OrgId,
                serviceType = serviceType,
                exprProvider = EXPR_PROVIDER,
                exprVersion = EXPR_VERSION,
            };
            ConfigurationResponseType response = null;
            try {
                response = SyncService.getConfiguration(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }

        /// <summary>
        /// Replaces the configuration for the given service type with the object supplied.
        /// </summary>
        internal void SetConfiguration(ConnectorWebServiceV1.ServiceType serviceType, ConfigurationType configuration) {
            UpdateConfigurationRequestType request = new UpdateConfigurationRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.serviceType = serviceType;
            request.configuration = configuration;
            ReturnInformationType returnInfo = null;
            try {
                returnInfo = SyncService.setConfiguration(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Sends the log messages under the dirSync service type for the session's org.
        /// </summary>
        internal void SetLogMessages(LogMessage[] logs) {
            ConnectorLogMessagesRequestType request = new ConnectorLogMessagesRequestType();
            request.organizationId = OrgId;
            request.sessionID = SessionId;
            request.serviceType = ConnectorWebServiceV1.ServiceType.dirSync;
            request.messages = logs;
            // This placeholder is always replaced by the call result or abandoned when the call
            // throws.
            ReturnInformationType returnInfo = new ReturnInformationType();
            try {
                returnInfo = SyncService.setLogMessages(request);
            } catch (Exception ex) {
                throw ConvertException(ex);
            }
            CheckReturnInfo(returnInfo);
        }

        /// <summary>
        /// Returns the service's information for one service type after the usual status check.
        /// </summary>
        internal ServiceInformationResponseType GetServiceInformation(ConnectorWebServiceV1.ServiceType serviceType)
        {

            ServiceInformationRequestType request = new ServiceInformationRequestType();
            request.sessionID = SessionId;
            request.organizationId = OrgId;
            request.serviceType = serviceType;
            ServiceInformationResponseType response = null;
            try
            {
                response = SyncService.getServiceInformation(request);
            }
            catch (Exception ex)
            {
                throw ConvertException(ex);
            }
            this.CheckReturnInfo(response.returnInfo);
            return response;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Core login used by every other login overload; the user id, secret, token and OAuth code
        /// are copied into the request as given, and optional fields are added only when set.
        /// </summary>
        private string Login(string userid, byte[] secret, string token, string cookieHeader, string oauthCode) {
            LoginRequestType loginReq = new LoginRequestType();
            loginReq.user = userid;
            loginReq.secret = secret;
            loginReq.token = token;
            loginReq.code = oauthCode;
            // Stays empty unless the login uses an OAuth code.
            string orgId = string.Empty;

            // Locale, version, connector guid and org id are each sent only when they are
            // non-null.
            if (connectorManager.Locale != null) {
                loginReq.locale = connectorManager.Locale;
            }
            if (connectorManager.Version != null) {
                loginReq.version = connectorManager.Version;
            }
            if (connectorManager.ConnectorId != null) {
                loginReq.guid = connectorManager.ConnectorId;
            }
            if (OrgId != null) {
                loginReq.organizationId = OrgId;
            }
            LoginResponseType response = null;
            // A fresh cookie container per login means cookies from an earlier login are not sent
            // again.
            this.SyncService.CookieContainer = new System.Net.CookieContainer();
            if (!string.IsNullOrEmpty(cookieHeader)) {
                Uri uri = connectorManager.ServiceUri;
                // Splits a header such as "a=1; b=2" into cookies a="1" and b="2". For " b=2" the
                // name is " b", the value is Substring(3) = "2", and both are trimmed. "t=x=y"
                // keeps value "x=y", and a bare "flag" gets an empty value.
                foreach (string keyValue in cookieHeader.Split(';')) {
                    string name = keyValue.Split('=')[0];
                    string value = (keyValue.Length > name.Length) ? keyValue.Substring(name.Length + 1) : String.Empty;
                    try {
                        // Each cookie is scoped to the manager's service URI.
                        this.SyncService.CookieContainer.Add(uri, new Cookie(name.Trim(), value.Trim()));
                    } catch (CookieException) {
                        // ignore
                    }
                }
            }
            try {
                response = SyncService.login(loginReq);
                // The response's org id is read only on the OAuth path.
                if(!string.IsNullOrEmpty(oauthCode))
                {
                    orgId = response.orgID;
                }

            } catch (Exception e) {
                throw ConvertException(e);
            }
            // The session id and user name are stored only after the status check passes, so a
            // failure code leaves the previous session id as it was.
            this.CheckReturnInfo(response.returnInfo);
            SessionId = response.sessionID;
            userName = response.userName;
            return orgId;
        }

        private void Login(string userid, byte[] secret, string token, string cookieHeader) {
            // Passes a null OAuth code so the returned org id stays empty.
            Login(userid, secret, token, cookieHeader, null);
        }

        private static string GetdomainHashFromEmail(string email)
        {
            try
            {
                int atPosition = email.LastIndexOf('@');
                String domain = email.Substring(atPosition + 1, email.Length - atPosition - 1);
                return ConvertToSHA256Hash(domain);
            }
            catch (Exception)
            {
                // Rethrowing leaves the original exception and stack unchanged.
                throw;
            }
        }
        /// <summary>
        /// Lowercases the text, hashes its UTF-8 bytes with SHA-256 and writes two lowercase hex
        /// digits per byte, giving 64 characters.
        /// </summary>
        private static string ConvertToSHA256Hash(string value)
        {
            try
            {
                SHA256CryptoServiceProvider hashAlg = new SHA256CryptoServiceProvider();
                StringBuilder curr = new StringBuilder();
                byte[] bytes = hashAlg.ComputeHash(Encoding.UTF8.GetBytes(value.ToLower()), 0, Encoding.UTF8.GetByteCount(value));
                foreach (byte b in bytes)
                {
                    curr.Append(b.ToString("x2"));
                }

                return curr.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the org id together with hashes of the user's email and of its domain, not the
        /// email itself.
        /// </summary>
        private void GetSSOInformation() {
            SSOInformationRequestType request = new SSOInformationRequestType();
            request.organizationId = OrgId;
            request.emailHash = ConvertToSHA256Hash(UserEmail);
            request.domainHash = GetdomainHashFromEmail(UserEmail);
            SSOInformationResponseType response = null;

            try {
                response = SyncService.getSSOInformation(request);
            }
            catch (Exception e) {
                // This one SOAP fault, which says the service has no such operation, is treated as
                // non-federated; response stays null and the SSO fields keep their defaults.
                if (e is SoapException && e.Message.Contains("Cannot find dispatch method for {http://identity.connector.example/ConnectorService/Service/v1_0}SSOInformationRequest")) {
                    federatedSSO = false;
                }
                else {
                    throw ConvertException(e);
                }
            }
            if (response != null) {
                this.CheckReturnInfo(response.returnInfo);
                // The client switches to the sync URL returned by the service; when none is
                // returned it uses the manager's URI.
                SyncService.Url = response.syncServiceURL == null ? connectorManager.ServiceUri.AbsoluteUri : response.syncServiceURL;
                federatedSSO = response.federatedSSO;
                ssoRedirectURL = response.ssoURL + "&email=" + HttpUtility.UrlEncode(UserEmail);
                sloRedirectURL = response.sloURL;
                ssoCookieName = response.cookieName;
                globalSsoURL = response.globalSsoURLPath + "&email=" + HttpUtility.UrlEncode(UserEmail);
                scimMeURL = response.scimURLPath;
                authorizeURL = response.oauthCodeAuthorizeURLPath + "&email=" + HttpUtility.UrlEncode(UserEmail);
                authorizeURLWithOrg = response.oauthCodeAuthorizeURLPathWithOrg + "&email=" + HttpUtility.UrlEncode(UserEmail);
            }
        }
        #endregion

    }
}
