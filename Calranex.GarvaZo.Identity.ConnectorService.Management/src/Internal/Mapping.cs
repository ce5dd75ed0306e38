/*
 * Exposes a web service attribute mapping as IMapping. From and FromType read and write the
 * wrapped record, while To and Required are read-only views of it. ToWebService returns that same
 * record, so edits made through From and FromType are already in it.
 */
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class Mapping : IMapping
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping webMapping;
        /// <summary>
        /// Null when the web record had no options. Otherwise it is a copy taken in the
        /// constructor, so changes to this list are not written back into the record that
        /// ToWebService returns.
        /// </summary>
        private IList<string> _options = null;
        
        /// <summary>
        /// ObjectFactory.Create&lt;IMapping&gt; uses this constructor, which starts from an empty
        /// web mapping.
        /// </summary>
        internal Mapping() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping()) { }

        internal Mapping(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping webMapping)
        {
            this.webMapping = webMapping;
            if (webMapping.options != null)
            {
                _options = new List<string>();
                foreach(string option in webMapping.options)
                {
                    _options.Add(option);
                }
            }
        }

        public string From { 
            get { return webMapping.Item; }
            set { webMapping.Item = value; } }
        public FromType FromType 
        { 
            get { return EnumConverter.ToApi(webMapping.ItemElementName); }
            set { webMapping.ItemElementName = EnumConverter.ToWebService(value); }
        }

        public string To { get { return webMapping.to; } }
        public IList<string> Options { get { return _options; } }
        public bool Required { get { return webMapping.required; } }
        internal Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Mapping ToWebService()
        {
            return webMapping;
        }
    }
}
