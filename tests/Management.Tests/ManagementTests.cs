using System;
using System.Linq;
using System.Text;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Xunit;
using Web = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Management.Tests
{
    /// <summary>
    /// The management library as the manager uses it, against the cloud sync service stand-in that
    /// tests/run.sh starts at the shipped ConnectorServiceURI (organization example-org, admin
    /// admin@example.test / admin-secret). Each test opens its own session; what a test changes in
    /// the shared stand-in it names uniquely or puts back.
    /// </summary>
    public class ManagementTests : IDisposable
    {
        private const string Admin = "admin@example.test";
        private const string AdminSecret = "admin-secret";

        private readonly IConnectorSession session;
        private readonly IDirSyncContext context;

        public ManagementTests()
        {
            ServiceConfig.Ensure();
            IConnectorManager manager = ConnectorManagerFactory.Create();
            session = manager.CreateSession(Admin);
            session.Login(Admin, AdminSecret);
            session.OrgId = session.GetOrganizations().Single().Id;
            context = session.GetDirSyncContext();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void SessionLogsInListsItsOrganizationAndLogsOut()
        {
            Assert.False(session.IsFederatedSSO);
            Assert.Equal(Admin, session.UserName);
            Assert.Equal("example-org", session.GetOrganizations().Single().Name);
            Assert.False(session.IsTerminated);

            session.Logout();

            Assert.True(session.IsTerminated);
        }

        [Fact]
        public void LoginWithAWrongSecretIsRefused()
        {
            using (IConnectorSession other = ConnectorManagerFactory.Create().CreateSession(Admin))
            {
                Assert.Throws<PermissionDeniedException>(() => other.Login(Admin, "wrong"));
            }
        }

        [Fact]
        public void ConfigurationIsSavedAndReadBack()
        {
            IDirSyncConfiguration configuration = context.GetConfiguration();
            uint threshold = configuration.DeleteThreshold;
            LogLevel level = configuration.LogLevel;
            LogLevel toCloud = configuration.LogLevelToCloud;
            try
            {
                configuration.DeleteThreshold = threshold + 17;
                configuration.LogLevel = LogLevel.Debug;
                configuration.LogLevelToCloud = LogLevel.Error;
                context.SetConfiguration(configuration);

                IDirSyncConfiguration read = context.GetConfiguration();
                Assert.Equal(threshold + 17, read.DeleteThreshold);
                Assert.Equal(LogLevel.Debug, read.LogLevel);
                Assert.Equal(LogLevel.Error, read.LogLevelToCloud);
            }
            finally
            {
                configuration = context.GetConfiguration();
                configuration.DeleteThreshold = threshold;
                configuration.LogLevel = level;
                configuration.LogLevelToCloud = toCloud;
                context.SetConfiguration(configuration);
            }
        }

        [Fact]
        public void BoundDomainIsListedAndCannotBeBoundAnew()
        {
            ISyncDomain domain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            domain.DomainName = "m" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example.test";
            domain.IdentityStoreType = IdentityStoreType.ADDS;

            context.Bind(domain, true);

            ISyncDomain listed = context.GetDomains().Single(d => d.DomainName == domain.DomainName);
            Assert.Equal(IdentityStoreType.ADDS, listed.IdentityStoreType);
            Assert.Throws<ServiceFailureException>(() => context.Bind(domain, true));
        }

        /// <summary>
        /// A connector registered in the organization shows in the service information until it is
        /// unregistered.
        /// </summary>
        [Fact]
        public void UnregisteredConnectorLeavesTheServiceInformation()
        {
            byte[] guid = Guid.NewGuid().ToByteArray();
            Web.RegisterConnectorResponseType registered = ConnectorWS.ConnectorService.registerConnector(new Web.RegisterConnectorRequestType
            {
                sessionID = ConnectorWS.Instance.SessionId,
                organizationId = session.OrgId,
                connector = new Web.ConnectorType { guid = guid, name = "other machine", serviceType = Web.ServiceType.dirSync }
            });
            Assert.Equal(Web.ReturnCode.success, registered.returnInfo.code);

            IServiceInformation before = context.GetServiceInformation();
            IConnectorStatus status = before.ConnectorStatus.Single(s => s.ConnectorType.Guid.SequenceEqual(guid));
            Assert.Equal(Status.NeverConnected, status.Status);
            Assert.Equal("other machine", status.ConnectorType.Name);

            context.UnregisterConnector(guid);

            IServiceInformation after = context.GetServiceInformation();
            Assert.DoesNotContain(after.ConnectorStatus ?? new IConnectorStatus[0], s => s.ConnectorType.Guid.SequenceEqual(guid));
        }

        /// <summary>
        /// Unregistering a connector that was never registered raises NoSuchConnectorException,
        /// which the manager's first bind passes over as nothing to unregister.
        /// </summary>
        [Fact]
        public void UnregisteringAConnectorNeverRegisteredRaisesNoSuchConnector()
        {
            Assert.Throws<NoSuchConnectorException>(() => context.UnregisterConnector(Guid.NewGuid().ToByteArray()));
        }

        /// <summary>
        /// Registration binds this machine to the session's organization first; a machine bound to
        /// another organization is refused before anything is sent. (Registering then reads this
        /// computer's account from Active Directory, which is not to be had here.)
        /// </summary>
        [Fact]
        public void RegistrationKeepsTheMachineToItsOrganization()
        {
            byte[] saved = Config.OrganizationIdentifier;
            try
            {
                Config.OrganizationIdentifier = Encoding.UTF8.GetBytes("another-org");
                Config.Save();

                ServiceException refused = Assert.Throws<ServiceException>(() => context.RegisterConnector(null));
                Assert.Contains("different organization", refused.Message);

                Config.OrganizationIdentifier = null;
                Config.Save();
                try
                {
                    context.RegisterConnector(null);
                }
                catch (Exception)
                {
                    // The computer account lookup that follows fails without Active Directory.
                }
                Assert.Equal(session.OrgId, Config.OrganizationIdentifier);
            }
            finally
            {
                Config.OrganizationIdentifier = saved;
                Config.Save();
            }
        }

        /// <summary>
        /// A dry run starts on its worker and ends with a completed event; here it stops at the
        /// Windows service, which Mono's service controller cannot see, as not installed.
        /// </summary>
        [Fact]
        public void DryRunEndsInTheCompletedEventWithTheServiceError()
        {
            ISyncDomain domain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            domain.DomainName = "example.test";
            using (IDryRunManager dryRun = context.CreateDryRunManager(domain))
            using (var completed = new ManualResetEvent(false))
            {
                IDryRunStatus status = null;
                dryRun.Completed += (sender, e) => { status = e.Status; completed.Set(); };
                dryRun.Start();

                Assert.True(completed.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.Equal(DryRunState.Error, status.State);
                Assert.Contains("not installed", status.Message);
                Assert.Same(status, dryRun.Status);
            }
        }
    }
}
