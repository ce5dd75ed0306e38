/*
 * Tests Logger.Instance's two filters: the local level decides what is written, and the cloud
 * level decides what is handed to LogToCloudDelegate. The logger is a singleton, so the
 * constructor saves its delegates and the cloud flag, and Dispose restores them. Console output is
 * captured in a StringWriter so the test can search the written text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Logger's level rules: the local level filters what is written, the cloud level what is sent.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        private readonly Logger log = Logger.Instance;
        private readonly GetLogLevel savedLevel;
        private readonly GetLogLevel savedCloudLevel;
        private readonly LogMessageToCloud savedToCloud;
        private readonly bool savedCloudEnabled;
        /// <summary>
        /// Saved before Console.SetOut so Dispose can put the real console back.
        /// </summary>
        private readonly TextWriter savedOut = Console.Out;
        private readonly StringWriter console = new StringWriter();

        public LoggerTests()
        {
            savedLevel = log.GetLogLevelDelegate;
            savedCloudLevel = log.GetLogLevelToCloudDelegate;
            savedToCloud = log.LogToCloudDelegate;
            savedCloudEnabled = log.LogLevelToCloudEnabled;
            Console.SetOut(console);
            Logger.LogToConsole = true;
        }

        public void Dispose()
        {
            Logger.LogToConsole = false;
            Console.SetOut(savedOut);
            log.GetLogLevelDelegate = savedLevel;
            log.GetLogLevelToCloudDelegate = savedCloudLevel;
            log.LogToCloudDelegate = savedToCloud;
            log.LogLevelToCloudEnabled = savedCloudEnabled;
        }

        [Fact]
        public void OnlyLevelsAtOrAboveTheCurrentOneAreWrittenExceptThoseFromTheCloud()
        {
            // With the threshold at Warning, Debug and Info are dropped, while Warning and Error
            // are written.
            log.GetLogLevelDelegate = () => ServiceLogLevel.Warning;

            log.Log(ServiceLogLevel.Debug, MessageId.Debug, false, false, "line-debug");
            log.Log(ServiceLogLevel.Info, MessageId.InfoDefault, false, false, "line-info");
            log.Log(ServiceLogLevel.Warning, MessageId.InfoDefault, false, false, "line-warning");
            log.Log(ServiceLogLevel.Error, MessageId.InfoDefault, false, false, "line-error");
            // This line is at DEBUG but comes from the cloud; the test expects it to be written
            // despite the Warning threshold, with the prefix joined to its text.
            log.LogServiceInfo("cloud: ", new ReturnInformationWithLogType
            {
                message = new[] { new LogMessage { level = LogLevel.DEBUG, message = "line-from-cloud" } }
            });

            string written = console.ToString();
            Assert.DoesNotContain("line-debug", written);
            Assert.DoesNotContain("line-info", written);
            // The trailing space pins the label's padded form.
            Assert.Contains("WARN ", written);
            Assert.Contains("line-warning", written);
            Assert.Contains("line-error", written);
            Assert.Contains("DEBUG", written);
            Assert.Contains("cloud: line-from-cloud", written);
            // The level delegate is read on every call, so changing it flips IsDebugEnabled at
            // once.
            Assert.False(log.IsDebugEnabled());
            log.GetLogLevelDelegate = () => ServiceLogLevel.Debug;
            Assert.True(log.IsDebugEnabled());
        }

        [Fact]
        public void OnlyLevelsAtOrAboveTheCloudLevelAreSentWhileSendingIsOn()
        {
            var sent = new List<ServiceLogLevel>();
            // Trace lets everything through locally, so only the cloud level decides what is sent.
            log.GetLogLevelDelegate = () => ServiceLogLevel.Trace;
            log.GetLogLevelToCloudDelegate = () => ServiceLogLevel.Warning;
            log.LogToCloudDelegate = (level, msg) => sent.Add(level);
            var all = new[] { ServiceLogLevel.Trace, ServiceLogLevel.Debug, ServiceLogLevel.Info, ServiceLogLevel.Warning, ServiceLogLevel.Error };

            log.LogLevelToCloudEnabled = true;
            foreach (ServiceLogLevel level in all)
            {
                // With the third argument true, the test expects the message to be offered to
                // LogToCloudDelegate, subject to the cloud level.
                log.Log(level, MessageId.InfoDefault, true, false, "to cloud");
            }
            // Of the five levels, only those at or above Warning arrive, in the order they were
            // logged.
            Assert.Equal(new[] { ServiceLogLevel.Warning, ServiceLogLevel.Error }, sent.ToArray());

            sent.Clear();
            // With sending off, nothing reaches the delegate whatever the level.
            log.LogLevelToCloudEnabled = false;
            foreach (ServiceLogLevel level in all)
            {
                log.Log(level, MessageId.InfoDefault, true, false, "to cloud");
            }
            Assert.Empty(sent);
        }
    }
}
