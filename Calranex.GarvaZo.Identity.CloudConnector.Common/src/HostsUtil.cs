/*
 * Pins the host of a URL to an IP address in the Windows hosts file, and removes such pins.
 * MapHostToIp keeps an existing entry if its IP still answers a ping. Otherwise it removes the
 * host's entries, finds a fresh IP by pinging the host name, checks that IP with a second ping,
 * appends an "ip host" line and flushes the DNS cache. ClearHostToIpMap deletes every line that
 * ends with the host and flushes only when the file changed. All matching uses IsMappingRecord,
 * and all file access uses the path from GetHostsFilePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Principal;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    internal class HostsUtil
    {
        public static void MapHostToIp(string url)
        {
            var host = GetHost(url);

            // check current record ip mapping works
            var currentIp = GetCurrentMappedIp(host);
            // A null result means no entry exists for the host. A stale entry whose IP no longer
            // answers falls through and gets replaced.
            if (currentIp != null && CheckIpConnected(currentIp))
            {
                Logger.Instance.Info(MessageId.DirSyncBase, "current mapping still works! keep using it.");
                return;
            }

            // remove current ip mapping
            UnmapHostToIp(host);
            // ping hostUrl to get ip address
            var ip = GetIp(host);

            // When this branch returns, the old entry has already been removed above, so the host
            // is left with no mapping.
            if (string.IsNullOrEmpty(ip) || !CheckIpConnected(ip))
            {
                Logger.Instance.Warn(MessageId.DirSyncBase, "{0} is not accessiable!!!", ip);
                return;
            }

            var hostsFile = GetHostsFilePath();
            // The file is opened in append mode. The blank WriteLine first keeps the new record
            // from joining a last line that has no trailing newline.
            using (var sw = new StreamWriter(hostsFile, true))
            {
                sw.WriteLine();
                sw.WriteLine(ip + " " + host);
            }
            Logger.Instance.Info(MessageId.DirSyncBase, "New mapping: {0} {1}", ip, host);

            // notify the local DNS cache to refresh
            Flushdns();
        }

        public static void ClearHostToIpMap(string url)
        {
            var host = GetHost(url);
            var hostsFile = GetHostsFilePath();
            if (File.Exists(hostsFile))
            {
                // newContent comes from a full read of the file, and the reader pass only chooses
                // which lines to drop. List.Remove deletes the first equal line, and the reader
                // sees each copy of a line, so duplicate entries are all removed.
                IList<string> newContent = new List<string>(File.ReadAllLines(hostsFile));
                bool changed = false;
                using (StreamReader sr = new StreamReader(hostsFile, Encoding.Default))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (IsMappingRecord(line, host) && newContent.Contains(line))
                        {
                            newContent.Remove(line);
                            changed = true;
                            Logger.Instance.Info(MessageId.DirSyncBase, "Remove host ip mapping line.");
                        }
                    }
                }

                if (changed)
                {
                    // Rewrites the whole file with the remaining lines in their original order.
                    File.WriteAllLines(hostsFile, newContent.ToArray());
                    Logger.Instance.Info(MessageId.DirSyncBase, "Rewrite hosts file.");

                    // notify the local DNS cache to refresh
                    Flushdns();
                }
            }
        }

        private static void UnmapHostToIp(string host)
        {
            Logger.Instance.Debug("Removing mapping...");

            var hostsRecords = new List<string>();
            var hostsPath = GetHostsFilePath();

            bool isFound = false;
            using (var sr = new StreamReader(hostsPath))
            {
                string line = null;
                bool isPreviousLineIsEmpty = false;
                while ((line = sr.ReadLine()) != null)
                {
                    //avoid to add too many empty lines in the end of the hosts file
                    if (line.Length == 0)
                    {
                        // Runs of blank lines collapse to one, which stops the blank line written
                        // before each appended record from piling up; for example, three blank
                        // lines in a row become one.
                        if (isPreviousLineIsEmpty)
                        {
                            continue;
                        }
                        isPreviousLineIsEmpty = true;
                    }
                    else
                    {
                        isPreviousLineIsEmpty = false;
                    }

                    // Matching lines are dropped instead of copied, so every entry for the host is
                    // removed, not just the first.
                    if (IsMappingRecord(line, host))
                    {
                        isFound = true;
                    }
                    else
                    {
                        hostsRecords.Add(line);
                    }
                }
            }

            // When nothing matched, the file is not rewritten, so the blank-line cleanup above
            // only takes effect when a record is removed.
            if (!isFound)
            {
                Logger.Instance.Debug("No mapping existed. No need to remove it from hosts file.");
                return;
            }

            using (var sw = new StreamWriter(hostsPath, false))
            {
                foreach (var record in hostsRecords)
                {
                    sw.WriteLine(record);
                }
            }
            Logger.Instance.Info(MessageId.DirSyncBase, "removed mapping");
        }

        private static bool IsMappingRecord(string line, string host)
        {
            return line.EndsWith(host);
        }

        private static string GetCurrentMappedIp(string host)
        {
            using (var sr = new StreamReader(GetHostsFilePath()))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    if (IsMappingRecord(line, host))
                    {
                        var ip = line.Replace(host, "").Trim();
                        Logger.Instance.Debug("current mapping: {0} {1}", ip, host);
                        return ip;
                    }
                }
            }

            return null;
        }

        private static bool CheckIpConnected(string ipaddress)
        {
            // send ping to ip address
            var pingSender = new Ping();
            // The timeout is 3000 ms. Any status other than Success, including TimedOut, counts as
            // unreachable.
            var reply = pingSender.Send(ipaddress, 3000);
            if (reply == null)
            {
                Logger.Instance.Warn(MessageId.DirSyncBase, "Can't not ping ip {0}", ipaddress);
                return false;
            }

            return (reply.Status == IPStatus.Success);
        }

        private static void Flushdns()
        {
            using (var process = new Process())
            {
                var psi = new ProcessStartInfo()
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = "cmd.exe",
                    Arguments = "/C ipconfig /flushdns"
                };

                // Without administrator rights, the runas verb asks Windows to start cmd.exe
                // elevated so that ipconfig /flushdns can run.
                if (!IsAdministrator())
                {
                    Logger.Instance.Debug("Not run as administrator, try to run as administrator");
                    psi.Verb = "runas";
                }
                process.StartInfo = psi;

                process.Start();
                // Blocks until the command finishes, so the cache has been flushed before the
                // caller goes on.
                process.WaitForExit();
                Logger.Instance.Debug("Flushed dns with exitCode: {0}", process.ExitCode);
            }
        }

        private static string GetHostsFilePath()
        {
            var systemDir = System.Environment.SystemDirectory;
            // Builds drivers\etc\hosts under the system directory, for example
            // C:\Windows\System32\drivers\etc\hosts.
            return Path.Combine(Path.Combine(Path.Combine(systemDir, "drivers"), "etc"), "hosts");
        }

        private static string GetIp(string host)
        {
            // send ping request to server to resolve the ip
            var pingSender = new Ping();
            // Pinging by name makes the system resolve the host, and the reply address becomes the
            // IP for the new record. An empty string tells MapHostToIp that the ping failed.
            var reply = pingSender.Send(host, 3000);
            if (reply == null || reply.Status != IPStatus.Success || reply.Address == null)
            {
                Logger.Instance.Warn(MessageId.DirSyncBase, "Can't not ping host {0}", host);
                return string.Empty;
            }

            return reply.Address.ToString();
        }

        private static string GetHost(string url)
        {
            Uri uri = new Uri(url);
            var result = uri.Host;
            Logger.Instance.Debug("{0}'s host is {1}", url, result);
            return result;
        }

        private static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
