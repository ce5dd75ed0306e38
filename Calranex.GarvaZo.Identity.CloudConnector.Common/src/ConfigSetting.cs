/*
 * Reads and writes the appSettings entries of a System.Configuration Configuration object as
 * strings, booleans, integers or Base64-encoded byte arrays. The setters remove the key before
 * adding it, so the key ends up with one value. Nothing here saves the configuration, so changes
 * stay in memory until the caller saves it. The typed getters all read through GetAppVal, which
 * returns null for a missing key, and they fall back to the caller's default when the text is
 * missing or does not parse.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public class ConfigSetting
    {
        private Configuration config;

        public ConfigSetting(Configuration config)
        {
            this.config = config;
        }

        public void SetAppVal(string key, string val)
        {
            var settings = this.config.AppSettings.Settings;
            // Removing first makes this a replace rather than an add to an existing entry;
            // removing a key that is absent does nothing.
            settings.Remove(key);
            settings.Add(key, val);
        }

        public void SetAppVal(string key, byte[] val)
        {
            var settings = this.config.AppSettings.Settings;
            string str = (val == null) ? string.Empty : Convert.ToBase64String(val);
            settings.Remove(key);
            // A null or empty array leaves the key removed instead of storing an empty string, so
            // GetAppByteArrayVal later returns null for it.
            if (val != null && val.Length > 0)
            {
                settings.Add(key, str);
            }
        }

        public void RemoveAppKey(string key)
        {
            var settings = this.config.AppSettings.Settings;
            settings.Remove(key);
        }

        public bool GetAppBoolVal(string key, bool defaultVal)
        {
            bool val = defaultVal;
            string strVal = this.GetAppVal(key);
            // TryParse accepts "True" or "false" in any letter case, but rejects "yes" or "1", and
            // those give defaultVal.
            if (strVal == null || !bool.TryParse(strVal, out val))
            {
                val = defaultVal;
            }
            return val;
        }

        public int GetAppIntVal(string key, int defaultVal)
        {
            int val = defaultVal;
            string strVal = this.GetAppVal(key);
            if (strVal == null || !int.TryParse(strVal, out val))
            {
                val = defaultVal;
            }
            return val;
        }

        public byte[] GetAppByteArrayVal(string key)
        {
            string strVal = this.GetAppVal(key);
            byte[] val = null;
            if (!string.IsNullOrEmpty(strVal))
            {
                try
                {
                    val = Convert.FromBase64String(strVal);
                }
                catch (FormatException ex)
                {
                    // Malformed Base64 is raised as a CloudConnectorException that names the key
                    // and keeps the FormatException as its inner exception.
                    throw new CloudConnectorException(key + " invalid", ex);
                }
            }
            return val;
        }

        public string GetAppVal(string key)
        {
            var setting = this.config.AppSettings.Settings[key];
            if (setting != null)
            {
                return setting.Value;
            }
            return null;
        }
    }
}
