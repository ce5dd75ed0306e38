/*
 * Shared enums for directory sync (replica kind, numeric service commands and service status),
 * plus a delegate that tests a single line of text.
 */
using System.ServiceProcess;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    public enum AdReplicaType
    {
        ADDS, 
        ADLDS
    }

    internal delegate bool AttributeMatcher(string line);

    public enum DirSyncServiceCommand
    {
        None = 0,
        /// <summary>
        /// Custom Windows service control codes must lie in the 128 to 255 range.
        /// </summary>
        CheckWork = 128,
        ConfigChanged = 130,
        ProcessTestRunRequest = 131,
        CancelTestRunRequest = 132,
        StartNetworkSniffer = 133,
        StopNetworkSniffer = 134
    }

    public enum DirSyncServiceStatus
    {
        Running,
        NotRunning,
        NotInstalled
    }
}
