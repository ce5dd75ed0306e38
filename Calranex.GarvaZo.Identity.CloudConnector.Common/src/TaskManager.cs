/*
 * Keeps the process-wide table of active tasks by id and routes service messages to them, with
 * every access serialized on one lock. Removal always goes through InternalRemove, which runs the
 * task's cleanup before dropping the entry.
 */
using System.Web.Services;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public static class TaskManager
    {
        private static object mgrLock = new object();
        static private System.Collections.Generic.Dictionary<string, Task> tasks = new System.Collections.Generic.Dictionary<string, Task>();

        public static void Clear()
        {
            lock (mgrLock)
            {
                bool again = true;
                while (again)
                {
                    again = false;
                    // InternalRemove changes the dictionary, so the loop removes one key and
                    // restarts enumeration instead of moving an enumerator that is now invalid.
                    foreach (string key in tasks.Keys)
                    {
                        InternalRemove(key);
                        again = true;
                        break;
                    }
                }
                tasks.Clear();
            }
        }

        public static bool ProcessTask(ConnectorWebServiceV1.ServiceMessageType msg)
        {
            string taskId = msg.taskID;

            lock (mgrLock)
            {
                if (!string.IsNullOrEmpty(taskId))
                {
                    Task task = tasks.ContainsKey(taskId) ? tasks[taskId] : null;
                    if (task != null && task.MessageHandlerMethod != null)
                    {
                        // The handler runs while mgrLock is held. Its calls back into Remove
                        // re-enter the same lock on this thread, which Monitor allows. The result
                        // is ignored, so true only means a handler was found.
                        task.ProcessMessage(msg);
                        return true;
                    }
                }
                return false;
            }
        }

        internal static void Add(string taskId, Task task)
        {
            lock (mgrLock)
            {
                // An existing task under the same id is replaced without its cleanup running.
                tasks[taskId] = task;
            }
        }

        internal static void Remove(string taskId)
        {
            lock (mgrLock)
            {
                InternalRemove(taskId);
            }
        }

        private static void InternalRemove(string taskId)
        {
            if (tasks.ContainsKey(taskId))
            {
                Task task = tasks[taskId];
                task.TaskDone();
                tasks.Remove(taskId);
            }
        }
    }
}
