/*
 * Named search options; members take the default values 0 through 6, in the order listed.
 */
namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    enum SearchFlag
    {
        UseDirSyncControl,
        FullSync,
        DirSyncObjectSecurity,
        DirSyncParentsFirst,
        DirSyncIncrementalValues,
        ExtendedDN,
        TestRun
    }
}
