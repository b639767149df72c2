/*
 * Filters the collection in the first binding value by the search text in the second, matching
 * with Contains after lowercasing both sides. String collections are matched directly. Other
 * collections are matched on a string property reached through a dot-separated path given as the
 * converter parameter. The result is a deferred LINQ query, so it is evaluated again each time it
 * is enumerated. When no filter applies, the original collection is returned unchanged; a missing
 * or non-collection first value gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Raldero.Infrastructure.Extensions;
	using System.Windows.Data;
	using System.Reflection;

	public class FilterByStringContainsConverter : IMultiValueConverter
	{
		public static readonly FilterByStringContainsConverter Instance = new FilterByStringContainsConverter();

		private FilterByStringContainsConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (values == null || !values.Any() || values[0] == null || !(values[0] is IEnumerable)) {
				return null;
			}

			if (values.Length == 2 && values[1] != null && values[1] is string) {
				var search = values[1]?.ToString().ToLower();

				var baseEnumerable = (IEnumerable)values[0];

				if (baseEnumerable is ListCollectionView) {
					baseEnumerable = baseEnumerable.ToIEnumerable();
				}

				if (baseEnumerable.GetType().HasElementType && baseEnumerable.GetType().GetElementType() == typeof(string) ||
					baseEnumerable.GetType().GetGenericArguments().Length == 1 && baseEnumerable.GetType().GetGenericArguments()[0] == typeof(string)) {

					return ((IEnumerable<string>)baseEnumerable).Where(s => s.ToLower().Contains(search));
				}

				else if (parameter is string && !string.IsNullOrWhiteSpace(parameter?.ToString())) {

					var parts = parameter?.ToString().Split('.');

					// The element type comes from an array's element type or from a single generic
					// argument; otherwise it is object.
					var type = baseEnumerable.GetType().HasElementType ? baseEnumerable.GetType().GetElementType() : baseEnumerable.GetType().GetGenericArguments().Length == 1 ? baseEnumerable.GetType().GetGenericArguments()[0] : typeof(object);

					// With object as the type, the first element's runtime type is used. An empty
					// collection keeps object, no property is found, and the collection is
					// returned unfiltered.
					if (type == typeof(object)) {
						var en = baseEnumerable.GetEnumerator();

						if (en.MoveNext()) {
							type = en.Current.GetType();
						}
					}

					PropertyInfo pi = null;

					// Each path segment is looked up on the type reached so far. A missing segment
					// leaves the type unchanged, and the walk stops at the first string property,
					// e.g. "Customer.Name" goes Order, Customer, string.
					foreach (var p in parts) {
						pi = type.GetProperty(p);

						if (pi != null) {
							type = pi.PropertyType;

							if (type == typeof(string)) {
								break;
							}
						}
					}

					if (pi != default(PropertyInfo) && type == typeof(string)) {

						return baseEnumerable.Cast<object>().Where(s => {
							object current = s;

							// Every item resolves the path against its own runtime type, and a
							// null anywhere on the path makes that item fail the match.
							foreach (var p in parts) {
								current = current?.GetType().GetProperty(p)?.GetValue(current, null);
							}

							return current?.ToString().ToLower().Contains(search) == true;
						});
					}
				}
			}

			return values[0];
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
