using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// Runs every plugin's FetchDatas for each DN handed in by AddDn and queues one result per DN
    /// for the picker. With no plugins each DN comes back with no extra attributes.
    /// </summary>
    internal class DirSyncPluginRunner : IDisposable
    {
        /// <summary>
        /// Longest time NextResult waits for a result before it returns null.
        /// </summary>
        private const int WAIT_TIME = 1;
        private const int MAX_IDLE_MINUTES = 30;

        private readonly IEnumerable<IDirSyncPlugin> _plugins;
        private readonly Queue<DirSyncPluginRunnerResult> _results = new Queue<DirSyncPluginRunnerResult>();
        private DateTime _lastProcessTime = DateTime.Now;

        internal DirSyncPluginRunner(IEnumerable<IDirSyncPlugin> plugins)
        {
            _plugins = plugins ?? Enumerable.Empty<IDirSyncPlugin>();
        }

        internal void AddDn(string dn)
        {
            var attributes = new List<ExtraAttribute>();
            foreach (var plugin in _plugins)
            {
                IEnumerable<ExtraAttribute> fetched = plugin.FetchDatas(dn);
                if (fetched != null)
                {
                    attributes.AddRange(fetched);
                }
            }
            lock (_results)
            {
                _results.Enqueue(new DirSyncPluginRunnerResult(dn, attributes));
                Monitor.PulseAll(_results);
            }
        }

        /// <summary>
        /// Returns the next result, or null when none arrives within WAIT_TIME seconds.
        /// </summary>
        internal DirSyncPluginRunnerResult NextResult()
        {
            lock (_results)
            {
                if (_results.Count == 0)
                {
                    Monitor.Wait(_results, TimeSpan.FromSeconds(WAIT_TIME));
                }
                if (_results.Count == 0)
                {
                    return null;
                }
                _lastProcessTime = DateTime.Now;
                return _results.Dequeue();
            }
        }

        /// <summary>
        /// False once no result has been handed out for MAX_IDLE_MINUTES.
        /// </summary>
        internal bool CheckLastProcessTime()
        {
            lock (_results)
            {
                return DateTime.Now.Subtract(_lastProcessTime).TotalMinutes < MAX_IDLE_MINUTES;
            }
        }

        public void Dispose()
        {
            lock (_results)
            {
                _results.Clear();
                Monitor.PulseAll(_results);
            }
        }
    }

    internal class DirSyncPluginRunnerResult
    {
        internal DirSyncPluginRunnerResult(string dn, IEnumerable<ExtraAttribute> attributes)
        {
            Dn = dn;
            Attributes = attributes;
        }

        internal string Dn { get; private set; }

        internal IEnumerable<ExtraAttribute> Attributes { get; private set; }
    }
}
