using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
	/// <summary>
	/// Utility for generating LDIF records, based on the 
	/// http://www.ietf.org/internet-drafts/draft-good-ldap-changerecord-02.txt.
	/// Use this for AD-to-LDIF replication
	/// </summary>
	internal class DITLdifHandler
	{
        internal const string VersionTag = "version";
        private StringWriter tw;
        private bool hasEntry = false;
        private bool modrdn = false;

		// LDIF records are a set of <key>: <value> pairs, seperated at the 
		// end by a blank line that acts as an end-of-record marker. Since
		// both the key and value can both in principle contain : or LF 
		// characters, LDIF uses a variant on Base-64 encoding with CRLF instead
		// of LF characters used with whitespace.

		internal DITLdifHandler()
		{
			tw = new StringWriter();
		}

		internal void WriteLine()
		{
			tw.WriteLine();
		}

        private void AddVersion()
        {
            // The version line is written only once per buffer, before the first record, with
            // value 1.
            if (!hasEntry)
            {
                hasEntry = true;
                OutputLine(VersionTag, 1);
            }
        }

		private void OutputLine(string key , object val)
		{
			OutputLine(key, val, false);
		}

		private void OutputLine(string key , object val, bool full)
		{
			// A null value still writes the key, followed by ':' with nothing after it, so the
			// attribute is not silently dropped.
			if (val == null) 
			{
                // UTF8 is a lossy encoding, so a non transmitted null key could collide
                // with a value which contains valid UTF8. A post base64 encoded comparison
                // could also be used to distinguish between the field which is NULL and the
                // one which is base64, but this is simpler. And since the collision behavior
                // is not yet well defined we'll use the downgrade option of adding a ':' to
                // terminate the key.
                tw.WriteLine(key + ":");
                Logger.Instance.Debug("LdifWriter: null value for: " + key);
                return;
			}

			// Byte arrays are always base64 encoded, whatever their content.
			byte [] b = val as byte []; 
			if (b != null) 
			{
				// Use the simple : for attributes with complete LDIF printable
				// and do URL-style encoding also for all ASCII printable 
				// names, except rdn or dn may need special handling also.
				string encb = Convert.ToBase64String(b);
				tw.WriteLine(key + ":: " + encb);
				return;
			}	
		
			// serialize the bool values in AD (TRUE/FALSE) rather than LDAP
			// style (1.2.840.113556.1.4.904 eg)
			bool ? boolVal = val as bool?;
			// Booleans are written as TRUE/FALSE rather than 1/0.
			if (boolVal.HasValue)
			{
				tw.WriteLine(key + ": " + (boolVal.Value ? "TRUE" : "FALSE"));
				return;
			}
		
			string strVal = val as string;
			// Strings that fail the printable check are written as UTF-8 bytes in base64 with the
			// "::" separator.
			if (null != strVal && !IsLDIFPrintable(strVal, full)) 
			{
				UTF8Encoding encoding = new UTF8Encoding();
				byte [] encbytes = encoding.GetBytes(strVal);
				string encb64 = Convert.ToBase64String(encbytes);
				tw.WriteLine(key + ":: " + encb64);
				return;
			}

			tw.WriteLine(key + ": " + val);
		}
		
		internal string GetLdifString()
		{
			return tw.ToString();
		}

		internal void Reset() 
		{
			// Clears the buffer in place so the same writer is reused; the flags are cleared too,
			// so the next record gets a fresh version line.
			tw.GetStringBuilder().Remove(0,tw.GetStringBuilder().Length);
			hasEntry = false;
			modrdn = false;
		}

		internal void OutputDeleted(Guid guid)
		{
            AddVersion();
            // A deleted entry is addressed only by its GUID, so the dn has nothing after the ';'.
            string dnextra = "<GUID=" + ConnectorUtil.HexString(guid.ToByteArray()) + ">;";
            OutputLine("dn", dnextra, true);
			tw.WriteLine("changetype: delete");
			tw.WriteLine();
		}

		internal void OutputEntry(SearchResult result, bool isAdd)
		{
			OutputEntry(result, null, isAdd);
		}

		internal void OutputEntry(SearchResult result, Hashtable otherAttrs, bool isAddOp)
		{
			// A non-add call is written as a rename: changetype modrdn, newrdn taken from the name
			// attribute, and deleteoldrdn 1.
			modrdn = !isAddOp;
			AddVersion();
            ResultPropertyCollection resProps = result.Properties;
			resProps.GetEnumerator();
			
			// Get actual object DN from DN attribute
            string dn = ADUtil.GetDN(result);

			// Generate single-valued attributes for search results
			ResultPropertyValueCollection values = resProps["objectGUID"];
			// objectGUID must be present in the result; otherwise indexing values[0] throws.
			Guid guid = new Guid((byte[]) values[0]);

            string dnextra = "<GUID=" + ConnectorUtil.HexString(guid.ToByteArray()) + ">;";
            OutputLine("dn", dnextra + dn, true);
			OutputLine("changetype", (modrdn ? "modrdn" : "add"));
			if (modrdn) 
			{
                string name = (string)resProps["name"][0];
				OutputLine("newrdn", (name != null ? name : "newrdnName"));
				OutputLine("deleteoldrdn", "1");
			}
			// The blank line ends the record.
			tw.WriteLine();
			tw.Flush();
		}

		/// <summary>
		/// Output the attribute LDIF
		/// </summary>
        /// <param name="props"> attribute collection </param>
		private void OutputAttribute(ResultPropertyCollection props, bool isAddOrMod)
		{
			IDictionaryEnumerator propNames = props.GetEnumerator();
            propNames.Reset();
            while(propNames.MoveNext()) 
			{
				string keyName = ((string)propNames.Entry.Key).ToLower(CultureInfo.InvariantCulture);
				bool isRangeSet = keyName.EndsWith(";range=1-1", StringComparison.Ordinal);
				bool isRangeClear = keyName.EndsWith(";range=0-0", StringComparison.Ordinal);
				
				// handle replace on LDAP:// Bool flags where modrep of false removes value
				if (isRangeSet || isRangeClear) 
				{			
					// Both range suffixes are 10 characters long, so one Substring strips either,
					// e.g. "useraccountcontrol;range=0-0" becomes "useraccountcontrol".
					keyName = keyName.Substring(0,(keyName.Length-";range=1-1".Length));					
				}

				if (isPermittedOutPutAttr(keyName))
				{
					ResultPropertyValueCollection propVal = props[keyName];
					// Only objectGUID passes the filter, so the value is taken as 16 GUID bytes
					// and written as hex.
					Guid guid = new Guid((byte[]) propVal[0]);
					OutputAttribute(keyName, ConnectorUtil.HexString(guid.ToByteArray()));
                } 
			}
		}

		/// <summary>
		/// output one attribute
		/// </summary>
		/// <param name="key"></param>
		/// <param name="colStr"></param>
		private void OutputAttribute(string key , String colStr)
        {
			OutputLine(key, colStr);
		}
			
		private bool isPermittedOutPutAttr(string key)
		{
            // Both sides are lowercased, so the match ignores case.
            return key.ToLower(CultureInfo.InvariantCulture).Equals("objectGUID".ToLower(CultureInfo.InvariantCulture));
		}


		private static bool IsGraph(char c)
		{
			// Unlike IsPrint, this range also includes the space character (32).
			return c >= 32 && c <= 126;
		}
		private static bool IsLDIFPrintable(string val , bool full) 
		{
			// Only the first character may not be ':' or '<', and only when full is false; dn
			// lines pass full so their "<GUID=...>;" prefix stays plain. Any space or control
			// character, at any position, forces base64.
			bool first = true;
			foreach(char c in val)
			{
				if (first) 
				{
					if (!IsPrint(c))
						return false;
					if (!full && (c == ':' || c == '<'))
						return false;
					first = false;
				}
				if (!IsGraph(c))
					return false;
				if (!IsPrint(c))
					return false;
			}
			return true;
		}

		private static bool IsPrint(char c) 
		{
			return c >= 33 && c <= 126;
		}
	}
}
