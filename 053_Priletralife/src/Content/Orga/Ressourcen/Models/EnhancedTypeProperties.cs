/*
 * Extends EnhancedPropertiesBase with singular and plural names, an optional Genus, and default
 * source, availability and time-unit settings.
 */
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Content.Orga.Ressourcen.Models
{
	public class EnhancedTypeProperties : EnhancedPropertiesBase
	{
		public string Singular { get; set; }

		public string Plural { get; set; }

		public Genus? Genus { get; set; }

		public ResourceAssignmentSourceType DefaultSourceType { get; set; }

		public ResourceAvailabilityMode DefaultAvailabilityMode { get; set; }

		/// <summary>
		/// TimeUnit starts as Day rather than the enum's default value.
		/// </summary>
		public ResourceTimeUnit TimeUnit { get; set; } = ResourceTimeUnit.Day;
	}
}
