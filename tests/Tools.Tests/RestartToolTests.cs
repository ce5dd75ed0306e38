using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.Tests
{
    /// <summary>
    /// The restart tool (001): every service-control failure is caught and written through log4net,
    /// configured by the tool's assembly attribute from its shipped .config.
    /// </summary>
    public class RestartToolTests
    {
        static readonly string BinDir = Path.GetDirectoryName(typeof(RestartToolTests).Assembly.Location);

        [Fact]
        public void ServiceControlFailure_IsCaughtAndWrittenToTheLogFile()
        {
            string logFile = Path.Combine(BinDir, "RestartDirsyncServiceTool.log");
            File.Delete(logFile);
            // A domain set up as the tool runs: its .config is the application's configuration file.
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = BinDir;
            setup.ConfigurationFile = Path.Combine(BinDir, "RestartDirsyncServiceTool.exe.config");
            AppDomain domain = AppDomain.CreateDomain("RestartDirsyncServiceTool", null, setup);
            try
            {
                domain.DoCallBack(StopServiceAndCloseLog);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            string log = File.ReadAllText(logFile);
            Assert.Contains("WARN", log);
            Assert.Contains("Restart dirsync service fialed.", log);
        }

        // No CalranexDirSync service here (and no service control manager under Mono): the stop step fails.
        static void StopServiceAndCloseLog()
        {
            Type program = Type.GetType("Calranex.GarvaZo.Identity.DirSync.Tools.RestartDirsyncServiceTool.Program, RestartDirsyncServiceTool", true);
            program.GetMethod("SetWindowServiceStauts", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { false });
            log4net.LogManager.Shutdown();
        }
    }
}
