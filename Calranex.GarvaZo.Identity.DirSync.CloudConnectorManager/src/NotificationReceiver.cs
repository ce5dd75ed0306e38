namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// One row of the notification e-mail grid.
    /// </summary>
    public class NotificationReceiver
    {
        public NotificationReceiver()
        {
        }

        public NotificationReceiver(string mail)
        {
            Mail = mail;
        }

        public string Mail { get; set; }

        public NotificationVerifyStatus VerifyStatus { get; set; }
    }
}
