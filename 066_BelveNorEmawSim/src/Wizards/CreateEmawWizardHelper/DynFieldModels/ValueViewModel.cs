/*
 * Binds one grid cell to a field of a PossibleEreignis through getter and setter delegates created
 * from the field's FieldInfo. Cells form a tree through Selector. While a cell's selector chain is
 * not selected, its value reads as null and writes are dropped, unless the field ignores selection
 * on set. An accepted write also reports the value as a count to CountChanged, which Row uses to
 * resize child rows, and tells child cells to refresh.
 */
using System;
using System.Collections.Generic;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.Mvvm;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class ValueViewModel : ViewModelBase
{
    private readonly bool IgnoreSelectedOnSet;
    private readonly bool IsBoolSelector;
    private readonly Action<object> Set;
    private readonly Func<object> Get;
    public List<ValueViewModel> Children = [];
    public bool FirstGet = true;

    public Func<ValueViewModel, bool> CheckSelector;
    public Action<int> CountChanged;
    // ReSharper disable once IdentifierTypo
    public string Path;

    public ValueViewModel(string Path, XmlElementInfo Field, PossibleEreignis data)
    {
        // An explicit path wins; otherwise the value container's path is used.
        this.Path = Path ?? Field.ValueContainer.Path;
        IsBoolSelector = Field is SelectiveXmlElementInfo && Field.Typ == ColumnType.Bool;
        IgnoreSelectedOnSet = Field.IgnoreSelectedOnSet;
        Field
                .ValueContainer
                .CreateGetterSetter(data,
                                    out Get,
                                    out Set);
    }

    public object Value
    {
        get
        {
            if (FirstGet)
            {
                var v = Get();
                FirstGet = false;
                return CheckSelected()
                               ? v
                               : null;
            }

            return CheckSelected()
                           ? Get()
                           : null;
        }
        set
        {
            if (Set is not null && (IgnoreSelectedOnSet || CheckSelected()))
            {
                Set(value);
                // Decimals are truncated and ints are passed through, so 2.9m reports 2; any other
                // value, including null, reports 0.
                CountChanged?.Invoke(value switch
                                     {
                                         decimal cvalue => (int)cvalue,
                                         int icount => icount,
                                         _ => 0
                                     });

                foreach (ValueViewModel child in Children)
                    child.RaisePropertiesChanged(nameof(Value),
                                                 nameof(IsPresent),
                                                 nameof(ShowColumn));
            }

            // Raised even when the write was skipped, so bound editors reread the value.
            RaisePropertyChanged(nameof(Value));
        }
    }

    public ValueViewModel Selector
    {
        get => GetValue<ValueViewModel>();
        // Moves this cell from the old selector's Children to the new one's, keeping in step the
        // lists that the Value setter notifies.
        set
        {
            if (Selector is not null)
                Selector
                        .Children
                        .Remove(this);

            SetValue(value);
            if (Selector is not null)
                Selector
                        .Children
                        .Add(this);
        }
    }

    public bool ShowColumn => CheckSelected();

    /// <summary>
    /// A boolean selector counts as present only when its value is true; other cells count as
    /// present when their selector chain is selected.
    /// </summary>
    public bool IsPresent => IsBoolSelector
                                     ? (bool?)Value == true
                                     : CheckSelected();

    /// <summary>
    /// With no selector a cell is always selected. Otherwise, cells that ignore selection on set
    /// follow their selector's own selection recursively, and the rest ask CheckSelector about
    /// their selector.
    /// </summary>
    public bool CheckSelected()
        => IgnoreSelectedOnSet
                   ? Selector is null || Selector.CheckSelected()
                   : Selector is null || CheckSelector(Selector);
}
