/*
 * Exposes a web service selection criterion as IObjectSelectionCriteria. Each property reads and
 * writes the wrapped record directly, and ToWebService hands back that same record. As a result,
 * changes made through the setters need no copy step before the record is sent.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class ObjectSelectionCriteria : IObjectSelectionCriteria
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria criteria;

        /// <summary>
        /// ObjectFactory uses this constructor. It starts from a new empty web record, so each
        /// property begins at that record's default until it is set.
        /// </summary>
        internal ObjectSelectionCriteria() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria()) { }

        internal ObjectSelectionCriteria(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria criteria)
        {
            this.criteria = criteria;
        }

        public bool Enabled
        {
            get
            {
                return criteria.enabled;
            }
            set
            {
                criteria.enabled = value;
            }
        }

        public string Filter
        {
            get
            {
                return criteria.filter;
            }
            set
            {
                criteria.filter = value;
            }
        }

        public string ObjectType
        {
            get
            {
                return criteria.objectType;
            }
            set
            {
                criteria.objectType = value;
            }
        }

        internal Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria ToWebService()
        {
            return criteria;
        }
    }
}
