/*
 * One selection rule: an object type, a filter string and an on/off switch.
 */
namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IObjectSelectionCriteria
    {
        bool Enabled { get; set; }
        string Filter { get; set; }
        string ObjectType { get; set; }
    }
}
