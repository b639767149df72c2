/*
 * Plain data for one table column: header texts, bound field name, visibility and the tool it
 * belongs to.
 */
using Raldero.Components.UI;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class TableColumnModel
	{
		public string Header { get; set; }

		public string HeaderToolTip { get; set; }

		public string ColumnChooserHeaderCaption { get; set; }

		public string FieldName { get; set; }

		public bool IsVisible { get; set; }

		public ToolBase Tool { get; set; }
	}
}
