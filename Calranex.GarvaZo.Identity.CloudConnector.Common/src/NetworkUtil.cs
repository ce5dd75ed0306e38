/*
 * Builds network settings from Config: the system proxy with either decrypted configured
 * credentials or the process's default ones, an optional credential for the avatar user, and the
 * process-wide TLS protocol set, which is changed only when the registry's NDP v4 Full Release
 * value is high enough.
 */
using System;
using System.Net;
using System.Net.Mail;
using Microsoft.Win32;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Network Utility
    /// </summary>
    public static class NetworkUtil {
        /// <summary>
        /// Both encrypted config values must be non-empty to be used; otherwise the proxy
        /// authenticates with the process's default credentials.
        /// </summary>
        public static IWebProxy GetSystemProxy () {
            IWebProxy proxy = WebRequest.GetSystemWebProxy ();
            if (!string.IsNullOrEmpty (Config.WebProxyUserName) && !string.IsNullOrEmpty (Config.WebProxyUserPassword)) {
                string webProxyUserName = EncryptionTool.Decrypt (Config.WebProxyUserName);
                string webProxyUserPassword = EncryptionTool.Decrypt (Config.WebProxyUserPassword);
                proxy.Credentials = new NetworkCredential (webProxyUserName, webProxyUserPassword);
            } else {
                proxy.Credentials = CredentialCache.DefaultCredentials;
            }
            return proxy;
        }

        /// <summary>
        /// Returns null when Config.NeedAvatarUser is off. Here the emptiness check is on the
        /// decrypted values, and if either is empty the default credentials are returned.
        /// </summary>
        public static ICredentials GetAvatarCredential () {
            if (!Config.NeedAvatarUser) {
                return null;
            }

            string avatarUsername = EncryptionTool.Decrypt (Config.AvatarUserName);
            string avatarUserPassword = EncryptionTool.Decrypt (Config.AvatarUserPwd);
            if (!string.IsNullOrEmpty (avatarUsername) && !string.IsNullOrEmpty (avatarUserPassword)) {
                return new NetworkCredential (avatarUsername, avatarUserPassword);
            }
            return CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// Returns true when the Release value is at least 378389; a missing key or value gives
        /// false, and a value that is not a DWORD makes the int cast throw.
        /// </summary>
        public static bool Get45PlusFromRegistry () {
            const string subkey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";

            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey (subkey)) {
                if (ndpKey != null && ndpKey.GetValue ("Release") != null) {
                    int releaseKey = (int)ndpKey.GetValue ("Release");
                    if (releaseKey >= 378389) {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Replaces, rather than extends, the process-wide protocol set with TLS 1.0, 1.1 and 1.2
        /// for connections opened afterwards. When the check is false the setting is left as is,
        /// and any exception, including from the registry read, is only logged as a warning.
        /// </summary>
        public static void SetSecurityProtocol () {
            try {
                if (Get45PlusFromRegistry ()) {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                                      System.Net.SecurityProtocolType.Tls11 |
                                                                      System.Net.SecurityProtocolType.Tls12;
                }
            } catch (Exception e) {
                Logger.Instance.Warn (MessageId.Base, "Set security protocol failed. Error: {0}", e.Message);
            }
        }
    }
}
