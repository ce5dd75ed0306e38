// Stand-in for the cloud sync service (not the real service): its state and operations.
// One organization and one admin account, both from the command line; everything else is kept in
// memory from what the callers send (sessions, configuration, bound domains, sync control,
// connectors and their credentials, log lines, DIT state, upgrade requests).
// This file: sessions, configuration, domains, connectors, logs and the SCIM "me" record.
// Commands, sync tasks and exchangeMessages are in Exchange.cs; DIT, attribute expressions and
// upgrades in Tools.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.Stubs.CloudService
{
    sealed class Connector
    {
        public byte[] Guid;
        public string Name;
        public ServiceType ServiceType;
        public bool AutoUpgrade;
        public string User;
        public byte[] Secret;
        public byte[] PendingSecret;      // issued by resetConnectorSecret, the secret once the two-phase commit ends
        public string ResetTaskId;        // task of the TwoPCMessage exchange under way
        public long? LastContact;
        public string AppVersion;
        public ConnectorStatus Status = ConnectorStatus.NEVER_CONNECTED;
        public readonly Queue<ServiceMessageType> Outbox = new Queue<ServiceMessageType>();

        public ConnectorType ToWeb()
        {
            return new ConnectorType { guid = Guid, name = Name, serviceType = ServiceType, autoUpgrade = AutoUpgrade };
        }
    }

    sealed class Session
    {
        public string Id;
        public string User;
        public Connector Connector;       // null for the admin
        public byte[] LoginGuid;          // the connector id the admin's program sent at login
        public DateTime LastUse;
    }

    sealed partial class CloudService
    {
        private static readonly TimeSpan SessionIdle = TimeSpan.FromMinutes(10);

        private readonly byte[] orgId;
        private readonly string orgName;
        private readonly string adminUser;
        private readonly byte[] adminSecret;
        private readonly string packageFolder;

        private ConfigurationType config;
        private int configVersion;
        private SyncControl syncControl = new SyncControl();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly List<Connector> connectors = new List<Connector>();
        private readonly List<LogMessage> logs = new List<LogMessage>();
        private readonly Dictionary<string, DITConfigType> dits = new Dictionary<string, DITConfigType>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, RequestUpgradeResponseTypeResult> upgrades = new Dictionary<string, RequestUpgradeResponseTypeResult>();
        private readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        [ThreadStatic]
        private static string self;       // this service's address as the current caller reached it

        public CloudService(string organization, string adminUser, string adminSecret, string packageFolder)
        {
            orgId = Encoding.UTF8.GetBytes(organization);
            orgName = organization;
            this.adminUser = adminUser;
            this.adminSecret = Encoding.UTF8.GetBytes(adminSecret);
            this.packageFolder = packageFolder;
            config = new ConfigurationType
            {
                serviceMode = ServiceMode.ENABLED,
                logLevel = LogLevel.INFO,
                Item = new DirSyncConfiguration()
            };
        }

        public object Call(MethodInfo handler, object request, string selfUrl)
        {
            lock (this)
            {
                self = selfUrl;
                try
                {
                    return handler.Invoke(this, new[] { request });
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }

        #region helpers

        private static ReturnInformationType Ok()
        {
            return new ReturnInformationType { code = ReturnCode.success };
        }

        private static ReturnInformationType Fail(ReturnCode code, string message)
        {
            return new ReturnInformationType { code = code, message = message };
        }

        private static long Now()
        {
            return ConnectorUtil.ConvertDateTimeToUtcTime(DateTime.Now);
        }

        private static bool Same(byte[] a, byte[] b)
        {
            return a != null && b != null && a.SequenceEqual(b);
        }

        /// <summary>
        /// Plug-in settings as the connector and the manager read them from the cloud: each value
        /// as Base64 of its UTF-8. The settings themselves are kept as the manager sent them.
        /// </summary>
        private static PluginConfiguration[] Encoded(PluginConfiguration[] plugins)
        {
            return plugins == null ? null : plugins.Select(p => new PluginConfiguration
            {
                id = p.id,
                configurations = p.configurations == null ? null : p.configurations.Select(i => new PluginConfigurationItem
                {
                    key = i.key,
                    value = i.value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(i.value))
                }).ToArray()
            }).ToArray();
        }

        private byte[] NewSecret()
        {
            byte[] secret = new byte[32];
            random.GetBytes(secret);
            return secret;
        }

        private void CheckOrg(byte[] organizationId)
        {
            if (organizationId != null && !Same(organizationId, orgId))
            {
                throw new FaultException(new NoSuchOrganizationFault(), ReturnCode.noSuchOrganization,
                                         "No such organization: " + Encoding.UTF8.GetString(organizationId));
            }
        }

        /// <summary>
        /// The live session of this id (sessionExpired fault otherwise), in this organization, and the
        /// admin's where the operation is the admin's (permissionDenied fault otherwise).
        /// </summary>
        private Session Use(string sessionId, byte[] organizationId, bool adminOnly)
        {
            Session s;
            if (sessionId == null || !sessions.TryGetValue(sessionId, out s) || DateTime.Now - s.LastUse > SessionIdle)
            {
                if (sessionId != null)
                {
                    sessions.Remove(sessionId);
                }
                throw new FaultException(new SessionExpiredFault(), ReturnCode.sessionExpired, "Session expired");
            }
            CheckOrg(organizationId);
            if (adminOnly && s.Connector != null)
            {
                throw new FaultException(new PermissionDeniedFault(), ReturnCode.permissionDenied,
                                         "A connector may not do this");
            }
            s.LastUse = DateTime.Now;
            return s;
        }

        private DirSyncConfiguration DirSync
        {
            get
            {
                if (!(config.Item is DirSyncConfiguration))
                {
                    config.Item = new DirSyncConfiguration();
                }
                return (DirSyncConfiguration)config.Item;
            }
        }

        private List<SyncDomain> Domains
        {
            get { return DirSync.domain == null ? new List<SyncDomain>() : DirSync.domain.ToList(); }
        }

        private Connector FindConnector(byte[] guid)
        {
            return connectors.FirstOrDefault(c => Same(c.Guid, guid));
        }

        #endregion

        #region sessions

        public SSOInformationResponseType getSSOInformation(SSOInformationRequestType r)
        {
            CheckOrg(r.organizationId);
            return new SSOInformationResponseType
            {
                returnInfo = Ok(),
                federatedSSO = false,
                syncServiceURL = self,
                scimURLPath = new Uri(self).GetLeftPart(UriPartial.Authority) + Program.ScimMePath
            };
        }

        /// <summary>
        /// The admin's user and secret, or a connector's user and secret (either its secret or the
        /// one a reset has issued and not yet committed).
        /// </summary>
        public LoginResponseType login(LoginRequestType r)
        {
            CheckOrg(r.organizationId);
            Session s = null;
            if (r.user == adminUser && Same(r.secret, adminSecret))
            {
                s = new Session { User = adminUser, LoginGuid = r.guid };
            }
            else
            {
                Connector c = connectors.FirstOrDefault(x => x.User == r.user);
                if (c != null && (Same(r.secret, c.Secret) || Same(r.secret, c.PendingSecret)))
                {
                    s = new Session { User = c.User, Connector = c };
                    ConnectorLoggedIn(c, r.version);
                }
                else if (c != null)
                {
                    c.Status = ConnectorStatus.FAIL_AUTHENTICATION;
                }
            }
            if (s == null)
            {
                Program.Log("login refused for {0}", r.user);
                return new LoginResponseType { returnInfo = Fail(ReturnCode.permissionDenied, "Wrong user or secret") };
            }
            s.Id = System.Guid.NewGuid().ToString("N");
            s.LastUse = DateTime.Now;
            sessions[s.Id] = s;
            Program.Log("login {0}: session {1}", s.User, s.Id);
            return new LoginResponseType { returnInfo = Ok(), sessionID = s.Id, userName = s.User, orgID = orgName };
        }

        /// <summary>
        /// Ends the session; one already ended (or expired) stays ended.
        /// </summary>
        public ReturnInformationType logout(LogoutRequestType r)
        {
            if (r.sessionID != null)
            {
                sessions.Remove(r.sessionID);
            }
            return Ok();
        }

        public OrganizationResponseType getOrganizations(OrganizationRequestType r)
        {
            Use(r.sessionID, null, true);
            return new OrganizationResponseType
            {
                returnInfo = Ok(),
                organizations = new[] { new OrganizationType { name = orgName, organizationId = orgId } }
            };
        }

        /// <summary>
        /// The SCIM "me" record of the user whose session the token names, or null.
        /// </summary>
        public User GetMe(string token)
        {
            lock (this)
            {
                Session s;
                if (!sessions.TryGetValue(token, out s) || DateTime.Now - s.LastUse > SessionIdle)
                {
                    return null;
                }
                return new User { userName = s.User, meta = new Meta { organizationID = orgName } };
            }
        }

        #endregion

        #region configuration and domains

        public ConfigurationResponseType getConfiguration(ConfigurationRequestType r)
        {
            Use(r.sessionID, r.organizationId, false);
            config.organizationId = orgId;
            config.organizationName = orgName;
            config.configurationVersion = configVersion.ToString();
            config.connector = connectors.Count == 0 ? null : connectors.Select(c => new ConnectorConfigurationType
            {
                guid = c.Guid, name = c.Name, serviceType = c.ServiceType, autoUpgrade = c.AutoUpgrade
            }).ToArray();
            DirSyncConfiguration unused = DirSync;
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationType));
            MemoryStream copy = new MemoryStream();
            serializer.Serialize(copy, config);
            copy.Position = 0;
            ConfigurationType answer = (ConfigurationType)serializer.Deserialize(copy);
            DirSyncConfiguration dirSync = (DirSyncConfiguration)answer.Item;
            dirSync.pluginConfigurations = Encoded(dirSync.pluginConfigurations);
            return new ConfigurationResponseType { returnInfo = Ok(), configuration = answer };
        }

        /// <summary>
        /// Keeps the configuration as given; of its connector list only each registered connector's
        /// autoUpgrade is taken (connectors come and go by registration).
        /// </summary>
        public ReturnInformationType setConfiguration(UpdateConfigurationRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            if (r.configuration == null)
            {
                return Fail(ReturnCode.failure, "No configuration");
            }
            foreach (ConnectorConfigurationType given in r.configuration.connector ?? new ConnectorConfigurationType[0])
            {
                Connector c = FindConnector(given.guid);
                if (c != null)
                {
                    c.AutoUpgrade = given.autoUpgrade;
                }
            }
            config = r.configuration;
            configVersion++;
            return Ok();
        }

        public DomainResponseType getDomains(DomainRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            List<SyncDomain> domains = Domains;
            return new DomainResponseType
            {
                returnInfo = Ok(),
                organizationId = orgId,
                domains = domains.Count == 0 ? null : domains.ToArray()
            };
        }

        /// <summary>
        /// A new binding adds the domain, any other replaces the bound domain of that name. The
        /// connector whose id the admin's program sent at login is the one to sync it.
        /// </summary>
        public BindResponseType bind(BindRequestType r)
        {
            Session s = Use(r.sessionID, r.organizationId, true);
            if (r.domain == null || string.IsNullOrEmpty(r.domain.domainName))
            {
                return new BindResponseType { returnInfo = Fail(ReturnCode.failure, "No domain name") };
            }
            List<SyncDomain> domains = Domains;
            int at = domains.FindIndex(d => string.Equals(d.domainName, r.domain.domainName, StringComparison.OrdinalIgnoreCase));
            if (r.newBinding && at >= 0)
            {
                return new BindResponseType { returnInfo = Fail(ReturnCode.failure, "Domain already bound: " + r.domain.domainName) };
            }
            if (!r.newBinding && at < 0)
            {
                return new BindResponseType { returnInfo = Fail(ReturnCode.failure, "Domain not bound: " + r.domain.domainName) };
            }
            if (at >= 0)
            {
                domains[at] = r.domain;
            }
            else
            {
                r.domain.priority = domains.Count + 1;
                domains.Add(r.domain);
            }
            if (s.LoginGuid != null)
            {
                boundThrough[r.domain.domainName] = s.LoginGuid;
            }
            DirSync.domain = domains.ToArray();
            configVersion++;
            return new BindResponseType { returnInfo = Ok() };
        }

        /// <summary>
        /// The order of the list given is the priority order (1 first); every name must be bound.
        /// </summary>
        public ReturnInformationType setDomainPriority(DomainPriorityRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            List<SyncDomain> domains = Domains;
            List<SyncDomain> ordered = new List<SyncDomain>();
            foreach (SyncDomain given in r.domains ?? new SyncDomain[0])
            {
                SyncDomain d = domains.FirstOrDefault(x => string.Equals(x.domainName, given.domainName, StringComparison.OrdinalIgnoreCase));
                if (d == null)
                {
                    return Fail(ReturnCode.failure, "Domain not bound: " + given.domainName);
                }
                domains.Remove(d);
                ordered.Add(d);
            }
            ordered.AddRange(domains);
            for (int i = 0; i < ordered.Count; i++)
            {
                ordered[i].priority = i + 1;
            }
            DirSync.domain = ordered.ToArray();
            configVersion++;
            return Ok();
        }

        public SyncControlResponseType getSyncControl(SyncControlRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            return new SyncControlResponseType { returnInfo = Ok(), syncControl = syncControl };
        }

        public ReturnInformationType setSyncControl(updateSyncControlRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            if (r.syncControl == null)
            {
                return Fail(ReturnCode.failure, "No sync control");
            }
            syncControl = r.syncControl;
            return Ok();
        }

        #endregion

        #region connectors

        public RegisterConnectorResponseType registerConnector(RegisterConnectorRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            if (r.connector == null || r.connector.guid == null || r.connector.guid.Length == 0)
            {
                return new RegisterConnectorResponseType { returnInfo = Fail(ReturnCode.failure, "No connector id") };
            }
            Connector c = FindConnector(r.connector.guid);
            if (c == null)
            {
                c = new Connector
                {
                    Guid = r.connector.guid,
                    User = "connector-" + BitConverter.ToString(r.connector.guid).Replace("-", "").ToLowerInvariant()
                };
                connectors.Add(c);
            }
            c.Name = r.connector.name;
            c.ServiceType = r.connector.serviceType;
            c.Secret = NewSecret();
            c.PendingSecret = null;
            c.ResetTaskId = null;
            Program.Log("registered connector {0} ({1})", c.User, c.Name);
            return new RegisterConnectorResponseType { returnInfo = Ok(), user = c.User, sharedSecret = c.Secret };
        }

        public ReturnInformationType unregisterConnector(UnregisterConnectorRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            Connector c = r.connector == null ? null : FindConnector(r.connector.guid);
            if (c == null || c.ServiceType != r.connector.serviceType)
            {
                return Fail(ReturnCode.noSuchConnector, "No such connector");
            }
            connectors.Remove(c);
            foreach (Session s in sessions.Values.Where(x => x.Connector == c).ToList())
            {
                sessions.Remove(s.Id);
            }
            AbandonTasksOf(c, "Connector unregistered");
            Program.Log("unregistered connector {0}", c.User);
            return Ok();
        }

        /// <summary>
        /// Issues a new secret for the connector of the session (a connector's own, or the one whose
        /// id the admin's program sent at login) and hands it back. The connector's secret becomes it
        /// through the two-phase commit run over exchangeMessages: TwoPCMessage init carrying it,
        /// the connector's ready, then commit. Until then both secrets log in.
        /// </summary>
        public ResetPasswordMessageResponseType resetConnectorSecret(ConnectorInitiatedResetPasswordMessageType r)
        {
            Session s = Use(r.sessionID, null, false);
            Connector c = s.Connector;
            if (c == null)
            {
                List<Connector> ofType = connectors.Where(x => x.ServiceType == r.serviceType).ToList();
                c = ofType.FirstOrDefault(x => Same(x.Guid, s.LoginGuid)) ?? (ofType.Count == 1 ? ofType[0] : null);
            }
            if (c == null)
            {
                return new ResetPasswordMessageResponseType { returnInfo = Fail(ReturnCode.failure, "No connector registered for this session") };
            }
            c.PendingSecret = NewSecret();
            QueueSecretReset(c);
            return new ResetPasswordMessageResponseType
            {
                returnInfo = Ok(),
                credentials = new ResetPasswordMessage { user = c.User, sharedSecret = c.PendingSecret }
            };
        }

        #endregion

        #region logs

        public ReturnInformationType setLogMessages(ConnectorLogMessagesRequestType r)
        {
            Session s = Use(r.sessionID, r.organizationId, false);
            AddLogs(s.User, r.messages ?? new LogMessage[0]);
            return Ok();
        }

        /// <summary>
        /// The newest numOfMessages lines kept (all when no number is given), oldest first.
        /// </summary>
        public LogMessagesResponseType getLogMessages(LogMessagesRequestType r)
        {
            Use(r.sessionID, r.organizationId, false);
            int n = r.numOfMessagesSpecified ? Math.Max(0, Math.Min(r.numOfMessages, logs.Count)) : logs.Count;
            return new LogMessagesResponseType
            {
                returnInfo = Ok(),
                messages = n == 0 ? null : logs.Skip(logs.Count - n).ToArray()
            };
        }

        /// <summary>
        /// Log lines sent to the service are kept for getLogMessages and go to this stand-in's own
        /// output, under the sender's name.
        /// </summary>
        private void AddLogs(string user, IEnumerable<LogMessage> lines)
        {
            foreach (LogMessage line in lines)
            {
                logs.Add(line);
                Program.Log("log from {0}: {1} {2}", user, line.level, line.message);
            }
        }

        #endregion
    }
}

