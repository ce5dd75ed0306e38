using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Management.Tests
{
    /// <summary>
    /// Lays out the service's files where DSConfig looks for them, beside CloudConnectorCommon.dll:
    /// its settings file DirSyncService.exe.config, and an empty DirSyncService.exe in place of the
    /// program, which the configuration system requires to exist.
    /// </summary>
    internal static class ServiceConfig
    {
        private static readonly object Locker = new object();

        internal static string Folder
        {
            get { return Path.GetDirectoryName(typeof(Config).Assembly.Location); }
        }

        internal static void Ensure()
        {
            lock (Locker)
            {
                if (Config.BasePathDelegate != null)
                {
                    return;
                }
                File.WriteAllBytes(Path.Combine(Folder, "DirSyncService.exe"), new byte[0]);
                File.WriteAllText(Path.Combine(Folder, "DirSyncService.exe.config"),
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                    "<configuration>\n" +
                    "  <appSettings>\n" +
                    "    <add key=\"SaveTempFiles\" value=\"False\" />\n" +
                    "  </appSettings>\n" +
                    "</configuration>\n");
                Config.BasePathDelegate = () => Folder;
            }
        }
    }
}
