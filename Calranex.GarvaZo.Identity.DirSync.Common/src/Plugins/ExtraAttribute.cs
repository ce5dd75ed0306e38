/*
 * Pairs an attribute key with its values, both fixed at construction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.DirSync.Common.Plugins
{
	public class ExtraAttribute
	{
		public readonly string Key;
		public readonly IEnumerable Values;
		public ExtraAttribute(string key, IEnumerable values)
		{
			Key = key;
			Values = values;
		}
	}
}
