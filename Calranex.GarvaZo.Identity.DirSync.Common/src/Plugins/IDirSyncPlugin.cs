using System.Collections.Generic;
using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.Common.Plugins
{
    public delegate void ConfigChanged();

    public interface IDirSyncPlugin
    {
        #region dirsync engine 會 call 的對plug-in初始化的 function

        /// <summary>
        /// after instance plugin from factory
        /// </summary>
        /// <param name="configurations">plug-in initial parameters. </param>
        void Init(IDictionary<string, string> configurations, bool fullSync, string basePath);

        bool Enabled { get; }

        #endregion

        #region dirsync engine 會 call 所實作 plug-in 的Function

        IEnumerable<ExtraAttribute> FetchDatas(string dn);

        /// <summary>
        /// Identifiers arrive as raw byte arrays rather than Guid values, so compare them by
        /// content, not by reference.
        /// </summary>
        void HandleResultFailedEntries(IEnumerable<byte[]> guids);

        void HandleResultWholeFailure();

        #endregion

        #region runtime refresh

        /// <summary>
        /// Remove plugin all caches.
        /// </summary>
        void RemoveAllCaches();

        /// <summary>
        /// Keys are byte arrays, so a dictionary with the default comparer matches them by
        /// reference; look entries up with the same array instances or iterate the pairs.
        /// </summary>
        IDictionary<byte[], string> GetFailureEntries();

        /// <summary>
        ///  Remove plugin all failed objects.
        /// </summary>
        void RemoveAllFailureEntries();

        /// <summary>
        /// Refresh plugin.
        /// </summary>
        void Refresh();

        #endregion

        /// <summary>
        /// Clean up the resource
        /// </summary>
        void Complete();

        /// <summary>
        /// Get UI control.
        /// </summary>
        DirSyncPluginControl UiControl { get; }

        #region property

        string Name { get; }

        string Id { get; }

        #endregion
    }
}
