using System;using System.Windows;using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob der zurückgegebene Wert vom übergebenen Typ ist.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public class IsFromTypeToVisibilityReverseConverter : IValueConverter
	{
		/// <summary>
		/// instanzirt die klasse.
		/// </summary>
		private IsFromTypeToVisibilityReverseConverter()
		{
		}

		/// <summary>
		/// Erstellt die Kompatibilität in Bezug auf vom Rückgabewert des Bindungsobjekts zum übergebenen Datentyp.
		/// </summary>
		/// <param name="value">Der vom <see cref="Binding.Path">Binding.Path</see>-Binding zurückgegebene Wert.
		/// </param>
		/// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
		/// <param name="parameter">Über diesen Parameter wird der datentyp angegeben der geprüft werden soll.</param>
		/// <param name="culture">Der Standardgebietsschema.
		/// </param>
		/// <returns>
		/// <see cref="Visibility.Collapsed"/>, wenn der Wert vom im <paramref name="parameter"/>-Parameter angegebenen Typ ist, sonst <see cref="Visibility.Visible"/>.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Same test as IsFromTypeToVisibilityConverter with the results swapped. Null and
			// DBNull therefore give Visible, which means an empty binding shows the element.
			if (value != null &&
				value != DBNull.Value &&
			   (value.GetType() == (Type)parameter ||
			   value.GetType().IsSubclassOf((Type)parameter)))
			{
				// The value has the parameter type or derives from it, so the element is hidden.
				return Visibility.Collapsed;
			}
			return Visibility.Visible;
		}
		/// <summary>
		/// Nicht Implementiert.
		/// </summary>
		/// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
		/// <param name="targetTypes">Typ des Rückgabewertes. </param>
		/// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
		/// <param name="culture">Der Standardgebietsschema.</param>
		/// <returns>
		/// Gibt <see langword="null"/> zurück.
		/// </returns>
		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			// Always null; the target cannot feed a value back.
			return null;
		}

#pragma warning disable 1591
		/// <summary>
		///  Die Instanz die für die Bindung genutzt werden kann.
		/// </summary>
		public static readonly IsFromTypeToVisibilityReverseConverter Instance = new IsFromTypeToVisibilityReverseConverter();
#pragma warning restore 1591
	}
}
