/*
 * Chooses grid row templates: rows whose data object is an AsaFlexTnKontingentGroupViewModel get
 * TnKontingentTemplate, all other rows go to the default selection.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexRowTemplateSelector : DataTemplateSelector
{
	public DataTemplate? TnKontingentTemplate
	{
		get; set;
	}

	public override DataTemplate? SelectTemplate(object item, DependencyObject container)
	{
		// Items that are not RowData make the cast yield null and fall through to the base
		// selector.
		if ((item as RowData)?.Row is AsaFlexTnKontingentGroupViewModel)
		{
			return TnKontingentTemplate;
		}

		return base.SelectTemplate(item, container);
	}
}
