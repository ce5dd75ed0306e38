namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Marker for the statistics entries of IServiceInformation, such as IDirSyncDomainStatistics.
    /// </summary>
    public interface IStatistics
    {
    }
}
