// Stand-in for DirSyncUpdateExecutor.exe, the installer program the cloud's update package carries
// (update/DirSyncUpdateExecutor.exe), which is not in this tree. Update.Lib's UpdateUtil.RunUpgrade
// starts it with the path of DirSyncUpdateChecker.exe (and " True" for an automatic update). This
// stand-in installs nothing: it records the arguments it was started with, one per line, to the
// file named by the environment variable DIRSYNC_UPDATE_EXECUTOR_LOG, else to
// DirSyncUpdateExecutor.args.txt beside itself.
using System;
using System.IO;
using System.Reflection;

namespace Calranex.GarvaZo.Identity.DirSync.Stubs.UpdateExecutor
{
    static class Program
    {
        static int Main(string[] args)
        {
            string record = Environment.GetEnvironmentVariable("DIRSYNC_UPDATE_EXECUTOR_LOG");
            if (string.IsNullOrEmpty(record))
            {
                record = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DirSyncUpdateExecutor.args.txt");
            }
            File.WriteAllLines(record, args);
            Console.WriteLine("DirSyncUpdateExecutor stand-in: {0} argument(s) recorded to {1}", args.Length, record);
            return 0;
        }
    }
}
