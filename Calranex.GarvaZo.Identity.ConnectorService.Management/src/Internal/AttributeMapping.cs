/*
 * Adapts the web-service AttributeMapping to IAttributeMapping. The constructor wraps each web
 * Mapping in a Mapping object, and Type reads the wrapped object directly. ToWebService converts
 * the list back into the wrapped object before returning it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class AttributeMapping : IAttributeMapping
    {
        Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.AttributeMapping webAttributeMapping;

        IList<IMapping> mapping;

        /// <summary>
        /// Wraps a new, empty web object, so Mappings starts out as an empty list.
        /// </summary>
        internal AttributeMapping()
            :
            this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.AttributeMapping())
        {
        }

        internal AttributeMapping(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.AttributeMapping webAttributeMapping)
        {
            this.webAttributeMapping = webAttributeMapping;
            List<IMapping> newMappings = new List<IMapping>();
            if (this.webAttributeMapping.mapping != null)
            {
                foreach (Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping m in this.webAttributeMapping.mapping)
                {
                    newMappings.Add(new Mapping(m));
                }
            }
            // A read-only view, so callers of Mappings cannot add or remove entries; the set stays
            // the one built here.
            mapping = newMappings.AsReadOnly();
        }

        public IList<IMapping> Mappings
        {
            get
            {
                return mapping;
            }
        }

        public string Type
        {
            get
            {
                return webAttributeMapping.type;
            }
        }

        /// <summary>
        /// Overwrites the mapping array of the wrapped object and returns that same instance, so
        /// any earlier reference to it also sees the change.
        /// </summary>
        internal Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.AttributeMapping ToWebService()
        {
            webAttributeMapping.mapping = ObjectConverter.ToWebService<Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping, IMapping>(mapping);
            return webAttributeMapping;
        }
    }
}
