/*
 * Turns a path string into a FileInfo when a file exists there, and otherwise into a
 * DirectoryInfo. ConvertBack returns the FullName of a FileSystemInfo.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.IO;
	using System.Windows.Data;

	[ValueConversion(typeof(string), typeof(FileSystemInfo))]
	public class IoInfoToNameConverter : IValueConverter
	{
		public static IoInfoToNameConverter Instance = new IoInfoToNameConverter();

		private IoInfoToNameConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			if (value == null) {
				return null;
			}

			else if (File.Exists(value.ToString())) {
				return new FileInfo(value.ToString());
			}

			else if (!string.IsNullOrWhiteSpace(value?.ToString())) {
				// Any non-blank path that is not an existing file, including a missing path, lands
				// here; creating a DirectoryInfo does not require the directory to exist.
				return new DirectoryInfo(value.ToString());
			}

			return null;

		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Values that are not FileSystemInfo give null.
			return value == null ? null : value is FileSystemInfo fsi ? fsi.FullName : (string)null;
		}
	}

}
