using System;
using System.Text;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	public class LdifUtils
	{
		/// <summary>
		/// Formats one LDIF line. null gives "key:", byte[] and non-printable strings give base64
		/// as "key:: ...", and bool gives TRUE/FALSE. Anything else goes through ToString.
		/// </summary>
		public static string GenLdifAttribute(string key, object val, bool full)
		{
			string empty;
			if (val == null)
			{
				empty = key + ":";
				return empty;
			}
			byte[] array = val as byte[];
			if (array != null)
			{
				empty = Convert.ToBase64String(array);
				return string.Concat(new[]
				{
					key,
					":: ",
					empty
				});
			}
			bool? flag = val as bool?;
			if (flag.HasValue)
			{
				empty = (flag.Value ? "TRUE" : "FALSE");
				return key + ": " + empty;
			}
			string text = val as string;
			// Only strings are checked. Other values are written as plain text.
			if (text != null && !LdifUtils.IsLDIFPrintable(text, full))
			{
				UTF8Encoding uTF8Encoding = new UTF8Encoding();
				byte[] bytes = uTF8Encoding.GetBytes(text);
				string text2 = Convert.ToBase64String(bytes);
				return string.Concat(new[]
				{
					key,
					":: ",
					text2
				});
			}
			return string.Concat(new object[]
			{
				key,
				": ",
				val
			});
		}

		/// <summary>
		/// Range is space through tilde, so it admits ' ' as well, unlike IsPrint.
		/// </summary>
		private static bool IsGraph(char c)
		{
			return c >= ' ' && c <= '~';
		}

		/// <summary>
		/// The first character may not be ':' or '&lt;' unless full is true. Each character must
		/// also pass IsPrint, so a space anywhere forces base64, and the empty string passes.
		/// </summary>
		private static bool IsLDIFPrintable(string val, bool full)
		{
			bool flag = true;
			string text = val;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (flag)
				{
					if (!LdifUtils.IsPrint(c))
					{
						return false;
					}
					if (!full)
					{
						if (c == ':')
						{
							return false;
						}
						if (c == '<')
						{
							return false;
						}
					}
					flag = false;
				}
				if (!LdifUtils.IsGraph(c))
				{
					return false;
				}
				if (!LdifUtils.IsPrint(c))
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsPrint(char c)
		{
			return c >= '!' && c <= '~';
		}
	}
}
