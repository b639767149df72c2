/*
 * Extends EnhancedPropertiesBase with one int PreviousAssignmentId, which is 0 when never set.
 */
using Raldero.Types;
using Raldero.Types.Annotations;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Content.Orga.Ressourcen.Models
{
	public class EnhancedAssignmentProperties : EnhancedPropertiesBase
	{
		public int PreviousAssignmentId { get; set; }
	}
}
