/*
 * Registers per-task message and cleanup callbacks with TaskManager and runs them when service
 * messages arrive. AddTask is the only way to build a Task, so each task is registered as it is
 * created. ProcessMessage calls the message handler with the stored state object. A false result,
 * a timeout or any other exception unregisters the task, and that makes TaskManager run TaskDone
 * and so the cleanup callback.
 */
using System;
using System.Web.Services;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public class Task
    {
        private string taskId;
        private MessageHandler msgHandler;
        private CleanupHandler cleanupHandler;
        /// <summary>
        /// Opaque state passed unchanged to both the message handler and the cleanup handler.
        /// </summary>
        private object o;

        private Task(string taskId, MessageHandler msgHandler, CleanupHandler cleanupHandler, object o)
        {
            this.taskId = taskId;
            this.msgHandler = msgHandler;
            this.cleanupHandler = cleanupHandler;
            this.o = o;
        }

        internal MessageHandler MessageHandlerMethod
        {
            get { return msgHandler; }
        }

        /// <summary>
        /// Add the task to task manager.
        /// </summary>
        public static void AddTask(string taskId, MessageHandler msgHandler, CleanupHandler cleanupHandler, object o)
        {
            Task t = new Task(taskId, msgHandler, cleanupHandler, o);
            TaskManager.Add(taskId, t);
        }

        internal bool ProcessMessage(ServiceMessageType msg)
        {
            try
            {
                bool ret = msgHandler(msg, o);
                // A false return means the handler has finished, and removing the task here
                // triggers its cleanup callback.
                if (!ret)
                    TaskManager.Remove(taskId);
                return ret;
            }
            catch (System.TimeoutException e)
            {
                Logger.Instance.Error(MessageId.DsPluginBase, "Sync failed with error: {0}. Anandon current sync task.", e.Message);
                TaskManager.Remove(taskId);
                // After a timeout, an abandon message for this task id is queued and ConnectorWS
                // is woken. TaskManager.ProcessTask discards the false return.
                if(null != taskId)
                    ConnectorWS.Instance.AddToConnectorMessages(ConnectorWS.Instance.MakeConnectorMessageType(new AbandonMessage(), taskId));
                ConnectorWS.Instance.Wake();
                return false;
            }
            catch (Exception)
            {
                TaskManager.Remove(taskId);
                throw;
            }
        }

        // Handle when the task should complete
        internal void TaskDone()
        {
            if (cleanupHandler != null)
            {
                cleanupHandler(o);
            }
        }
    }
}
