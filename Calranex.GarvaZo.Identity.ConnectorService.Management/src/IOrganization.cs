namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Both members are read-only through this interface.
    /// </summary>
    public interface IOrganization
    {
        /// <summary>_
        /// Organization Id, read only
        /// </summary>
        byte[] Id { get; }

        /// <summary>_
        /// Organization Name, read only
        /// </summary>
        string Name { get; }
    }
}
