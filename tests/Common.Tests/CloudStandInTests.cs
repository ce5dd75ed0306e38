using System;
using System.Collections.Generic;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// ConnectorWS against the cloud sync service stand-in that tests/run.sh starts at the shipped
    /// ConnectorServiceURI (organization example-org, admin admin@example.test / admin-secret).
    /// Each test registers a connector of its own: SSO information, login, message exchange, logout.
    /// </summary>
    public class CloudStandInTests : IDisposable
    {
        private const string Admin = "admin@example.test";
        private const string AdminSecret = "admin-secret";

        private readonly byte[] guid = Guid.NewGuid().ToByteArray();
        /// <summary>
        /// Set after registration and replaced whenever ConnectorWS calls ChangeCredsDelegate, so
        /// the reset test reads the secret the connector actually took from here.
        /// </summary>
        private CredentialConfig creds;

        public CloudStandInTests()
        {
            // The lambdas close over this instance's fields, so ConnectorWS reads and stores the
            // credentials here; they must be in place before any exchange runs.
            ConnectorWS.Instance.ComputerGuid = () => guid;
            ConnectorWS.Instance.GetCredsDelegate = () => creds;
            ConnectorWS.Instance.ChangeCredsDelegate = c => creds = c;
            AdminLogin();
            // registerConnector is sent under the admin session that AdminLogin just stored in
            // SessionId, so the login has to come first.
            RegisterConnectorResponseType r = ConnectorWS.ConnectorService.registerConnector(new RegisterConnectorRequestType
            {
                sessionID = ConnectorWS.Instance.SessionId,
                connector = new ConnectorType { guid = guid, name = "test", serviceType = ServiceType.dirSync }
            });
            Assert.Equal(ReturnCode.success, r.returnInfo.code);
            // The secret arrives as bytes and is kept base64 encoded; the reset test compares
            // against this same encoding.
            creds = new CredentialConfig { Name = r.user, Secret = Convert.ToBase64String(r.sharedSecret) };
        }

        public void Dispose()
        {
            // Instance is shared by every test, so its session and handlers are cleared to keep
            // one test's delegates from running in the next.
            ConnectorWS.Instance.Logout();
            ConnectorWS.Instance.DirSyncServiceDelegate = null;
            ConnectorWS.Instance.ResultCodeDelegate = null;
            ConnectorWS.Instance.GetCredsDelegate = null;
            ConnectorWS.Instance.ChangeCredsDelegate = null;
        }

        // The admin's session, as the manager's program opens it on this connector's machine.
        private void AdminLogin()
        {
            // ConnectorWSTests points the same client at its own listener, so the service URI is
            // set again on every login.
            ConnectorWS.ConnectorService.Url = Config.ConnectorServiceUri.AbsoluteUri;
            LoginResponseType login = ConnectorWS.ConnectorService.login(new LoginRequestType
            {
                user = Admin, secret = Encoding.UTF8.GetBytes(AdminSecret), guid = guid
            });
            Assert.Equal(ReturnCode.success, login.returnInfo.code);
            ConnectorWS.Instance.SessionId = login.sessionID;
        }

        /// <summary>
        /// Looks up this connector's status as the admin sees it, from a short-lived admin session.
        /// Guids are compared byte by byte because arrays compare by reference; Array.Find gives
        /// null if the connector is not listed.
        /// </summary>
        private ConnectorStatusType MyStatus()
        {
            AdminLogin();
            ServiceInformationType info = ConnectorWS.Instance.GetServiceInformation(ServiceType.dirSync);
            ConnectorWS.Instance.Logout();
            return Array.Find(info.connectorStatus, s => ConnectorUtil.IsEqual(s.connector.guid, guid));
        }

        [Fact]
        public void PollCycleLogsInExchangesAndLogsOut()
        {
            // Drops the constructor's admin session so the poll has to log in with the connector's
            // own credentials.
            ConnectorWS.Instance.Logout();

            int pollIn = ConnectorWS.Instance.ExchangeServiceMessages();

            Assert.True(pollIn > 0);
            // The cycle is expected to log out behind itself, leaving no session open.
            Assert.Null(ConnectorWS.Instance.SessionId);
            ConnectorStatusType status = MyStatus();
            Assert.Equal(ConnectorStatus.NORMAL, status.status);
            Assert.True(status.lastConnectionTimeSpecified);
        }

        /// <summary>
        /// A full sync asked for by the admin reaches the connector as a query for the domain bound on
        /// its machine; the connector's payload ends the task, whose result comes back to it.
        /// </summary>
        [Fact]
        public void SyncTaskGoesToTheConnectorAndEndsWithTheResultOfItsUpload()
        {
            string domain = "d" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example.test";
            BindResponseType bound = ConnectorWS.ConnectorService.bind(new BindRequestType
            {
                sessionID = ConnectorWS.Instance.SessionId, newBinding = true, domain = new SyncDomain { domainName = domain }
            });
            Assert.Equal(ReturnCode.success, bound.returnInfo.code);
            // The full sync is requested under the admin session before it is dropped; the
            // connector picks the task up on its next exchange.
            Assert.Equal(ReturnCode.success, ConnectorWS.Instance.ExecuteCommand(ServiceCommand.DO_FULL_SYNC, ServiceType.dirSync).code);
            ConnectorWS.Instance.Logout();

            var queries = new Dictionary<string, RunSynchronizationQueryMessage>();
            var results = new Dictionary<string, ReturnCode>();
            // Answers each service message with a query response under the same taskID, so the
            // upload ends that task; the cast throws if the message is not a synchronization
            // query.
            ConnectorWS.Instance.DirSyncServiceDelegate = m =>
            {
                queries[m.taskID] = (RunSynchronizationQueryMessage)((DirSyncServiceMessageType)m.Item).Item;
                var upload = new DirSyncConnectorMessageType { Item = new QueryResponseMessage { payload = new byte[] { 1, 2, 3 }, cookie = new byte[] { 9 } } };
                ConnectorWS.Instance.AddToConnectorMessages(ConnectorWS.Instance.MakeConnectorMessageType(upload, m.taskID,
                    new ReturnInformationWithLocalizableLogsType { code = ReturnCode.success }));
                return false;
            };
            ConnectorWS.Instance.ResultCodeDelegate = m =>
            {
                results[m.taskID] = m.serviceInformation.code;
                return false;
            };

            Assert.True(ConnectorWS.Instance.ExchangeServiceMessages() > 0);

            // Queries are keyed by task id; only the task whose query names the domain bound above
            // is looked at.
            string task = null;
            foreach (KeyValuePair<string, RunSynchronizationQueryMessage> q in queries)
            {
                task = q.Value.domainName == domain ? q.Key : task;
            }
            Assert.NotNull(task);
            // The indexer throws if the task's result did not come back in the same exchange.
            Assert.Equal(ReturnCode.success, results[task]);
        }

        /// <summary>
        /// A secret reset by the admin is offered to the connector (TwoPCMessage init), which keeps it
        /// as its new secret, says ready, and takes it on the commit; the old secret then logs in no more.
        /// </summary>
        [Fact]
        public void ResetSecretIsTakenOverTheTwoPhaseCommit()
        {
            ResetPasswordMessageResponseType reset = ConnectorWS.ConnectorService.resetConnectorSecret(new ConnectorInitiatedResetPasswordMessageType
            {
                sessionID = ConnectorWS.Instance.SessionId, serviceType = ServiceType.dirSync
            });
            Assert.Equal(ReturnCode.success, reset.returnInfo.code);
            ConnectorWS.Instance.Logout();
            // Kept so the test can later try to log in with the secret that was replaced.
            string oldSecret = creds.Secret;

            Assert.True(ConnectorWS.Instance.ExchangeServiceMessages() > 0);

            // After one exchange the offered secret is expected to have replaced the current one,
            // with nothing left pending in NewSecret.
            Assert.Equal(Convert.ToBase64String(reset.credentials.sharedSecret), creds.Secret);
            Assert.Null(creds.NewSecret);
            // A second exchange, under the new secret, must still log in.
            Assert.True(ConnectorWS.Instance.ExchangeServiceMessages() > 0);
            creds.Secret = oldSecret;
            // -1 is what the test expects from an exchange whose login is refused; no session is
            // left behind.
            Assert.Equal(-1, ConnectorWS.Instance.ExchangeServiceMessages());
            Assert.Null(ConnectorWS.Instance.SessionId);
        }
    }
}
