/*
 * Grid row that holds a ValueViewModel array as Data and a list of child rows whose length follows
 * a count value. The constructor hooks the count value's CountChanged callback, so each write to
 * that value resizes ChildData.
 */
using System;
using System.Collections.ObjectModel;
using BelveNor.Mvvm;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class Row : ViewModelBase
{
    private readonly Func<int, PossibleEreignis, ValueViewModel[]> NewRowFunction;

    public PossibleEreignis Typ;

    public Row(PossibleEreignis Typ,
               ValueViewModel RowCountValue,
               Func<int, PossibleEreignis, ValueViewModel[]> NewRowFunction)
    {
        this.Typ = Typ;
        if (RowCountValue is not null)
            RowCountValue.CountChanged = ChildCountChanged;
        this.NewRowFunction = NewRowFunction;
    }

    public ValueViewModel[] Data { get; set; }

    public ObservableCollection<ValueViewModel[]> ChildData { get; } = new();

    /// <summary>
    /// Grows by asking NewRowFunction for a row at each next index, or trims from the end. With one
    /// child, a count of 3 adds rows 1 and 2, and a count of 0 removes all.
    /// </summary>
    private void ChildCountChanged(int Count)
    {
        while(Count > ChildData.Count)
            ChildData.Add(NewRowFunction(ChildData.Count, Typ));

        while(Count < ChildData.Count)
            ChildData.RemoveAt(Count);
    }

    public void Reload()
        => RaisePropertiesChanged(nameof(ChildData), nameof(Data));
}
