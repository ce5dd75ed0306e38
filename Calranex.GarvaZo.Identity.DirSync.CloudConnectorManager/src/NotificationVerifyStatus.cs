/*
 * Defines four named results for checking a notification.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public enum NotificationVerifyStatus
    {
        Success,
        NotFound,
        Duplicate,
        Invalid
    }
}
