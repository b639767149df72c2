/*
 * Defines a named ribbon category that holds pages and is keyed by Name in XAML dictionaries. Its
 * caption, visibility and color are stored through the base class's GetValue/SetValue.
 */
using System.Windows.Markup;
using System.Windows.Media;

namespace BelveNor.Services.RibbonManager
{
	[DictionaryKeyProperty("Name")]
	public class RibbonCategory
		: RibbonContainerBase<RibbonPage>
	{
		/// <summary>
		/// The parameterless form builds the default category, so IsDefault is true and Caption
		/// equals DefaultCategory.
		/// </summary>
		public RibbonCategory()
			: this(DefaultCategory) { }

		public RibbonCategory(string Name)
			: base(Name)
		{
			Caption = Name;
		}

		public static string DefaultCategory = "default";

		public string Caption
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public bool IsDefault => Name == DefaultCategory;

		public bool IsVisible
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public Color Color
		{
			get => GetValue<Color>();
			set => SetValue(value);
		}
	}
}
