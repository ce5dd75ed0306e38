/*
 * Stores upgrade bookkeeping as appSettings entries in the executing assembly's own .config file:
 * the target version and request id of a pending upgrade, plus two flags. Every property reads or
 * writes through the AppSettings accessor, which calls SetConfig to reopen the configuration
 * whenever the file's last write time differs from the cached one. Setters change only the
 * in-memory configuration, so callers must call Save afterwards to write the change to disk.
 * DeletedLastUpdateRecord removes all four keys, and the bool properties fall back to false when a
 * key is missing or unparsable.
 */
using System.Configuration;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
	public static class UpdateConfig
	{
		private static readonly string TargetVersionTag = "TargetVersion";
		private static readonly string RequestIdTag = "RequsetId";
        private static readonly string NeedRestartGUITag = "NeedRestartGUI";
        private static readonly string HasUpgradedTag = "HasUpgraded";

		/// <summary>
		///  The latest version number
		/// </summary>
		public static string TargetVersion
		{
			get { return GetAppVal(TargetVersionTag); }
			set { SetAppVal(TargetVersionTag, value); }
		}

		/// <summary>
		///  the requestId which send from the server
		/// </summary>
		public static string RequestId
		{
			get { return GetAppVal(RequestIdTag); }
			set { SetAppVal(RequestIdTag, value); }
		}

        public static bool NeedRestartGUI
        {
            // A missing key gives an empty string from GetAppVal, which bool.TryParse rejects, so
            // this returns false; stored values are the strings written by bool.ToString, "True"
            // or "False".
            get { return GetAppBoolVal(NeedRestartGUITag, false); }
            set { SetAppVal(NeedRestartGUITag, value.ToString()); }
        }

        public static bool HasUpgraded
        {
            get { return GetAppBoolVal(HasUpgradedTag, false); }
            set { SetAppVal(HasUpgradedTag, value.ToString()); }
        }

		public static void DeletedLastUpdateRecord()
		{
			RemoveAppKey(TargetVersionTag);
			RemoveAppKey(RequestIdTag);
		    RemoveAppKey(NeedRestartGUITag);
            RemoveAppKey(HasUpgradedTag);
		}

        private static readonly string GUIExeName = "CloudConnectorManager.exe";
        public static string GUIPath
        {
            get
            {
                return Config.GetConfigFilePath(GUIExeName);
            }
        }

		private static void SetAppVal(string key, string value)
		{
			// Removing first means Add always starts from an absent key, so this acts as a
			// replace.
			AppSettings.Remove(key);
			AppSettings.Add(key, value);
		}

		public static bool GetAppBoolVal(string key, bool defaultVal)
		{
			bool ret = defaultVal;
			string strBool = GetAppVal(key);
			// GetAppVal maps a missing key to an empty string rather than null. An unparsable
			// value such as "yes" also ends here, because TryParse sets its out value to false on
			// failure and ret must be reset to the default.
			if (strBool == null || !bool.TryParse(strBool, out ret))
			{
				ret = defaultVal;
			}
			return ret;
		}

		private static string GetAppVal(string key)
		{
			var setting = AppSettings[key];

			// Missing keys come back as string.Empty, which callers test with IsNullOrEmpty.
			return (setting == null) ? string.Empty : setting.Value;
		}

		private static void RemoveAppKey(string key)
		{
			AppSettings.Remove(key);
		}

		private static KeyValueConfigurationCollection AppSettings
		{
			get
			{
				SetConfig();
				return _config.AppSettings.Settings;
			}
		}

	    private static Configuration _config = null;
	    private static long lastModifiedTicks;
	    private static object fileCheckLock = new object();

        /// <summary>
        ///  Location of the executing assembly, whose config file holds the update settings
        /// </summary>
        private static string ConfigFilePath
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().Location;
            }
        }

		public static void Save()
		{
			SetConfig();
            _config.Save(ConfigurationSaveMode.Modified);
		}

		private static void SetConfig()
		{
			// The lock keeps the null check, the reopen and the tick update together, so two
			// threads cannot interleave them.
			lock (fileCheckLock)
			{
				// The cache key is the write time of "<assembly path>.config". When another
				// process saves the file, the ticks change and the next access reopens it, so
				// values written elsewhere are picked up.
				var fileInfo = new FileInfo(ConfigFilePath + ".config");
				long ticks = fileInfo.LastWriteTime.Ticks;
				if (_config == null || ticks != lastModifiedTicks)
				{
					_config = ConfigurationManager.OpenExeConfiguration(ConfigFilePath);
					lastModifiedTicks = ticks;
				}
			}
			// This runs outside the lock on every access and refreshes the ConfigurationManager
			// cache of appSettings, which is separate from the _config object reopened above.
			ConfigurationManager.RefreshSection("appSettings");
		}
	}
}
