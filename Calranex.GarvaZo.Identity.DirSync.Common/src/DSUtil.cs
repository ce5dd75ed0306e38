/*
 * Provides file helpers that delete or replace a file only when it exists, and computes which
 * attribute names paired attribute sets pull in. GetTotalAddedAttributes calls
 * GetAdditionalAttributes repeatedly, feeding each pass's additions back into the caller's set
 * until a pass adds nothing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    public static class DSUtil
    {
        internal static void RemoveFile(string path)
        {
            var file = new FileInfo(path);
            if (!file.Exists) return;

            File.Delete(path);
        }

        /// <summary>
        /// The destination is deleted first because File.Move fails on an existing target; if
        /// oldFile is missing, the destination is still removed and nothing is moved.
        /// </summary>
        internal static void RenameFile(string oldFile, string newFile)
        {
            RemoveFile(newFile);
            var file = new FileInfo(oldFile);
            if (!file.Exists) return;

            File.Move(oldFile, newFile);
        }

        /// <summary>
        /// A set counts as paired when any member, lower-cased, is in originalLst, and its missing
        /// members are collected. originalLst is not changed during the pass, so a set paired only
        /// through this pass's additions waits for the next pass.
        /// </summary>
        private static void GetAdditionalAttributes(IList<HashSet<string>> pairedlst, HashSet<string> originalLst, 
            out bool needReScan, out HashSet<string> additionalAttrs)
        {
            needReScan = false;
            additionalAttrs = new HashSet<string>();

            foreach (var attrset in pairedlst)
            {
                bool paired = false;
                foreach (var prop in attrset)
                {
                    if (originalLst.Contains(prop.ToLower(CultureInfo.InvariantCulture)))
                    {
                        paired = true;
                        break;
                    }
                }

                if (paired)
                {
                    foreach (var prop in attrset)
                    {
                        string newProp = prop.ToLower(CultureInfo.InvariantCulture);
                        if (!originalLst.Contains(newProp))
                        {
                            needReScan = true;
                            additionalAttrs.Add(newProp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty set on null input. The caller's originalLst gains every addition and is
        /// matched in lower case. Example: pairs {a,b},{b,c} with original {a} give b on pass one,
        /// c on pass two and nothing on pass three, so the result is {b,c}.
        /// </summary>
        public static HashSet<string> GetTotalAddedAttributes(IList<HashSet<string>> pairedlst, HashSet<string> originalLst)
        {
            HashSet<String> addedSet = new HashSet<String>();

            if (pairedlst == null || originalLst == null)
            {
                return addedSet;
            }

            bool needReScan = false;
            do
            {
                HashSet<string> addedAttrs;
                GetAdditionalAttributes(pairedlst, originalLst , out needReScan, out addedAttrs);
                foreach (var newAddedAttr in addedAttrs)
                {
                    originalLst.Add(newAddedAttr);
                    addedSet.Add(newAddedAttr);
                }
            } while (needReScan);
            return addedSet;
        }
    }
}
