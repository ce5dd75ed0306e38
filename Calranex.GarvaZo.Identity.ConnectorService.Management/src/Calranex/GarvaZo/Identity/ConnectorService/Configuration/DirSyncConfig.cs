/*
 * Exposes the sync settings held by DSConfig as static properties that other code can read and
 * write without holding a settings object. Getters read straight from DSConfig and setters assign
 * the value before calling DSConfig.Save, so the save always writes the new value. Only
 * InitialPollInterval validates its input, LocalLogLevel maps text onto EventLogLevel values, and
 * Credential creates its section on demand.
 */
using System;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;


namespace Calranex.GarvaZo.Identity.ConnectorService.Configuration
{
    /// <summary>
    /// Static facade over the sync settings; every setter saves immediately after assigning.
    /// </summary>
    public class DirSyncConfig
    {
        
        /// <summary>
        /// No check is made here, so any string, including null or empty, is stored and saved as
        /// given.
        /// </summary>
        public static String DataDirectory
        {
            get
            {
                return DSConfig.DataDirectory;
            }
            set
            {
                DSConfig.DataDirectory = value;
                DSConfig.Save();
            }
        }

        public static Int32 InitialPollInterval
        {
            get
            {
                return DSConfig.InitialPollInterval;
            }
            set
            {
                // Zero and negatives are rejected before anything is stored or saved.
                if (value <= 0)
                {
                    throw new ArgumentException("InitialPollInterval can only be positive integer.");
                }

                // Reached only for values of 1 or more, so a value that failed the check leaves
                // the stored setting unchanged.
                DSConfig.InitialPollInterval = value;
                DSConfig.Save();
            }
        }

        

        /// <summary>
        /// Accepts names from either EventLogLevel or LogLevel; any unrecognized text, including
        /// null, is stored as Info rather than rejected.
        /// </summary>
        public static String LocalLogLevel
        {
            get
            {
                // Returns the EventLogLevel name, so text may not read back as written: setting
                // "Warn" stores EventLogLevel.Warning and then reads back as "Warning".
                return DSConfig.LocalLogLevel.ToString();
            }
            set 
            {
                // The == comparisons are ordinal and case-sensitive, so "error" matches no branch
                // and ends up as Info.
                if (value == EventLogLevel.Error.ToString() ||
                   value == Management.LogLevel.Error.ToString())
                {
                    DSConfig.LocalLogLevel = EventLogLevel.Error;
                }
                else if (value == EventLogLevel.Warning.ToString() ||
                         value == Management.LogLevel.Warn.ToString())
                {
                    DSConfig.LocalLogLevel = EventLogLevel.Warning;
                }
                else if (value == EventLogLevel.Debug.ToString() ||
                         value == Management.LogLevel.Debug.ToString())
                {
                    DSConfig.LocalLogLevel = EventLogLevel.Debug;
                }
                else
                {
                    // Catch-all branch, e.g. "Trace", "error" or null all arrive here.
                    DSConfig.LocalLogLevel = EventLogLevel.Info;
                }

                // Runs after whichever branch was taken, so a fallback to Info is saved just like
                // a matched level.
                DSConfig.Save();                
            }
        }

        public static Boolean LocalLogLevelOverride
        {
            get
            {
                return DSConfig.LocalLogLevelOverride;
            }
            set
            {
                DSConfig.LocalLogLevelOverride = value;
                DSConfig.Save();
            }
        }


        public static Boolean SaveTempFiles
        {
            get
            {
                return DSConfig.SaveTempFiles;
            }
            set
            {
                DSConfig.SaveTempFiles = value;
                DSConfig.Save();
            }
        }

        /// <summary>
        /// Returns null when no credentials section exists yet.
        /// </summary>
        public static String Credential
        {
            get 
            {
                if (DSConfig.Credentials != null)
                {
                    // The section can exist with a Secret that is itself null, which is also
                    // returned as null.
                    return DSConfig.Credentials.Secret;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Creates the credentials section on first write so the secret has somewhere to
                // live.
                if (DSConfig.Credentials == null)
                {
                    DSConfig.Credentials = new CredentialConfig();
                }
                // A null or empty value is stored and saved too; the section is kept rather than
                // removed.
                DSConfig.Credentials.Secret = value;                
                DSConfig.Save();                               
            }
        }
    }
}
