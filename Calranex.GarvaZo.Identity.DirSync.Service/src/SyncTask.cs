/*
 * Thread-safe registry of in-flight sync requests keyed by task handle, shared across the process
 * through one lock.
 */
using System;
using System.Collections;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    static class SyncTask
    {
        static object lockObject = new object();
        static Hashtable tasks = new Hashtable();

        internal static void Add(String taskHandle, Object request)
        {
            lock (lockObject)
            {
                // Hashtable.Add throws ArgumentException for a handle that is already registered,
                // so a handle can be added again only after Done or Clear.
                tasks.Add(taskHandle, request);
            }
        }

        internal static void Clear()
        {
            lock (lockObject)
            {
                tasks.Clear();
            }
        }

        internal static void Done(String taskHandle)
        {
            lock (lockObject)
            {
                tasks.Remove(taskHandle);
            }
        }

        internal static Object Get(String taskHandle)
        {
            Object result = null;
            lock (lockObject)
            {
                // An unknown handle yields null, just as Done on an unknown handle does nothing.
                if (tasks.Contains(taskHandle))
                    result = tasks[taskHandle];
            }
            return result;
        }
    }
}
