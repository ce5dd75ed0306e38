using System;
using System.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using System.Web.Services.Protocols;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public static class CloudLogger
    {
        #region Constants

        /// <summary>
        /// Capacity of LogMsgQueue; once 100 messages are waiting, each new one drops the oldest.
        /// </summary>
        const int MAX_LOG_LENGTH = 100;
        #endregion

        #region Data Members

        /// <summary>
        /// Holds a log message queue until its pushed to cloud.
        /// </summary>
        /// <returns>log message</returns>
        public static FixedSizeQueue<LogMessage> LogMsgQueue = new FixedSizeQueue<LogMessage>(MAX_LOG_LENGTH);
        private static readonly object _logMsgLocker = new object();

        #endregion

        #region Public Functions

        public static void AddLogMessage(LogLevel level, string message)
        {
            // The timestamp is taken when the message is added, not when it is pushed.
            DateTime now = DateTime.Now;
            LogMessage msg = new LogMessage()
            {
                message = message,
                timeSpecified = true,
                level = level,
                time = ConnectorUtil.ConvertDateTimeToUtcTime(now)
            };

            AddToMessageQueue(msg);
        }

        // Add a log mesage to the log queue.
        private static void AddToMessageQueue(LogMessage msg)
        {
            // Uses the same lock as PushLogToCloud, so a message cannot arrive between the
            // snapshot and Clear and then be lost.
            lock (_logMsgLocker)
            {
                LogMsgQueue.Enqueue(msg);
            }
        }

        /// <summary>
        /// Push Log to cloud if Cloud connector can connect to the cloud or has connection to cloud.
        /// </summary>
        public static void PushLogToCloud()
        {
            lock (_logMsgLocker)
            {
                // The queue is cleared only when the service reports success; otherwise the
                // messages stay and go out with the next push. The lock is held across the web
                // call, so AddLogMessage blocks until it returns.
                if (PushLogToCloud(LogMsgQueue.ToArray()))
                {
                    LogMsgQueue.Clear();
                }
            }
        }

        /// <summary>
        /// Push Log to cloud 
        /// </summary>
        /// <param name="logs">log object</param>
        /// <returns>true if successfully pushed logs</returns>
        private static bool PushLogToCloud(LogMessage[] logs)
        {
            return ConnectorWS.Instance.SetLogMessages(ServiceType.dirSync, logs);
        }

        #endregion
    }
}
