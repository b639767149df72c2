/*
 * Wraps a FilterfelderRessourcenEinträge row as an attribute display value. It takes AttributeId
 * from RessourcenartEintragFilterfeldID and Value from Eintrag, and keeps the row itself.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Attributes;

namespace Priletra.life.Content.Ressourcen
{
	public class ResourceAttributeValue : AttributeDisplayValueBase
	{
		public ResourceAttributeValue(FilterfelderRessourcenEinträge data)
		{
			OriginalItem = data;
			AttributeId = data.RessourcenartEintragFilterfeldID;
			Value = data.Eintrag;
		}

		public FilterfelderRessourcenEinträge OriginalItem { get; set; }
	}
}
