/*
 * Exposes a web service sync domain as ISyncDomain. The plain fields read and write the wrapped
 * record, and IdentityStoreType and LdsPort also set their Specified flags. The policy is held as
 * a separate DomainSyncPolicy adapter and is written back into the record only when ToWebService
 * runs.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class SyncDomain : ISyncDomain
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncDomain domain;
        /// <summary>
        /// Kept apart from domain.domainSyncPolicy. The two can differ until ToWebService copies
        /// this policy back into the record.
        /// </summary>
        private DomainSyncPolicy policy;

        internal SyncDomain() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncDomain()) { }

        internal SyncDomain(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncDomain domain)
        {
            this.domain = domain;
            // A record read without a policy leaves DomainSyncPolicy null, not empty.
            if (this.domain.domainSyncPolicy == null)
            {
                this.policy = null;
            }
            else
            {
                this.policy = new DomainSyncPolicy(this.domain.domainSyncPolicy);
            }
        }

        public string DomainName
        {
            get { return domain.domainName; }
            set { domain.domainName = value; }
        }

        public IdentityStoreType IdentityStoreType
        {
            // The getter ignores the Specified flag, so an unsent value reads as whatever the web
            // record holds by default.
            get { return EnumConverter.ToApi(domain.identityStoreType); }
            set 
            {
                domain.identityStoreType = EnumConverter.ToWebService(value);
                domain.identityStoreTypeSpecified = true;
            }
        }

        public string LdsHost
        {
            get { return domain.ldsHost; }
            set { domain.ldsHost = value; }
        }

        public int LdsPort
        {
            get { return domain.ldsPort; }
            set 
            { 
                domain.ldsPort = value;
                domain.ldsPortSpecified = true;
            }
        }

        public int Priority
        {
            get { return domain.priority; }
            set { domain.priority = value; }
        }


        public IDomainSyncPolicy DomainSyncPolicy
        {
            get { return policy; }
            set
            {
                if (value == null)
                {
                    policy = null;
                }
                else
                {
                    // Exact type match, not an is check: only an instance whose runtime type is
                    // DomainSyncPolicy passes. Any other IDomainSyncPolicy implementation throws
                    // ServiceException, and the held policy is left unchanged.
                    if (value.GetType() == typeof(DomainSyncPolicy))
                    {
                        policy = (DomainSyncPolicy) value;
                    }
                    else
                    {
                        throw new ServiceException("Policy not created by ConnectorManagerFactory");
                    }
                }
            }
        }

        internal Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncDomain ToWebService()
        {
            // The held policy is copied into the record right before it is returned. So setting
            // DomainSyncPolicy to null also clears the policy in what is sent, and edits made to
            // the policy after an earlier call are picked up.
            if (this.policy == null)
            {
                this.domain.domainSyncPolicy = null;
            }
            else
            {
                this.domain.domainSyncPolicy = this.policy.ToWebService();
            }
            
            return domain;
        }
    }
}
