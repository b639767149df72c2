/*
 * Extends EnhancedPropertiesBase with a single ServerInfo string, null unless set.
 */
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Content.Orga.Ressourcen.Models
{
	public class EnhancedProperties : EnhancedPropertiesBase
	{
		public string ServerInfo { get; set; }
	}
}
