/*
 * Shows one time-effort value in a grid column whose bound field follows the chosen unit: minutes,
 * hours or teaching units. Every change to Unit, DecimalPlaces or any of the three field names
 * runs ApplyUnit. ApplyUnit points FieldName at the field configured for the current unit and
 * rebuilds a numeric display mask that ends in the unit's label. ChangeUnit refuses units with no
 * configured field. During layout restore, the derived properties are skipped so that saved values
 * cannot overwrite what ApplyUnit computed.
 */
using DevExpress.Utils.Serializing;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Raldero.Types.Enums;
using System.ComponentModel;
using System.Windows;

namespace Raldero.Components.GridControl
{
    public class GridTimeUnitColumn : DevExpress.Xpf.Grid.GridColumn
    {
        /// <summary>
        /// The validate callback accepts only MIN, STD and UE, so assigning any other
        /// AufwandEinheiten value throws instead of reaching ApplyUnit.
        /// </summary>
        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(AufwandEinheiten), typeof(GridTimeUnitColumn), new FrameworkPropertyMetadata(AufwandEinheiten.STD, OnUnitSettingsChanged), IsSupportedUnit);
        public static readonly DependencyProperty MinutesFieldNameProperty =
            DependencyProperty.Register("MinutesFieldName", typeof(string), typeof(GridTimeUnitColumn), new PropertyMetadata(null, OnUnitSettingsChanged));
        public static readonly DependencyProperty HoursFieldNameProperty =
            DependencyProperty.Register("HoursFieldName", typeof(string), typeof(GridTimeUnitColumn), new PropertyMetadata(null, OnUnitSettingsChanged));
        public static readonly DependencyProperty TeachingUnitsFieldNameProperty =
            DependencyProperty.Register("TeachingUnitsFieldName", typeof(string), typeof(GridTimeUnitColumn), new PropertyMetadata(null, OnUnitSettingsChanged));
        /// <summary>
        /// Valid range is 0 to 28 decimal places; ApplyUnit writes this many zeros after the
        /// decimal point in the mask.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty =
            DependencyProperty.Register("DecimalPlaces", typeof(int), typeof(GridTimeUnitColumn), new PropertyMetadata(2, OnUnitSettingsChanged), value => (int)value is >= 0 and <= 28);

        public GridTimeUnitColumn()
        {
            SetValue(UnitProperty, AufwandEinheiten.STD);
            // The handler is registered before the first ApplyUnit so that a layout load cannot
            // restore FieldName or EditSettings over the values derived from Unit.
            AddHandler(DXSerializer.DeserializePropertyEvent, new XtraPropertyInfoEventHandler(OnDeserializeProperty));
            ApplyUnit();
        }

        [XtraSerializableProperty]
        [GridUIProperty]
        [DefaultValue(AufwandEinheiten.STD)]
        public AufwandEinheiten Unit
        {
            get => (AufwandEinheiten)GetValue(UnitProperty);
            set => SetValue(UnitProperty, value);
        }

        public int DecimalPlaces
        {
            get => (int)GetValue(DecimalPlacesProperty);
            set => SetValue(DecimalPlacesProperty, value);
        }

        public string MinutesFieldName
        {
            get => (string)GetValue(MinutesFieldNameProperty);
            set => SetValue(MinutesFieldNameProperty, value);
        }

        public string HoursFieldName
        {
            get => (string)GetValue(HoursFieldNameProperty);
            set => SetValue(HoursFieldNameProperty, value);
        }

        public string TeachingUnitsFieldName
        {
            get => (string)GetValue(TeachingUnitsFieldNameProperty);
            set => SetValue(TeachingUnitsFieldNameProperty, value);
        }

        /// <summary>
        /// A unit counts as available only when its field name is set and not whitespace; the
        /// behavior's command uses the same test to enable itself.
        /// </summary>
        public bool CanChangeUnit(AufwandEinheiten unit) =>
            !string.IsNullOrWhiteSpace(GetFieldName(unit));

        public void ChangeUnit(AufwandEinheiten unit)
        {
            if (!CanChangeUnit(unit))
                throw new System.InvalidOperationException("Für die gewünschte Zeiteinheit ist kein Datenfeld konfiguriert.");

            // SetCurrentValue changes the value without replacing a binding or local value set on
            // Unit, and the change callback then reapplies FieldName and the mask.
            SetCurrentValue(UnitProperty, unit);
        }

        private static bool IsSupportedUnit(object value) =>
            value is AufwandEinheiten unit && unit is AufwandEinheiten.MIN or AufwandEinheiten.STD or AufwandEinheiten.UE;

        private static void OnUnitSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((GridTimeUnitColumn)d).ApplyUnit();

        private string GetFieldName(AufwandEinheiten unit) => unit switch
        {
            AufwandEinheiten.MIN => MinutesFieldName,
            AufwandEinheiten.STD => HoursFieldName,
            AufwandEinheiten.UE => TeachingUnitsFieldName,
            _ => null
        };

        private void ApplyUnit()
        {
            // If the current unit has no configured field, the column is bound to an empty field
            // name rather than null.
            SetCurrentValue(FieldNameProperty, GetFieldName(Unit) ?? string.Empty);

            // The unit labels are backslash-escaped so the mask shows them as literal text. For
            // example, Unit STD with 2 decimal places gives the mask "###,###,###,###,##0.00
            // \S\t\d", and with 0 places the decimal part is left out entirely.
            var suffix = Unit switch { AufwandEinheiten.UE => "\\U\\E", AufwandEinheiten.MIN => "\\M\\i\\n", _ => "\\S\\t\\d" };
            SetValue(EditSettingsProperty, new TextEditSettings
            {
                MaskType = MaskType.Numeric,
                Mask = "###,###,###,###,##0" + (DecimalPlaces == 0 ? string.Empty : "." + new string('0', DecimalPlaces)) + " " + suffix,
                MaskUseAsDisplayFormat = true,
                NullValue = double.NaN,
                NullText = string.Empty
            });
        }

        private void OnDeserializeProperty(object sender, XtraPropertyInfoEventArgs e)
        {
            // These four properties come from Unit or are used by the behavior, so marking them
            // handled stops the serializer from applying their saved values to this column.
            if (e.DependencyProperty == FieldNameProperty || e.DependencyProperty == EditSettingsProperty ||
                e.DependencyProperty == UnboundExpressionProperty || e.DependencyProperty == UnboundDataTypeProperty)
                e.Handled = true;
        }
    }
}
