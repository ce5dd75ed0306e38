/*
 * Writes directory search results to a file as LDIF change records. Each entry method first writes
 * the version line (only once per file), then a dn line, then in incremental mode a changetype of
 * add or modify. It then writes the requested attributes and the attributes from enabled plugins,
 * and ends the record with a blank line and a flush. The fullSync flag, fixed at construction,
 * decides whether records carry a changetype and the replace, delete and "-" lines of modify
 * syntax. The modify and otherReqAttrs fields are set by each entry call and read by the helpers
 * it uses, so one instance handles one entry at a time.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    internal class LdifWriter : IDisposable
    {
        internal const String VersionTag = "version";

        /// <summary>
        /// True for a full sync: records carry no changetype, and attribute keys with a range
        /// suffix are rejected.
        /// </summary>
        bool fullSync;
        Hashtable requestedAttrs;
        TextWriter tw;
        /// <summary>
        /// Set once the version line is written, so that line appears only at the top of the file.
        /// </summary>
        bool hasEntry = false;
        /// <summary>
        /// True while writing a modify record; OutputAttribute then wraps values in replace or
        /// delete operations.
        /// </summary>
        bool modify = false;
        /// <summary>
        /// Extra requested attribute names for the current entry, replaced on each OutputEntry or
        /// OutputLargeGroupStart call; null means only requestedAttrs apply.
        /// </summary>
        Hashtable otherReqAttrs = null;
        private readonly IEnumerable<IDirSyncPlugin4Ad> _plugins;

        /// <param name="file">file with full path</param>
        /// <param name="fullSync"></param>
        /// <param name="requestedAttrs"></param>
        internal LdifWriter(String file, bool fullSync, Hashtable requestedAttrs)
            : this(file, fullSync, requestedAttrs, null)
        {  }

        internal LdifWriter(String file, bool fullSync, Hashtable requestedAttrs, IEnumerable<IDirSyncPlugin4Ad> plugins)
        {
            // Opens the file for writing and overwrites any existing content; a null plugin list
            // becomes empty, so later loops need no null check.
            tw = new StreamWriter(file, false);
            this.fullSync = fullSync;
            this.requestedAttrs = requestedAttrs;
            _plugins = plugins ?? Enumerable.Empty<IDirSyncPlugin4Ad>();
        }

        public void Dispose()
        {
            if (tw != null) tw.Dispose();
        }
        private void AddVersion()
        {
            if (!hasEntry)
            {
                hasEntry = true;
                OutputLine(VersionTag, 1);
            }
        }

        private bool IsOutputAttribute(string attrName)
        {
            // Names are lowercased with the invariant culture before lookup, so both tables must
            // hold lowercase keys to match.
            return requestedAttrs.Contains(attrName.ToLower(CultureInfo.InvariantCulture)) || (otherReqAttrs != null && otherReqAttrs.Contains(attrName.ToLower(CultureInfo.InvariantCulture)));
        }
        /// <summary>
        /// add or delete, e.g., a:
        /// add: key
        /// key: val1
        /// key: val2
        /// -
        /// </summary>
        /// <param name="key"></param>
        /// <param name="isAdd"></param>
        /// <param name="colEnum"></param>
        private void OutputAddDel(string key, bool isAdd, IEnumerator colEnum)
        {
            // Emits an add or delete header, one line per value, then the "-" that closes the
            // operation.
            OutputLine(isAdd ? "add" : "delete", key);
            while (colEnum.MoveNext()) OutputLine(key, colEnum.Current);
            tw.WriteLine("-");
        }

        /// <summary>
        /// single or muliple
        /// </summary>
        /// <param name="colEnum"></param>
        private void OutputAttribute(string key, IEnumerator colEnum)
        {
            // Restarts the enumerator so every value is written, even if the enumerator was
            // already advanced.
            colEnum.Reset();
            bool printed = false;
            while (colEnum.MoveNext())
            {
                // The replace header goes out once, before the first value, and only in modify
                // mode.
                if (!printed && modify)
                    OutputLine("replace", key);

                OutputLine(key, colEnum.Current);
                printed = true;
            }

            // In incremental mode with no values, a modify record gets "delete: key" and "-",
            // which clears the attribute, while an add record gets "key:" with an empty value.
            // With values, a modify record closes its replace operation with "-". In full sync
            // nothing further is written.
            if (!fullSync)
            {
                if (!printed)
                {
                    if (modify)
                    {
                        OutputLine("delete", key); tw.WriteLine("-");
                    }
                    else
                        tw.WriteLine(key + ":");
                }
                else
                {
                    if (modify) tw.WriteLine("-");
                }
            }
        }

        private void OutputLine(string key, object val)
        {
            OutputLine(key, val, false);
        }

        private void OutputLine(string key, object val, bool full)
        {
            // Only dn lines pass full as true to LdifUtils.GenLdifAttribute.
            tw.WriteLine(LdifUtils.GenLdifAttribute(key, val, full));
        }

        internal void OutputDeleted(Guid guid)
        {
            AddVersion();
            // The deleted object is addressed by GUID, not by name: its bytes, in Guid.ToByteArray
            // order, are hex-encoded into a "<GUID=...>;" dn.
            var guidDn = "<GUID=" + ConnectorUtil.HexString(guid.ToByteArray()) + ">;";

            OutputLine("dn", guidDn, true);
            tw.WriteLine("changetype: delete");
            tw.WriteLine();
        }

        /// <summary>
        /// Each non-private OutputEntry overload forwards to the private one, with null for the
        /// parts it does not take.
        /// </summary>
        internal void OutputEntry(SearchResult result, bool isAdd)
        {
            OutputEntry(result, null, null, null, isAdd);
        }

        internal void OutputEntry(SearchResult result, SearchResult integralResult4IncrementalSync, bool isAdd)
        {
            OutputEntry(result, integralResult4IncrementalSync, null, null, isAdd);
        }

        internal void OutputEntry(SearchResult result, SearchResult integralResult4IncrementalSync, HashSet<string> additionalAttrs, bool isAdd)
        {
            OutputEntry(result, integralResult4IncrementalSync, null, additionalAttrs, isAdd);
        }

        /// <summary>
        /// This overload is to output entry on an additional search is performed
        /// </summary>
        /// <param name="result"></param>
        internal void OutputEntry(SearchResult result, Hashtable otherAttrs, bool isAddOp)
        {
            OutputEntry(result, null, otherAttrs, null, isAddOp);
        }

        internal void OutputFailureEntry(SearchResult result)
        {
            // A null result writes nothing, not even the version line.
            if (result == null) return;

            AddVersion();

            var dn = ADUtil.GetDN(result);
            OutputLine("dn", dn, true);
            OutputLine("changetype", "modify");
            var prevModify = modify;
            // Forces modify syntax so plugin attributes come out as replace or delete operations,
            // then restores the flag for the next entry.
            modify = true;
            OutAttributes4Plugins(result, null, dn);
            modify = prevModify;
            tw.WriteLine();
            tw.Flush();
        }

        private void OutputEntry(SearchResult result, SearchResult integralResult4IncrementalSync,
            Hashtable otherAttrs, HashSet<string> additionalAttrs, bool isAddOp)
        {
            // Both fields must be set before any attribute is written, since OutputAttribute and
            // IsOutputAttribute read them.
            modify = !isAddOp;
            otherReqAttrs = otherAttrs;

            AddVersion();
            ResultPropertyCollection rs = result.Properties;
            IDictionaryEnumerator iDictEnum = rs.GetEnumerator();

            var dn = ADUtil.GetDN(result);
            OutputLine("dn", dn, true);

            if (!fullSync)
            {
                OutputLine("changetype", modify ? "modify" : "add");
            }
            iDictEnum.Reset();
            while (iDictEnum.MoveNext())
            {
                // handle single-range attrs
                var key = ((string)iDictEnum.Entry.Key).ToLower(CultureInfo.InvariantCulture);
                // A key ending in ";range=1-1" is treated as added values and one ending in
                // ";range=0-0" as removed values. Both suffixes are ten characters long, so one
                // Substring strips either: "member;range=1-1" becomes "member".
                var hasAddRange = key.EndsWith(";range=1-1", StringComparison.Ordinal);
                var hasDelRange = key.EndsWith(";range=0-0", StringComparison.Ordinal);

                if (hasAddRange || hasDelRange)
                {
                    key = key.Substring(0, key.Length - ";range=1-1".Length);
                    if (fullSync)
                    {
                        // By this point the dn line has already been written, so the throw leaves
                        // a partial record in the file.
                        throw new DirSyncException("Unexpected mod attr on full sync: " + key);
                    }
                }

                if (IsOutputAttribute(key))
                {
                    var dictEntry = iDictEnum.Entry;
                    var resCol = (ResultPropertyValueCollection)dictEntry.Value;
                    var colEnum = resCol.GetEnumerator();

                    if (hasAddRange || hasDelRange)
                        OutputAddDel(key, hasAddRange, colEnum);
                    else
                        OutputAttribute(key, colEnum);
                }

            }

            // In incremental mode the integral result supplies more attributes. Only keys that are
            // both requested and in additionalAttrs are written, and a null additionalAttrs writes
            // none of them.
            if (!fullSync /* is incremental sync or increment-base */ && integralResult4IncrementalSync != null)
            {
                var propertiesInAd4ForIntegration = integralResult4IncrementalSync.Properties;
                var propertiesInAd4ForIntegrationEnumerator = propertiesInAd4ForIntegration.GetEnumerator();
                while (propertiesInAd4ForIntegrationEnumerator.MoveNext())
                {
                    var dictEntry = propertiesInAd4ForIntegrationEnumerator.Entry;
                    var key = ((string)dictEntry.Key).ToLower(CultureInfo.InvariantCulture);
                    // only output the additional attributes requested for this entry
                    if (IsOutputAttribute(key) && additionalAttrs != null && additionalAttrs.Contains(key))
                    {
                        var resCol = (ResultPropertyValueCollection)propertiesInAd4ForIntegrationEnumerator.Value;
                        var colEnum = resCol.GetEnumerator();
                        OutputAttribute(key, colEnum);
                    }
                }
            }

            OutAttributes4Plugins(result, integralResult4IncrementalSync, dn);

            // A blank line ends the LDIF record, and the flush writes each finished record to the
            // file before the next one is built.
            tw.WriteLine();
            tw.Flush();
        }

        private void OutAttributes4Plugins(SearchResult result, SearchResult integralResult4IncrementalSync, string dn)
        {
            // Plugins receive the integral result when one is given, and otherwise the change
            // result.
            var sourceResult = integralResult4IncrementalSync ?? result;
            foreach (var plugin in _plugins)
            {
                if (plugin == null || !plugin.Enabled)
                    continue;
                IEnumerable<ExtraAttribute> extraAttributes = null;
                try
                {
                    // A null return counts as no attributes. A throw is logged as a warning and
                    // skips only that plugin, so one failing plugin does not stop the record.
                    extraAttributes = plugin.FetchDatas(dn, sourceResult) ?? Enumerable.Empty<ExtraAttribute>();
                }
                catch (Exception ex)
                {
                    Logger.Instance.Warn(MessageId.Operational, "Plugin [{0}] fetchs data for entry [{1}] failed: \n\n{2}", plugin.Name, dn, ex.Message);
                    continue;
                }
                foreach (var extraAttribute in extraAttributes)
                {
                    // Plugin keys are written as given, without the requested-attribute filter.
                    OutputAttribute(extraAttribute.Key, extraAttribute.Values.GetEnumerator());
                }
            }
        }

        internal void OutputLargeGroupMember(String member)
        {
            OutputLine("member", member);
        }

        /// <summary>
        /// Starts a record for a group whose members are written one by one. The record is left
        /// open: OutputLargeGroupMember appends member lines to it, and the blank line from
        /// WriteLine ends it.
        /// </summary>
        internal void OutputLargeGroupStart(SearchResult result,
                                           String skip, Hashtable otherAttrs)
        {
            ResultPropertyCollection rs = result.Properties;
            IDictionaryEnumerator iDictEnum = rs.GetEnumerator();

            otherReqAttrs = otherAttrs;
            var dn = ADUtil.GetDN(result);
            var lower = skip.ToLower(CultureInfo.InvariantCulture);

            AddVersion();
            OutputLine("dn", dn, true);
            if (!fullSync)
                OutputLine("changetype", modify ? "modify" : "add");

            while (iDictEnum.MoveNext())
            {
                DictionaryEntry de = iDictEnum.Entry;
                ResultPropertyValueCollection pValues =
                                (ResultPropertyValueCollection)de.Value;

                String attrib = (String)iDictEnum.Entry.Key;
                // A name with no ";" gets one appended before the search in skip. For example,
                // with skip "member;range=0-*", "member" becomes "member;" and is skipped, while
                // "memberOf" becomes "memberof;" and is written.
                String attribWithSemicolon = attrib.Contains(";") ? attrib : attrib + ";";
                if (IsOutputAttribute(attrib)
                    && !lower.Contains(attribWithSemicolon.ToLower(CultureInfo.InvariantCulture))) // skip member/member;range=0-*
                {
                    bool printed = false;
                    IEnumerator iter = pValues.GetEnumerator();
                    while (iter.MoveNext())
                    {
                        // Handles replace and empty values the same way as OutputAttribute, except
                        // that no "-" follows written values and the empty-value lines are written
                        // regardless of sync mode.
                        if (!printed && modify) OutputLine("replace", attrib);
                        OutputLine(attrib, iter.Current);
                        printed = true;
                    }

                    if (!printed)
                    {
                        if (modify)
                        {
                            OutputLine("delete", attrib); tw.WriteLine("-");
                        }
                        else
                            tw.WriteLine(attrib + ":");
                    }
                }
            }
        }

        internal void WriteLine()
        {
            tw.WriteLine();
        }
    }
}
