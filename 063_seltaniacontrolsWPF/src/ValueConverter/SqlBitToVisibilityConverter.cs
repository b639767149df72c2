using System;
using System.Windows;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert einen Boolean in eine Visibility.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public class SqlBitToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// Private so that every binding uses the shared Instance.
		/// </summary>
		private SqlBitToVisibilityConverter()
		{
		}

		/// <summary>
		/// Konvertiert einen Boolean in eine Visibility.
		/// </summary>
		/// <param name="value">Der <see cref="Binding"/>Wert der geprüft werden soll in der Convertierung.</param>
		/// <param name="targetType">Typ des Rückgabewertes.</param>
		/// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
		/// <param name="culture">Der Standardgebietsschema.</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool bValue;
			// Null, DBNull and any value that is not a bool, such as an int 1 from the database,
			// are all treated as false and hide the element.
			if (value == null || value == DBNull.Value)
				bValue = false;
			else if (value.GetType() == typeof(bool))
				bValue = (bool)value;
			else
				bValue = false;

			return bValue ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		///  Konvertiert eine Visibility zurück in einen Boolean.
		/// </summary>
		/// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
		/// <param name="targetType">Typ des Rückgabewertes. </param>
		/// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
		/// <param name="culture">Der Standardgebietsschema.</param>
		/// <returns>Gibt <see langword="true"/> bei <see cref="Visibility.Visible"/> zurück, bei anderen Typen <see langword="null"/>.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value throws here, because GetType is called without a check.
			if (value.GetType() == typeof(Visibility))
				return (Visibility)value == Visibility.Visible;
			return null;
		}

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly SqlBitToVisibilityConverter Instance = new SqlBitToVisibilityConverter();
	}
}
