/*
 * Static helpers for file housekeeping, time formatting, hex parsing and process lookup.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.DirectoryServices;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using System.Globalization;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    static class Util
    {
        internal static void CleanDirectory(String path, String pattern)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                FileInfo[] rgFiles = di.GetFiles(pattern);

                foreach (FileInfo f in rgFiles)
                {
                    Util.RemoveFile(f.FullName);
                }
            }
            catch (IOException ex)
            {
                // A missing directory raises DirectoryNotFoundException, which is an IOException,
                // and the Exists check keeps that case silent. Other IO failures are only logged
                // at debug level, and they stop deletion of the remaining files.
                DirectoryInfo info = new DirectoryInfo(path);
                if (info.Exists)
                    Logger.Instance.Debug("CleanDirectory:{0} : exception: {1}", path, ex.Message);
            }
        }

        internal static bool FileExists(String path)
        {
            FileInfo fi = new FileInfo(path);
            return fi.Exists;
        }

        internal static void RenameFile(String oldFile, String newFile)
        {
            // The target is removed first because File.Move fails when the destination exists; if
            // oldFile is missing, newFile is still deleted.
            RemoveFile(newFile);
            FileInfo f = new FileInfo(oldFile);
            if (f.Exists)
                File.Move(oldFile, newFile);
        }

        internal static void RemoveFile(String path)
        {
            FileInfo f = new FileInfo(path);
            if (f.Exists)
                File.Delete(path);
        }

        internal static String TimeSpan2String(TimeSpan ts)
        {
            // For example, 1.5 seconds gives "1.500000"; the invariant culture keeps a dot as the
            // separator.
            return ts.TotalSeconds.ToString("0.000000", CultureInfo.InvariantCulture);
        }

        internal static Byte[] ToByteArray(String hex)
        {
            // Each pair of hex digits becomes one byte, so "0AFF" gives {0x0A, 0xFF}; an odd
            // length makes the final Substring throw.
            int l = hex.Length;
            byte[] b = new byte[l / 2];
            for (int i = 0; i < l; i += 2)
            {
                b[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return b;
        }


        internal static Int32 GetProcessId(string processName)
        {
            var processes = System.Diagnostics.Process.GetProcessesByName(processName);
            // Returns -1 when no process has that name, the same value NetworkSniffer treats as
            // capture all; with several matches, the first element returned is used.
            if (processes == null || !processes.Any())
                return -1;

            return processes[0].Id;
        }
    }
}
