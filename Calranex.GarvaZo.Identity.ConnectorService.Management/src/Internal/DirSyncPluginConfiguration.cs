/*
 * Holds one plugin's settings as an id plus a key-value dictionary, built either from a
 * web-service record or from values supplied by the caller. Values arriving from the service are
 * Base64-decoded as UTF-8 where possible. ToWebService turns the dictionary back into an item
 * array, passing each value through Encode, which returns it unchanged.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using System;
using System.Collections.Generic;
using System.Text;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class DirSyncPluginConfiguration : IDirSyncPluginConfiguration
    {
        private static readonly Encoding ENCODING = Encoding.UTF8;

        public string Id { get; private set; }
        public IDictionary<string, string> Items { get; private set; }

        internal DirSyncPluginConfiguration(PluginConfiguration conf)
        {
            this.Id = conf.id;
            IDictionary<string, string> dict = new Dictionary<string, string>();
            this.Items = dict;
            if (conf.configurations != null)
            {
                foreach (PluginConfigurationItem item in conf.configurations)
                {
                    // A repeated key keeps the last value.
                    dict[item.key] = this.Decode(item.value);
                }
            }
        }

        internal DirSyncPluginConfiguration(string id, IDictionary<string, string> configurations)
        {
            this.Id = id;
            // The caller's dictionary is stored itself, not copied, so later changes the caller
            // makes to it show up here; null becomes an empty dictionary.
            this.Items = configurations == null ? new Dictionary<string, string>() : configurations;
        }

        private string Decode(string value)
        {
            // Values that are not valid Base64 fall back to the raw string; for example, the
            // three-character "abc" is not valid Base64 and is returned unchanged.
            try
            {
                return ENCODING.GetString(Convert.FromBase64String(value));
            }
            catch
            {
                return value;
            }
        }

        private string Encode(string value)
        {
            return value;
        }

        internal ConnectorWebServiceV1.PluginConfiguration ToWebService()
        {
            ConnectorWebServiceV1.PluginConfiguration p = new ConnectorWebServiceV1.PluginConfiguration();
            p.id = this.Id;
            PluginConfigurationItem[] conf = new PluginConfigurationItem[this.Items.Count];
            p.configurations = conf;
            // Items are written in the dictionary's enumeration order.
            int i = 0;
            foreach (var pair in this.Items)
            {
                PluginConfigurationItem item = new PluginConfigurationItem();
                item.key = pair.Key;
                item.value = this.Encode(pair.Value);
                conf[i] = item;
                i++;
            }
            return p;
        }
    }
}
