/*
 * Configures a filter editor from a ToolPresentationInfos source. When DataSource receives a
 * non-null value, InitializeFilterColumns builds one ExpandoObject record with a default value per
 * entry of DataSource.Data, sets it as ItemsSource, and rebuilds Fields with captions and editors
 * chosen from each entry's tool and property type. Once attached to a FilterEditorControl, the
 * behaviour publishes ApplyFilterAction, turns off counts, shows properties as a tree, and handles
 * QueryOperators, where it adds null checks or swaps in contains checks per field. Detaching
 * removes the handler and clears the action.
 */
using DevExpress.Xpf.Core.FilteringUI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Raldero.Components.Miscellaneous;
using Priletra.life.Configurator.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using FilterEditorControl = Raldero.Components.Miscellaneous.FilterEditorControl;

namespace Priletra.life.Configurator {
    /// <summary>Ein <see cref="FilterBehavior"/> für den <see cref="FilterEditorControl"/> fü die <see cref="ToolPresentationInfos"/>-<see cref="DisplayConditionControlBehaviour.DataSource"/>.</summary>
    public class DisplayConditionControlBehaviour : FilterBehavior {
        /// <summary>
        /// Assigning a new source is what triggers the rebuild of record and fields, through
        /// OnDataSourceChanged.
        /// </summary>
        public ToolPresentationInfos DataSource {
            get { return (ToolPresentationInfos)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        /// <summary>
        /// Registered with a change callback and a null default, so nothing is built until a source
        /// is assigned.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(ToolPresentationInfos), typeof(DisplayConditionControlBehaviour), new PropertyMetadata(default(ToolPresentationInfos), OnDataSourceChanged));

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // A null value is ignored, so clearing the source leaves the previous record and
            // fields in place.
            if (e.NewValue is null) {
                return;
            }
            ((DisplayConditionControlBehaviour)d).InitializeFilterColumns();
        }
        /// <summary>Wendet den Filter an.</summary>
        public Action ApplyFilterAction {
            // Set in OnAttached to call the control's ApplyFilter, letting anything bound to this
            // property run the filter without holding the control.
            get { return (Action)GetValue(ApplyFilterActionProperty); }
            set { SetValue(ApplyFilterActionProperty, value); }
        }
        /// <summary>
        /// Registered without a callback; the behaviour itself writes it on attach and clears it on
        /// detach.
        /// </summary>
        public static readonly DependencyProperty ApplyFilterActionProperty = DependencyProperty.Register("ApplyFilterAction", typeof(Action), typeof(DisplayConditionControlBehaviour), new PropertyMetadata(default(Action)));


        /// <summary>
        /// Called on every non-null DataSource change and rebuilds from scratch, so the record and
        /// the field set match the latest source.
        /// </summary>
        private void InitializeFilterColumns() {
            //wir starten immer mit einem einzelnem Record
            dynamic record = new ExpandoObject();
            //Werte initialisieren
            //nötig, weil beim Laden des FilterControl's alle Properties initialisiert sein müssen

            IDictionary<String, Object> recordDictionary = record;
            // Each key of DataSource.Data becomes a member name of the dynamic record, so the
            // FieldName given below matches a record member.
            foreach (var property in DataSource.Data) {
                // The default follows the property type, for example "" for string and 0 for int.
                recordDictionary[property.Key] = GetDefaultValue(property.Value.PropertyType);

            }
            //initialisierten Record dem ItemsSource hinzufügen
            ItemsSource = new ExpandoObject[] { (ExpandoObject)record };

            //Felder
            Fields.Clear();
            // The caption drops every ".Value" from the key, so a key "Size.Value" shows as
            // "Size"; the editor comes from EvaluateEditSettings.
            foreach (var field in DataSource.Data) {
                // Existing fields are cleared first, so a second change of DataSource replaces
                // them.
                Fields.Add(new FilterField {
                    FieldName = field.Key,
                    Caption = field.Key.Replace(".Value", string.Empty),
                    EditSettings = EvaluateEditSettings(field.Value.Tool, field.Value.Name, field.Value.PropertyType),
                });
            }
        }
        /// <summary>Liefert einen Defaultwert für alle <see cref="ToolPresentationInfos"/>-Elemente.</summary>
        private Object GetDefaultValue(Type valueType) {
            // Strings get an empty string rather than null.
            if (valueType == typeof(string)) {
                return String.Empty;
            }

            else if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                // For Nullable<T> the underlying type's default is wrapped, so int? yields 0
                // rather than null.
                return Activator.CreateInstance(valueType, new Object[] { GetDefaultValue(valueType.GetGenericArguments()[0]) });
            }

            else if (valueType.IsArray) {
                // Arrays get one element holding an empty string, so the element type must accept
                // a string value, as string[] does.
                var result = Array.CreateInstance(valueType.GetElementType(), 1);
                result.SetValue(String.Empty, 0);
                return result;
            }

            // Every other type uses its parameterless constructor: value types give their zero
            // value, and a type without such a constructor throws.
            return Activator.CreateInstance(valueType);
        }

        // DevExpress.Xpf.Grid.GridColumnTypeHelper.CreateEditSettings
        private BaseEditSettings EvaluateEditSettings(IProvideViewConditionProperty tool, string ValueName, Type valueType) {
            // Entries whose name ends in ".Value", compared ignoring case, get an editor shaped by
            // their tool; all others fall through to the type-based choice further down.
            if (ValueName.EndsWith(".Value", StringComparison.CurrentCultureIgnoreCase)) {
                switch (tool) {
                    case ComboBoxTool comboBoxTool:
                        return new ComboBoxEditSettings() {
                            ItemsSource = comboBoxTool.Items,
                            AllowNullInput = comboBoxTool.AllowNullValue,
                            NullText = comboBoxTool.NullText,
                        };
                    case OptionsTool optionsTool:
                        // The CheckBoxList style becomes a checked combo box with a select-all
                        // item so several options can be picked, showing Text and storing
                        // IdString.
                        if (optionsTool.Style == OptionsToolStyles.CheckBoxList) {
                            return new ComboBoxEditSettings() {
                                ItemsSource = optionsTool.Values,
                                DisplayMember = "Text",
                                ValueMember = "IdString",
                                AllowNullInput = optionsTool.AllowNullValue,
                                NullText = optionsTool.NullText,
                                StyleSettings = new CheckedComboBoxStyleSettings() { ShowSelectAllItem = true },
                            };
                        }
                        // Any other options style gives a single-choice combo over the same
                        // values.
                        return new ComboBoxEditSettings() {
                            ItemsSource = optionsTool.Values,
                            DisplayMember = "Text",
                            ValueMember = "IdString",
                            AllowNullInput = optionsTool.AllowNullValue,
                            NullText = optionsTool.NullText,
                        };
                    case NumericInputTool numericInputTool:
                        // Numeric input uses a spin editor with the tool's input mask.
                        return new SpinEditSettings() {
                            AllowNullInput = numericInputTool.AllowNullValue,
                            Mask = numericInputTool.InputMask,
                            NullText = numericInputTool.NullText,
                        };
                    case TextTool textTool:
                        return new TextEditSettings() {
                            AllowNullInput = textTool.AllowNullValue,
                            Mask = textTool.InputMask,
                            NullText = textTool.NullText,
                        };
                    case RatingTool ratingTool:
                        // Ratings are spun as whole numbers when PrecisionDecimals is 0 and as
                        // fractions when it is 1 or more.
                        return new SpinEditSettings() {
                            AllowNullInput = ratingTool.AllowNullValue,
                            IsFloatValue = ratingTool.PrecisionDecimals > 0,
                            NullText = ratingTool.NullText,
                        };
                    // Date, date-time and time tools all use a date editor with an advancing-caret
                    // mask, differing only in the mask string taken from the tool.
                    case DateTool dateTool:
                        return new DateEditSettings() {
                            AllowNullInput = dateTool.AllowNullValue,
                            MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret,
                            Mask = dateTool.InputMask,
                            NullText = dateTool.NullText,
                        };
                    case DateTimeTool dateTimeTool:
                        return new DateEditSettings() {
                            AllowNullInput = dateTimeTool.AllowNullValue,
                            MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret,
                            Mask = dateTimeTool.InputMask,
                            NullText = dateTimeTool.NullText,
                        };
                    // A three-state tool lets the check box hold an undetermined state alongside
                    // true and false.
                    case BoolTool boolTool:
                        return new CheckEditSettings() {
                            AllowNullInput = boolTool.AllowNullValue,
                            IsThreeState = boolTool.IsThreeState,

                        };
                    case TimeTool timeTool:
                        return new DateEditSettings() {
                            AllowNullInput = timeTool.AllowNullValue,
                            MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret,
                            Mask = timeTool.InputMask,
                            NullText = timeTool.NullText,
                        };
                    default:
                        // Tool types not matched above fall back to the DevExpress grid's
                        // type-based editor.
                        return GridColumnTypeHelper.CreateEditSettings(valueType);
                }
            }
            // Without a tool, Int32 gets an integer spin editor, Single and Double get a floating
            // one, and every other type code, Decimal included, gets the grid's type-based editor.
            switch (System.Type.GetTypeCode(valueType)) {
                case System.TypeCode.Int32:
                    return new SpinEditSettings { IsFloatValue = false };
                case System.TypeCode.Single:
                    return new SpinEditSettings { IsFloatValue = true };
                case System.TypeCode.Double:
                    return new SpinEditSettings { IsFloatValue = true };

                default:
                    return GridColumnTypeHelper.CreateEditSettings(valueType);
            }
        }

        /// <summary>Verfügbare <see cref="FilterEditorOperatorItem"/>s von <see cref="FilterEditorControl"/> bestimmen.</summary>
        private void OnQueryOperators(Object sender, FilterEditorQueryOperatorsEventArgs e) {
            ToolBasePropertyDescriptor property;
            // Fields missing from DataSource.Data keep the operators the control proposed.
            if (!DataSource.Data.TryGetValue(e.FieldName, out property)) {
                return;
            }
            //bei BaseValue leer:
            if (property.Name.EndsWith(".Value", StringComparison.CurrentCultureIgnoreCase)) {
                //TextBox
                if (property.Tool is TextTool) {
                    // Text tools keep the proposed operators unchanged, even when they allow null.
                    return;
                }
                //NullValue
                if (property.Tool is ToolBase tool && tool.AllowNullValue) {
                    // Null checks are only considered for tools that allow null values.
                    var isThreeState = false;
                    if (property.Tool is BoolTool boolTool) {
                        // A bool tool gets IsNull and IsNotNull only when it is three-state.
                        isThreeState = boolTool.IsThreeState;
                    }
                    else {
                        //NullCheck nur ergänzen, wenn noch nicht vorhanden
                        if (!e.Operators.Any(x => x.OperatorType == FilterEditorOperatorType.BinaryNullCheck)) {
                            // Other tools get them only if the proposed list has no null check
                            // yet, which keeps the pair from appearing twice.
                            isThreeState = true;
                        }
                    }
                    if (isThreeState) {
                        //wenn man nach NullValues filtern will
                        e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryNullCheck, null)); //IsNull
                        e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryNotNullCheck, null)); //IsNotNull

                    }
                }

                //CheckBoxList
                if (property.Tool is OptionsTool optionsTool1 && optionsTool1.Style == OptionsToolStyles.CheckBoxList) {

                    //viele CheckBoxen können gechekt sein
                    e.Operators.Clear();
                    // This runs after the null-check block, and the Clear above discards whatever
                    // that block added, so a checkbox list always ends with exactly these four
                    // operators: contains, not contains, is null and is not null.
                    e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryContainsCheck, null)); //Contains
                    e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryNotContainsCheck, null)); //NotContains
                    e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryNullCheck, null)); //IsNull
                    e.Operators.Add(new FilterEditorOperatorItem(FilterEditorOperatorType.BinaryNotNullCheck, null)); //IsNotNull
                }
            }
        }

        protected override void OnAttached() {
            base.OnAttached();
            // Everything below is wired only when the behaviour sits on the filter editor control
            // imported above; on any other element ApplyFilterAction is left as it was.
            var FilterControl = AssociatedObject as FilterEditorControl;
            if (FilterControl is not null) {
                // The lambda captures this control, so the action keeps targeting it until
                // OnDetaching clears it.
                ApplyFilterAction = () => FilterControl.ApplyFilter();
                FilterControl.QueryOperators += OnQueryOperators;
                FilterControl.ShowCounts = false;
                FilterControl.PropertySelectorMode = PropertySelectorMode.Tree;
            }
        }
        protected override void OnDetaching() {
            base.OnDetaching();
            // The local name shadows the AssociatedObject property and holds the same object cast
            // to the control type.
            var AssociatedObject = this.AssociatedObject as FilterEditorControl;
            if (AssociatedObject is not null) {
                AssociatedObject.QueryOperators -= OnQueryOperators;
            }
            // Cleared even when the element was not a filter editor control, so no stale action
            // survives detaching.
            ApplyFilterAction = null;
        }

    }
}
