/*
 * Holds process-wide service flags behind one lock: whether initialization is done, and whether
 * the service is stopped (initially true). Reset clears the initialized flag and wakes
 * ConnectorWS. Marking the service stopped also cancels connector messages and calls WakeAll.
 */
using System.DirectoryServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    static class Service
    {
        static object initLock = new object();
        static bool serviceInitialized = false;
        internal static bool Initialized
        {
            get
            {
                lock (initLock)
                {
                    return serviceInitialized;
                }
            }
            set
            {
                lock (initLock)
                {
                    serviceInitialized = value;
                }
            }
        }
        static bool serviceStopped = true;
        internal static bool IsServiceStopped
        {
            get
            {
                lock (initLock)
                {
                    return serviceStopped;
                }
            }
        }
        internal static void Reset()
        {
            lock (initLock)
            {
                serviceInitialized = false;
            }
            // The wake happens outside the lock, after the flag is cleared.
            ConnectorWS.Instance.Wake();
        }

        internal static void SetServiceStopped(bool isStopped)
        {
            lock (initLock)
            {
                serviceStopped = isStopped;
            }
            if (IsServiceStopped)
            {
                ConnectorWS.Instance.CancelConnectorMessages();
                ConnectorWS.Instance.WakeAll();
            }
        }
    }
}
