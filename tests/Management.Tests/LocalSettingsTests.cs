using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Xunit;

namespace Management.Tests
{
    /// <summary>
    /// The manager makes the service's local log level follow the cloud's
    /// (Main.ConfigurationTabs.cs): it writes the cloud level's name through DirSyncConfig into the
    /// service's settings file, where the service reads it by its own names.
    /// </summary>
    public class LocalSettingsTests
    {
        public LocalSettingsTests()
        {
            ServiceConfig.Ensure();
        }

        [Fact]
        public void CloudLogLevelNamesAreStoredAsTheServiceLevels()
        {
            string saved = DirSyncConfig.LocalLogLevel;
            try
            {
                DirSyncConfig.LocalLogLevel = LogLevel.Warn.ToString();
                Assert.Equal("Warning", DirSyncConfig.LocalLogLevel);
                DirSyncConfig.LocalLogLevel = LogLevel.Debug.ToString();
                Assert.Equal("Debug", DirSyncConfig.LocalLogLevel);
                DirSyncConfig.LocalLogLevel = LogLevel.Error.ToString();
                Assert.Equal("Error", DirSyncConfig.LocalLogLevel);
                DirSyncConfig.LocalLogLevel = "anything else";
                Assert.Equal("Info", DirSyncConfig.LocalLogLevel);
            }
            finally
            {
                DirSyncConfig.LocalLogLevel = saved;
            }
        }
    }
}
