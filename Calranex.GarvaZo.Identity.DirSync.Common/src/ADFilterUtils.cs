using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// LDAP filter rewriting for incremental DirSync searches.
    /// </summary>
    public static class ADFilterUtils
    {
        /// <summary>
        /// An assertion whose value is a DN, for example "(memberOf=CN=g,DC=a,DC=b)".
        /// </summary>
        private static readonly Regex ReferenceItem = new Regex(@"^[^=<>~]+[<>~]?=\s*[A-Za-z][\w-]*=");

        private const string AnyFilter = "(objectClass=*)";

        /// <summary>
        /// Drops the assertions on references (DN values) from the filter, widening it: a dropped
        /// term matches any object, so an AND loses it, and an OR or NOT holding it matches any
        /// object. An incremental search with the widened filter still sees an object that left a
        /// referenced group; the GUIDs read with the full filter decide what is written.
        /// </summary>
        public static string FilterOutReferences(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return filter;
            }
            int pos = 0;
            string result = Rewrite(filter.Trim(), ref pos);
            return result ?? AnyFilter;
        }

        /// <summary>
        /// Rewrites the filter component starting at pos (a '('); null stands for "any object".
        /// </summary>
        private static string Rewrite(string filter, ref int pos)
        {
            int start = pos;
            pos++;
            char op = pos < filter.Length ? filter[pos] : ')';
            if (op == '&' || op == '|' || op == '!')
            {
                pos++;
                List<string> parts = new List<string>();
                bool any = false;
                while (pos < filter.Length && filter[pos] != ')')
                {
                    if (filter[pos] != '(')
                    {
                        pos++;
                        continue;
                    }
                    string part = Rewrite(filter, ref pos);
                    if (part == null)
                    {
                        any = true;
                    }
                    else
                    {
                        parts.Add(part);
                    }
                }
                pos++;
                if (op != '&' && any || parts.Count == 0)
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder("(").Append(op);
                parts.ForEach(p => sb.Append(p));
                return sb.Append(')').ToString();
            }

            int depth = 1;
            while (pos < filter.Length && depth > 0)
            {
                if (filter[pos] == '(')
                {
                    depth++;
                }
                else if (filter[pos] == ')')
                {
                    depth--;
                }
                pos++;
            }
            string item = filter.Substring(start, pos - start);
            return ReferenceItem.IsMatch(item.Trim('(', ')')) ? null : item;
        }
    }
}
