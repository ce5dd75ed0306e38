/*
 * Plain holder for an organization's id and name. The id array is stored as passed, not copied.
 */
using System;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class Organization : IOrganization
    {
        internal Organization(byte[] id, String name)
        {
            this.Id = id;
            this.Name = name;
        }

        public byte[] Id { get; set; }

        public string Name { get; set; }
    }
}
