/*
 * Supplies one contract's place-capacity grid on KontingentEntriesViewModelBase: it adds two
 * numeric count columns, fills Items by querying quota rows and wrapping each in
 * PlatzkapazitätViewModel, and names the stored grid layout.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid.Native;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Stammdaten.StandardSchulungVM;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Spreadsheet.Charts;
using DevExpress.Xpf.Scheduling;
using Priletra.life.Services.Plan;
using Priletra.life.Content.Spezial;
using Raldero.Components.Miscellaneous;

namespace Priletra.life.Content.Auftrag.Stammdaten;

/// <summary>
/// Lists the place capacities of one contract, the quotas stored with unit code 2.
/// </summary>
public class PlatzkapazitätenViewModel : KontingentEntriesViewModelBase
{
    public PlatzkapazitätenViewModel(int auftragId) : base(auftragId)
    {
    }

    /// <summary>
    /// The grid binds each column to row properties through FieldName, so renaming one breaks that
    /// column.
    /// </summary>
    protected override GridColumnModel[] GetSpecificGridColumns(System.Windows.Style NumericColumnStyle) => new[]
    {
        new GridColumnModel
        {
            FieldName = "Anzahl",
            Header = "Anzahl",
            ColumnChooserHeaderCaption = "Anzahl",
            Style = NumericColumnStyle,
            Width= 60,
        },
        new GridColumnModel
        {
            FieldName = "AnzahlReha",
            Header = "Reha",
            HeaderToolTip = "Anzahl der Reha-Plätze",
            ColumnChooserHeaderCaption = "Reha-Anzahl",
            Style = NumericColumnStyle,
            Width = 55,
        },
    };

    /// <summary>
    /// Only rows of this contract with unit 2 that are not flagged deleted are loaded, untracked,
    /// and Items is replaced as a whole.
    /// </summary>
    internal override async Task LoadDataAsync()
    {
        using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        // The HasValue check skips quota rows that have no contract.
        var items = (await db.Kontingente
            .AsNoTracking()
            .Where(x => x.AuftragID.HasValue &&
                x.AuftragID.Value == AuftragId &&
                x.AnzahlEinheit == 2 &&
                x.TechDaten.Geloescht == false)
            .ToArrayAsync()).Select(x => new PlatzkapazitätViewModel(x));
        // Enumerating the lazy Select here creates one PlatzkapazitätViewModel per loaded row,
        // after the array is already read. An empty result gives an empty collection, not null.
        Items = new(items);
    }

    public override string GridSettingsName => "PlatzkapazitätenViewGridSettings";
}
