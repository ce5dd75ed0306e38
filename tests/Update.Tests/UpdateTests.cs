using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Update.Checker;
using Calranex.GarvaZo.Identity.DirSync.Update.Lib;
using Xunit;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Tests
{
    /// <summary>
    /// Update.Lib's jobs: ask the cloud for a newer version, download and unpack its package, warn
    /// before closing the Manager, keep the update record in its own .config, and compare the target
    /// version with its assembly version after an upgrade; and the checker's (009) timed check.
    /// </summary>
    public class UpdateTests
    {
        static readonly string BinDir = Path.GetDirectoryName(typeof(UpdateUtil).Assembly.Location);

        static UpdateTests()
        {
            // Installed, the checker sits beside the service, whose settings file DSConfig reads
            // (copied here); the configuration system wants the program itself to exist too.
            File.WriteAllBytes(Path.Combine(BinDir, "DirSyncService.exe"), new byte[0]);
            // A registered connector has an organization id, that of the cloud stand-in's organization
            // (tests/run.sh starts it for "example-org"); without one no request is sent.
            Config.OrganizationIdentifier = Encoding.UTF8.GetBytes("example-org");
            Config.Save();
        }

        [Fact]
        public void RequestForNewVersion_GetsTheOfferedVersionFromTheCloud()
        {
            UpdateManager manager = new UpdateUtil().RequestForNewVersion(true);

            Assert.True(manager.NeedUpgrade);
            Assert.Equal("0.2.0.0", manager.TargetVersion);
            Assert.EndsWith("DirectoryConnector-0.2.0.0.zip", manager.DownloadUrl);
            Assert.False(string.IsNullOrEmpty(manager.RequsetId));
        }

        [Fact]
        public void AutoUpdate_DownloadsAndUnpacksTheOfferedPackage()
        {
            UpdateUtil util = new UpdateUtil();
            util.DownloadUrl_ = util.RequestForNewVersion(false).DownloadUrl;

            // The phases after the unpacking stop the service, which ends in Mono's NotImplementedException.
            Record.Exception(() => new AutoUpdateExecutor { UpdateUtil = util }.StartAutoUpdate());

            string executor = Assert.Single(Directory.GetFiles(Path.Combine(Path.GetTempPath(), "DirectoryConnector-update"), "*.exe", SearchOption.AllDirectories));
            Assert.EndsWith(Path.Combine("update", "DirSyncUpdateExecutor.exe"), executor);
        }

        // The checker's periodic check: an update on offer turns its tray icon to the update notice.
        [Fact]
        public void CheckerTimerCheck_ShowsTheOfferedUpdateInTheTray()
        {
            using (MainGUI checker = new MainGUI())
            {
                ((IDisposable)Field(checker, "mTimer")).Dispose();
                typeof(MainGUI).GetMethod("DoAutomaticCheck", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(checker, new object[] { null, new DoWorkEventArgs(new UpdateUtil()) });

                Assert.Equal("New Calranex Directory Connector is available", ((NotifyIcon)Field(checker, "notifyIcon")).Text);
            }
        }

        // Before an automatic update closes a running Connector Manager, the user is warned; OK goes on
        // and has the Manager restarted after the upgrade. A native program under that name stands for it.
        [Fact]
        public void CheckGUIProcess_RunningManager_GoesOnWhenTheUserAgrees()
        {
            string manager = Path.Combine(Path.GetTempPath(), "CloudConnectorManager");
            File.Copy("/bin/sleep", manager, true);
            using (Process running = Process.Start(manager, "60"))
            using (Timer answer = new Timer { Interval = 200 })
            {
                int clicks = 0;
                answer.Tick += delegate
                {
                    // OK; a dialog that stays open on it is closed unanswered after a few clicks.
                    foreach (WarningDialog dialog in Application.OpenForms.OfType<WarningDialog>().ToList())
                    {
                        if (++clicks < 10) dialog.AcceptButton.PerformClick(); else dialog.Close();
                    }
                };
                answer.Start();
                bool? goesOn = null;
                try
                {
                    new UpdateUtil().CheckGUIProcess((success, message) => goesOn = success);
                }
                finally
                {
                    running.Kill();
                }

                Assert.True(goesOn);
                Assert.True(UpdateConfig.NeedRestartGUI);
            }
            new UpdateUtil().DeleteLatestUpdateInfo();
        }

        [Fact]
        public void UpdateRecord_IsSavedToAndReadBackFromUpdateLibConfig()
        {
            UpdateUtil util = new UpdateUtil();
            util.SaveLatestUpdateInfo(new UpdateManager("request-7") { TargetVersion = "0.2.0.0" });

            var settings = ConfigurationManager.OpenExeConfiguration(Path.Combine(BinDir, "Update.Lib.dll")).AppSettings.Settings;
            Assert.Equal("0.2.0.0", settings["TargetVersion"].Value);
            Assert.Equal("request-7", settings["RequsetId"].Value);
            Assert.Equal("0.2.0.0", UpdateConfig.TargetVersion);
            Assert.Equal("request-7", UpdateConfig.RequestId);

            // A record another process saves afterwards is read, not the one held before.
            var other = ConfigurationManager.OpenExeConfiguration(Path.Combine(BinDir, "Update.Lib.dll"));
            other.AppSettings.Settings["TargetVersion"].Value = "0.3.0.0";
            other.Save(ConfigurationSaveMode.Modified);
            Assert.Equal("0.3.0.0", UpdateConfig.TargetVersion);

            util.DeleteLatestUpdateInfo();
            Assert.Equal(string.Empty, UpdateConfig.TargetVersion);
            Assert.Equal(string.Empty, UpdateConfig.RequestId);
        }

        // Update.Lib is 0.1.0.0: a target with the same major.minor.build counts as installed,
        // whatever its revision.
        [Theory]
        [InlineData("0.1.0.17", true)]
        [InlineData("0.2.0.0", false)]
        public void CheckLastUpdateResult_ComparesTargetWithOwnVersionAndClearsRecord(string target, bool upgraded)
        {
            new UpdateUtil().SaveLatestUpdateInfo(new UpdateManager("request-8") { TargetVersion = target });

            UpdateUtil.CheckLastUpdateResult();

            Assert.Equal(upgraded, Config.NeedRecommandAutoUpdate);
            Assert.Equal(string.Empty, UpdateConfig.TargetVersion);
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
