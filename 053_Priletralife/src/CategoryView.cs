/*
 * Copies an EntryCategories record into a plain object at construction: the ID, name, description
 * and colour. Width and SourceObject are left for callers to set.
 */
using System.Linq.Expressions;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.ValueConverter;
using static Priletra.life.ValueConverter.CategoryHandlungsbedarfConverter;
using static Priletra.life.ValueConverter.HandlungsbedarfViewModelConverter;

namespace Priletra.life;
public class CategoryView
{
	public CategoryView()
	{
	}
			
	public CategoryView(EntryCategories item)
	{
		ID = item.ID;
		Bezeichnung = item.Bezeichnung;
		Beschreibung = item.Beschreibung;
		Color = item.Farbe;
	}
			
	public int ID { get; set; }
	/// <summary>
	/// Wraps the ID in commas, so ID 7 gives ",7,". A plain substring search for that text cannot
	/// match inside ",17,".
	/// </summary>
	public string IDString { get { return "," + ID.ToString() + ","; } }
	public double Width { get; set; }
	public string Color { get; set; }
	public string Bezeichnung { get; set; }
	public string Beschreibung { get; set; }
	public object SourceObject { get; set; }
}
