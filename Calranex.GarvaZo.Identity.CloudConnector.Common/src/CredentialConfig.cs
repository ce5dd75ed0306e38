/*
 * Defines a configuration element with three optional string attributes: name, secret and
 * newSecret. Each property reads and writes the element's indexer under its attribute name, so the
 * property names and the attribute names must stay in step. Because no attribute is required, an
 * element that lacks any of them still loads.
 */
using System.Configuration;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public class CredentialConfig : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = false)]
        public string Name
        {
            get
            {
                return (string)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("secret", IsRequired = false)]
        public string Secret
        {
            get
            {
                return (string)this["secret"];
            }
            set
            {
                this["secret"] = value;
            }
        }

        [ConfigurationProperty("newSecret", IsRequired = false)]
        public string NewSecret
        {
            get
            {
                return (string)this["newSecret"];
            }
            set
            {
                this["newSecret"] = value;
            }
        }
    }
}
