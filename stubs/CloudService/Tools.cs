// Stand-in for the cloud sync service (not the real service): DIT state, attribute expressions
// and update packages.
// getDITConfig/setDIT keep the DIT state a connector sends per domain. verifyAttrExpr,
// samplingAttrExpr and getAttrExprMeta read an expression as text with {attribute} references,
// checked against the sample entries and substituted, nothing more. requestUpgrade offers the
// newest NAME-VERSION.zip of the package folder, downloaded from this same listener
// (GET /packages/NAME-VERSION.zip), and completeUpgrade records how it ended.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.Stubs.CloudService
{
    sealed partial class CloudService
    {
        #region DIT

        /// <summary>
        /// The DIT state last sent for the domain; for a domain never sent, a full DIT sync is asked
        /// for, in the only forms the connector writes (md5, gzip), at no interval.
        /// </summary>
        public DITConfigResponseType getDITConfig(DITConfigRequestType r)
        {
            Use(r.sessionID, r.organizationId, false);
            DITConfigType dit;
            if (r.domainName == null || !dits.TryGetValue(r.domainName, out dit))
            {
                dit = new DITConfigType { ditCheckSumType = "md5", ditCompressionType = "gzip", forceDitFullSync = 1 };
            }
            return new DITConfigResponseType { ditConfig = dit };
        }

        public DITReturnInformationType setDIT(UpdateDITRequestType r)
        {
            Use(r.sessionID, r.organizationId, false);
            if (string.IsNullOrEmpty(r.domainName) || r.ditConfig == null)
            {
                return new DITReturnInformationType { code = ReturnCode.failure, message = "No domain or DIT configuration" };
            }
            DITConfigType kept;
            if (dits.TryGetValue(r.domainName, out kept))
            {
                // the interval is the service's to set; the connector does not send it
                r.ditConfig.ditSyncInterval = kept.ditSyncInterval;
            }
            dits[r.domainName] = r.ditConfig;
            Program.Log("DIT of {0}: {1} bytes, checksum {2}, sync {3}", r.domainName,
                        r.dit == null || r.dit.origins == null ? 0 : r.dit.origins.Length, r.ditCheckSum, r.syncId);
            return new DITReturnInformationType { code = ReturnCode.success };
        }

        #endregion

        #region attribute expressions

        private static readonly Regex Reference = new Regex(@"\{([^{}]*)\}");
        private static readonly Regex AttributeName = new Regex(@"^[A-Za-z][A-Za-z0-9-]*$");

        /// <summary>
        /// An expression is text with {attribute} references; the reasons it is not valid, and the
        /// attributes it names.
        /// </summary>
        private static List<string> Check(string expr, List<string> attrs)
        {
            List<string> reasons = new List<string>();
            if (expr == null)
            {
                reasons.Add("No expression");
                return reasons;
            }
            foreach (Match m in Reference.Matches(expr))
            {
                string name = m.Groups[1].Value;
                if (!AttributeName.IsMatch(name))
                {
                    reasons.Add("Not an attribute name: '" + name + "' at " + m.Index);
                }
                else if (!attrs.Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    attrs.Add(name);
                }
            }
            string rest = Reference.Replace(expr, "");
            int brace = rest.IndexOfAny(new[] { '{', '}' });
            if (brace >= 0)
            {
                reasons.Add("Unbalanced '" + rest[brace] + "'");
            }
            return reasons;
        }

        public VerifyAttrExprResponseType verifyAttrExpr(VerifyAttrExprRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            List<string> attrs = new List<string>();
            List<string> reasons = Check(r.expr, attrs);
            return new VerifyAttrExprResponseType
            {
                returnInfo = Ok(),
                result = new VerifyAttrExprResponseTypeResult
                {
                    valid = reasons.Count == 0,
                    reasons = reasons.Count == 0 ? null : reasons.ToArray(),
                    attr = attrs.Count == 0 ? null : attrs.ToArray()
                }
            };
        }

        /// <summary>
        /// Each {attribute} replaced by its value among the sample entries; an attribute the sample
        /// lacks makes the expression invalid.
        /// </summary>
        public SamplingAttrExprResponseType samplingAttrExpr(SamplingAttrExprRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            List<string> attrs = new List<string>();
            List<string> reasons = Check(r.expr, attrs);
            Dictionary<string, string> sample = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (SamplingAttrExprRequestTypeEntry e in r.entries ?? new SamplingAttrExprRequestTypeEntry[0])
            {
                sample[e.key] = e.value;
            }
            reasons.AddRange(attrs.Where(a => !sample.ContainsKey(a)).Select(a => "No attribute '" + a + "' in the sample"));
            string value = reasons.Count == 0 ? Reference.Replace(r.expr, m => sample[m.Groups[1].Value]) : null;
            return new SamplingAttrExprResponseType
            {
                returnInfo = Ok(),
                result = new SamplingAttrExprResponseTypeResult
                {
                    valid = reasons.Count == 0,
                    evalValue = value,
                    reasons = reasons.Count == 0 ? null : reasons.ToArray()
                }
            };
        }

        /// <summary>
        /// What the expressions understand: the one {attribute} reference, no functions.
        /// </summary>
        public GetAttrExprMetaResponseType getAttrExprMeta(GetAttrExprMetaRequestType r)
        {
            Use(r.sessionID, r.organizationId, true);
            return new GetAttrExprMetaResponseType
            {
                returnInfo = Ok(),
                ops = new[]
                {
                    new GetAttrExprMetaResponseTypeOP
                    {
                        name = "{}", desc = "{attribute} stands for the value of the attribute", level = 0,
                        samples = new[] { "{givenName} {sn}" }
                    }
                }
            };
        }

        #endregion

        #region upgrades

        private static readonly Regex PackageName = new Regex(@"-(\d+(\.\d+){1,3})\.zip$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The file of a package in the package folder, or null.
        /// </summary>
        public string PackageFile(string name)
        {
            string file = Path.Combine(packageFolder, Path.GetFileName(name));
            return PackageName.IsMatch(file) && File.Exists(file) ? file : null;
        }

        /// <summary>
        /// Offers the newest package (NAME-VERSION.zip) of the package folder when it is newer than
        /// the version the caller runs; automatic when the caller's connector is set to auto-upgrade.
        /// </summary>
        public RequestUpgradeResponseType requestUpgrade(RequestUpgradeRequestType r)
        {
            if (r.organizationId == null)
            {
                throw new FaultException(new NoSuchOrganizationFault(), ReturnCode.noSuchOrganization, "No organization");
            }
            CheckOrg(r.organizationId);
            string newest = null;
            Version newestVersion = null;
            if (Directory.Exists(packageFolder))
            {
                foreach (string file in Directory.GetFiles(packageFolder, "*.zip"))
                {
                    Match m = PackageName.Match(file);
                    Version v;
                    if (m.Success && Version.TryParse(m.Groups[1].Value, out v) && (newestVersion == null || v > newestVersion))
                    {
                        newest = Path.GetFileName(file);
                        newestVersion = v;
                    }
                }
            }
            Version current;
            RequestUpgradeResponseTypeResult result = new RequestUpgradeResponseTypeResult();
            if (newest != null && (!Version.TryParse(r.version, out current) || newestVersion > current))
            {
                Connector c = connectors.FirstOrDefault(x => x.User == r.clientId);
                result.upgradable = true;
                result.autoUpgradable = c != null && c.AutoUpgrade;
                result.upgradableVersion = newestVersion.ToString();
                result.downloadLink = new Uri(self).GetLeftPart(UriPartial.Authority) + Program.PackagesPath + Uri.EscapeDataString(newest);
                result.approvedUpgradeRequestId = System.Guid.NewGuid().ToString("N");
                upgrades[result.approvedUpgradeRequestId] = result;
            }
            Program.Log("requestUpgrade from {0} at {1}: {2}", r.clientId, r.version, result.upgradable ? result.upgradableVersion : "none");
            return new RequestUpgradeResponseType { returnInfo = Ok(), result = result };
        }

        /// <summary>
        /// Records how the approved upgrade ended; a successful one is the connector's version now.
        /// </summary>
        public CompleteUpgradeResponseType completeUpgrade(CompleteUpgradeRequestType r)
        {
            RequestUpgradeResponseTypeResult approved;
            if (r.approvedUpgradeRequestId != null && upgrades.TryGetValue(r.approvedUpgradeRequestId, out approved))
            {
                upgrades.Remove(r.approvedUpgradeRequestId);
                Connector c = connectors.FirstOrDefault(x => x.User == r.clientId);
                if (r.successful && c != null)
                {
                    c.AppVersion = approved.upgradableVersion;
                }
                Program.Log("completeUpgrade {0} by {1}: {2} to {3}", r.approvedUpgradeRequestId, r.clientId,
                            r.successful ? "installed" : "failed", approved.upgradableVersion);
            }
            else
            {
                Program.Log("completeUpgrade of unknown request {0}", r.approvedUpgradeRequestId);
            }
            return new CompleteUpgradeResponseType();
        }

        #endregion
    }
}
