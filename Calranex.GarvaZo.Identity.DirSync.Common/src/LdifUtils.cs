/*
 * Formats one attribute as an LDIF line, choosing between the plain "key: value" form and the
 * base64 "key:: value" form.
 */
using System;
using System.Text;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	public class LdifUtils
	{
		/// <summary>
		/// A null value gives "key:" with nothing after it, and byte arrays always go to base64.
		/// Booleans become TRUE or FALSE, and strings that fail the printable check are UTF-8
		/// encoded and then base64. Anything else is written with its ToString, so ("uid", 42)
		/// gives "uid: 42".
		/// </summary>
		public static string GenLdifAttribute(string key, object val, bool full)
		{
			string value;
			if (val == null)
			{
				value = key + ":";
				return value;
			}
			byte[] array = val as byte[];
			if (array != null)
			{
				value = Convert.ToBase64String(array);
				return string.Concat(new[]
				{
					key,
					":: ",
					value
				});
			}
			bool? boolValue = val as bool?;
			if (boolValue.HasValue)
			{
				value = (boolValue.Value ? "TRUE" : "FALSE");
				return key + ": " + value;
			}
			string text = val as string;
			if (text != null && !LdifUtils.IsLDIFPrintable(text, full))
			{
				UTF8Encoding utf8 = new UTF8Encoding();
				byte[] bytes = utf8.GetBytes(text);
				string base64 = Convert.ToBase64String(bytes);
				return string.Concat(new[]
				{
					key,
					":: ",
					base64
				});
			}
			return string.Concat(new object[]
			{
				key,
				": ",
				val
			});
		}

		private static bool IsGraph(char c)
		{
			return c >= ' ' && c <= '~';
		}

		/// <summary>
		/// Both IsGraph and IsPrint are applied to every character, so each must fall between '!'
		/// and '~'. Any space or non-ASCII character, as in "a b", therefore forces base64. When
		/// full is false, a leading ':' or '&lt;' also fails, and an empty string passes.
		/// </summary>
		private static bool IsLDIFPrintable(string val, bool full)
		{
			bool isFirst = true;
			for (int i = 0; i < val.Length; i++)
			{
				char c = val[i];
				if (isFirst)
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
					isFirst = false;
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
