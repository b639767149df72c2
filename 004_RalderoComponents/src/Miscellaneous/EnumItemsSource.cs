using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// The members of an enum as list choices (EnumMemberInfo with the member itself as Id), in the
    /// order SortMode gives, without the values excluded for that enum type (for instance context
    /// kinds whose module is not licensed). Usable from XAML as a markup extension and from code
    /// through ProvideValue(null).
    /// </summary>
    public class EnumItemsSource : MarkupExtension
    {
        private static readonly ConcurrentDictionary<Type, object[]> ExcludedItems = new ConcurrentDictionary<Type, object[]>();

        public Type EnumType { get; set; }

        public EnumItemsSortModes SortMode { get; set; }

        /// <summary>False (the default): Id is the enum member; true: its underlying number.</summary>
        public bool UseUnderlyingEnumValue { get; set; }

        /// <summary>Sets the values of an enum type that no list offers (replacing earlier ones).</summary>
        public static void AddOrUpdateExcludeItem(Type EnumType, object[] Items)
        {
            ExcludedItems[EnumType] = Items ?? Array.Empty<object>();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (EnumType == null) return Array.Empty<EnumMemberInfo>();
            var type = Nullable.GetUnderlyingType(EnumType) ?? EnumType;
            var excluded = ExcludedItems.TryGetValue(type, out var items) ? items : Array.Empty<object>();
            var source = EnumSourceHelperCore.GetEnumSource(type, UseUnderlyingEnumValue)
                .Where(x => !excluded.Any(e => Equals(e, x.Id) || (e != null && x.Id != null && Convert.ToInt64(e) == Convert.ToInt64(x.Id))))
                .ToArray();
            IEnumerable<EnumMemberInfo> sorted = SortMode switch
            {
                EnumItemsSortModes.ByEnumNameAscending => source.OrderBy(x => x.Name, StringComparer.CurrentCulture),
                EnumItemsSortModes.ByEnumNameDescending => source.OrderByDescending(x => x.Name, StringComparer.CurrentCulture),
                EnumItemsSortModes.ByEnumValueAscending => source.OrderBy(x => Convert.ToInt64(x.Id)),
                EnumItemsSortModes.ByEnumValueDescending => source.OrderByDescending(x => Convert.ToInt64(x.Id)),
                EnumItemsSortModes.ByEnumDescriptionAscending => source.OrderBy(x => x.Description, StringComparer.CurrentCulture),
                EnumItemsSortModes.ByEnumDescriptionDescending => source.OrderByDescending(x => x.Description, StringComparer.CurrentCulture),
                EnumItemsSortModes.ByEnumOrderNumber => source.OrderBy(x => DisplayOrder(type, x.Id)),
                _ => source,
            };
            return sorted.ToArray();
        }

        /// <summary>The member's Display(Order), else its position in the declaration.</summary>
        private static int DisplayOrder(Type EnumType, object Value)
        {
            Value = Enum.ToObject(EnumType, Value);
            var field = EnumType.GetField(Enum.GetName(EnumType, Value) ?? "");
            var display = field?.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false).OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault();
            return display?.GetOrder() ?? Array.IndexOf(Enum.GetValues(EnumType), Value);
        }
    }
}
