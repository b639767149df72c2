/*
 * Turns a ResourceAssignmentState into a displayable item. Its numeric value becomes Id, the
 * Display2Attribute supplies the name and the EnumIconAttribute supplies the brush resource key.
 * That key is resolved to a SolidColorBrush once, in the constructor.
 */
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Windows.Media;

namespace Priletra.life.Content.Ressourcen
{
	public class ResourceStateModel
	{
		public ResourceStateModel(ResourceAssignmentState State)
		{
			Id = (int)State;
			var displayAttribute = EnumHelper.GetAttribute<Display2Attribute>(State);
			DisplayName = displayAttribute.Name;
			var iconAttribute = EnumHelper.GetAttribute<EnumIconAttribute>(State);
			BrushName = iconAttribute.IconBrushRessourceKey;
			Brush = (SolidColorBrush)App.GetBrush(BrushName, true);
		}

		public int Id { get; set; }

		public string DisplayName { get; set; }

		public string BrushName { get; set; }

		public SolidColorBrush Brush { get; }
	}
}
