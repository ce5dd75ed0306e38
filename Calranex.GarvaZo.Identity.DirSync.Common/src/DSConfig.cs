/*
 * Gives process-wide static access to settings stored in the DirSyncService.exe config file: cloud
 * credentials, a data folder, the restart tool path, poll and wait values, log levels and two
 * flags. Every accessor first runs SetConfig, which checks the config file's write time under a
 * lock and, when it is newer, reopens the Configuration and rebuilds the ConfigSetting wrapper. So
 * config, confSetting and lastModifiedTicks are shared state that is replaced together. Plain
 * settings go through the wrapper's app value methods, while credentials live in a custom section
 * that is encrypted the first time it is fetched.
 */
using System;
using System.IO;
using System.Configuration;
using System.Globalization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// Static access to the service's exe config. The file is loaded again whenever its last-write
    /// time moves forward.
    /// </summary>
    public static class DSConfig
    {
        /// <summary>
        /// Replaced together with confSetting and lastModifiedTicks, and only inside SetConfig
        /// while fileCheckLock is held.
        /// </summary>
        static Configuration config = null;
        static string exePath = null;
        /// <summary>
        /// Guards only the check-and-reload in SetConfig, so reads of config and confSetting after
        /// it returns happen outside the lock.
        /// </summary>
        static object fileCheckLock = new object();

        /// <summary>
        /// Name of the custom section holding credentials, which SetConfig also refreshes in the
        /// ConfigurationManager cache.
        /// </summary>
        const string CredsSectionName = "DirSyncCloudCreds";
        const string DirSyncDataDirectoryTag = "DirSyncDataDirectory";
        /// <summary>
        /// Used only when Config.DirSyncServicePath is empty, as the name to look up through
        /// GetConfigFilePath.
        /// </summary>
        const string ExeFile = "DirSyncService.exe";
        const string InitialPollIntervalTag = "InitialPollInterval";
        const string LocalLogLevelTag = "LocalLogLevel";
        const string LocalLogLevelToCloudTag = "LocalLogLevelToCloud";
        const string LocalLogLevelOverrideTag = "LocalLogLevelOverride";
        const string SaveTempFilesTag = "SaveTempFiles";
        const string ADWaitTimeTag = "ADWaitTime";
        const string RestartToolName = "RestartDirsyncServiceTool.exe";

        static Calranex.GarvaZo.Identity.CloudConnector.Common.ConfigSetting confSetting;
        /// <summary>
        /// Local-time ticks of the config file's last write when it was last loaded. A reload needs
        /// a strictly greater value, so an equal or older time keeps the current object.
        /// </summary>
        static long lastModifiedTicks;

        /// <summary>
        /// Reading can still write the file, because GetCredentialSection encrypts and saves an
        /// existing section that is not yet protected.
        /// </summary>
        public static CredentialConfig Credentials
        {
            get
            {
                SetConfig();
                CredentialSection sect = GetCredentialSection(false);
                if (null != sect)
                {
                    return sect.DirSyncCreds;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                SetConfig();
                // A null value, or a missing name or secret, removes the whole credentials section
                // instead of storing it.
                if (null == value || String.IsNullOrEmpty(value.Name) || String.IsNullOrEmpty(value.Secret))
                {
                    RemoveCredentials();
                }
                else
                {
                    CredentialSection sect = GetCredentialSection(true);
                    sect.DirSyncCreds = value;
                    // Minimal mode writes only the settings that differ from inherited ones. The
                    // save moves the file's write time, which the next SetConfig call compares
                    // against lastModifiedTicks.
                    config.Save(ConfigurationSaveMode.Minimal);
                }
            }
        }

        /// <summary>
        /// The result always ends in a backslash. A value containing a colon, such as "D:\Sync", is
        /// used as an absolute path and becomes "D:\Sync\".
        /// </summary>
        public static String DataDirectory
        {
            get
            {
                string dataDir = ConfSetting.GetAppVal(DirSyncDataDirectoryTag);
                if(string.IsNullOrEmpty(dataDir))
                {
                    dataDir = "Data";
                }

                // A trailing backslash is added so callers can join file names to it directly.
                if (!dataDir.EndsWith("\\", StringComparison.Ordinal))
                {
                    dataDir += "\\";
                }

                // With no drive colon the path is taken as relative to the folder of the config
                // file. Example: "Data" becomes "<config folder>\Data\".
                if (!dataDir.Contains(":"))
                {
                    String Path = ConnectorConfiguration.FilePath;
                    int endIdx = Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    // The folder is everything before the last separator. Example:
                    // "C:\Svc\DirSyncService.exe.config" gives "C:\Svc", so the default result is
                    // "C:\Svc\Data\".
                    dataDir = ConnectorConfiguration.FilePath.Substring(0, endIdx) + "\\" + dataDir;
                }

                // A failure to create the folder is ignored, and the path is returned anyway.
                try
                {
                    DirectoryInfo dirs = new DirectoryInfo(dataDir);
                    if (!dirs.Exists)
                    {
                        dirs.Create();
                    }
                }
                catch (Exception)
                {
                }

                return dataDir;
            }
            set
            {
                // The value is stored as given, and all defaults and path normalization happen on
                // read, so an empty value makes the getter fall back to "Data".
                ConfSetting.SetAppVal(DirSyncDataDirectoryTag, value);
            }
        }

        public static String RestartToolsExe
        {
            get
            {
                // find out the path of the RestartTools
                String Path = ConnectorConfiguration.FilePath;
                int endIdx = Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                // The result sits beside the config file, and whether that file exists is not
                // checked here.
                return ConnectorConfiguration.FilePath.Substring(0, endIdx) + "\\" + RestartToolName;
            }
        }

        public static int InitialPollInterval
        {
            get
            {
                // The default is 300 when the setting is absent.
                return ConfSetting.GetAppIntVal(DSConfig.InitialPollIntervalTag, 300);
            }
            set
            {
                // Invariant culture keeps the stored digits free of locale-specific formatting.
                ConfSetting.SetAppVal(DSConfig.InitialPollIntervalTag, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public static int ADWaitTime
        {
            get
            {
                // Falls back to 50 when the setting is absent.
                return ConfSetting.GetAppIntVal(DSConfig.ADWaitTimeTag, 50);
            }
            set
            {
                ConfSetting.SetAppVal(DSConfig.ADWaitTimeTag, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Each match is an exact, case-sensitive comparison with the enum name, so "debug" gives
        /// Warning. The setter writes the same names, so values it stores read back unchanged.
        /// </summary>
        public static EventLogLevel LocalLogLevel
        {
            get
            {
                string val = ConfSetting.GetAppVal(DSConfig.LocalLogLevelTag);

                // An unknown or missing value falls back to Warning.
                if (val == EventLogLevel.Debug.ToString())
                {
                    return EventLogLevel.Debug;
                }
                if (val == EventLogLevel.Info.ToString())
                {
                    return EventLogLevel.Info;
                }
                if (val == EventLogLevel.Error.ToString())
                {
                    return EventLogLevel.Error;
                }

                return EventLogLevel.Warning;
            }
            set
            {
                ConfSetting.SetAppVal(DSConfig.LocalLogLevelTag, value.ToString());
            }
        }

        public static EventLogLevel LocalLogLevelToCloud
        {
            get
            {
                // Unlike LocalLogLevel, Warning is matched here as a stored value and is not the
                // fallback.
                string val = ConfSetting.GetAppVal(DSConfig.LocalLogLevelToCloudTag);

                if (val == EventLogLevel.Error.ToString())
                {
                    return EventLogLevel.Error;
                }
                if (val == EventLogLevel.Warning.ToString())
                {
                    return EventLogLevel.Warning;
                }
                if (val == EventLogLevel.Info.ToString())
                {
                    return EventLogLevel.Info;
                }
                if (val == EventLogLevel.Debug.ToString())
                {
                    return EventLogLevel.Debug;
                }

                // An unknown or missing value falls back to Debug.
                return EventLogLevel.Debug;
            }
            set
            {
                ConfSetting.SetAppVal(DSConfig.LocalLogLevelToCloudTag, value.ToString());
            }
        }

        public static Boolean LocalLogLevelOverride
        {
            get
            {
                // Falls back to false when the setting is absent. The setter stores bool.ToString
                // text, that is "True" or "False".
                return ConfSetting.GetAppBoolVal(DSConfig.LocalLogLevelOverrideTag, false);
            }
            set
            {
                ConfSetting.SetAppVal(DSConfig.LocalLogLevelOverrideTag, value.ToString());
            }
        }
        public static Boolean SaveTempFiles
        {
            get
            {
                return ConfSetting.GetAppBoolVal(DSConfig.SaveTempFilesTag, false);
            }
            set
            {
                ConfSetting.SetAppVal(DSConfig.SaveTempFilesTag, value.ToString());
            }
        }

        /// <summary>
        /// Because SetConfig runs on each access, a reload can swap the wrapper between two calls,
        /// and each call uses whichever wrapper is current at that moment.
        /// </summary>
        static global::Calranex.GarvaZo.Identity.CloudConnector.Common.ConfigSetting ConfSetting
        {
            get
            {
                SetConfig();
                return DSConfig.confSetting;
            }
        }

        /// <summary>
        /// GetCredentialSection and RemoveCredentials read sections through this property but save
        /// through the config field, which is the same object once SetConfig has run.
        /// </summary>
        static Configuration ConnectorConfiguration
        {
            get
            {
                SetConfig();
                return DSConfig.config;
            }
        }

        static string ExeFilePath
        {
            get
            {
                if (exePath == null)
                {
                    // The path is cached for the life of the process after the first lookup.
                    exePath = global::Calranex.GarvaZo.Identity.CloudConnector.Common.Config.DirSyncServicePath;
                    if (string.IsNullOrEmpty(exePath))
                    {
                        exePath = global::Calranex.GarvaZo.Identity.CloudConnector.Common.Config.GetConfigFilePath(ExeFile);
                    }
                }
                return exePath;
            }
        }

        // update config file with new data
        public static void Save()
        {
            // Modified mode writes only the properties changed on the current Configuration object
            // since it was opened.
            ConnectorConfiguration.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Example: user "svc" with secret bytes 01 02 03 stores Secret as "AQID". The assignment
        /// to Credentials then saves the file.
        /// </summary>
        public static void SaveCreds(String user, Byte[] sharedSecret)
        {
            CredentialConfig creds = null;

            SetConfig();
            // An empty user or secret leaves creds null, so setting Credentials removes the stored
            // section.
            if (!String.IsNullOrEmpty(user) && null != sharedSecret && sharedSecret.Length > 0)
            {
                // The existing element is reused, so any other properties it carries are kept.
                creds = Credentials;
                if (null == creds)
                {
                    creds = new CredentialConfig();
                }
                creds.Name = user;
                // The secret is stored as Base64 text.
                creds.Secret = Convert.ToBase64String(sharedSecret);;
            }

            Credentials = creds;
        }

        /// <summary>
        /// A configuration section with one element property, DirSyncCreds, stored under
        /// CredsSectionName.
        /// </summary>
        internal class CredentialSection : ConfigurationSection 
        {
            internal CredentialSection()
            {
            }

            [ConfigurationProperty("DirSyncCreds")]
            internal CredentialConfig DirSyncCreds
            {
                get
                {
                    return (CredentialConfig)this["DirSyncCreds"];
                }
                set
                {
                    this["DirSyncCreds"] = value;
                }
            }
        }

        /// <summary>
        /// With create false, a missing section returns null. With create true, a new section
        /// holding an empty CredentialConfig is added. In both cases any section found or made that
        /// is not protected gets encrypted and saved, which is how a new section first reaches the
        /// file.
        /// </summary>
        static CredentialSection GetCredentialSection(Boolean create)
        {
            CredentialSection sect = (CredentialSection) ConnectorConfiguration.Sections[CredsSectionName];
            if (null == sect)
            {
                if(create)
                {
                    sect = new CredentialSection();
                    sect.DirSyncCreds = new CredentialConfig();
                    // set it to local to the application
                    sect.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToApplication;
                    // Adding the section does not write the file. The protect-and-save step below
                    // does that.
                    ConnectorConfiguration.Sections.Add(CredsSectionName, sect);
                }
            }

            // prod the section to make sure it is protected
            if (null != sect && !sect.SectionInformation.IsProtected)
            {
                // Uses the Windows DPAPI provider, so the section is written to the file
                // encrypted.
                sect.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                config.Save(ConfigurationSaveMode.Minimal);
            }

            return sect;
        }

        private static void SetConfig()
        {
            lock (fileCheckLock)
            {
                // This is the same file that OpenExeConfiguration loads for that exe path.
                var fInfo = new FileInfo(DSConfig.ExeFilePath + ".config");

                // Forces the attributes to be read now, so Exists and LastWriteTime reflect the
                // file at this moment.
                fInfo.Refresh();

                // If the config file doesn't exist, the earlier config is kept and may still be
                // null.
                if (!fInfo.Exists)
                {
                    return;
                }

                var dtmodified = fInfo.LastWriteTime;
                long newfiletick = dtmodified.Ticks;

                // Only a newer write time triggers a reload, which also rebuilds the settings
                // wrapper.
                if (config == null || newfiletick > DSConfig.lastModifiedTicks)
                {
                    // This opens a new Configuration object, and any section or element taken from
                    // the previous one still belongs to that old object.
                    config = ConfigurationManager.OpenExeConfiguration(DSConfig.ExeFilePath);
                    DSConfig.confSetting = new global::Calranex.GarvaZo.Identity.CloudConnector.Common.ConfigSetting(DSConfig.config);
                    DSConfig.lastModifiedTicks = newfiletick;
                }
            }

            // The shared ConfigurationManager cache is refreshed on every call, outside the lock.
            ConfigurationManager.RefreshSection("appSettings");
            // These refreshes affect only reads made through ConfigurationManager itself, not the
            // config object held here.
            ConfigurationManager.RefreshSection(CredsSectionName);
        }

        /// <summary>
        /// If the section is absent or is not a CredentialSection, nothing is removed and the file
        /// is not saved.
        /// </summary>
        static void RemoveCredentials()
        {
            if (null != ConnectorConfiguration.Sections[CredsSectionName] as CredentialSection)
            {
                ConnectorConfiguration.Sections.Remove(CredsSectionName);
                config.Save(ConfigurationSaveMode.Minimal);
            }
        }
    }
}
