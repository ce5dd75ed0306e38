/*
 * Pairs a source attribute's name with its FromType; two instances are equal when both match.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
	public class SourceAttribute
	{
		public FromType Type { get; set; }
		public string Name { get; set; }

		public SourceAttribute(FromType type, string name)
		{
			Type = type;
			Name = name;
		}

		public bool IsSuggest { get; set; }

		public override bool Equals(object obj)
		{
			if (!(obj is SourceAttribute thatAttr))
			{
				return false;
			}

			return thatAttr.Type == Type && thatAttr.Name == Name;
		}

		/// <summary>
		/// Hashing only Name stays consistent with Equals, because equal instances share a name.
		/// </summary>
		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}


	}
}
