using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Service;

namespace Service.Tests
{
    /// <summary>
    /// Runs the service's own start-up wiring (DirSync.InitDirSync, which hands the cloud message
    /// handlers to ConnectorWS) once, with the service's settings file beside DirSyncService.exe in
    /// this bin folder, its data folder bin/Data. Builds the messages the cloud sends.
    /// </summary>
    internal static class ServiceSetup
    {
        private static readonly object Locker = new object();
        private static bool _started;

        internal const string LdapRoot = "LDAP://127.0.0.1:13890/";

        internal static string Folder
        {
            get { return Path.GetDirectoryName(typeof(Config).Assembly.Location); }
        }

        internal static void Ensure()
        {
            lock (Locker)
            {
                if (_started)
                {
                    return;
                }
                typeof(DirSyncService).Assembly.GetType("Calranex.GarvaZo.Identity.DirSync.Service.DirSync").GetMethod("InitDirSync", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                _started = true;
            }
        }

        internal static ServiceMessageType DirSyncMessage(string task, ReturnCode code, object item)
        {
            return new ServiceMessageType
            {
                taskID = task,
                serviceInformation = new ReturnInformationWithLogType { code = code },
                Item = new DirSyncServiceMessageType { Item = item }
            };
        }

        /// <summary>
        /// A sync request as the cloud's RunSynchronizationQueryMessage leaves it registered while
        /// its upload waits for the result: the search itself needs Active Directory.
        /// </summary>
        internal static ADRequest RegisterRequest(string task, string domain, byte[] cookie, DirSyncGuidPresence guidPresence)
        {
            var request = (ADRequest)FormatterServices.GetUninitializedObject(typeof(ADRequest));
            Set(request, "queryMessage", new RunSynchronizationQueryMessage { domainName = domain, cookie = cookie });
            Set(request, "gp", guidPresence);
            Set(request, "taskHandle", task);
            SyncTask.Add(task, request);
            return request;
        }

        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        internal static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
