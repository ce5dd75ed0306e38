/*
 * Public adapter for the notification receivers. The wrapped web record may be null, for example
 * when the constructor is passed null. The first write to either property creates an empty record.
 * ToWebService returns the wrapped record itself, which is null if nothing was set on a config
 * built from null.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public class NotificationReceiversConfig : INotificationReceiversConfig
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig notificationReceiversConfig;

        public NotificationReceiversConfig() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig()) { }
        public NotificationReceiversConfig(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig config)
        {
            this.notificationReceiversConfig = config;
        }

        public bool Enabled
        {
            get
            {
                // A null record reads as disabled rather than throwing.
                return notificationReceiversConfig != null && notificationReceiversConfig.enabled;
            }
            set
            {
                if (notificationReceiversConfig == null)
                {
                    // Created lazily, so setting only Enabled leaves Receivers at the new record's
                    // default, and the reverse holds as well.
                    notificationReceiversConfig = new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig();
                }
                notificationReceiversConfig.enabled = value;
            }
        }

        public string[] Receivers
        {
            get
            {
                // Null means either that there is no record or that the record has no receivers.
                // The two cases cannot be told apart here.
                return notificationReceiversConfig == null ? null : notificationReceiversConfig.notificationReceivers;
            }
            set
            {
                if (notificationReceiversConfig == null)
                {
                    notificationReceiversConfig = new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig();
                }
                notificationReceiversConfig.notificationReceivers = value;
            }
        }

        public Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NotificationReceiversConfig ToWebService()
        {
            return this.notificationReceiversConfig;
        }
    }
}
