/*
 * Picks the data template for a product edit item. When the item is a ProduktEditViewModel whose
 * OrderTypeMT is one of the three AFlex order types, it builds a template that hosts a
 * ProduktAsAflexView, and every other item gets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
	public class ProduktAuftragstypTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object Item, DependencyObject Container)
		{
			DataTemplate Template = null;
			if (Item != null && Item is ProduktEditViewModel)
			{
				switch (((ProduktEditViewModel)Item).OrderTypeMT)
				{
					case Raldero.Types.Enums.Auftragstyp.AFlex30:
					case Raldero.Types.Enums.Auftragstyp.AFlex40:
					case Raldero.Types.Enums.Auftragstyp.AFlex40Demo:
						{
							return CreateDataTemplate(typeof(ProduktAsAflexView));
						}
					default:
						break;
				}
			}
			return Template;
		}

		DataTemplate CreateDataTemplate(System.Type Type)
		{
			FrameworkElementFactory Factory = new FrameworkElementFactory(Type);
			DataTemplate Template = new DataTemplate()
			{
				VisualTree = Factory,
			};
			// Sealing makes the newly built template read-only before it is returned.
			Template.Seal();
			return Template;
		}
	}
}
