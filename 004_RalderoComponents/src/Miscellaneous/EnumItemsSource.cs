using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using Raldero.Infrastructure;

namespace Raldero.Components.Miscellaneous
{
    // Written from its callers in Priletra.life (view models that list an enum's members as
    // choices); the texts come from EnumSourceHelperCore / Raldero.Infrastructure.EnumHelper.

    /// <summary>
    /// Provides the members of EnumType as EnumMemberInfo items (Id is the enum value itself),
    /// without the ExcludedValues, in the order SortMode names.
    /// </summary>
    public class EnumItemsSource : MarkupExtension
    {
        public Type EnumType { get; set; }
        public EnumItemsSortModes SortMode { get; set; }
        /// <summary>Shows the Display attribute's ShortName as the name where one is set.</summary>
        public bool UseShortName { get; set; }
        public object[] ExcludedValues { get; set; } = [];

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, object[]> ExcludedItems = new();

        /// <summary>Sets the values of an enum type that no list offers (replacing earlier ones), e.g. the context kinds whose module is not licensed.</summary>
        public static void AddOrUpdateExcludeItem(Type EnumType, object[] Items)
        {
            ExcludedItems[EnumType] = Items ?? [];
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var items = EnumSourceHelperCore.GetEnumSource(EnumType, false)
                .Where(x => !ExcludedValues.Contains(x.Id) && !(ExcludedItems.TryGetValue(EnumType, out var excluded) && excluded.Contains(x.Id)))
                .ToList();
            if (UseShortName)
            {
                foreach (var item in items)
                {
                    string shortName = EnumType.GetField(item.Id.ToString())?.GetCustomAttribute<DisplayAttribute>(false)?.GetShortName();
                    if (!string.IsNullOrEmpty(shortName)) item.Name = shortName;
                }
            }
            IEnumerable<EnumMemberInfo> sorted = SortMode switch
            {
                EnumItemsSortModes.ByEnumNameAscending => items.OrderBy(x => x.Id.ToString()),
                EnumItemsSortModes.ByEnumNameDescending => items.OrderByDescending(x => x.Id.ToString()),
                EnumItemsSortModes.ByEnumValueAscending => items.OrderBy(x => Convert.ToInt64(x.Id)),
                EnumItemsSortModes.ByEnumValueDescending => items.OrderByDescending(x => Convert.ToInt64(x.Id)),
                EnumItemsSortModes.ByEnumDescriptionAscending => items.OrderBy(x => x.Description),
                EnumItemsSortModes.ByEnumDescriptionDescending => items.OrderByDescending(x => x.Description),
                EnumItemsSortModes.Caption => items.OrderBy(x => x.Name),
                _ => items,
            };
            return sorted.ToArray();
        }
    }
}
