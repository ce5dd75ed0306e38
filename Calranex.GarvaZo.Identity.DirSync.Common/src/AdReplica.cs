using System;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// One directory server holding the partition BaseDn, reached over LDAP at Hostname:LdapPort.
    /// ADDS replicas are domain controllers; ADLDS replicas are lightweight directory instances,
    /// whose port is part of their host expression ("host:port").
    /// </summary>
    public class AdReplica
    {
        public string Hostname { get; set; }

        public string BaseDn { get; set; }

        public AdReplicaType Type { get; set; }

        public ushort LdapPort { get; set; }

        /// <summary>
        /// The path of the partition root, for example "LDAP://dc1:389/DC=a,DC=b".
        /// </summary>
        public string LdapRootPath
        {
            get { return LdapPath(BaseDn); }
        }

        public string LdapRootDSEPath
        {
            get { return LdapPath("RootDSE"); }
        }

        /// <summary>
        /// The path of an object of this replica, for example "LDAP://dc1:389/CN=x,DC=a,DC=b".
        /// </summary>
        public string LdapPath(string dn)
        {
            return "LDAP://" + Hostname + ":" + LdapPort + "/" + ConnectorUtil.EscapeDN(dn);
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(this.GetType().Name).Append("[")
                .Append("host='").Append(Hostname).Append(":").Append(LdapPort).Append("'")
                .Append(", type=").Append(Type)
                .Append(", baseDn='").Append(BaseDn).Append("'")
                .Append("]");

            return strBuilder.ToString();
        }
    }
}
