/*
 * Follows one plug-in's settings from end to end. They are saved through the management library's
 * DirSync configuration, and a freshly named domain is bound with a full sync queued. A connector
 * registered by the test then fetches the queued sync query from the cloud service. Finally the
 * settings are read back through ADRequest's non-public ToPluginConfigurationMap. The same
 * dictionary is compared three times: on the first save, after the library reads it back, and at
 * the service side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Service;
using Xunit;
using IdentityStoreType = Calranex.GarvaZo.Identity.ConnectorService.Management.IdentityStoreType;
using ServiceType = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ServiceType;

namespace Service.Tests
{
    /// <summary>
    /// A plug-in's settings go from the manager's library (002) to the cloud sync service stand-in
    /// that tests/run.sh starts, and from it to the service in the sync query of a connector of
    /// this test's own, which reads them as it hands them to its plug-ins.
    /// </summary>
    public class PluginSettingsTests
    {
        private const string Admin = "admin@example.test";
        private const string AdminSecret = "admin-secret";
        private const string Avatar = "DirSync-Avatar-14BCBA80-8359-480A-AB4F-3F7E62E034CC";

        /// <summary>
        /// msExchThumbnailPhoto is itself valid Base64, which the cloud's encoding of the values
        /// keeps from being decoded into something else.
        /// </summary>
        [Fact]
        public void PluginSettingSavedThroughTheManagementLibraryReachesTheServiceAsTyped()
        {
            // The final assertion compares these exact keys and values, so any change of case or
            // encoding along the way fails the test.
            var typed = new Dictionary<string, string> { { "enabled", "YES" }, { "type", "AD" }, { "pattern", "msExchThumbnailPhoto" } };
            // "p" plus the first eight hex digits of a new GUID, for example
            // "p1a2b3c4d.example.test", so each run binds a domain that no earlier run queued
            // syncs for.
            string domain = "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example.test";
            SynchronizationServicev1_0 cloud = ConnectorWS.ConnectorService;
            cloud.Url = Config.ConnectorServiceUri.AbsoluteUri;
            byte[] guid = Guid.NewGuid().ToByteArray();
            // The admin session registers the connector, and the user and shared secret returned
            // for it are what the connector logs in with afterwards.
            string adminSession = cloud.login(new LoginRequestType { user = Admin, secret = Encoding.UTF8.GetBytes(AdminSecret) }).sessionID;
            RegisterConnectorResponseType connector = cloud.registerConnector(new RegisterConnectorRequestType
            {
                sessionID = adminSession,
                connector = new ConnectorType { guid = guid, name = "plugin settings", serviceType = ServiceType.dirSync }
            });

            using (IConnectorSession session = ConnectorManagerFactory.Create().CreateSession(Admin))
            {
                session.Login(Admin, AdminSecret);
                // Single throws unless the admin belongs to exactly one organization.
                session.OrgId = session.GetOrganizations().Single().Id;
                IDirSyncContext context = session.GetDirSyncContext();
                IDirSyncConfiguration configuration = context.GetConfiguration();
                configuration.PluginConfigurations[Avatar] = DirSyncPluginConfigurationUtil.NewConfiguration(Avatar, typed);
                context.SetConfiguration(configuration);
                // Checks the library round trip before the service side is reached.
                Assert.Equal(typed, context.GetConfiguration().PluginConfigurations[Avatar].Items);

                ISyncDomain bound = ConnectorManagerFactory.CreateObject<ISyncDomain>();
                bound.DomainName = domain;
                bound.IdentityStoreType = IdentityStoreType.ADDS;
                // Binding the domain and sending FullSync leaves a sync query for it queued on the
                // cloud side.
                context.Bind(bound, true);
                context.SendServiceCommand(Command.FullSync);
            }

            // The connector takes the queued syncs one by one, giving up those of other domains.
            string connectorSession = cloud.login(new LoginRequestType { user = connector.user, secret = connector.sharedSecret, guid = guid }).sessionID;
            RunSynchronizationQueryMessage query = null;
            var abandoned = new List<ConnectorMessageType>();
            // At most 20 exchanges. Each one sends the abandons gathered from the previous reply
            // and then clears them. Every DirSync message is abandoned, including this domain's,
            // and query keeps the one whose domainName matches. If none arrives, query stays null.
            for (int i = 0; i < 20 && query == null; i++)
            {
                ServiceMessageType[] reply = cloud.exchangeMessages(new ConnectorMessagesType { sessionID = connectorSession, messages = abandoned.ToArray() });
                abandoned.Clear();
                foreach (ServiceMessageType m in reply.Where(m => m.Item is DirSyncServiceMessageType))
                {
                    // The cast assumes that every DirSync message in the reply is a sync query.
                    var q = (RunSynchronizationQueryMessage)((DirSyncServiceMessageType)m.Item).Item;
                    query = q.domainName == domain ? q : query;
                    abandoned.Add(new ConnectorMessageType { taskID = m.taskID, Item = new AbandonMessage() });
                }
            }
            // Sends the abandons from the last reply, which the loop gathered but did not send.
            cloud.exchangeMessages(new ConnectorMessagesType { sessionID = connectorSession, messages = abandoned.ToArray() });

            // The request is created without its constructor and given only the fetched query,
            // then the non-public map method is called on it through reflection.
            var request = (ADRequest)FormatterServices.GetUninitializedObject(typeof(ADRequest));
            ServiceSetup.Set(request, "queryMessage", query);
            var read = (IDictionary)typeof(ADRequest).GetMethod("ToPluginConfigurationMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(request, null);
            object avatar = read[Avatar];
            // Items is non-public on the map's value type, so it is read through reflection as
            // well.
            Assert.Equal(typed, (IDictionary<string, string>)avatar.GetType().GetProperty("Items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(avatar));
        }
    }
}
