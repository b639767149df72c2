/*
 * Wraps one Textbausteinfilter record as a category for the main view. It copies the record's ID,
 * name, parent link, technical data and colour into bindable properties. The parent link lets
 * MainViewModel build the category tree and navigate back up.
 */
using DevExpress.Mvvm;
using Priletra.text.Managers;
using System.Windows;
using System.Windows.Media;
using DevExpress.Mvvm.UI;
using System.Windows.Controls;
using Raldero.Components.BaseClasses;
using Raldero.connect.core.Clients;

namespace Priletra.text.ViewModels
{
	public class TextbausteinCategoryViewModel : SingleDataItemViewModel<Textbausteinfilter>
	{
		public TextbausteinCategoryViewModel()
		{
		}

		public TextbausteinCategoryViewModel(Textbausteinfilter DbEntry, MainViewModel Parent) : this()
		{
			this.Parent = Parent;
			OriginalItem = DbEntry;

			ReadValues(OriginalItem);
		}

		public MainViewModel Parent
		{
			get
			{
				return GetValue<MainViewModel>();
			}

			set
			{ SetValue(value); }
		}

		public int ID
		{
			get
			{
				return GetValue<int>();
			}

			set
			{ SetValue(value); }
		}

		public string Name
		{
			get
			{
				return GetValue<string>();
			}

			set
			{ SetValue(value); }
		}

		public System.Windows.Media.Color Color
		{
			get { return GetValue<System.Windows.Media.Color>(); }
			// DisplayColor is derived from Color, so its change notification is raised here;
			// otherwise bindings to it would not refresh.
			set { SetValue(value); RaisePropertyChanged("DisplayColor"); }
		}

		public System.Windows.Media.Brush DisplayColor
		{
			// A new brush is created on every read.
			get { return new System.Windows.Media.SolidColorBrush(Color); }
		}

		public int? ParentID
		{
			get { return GetValue<int?>(); }
			set { SetValue(value); }
		}

		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(); }
			set { SetValue(value); }
		}

		public override void ReadValues(Textbausteinfilter Item)
		{
			ID = Item.ID ;
			Name = Item.Bezeichnung;
			ParentID = Item.ParentID;
			TechDaten = Item.TechDaten;

			// Farbe is parsed by the WPF ColorConverter, which accepts forms such as "#FF0000" or
			// named colours. Empty or null leaves Color unchanged.
			if (!string.IsNullOrEmpty(Item.Farbe))
			{
				Color = (Color)ColorConverter.ConvertFromString(Item.Farbe);
			}
		}

		public override void WriteValues(Textbausteinfilter Item)
		{
		}
	}
}
