/*
 * Picks the cell template for a dynamic wizard column from its ColumnType, with an optional
 * read-only override. The template properties are set from XAML. A property left unset makes
 * SelectTemplate return null for that case.
 */
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using System.Windows;
using System.Windows.Controls;

namespace BelveNor.EmawSim.HelperClasses
{
    public class ColumnTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ReadOnlyTemplate { get; set; }
        public DataTemplate IntColumnTemplate { get; set; }
        public DataTemplate TextColumnTemplate { get; set; }
        public DataTemplate BoolColumnTemplate { get; set; }
        public DataTemplate EnumColumnTemplate { get; set; }
        public DataTemplate DateColumnTemplate { get; set; }
        public DataTemplate CountColumnTemplate { get; set; }
        public DataTemplate ArrayColumnTemplate { get; set; }
        public DataTemplate NumberColumnTemplate { get; set; }
        public DataTemplate BigTextColumnTemplate { get; set; }
        public DataTemplate Number25ColumnTemplate { get; set; }
        public DataTemplate TextWithOptionsTemplate { get; set; }
        public DataTemplate ChildCountColumnTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not IColumn get no template, so the default presentation applies.
            if (item is not IColumn column)
            {
                return null;
            }

            // The read-only override applies only when ReadOnlyTemplate is set and the item is a
            // concrete Column that is both hidden and not editable. Other IColumn implementations
            // always go through the type switch.
            if (ReadOnlyTemplate is not null && item is Column c && !c.IsVisible && !c.IsEditable)
            {
                return ReadOnlyTemplate;
            }

            // Each ColumnType maps to exactly one template property. TextMitVorschlag, for
            // example, maps to TextWithOptionsTemplate.
            switch (column.ColumnType)
            {
                case ColumnType.Text:
                    return TextColumnTemplate;
                case ColumnType.BigText:
                    return BigTextColumnTemplate;
                case ColumnType.TextMitVorschlag:
                    return TextWithOptionsTemplate;
                case ColumnType.Bool:
                    return BoolColumnTemplate;
                case ColumnType.Enum:
                    return EnumColumnTemplate;
                case ColumnType.Date:
                    return DateColumnTemplate;
                case ColumnType.Array:
                    return ArrayColumnTemplate;
                case ColumnType.Count:
                    return CountColumnTemplate;
                case ColumnType.ChildCount:
                    return ChildCountColumnTemplate;
                case ColumnType.Number:
                    return NumberColumnTemplate;
                case ColumnType.Number25:
                    return Number25ColumnTemplate;
                case ColumnType.IntNumber:
                    return IntColumnTemplate;
            }

            // Column types without a case here fall back to the plain text template.
            return TextColumnTemplate;
        }
    }

}
