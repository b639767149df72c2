/*
 * Lets a user pick one of the profiling analyses recorded for the given participation IDs and map
 * its competency results onto the competency rows of the current agreement. The first read of
 * Analysen starts a background load through LoadAnalysen while the busy indicator shows. On the
 * dispatcher, that load then publishes the list and selects its first entry. Each selection
 * rebuilds FieldMapping from the agreement's rows and at once runs AutoMapCommand, which asks
 * every mapping entry to TryMap itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.Commands;
using Ql.BusinessRules;
using Raldero.Types;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using seltania.controlsWPF;
using System.Security;
using Raldero.Components.Threading;

namespace Priletra.life.Ziele;

public class ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel: ViewModelBase
{
    public ObservableCollection<ZielePageMappingFieldViewModel> FieldMapping { get; set; } = new ObservableCollection<ZielePageMappingFieldViewModel>();
    public BusyIndicator BusyIndicator;
    private readonly IEnumerable<int> TvIDs;
    private readonly Zielvereinbarung AktuelleZV;
    public ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel(IEnumerable<int> TvIDs, Zielvereinbarung AktuelleZV, BusyIndicator BusyIndicator)
    {
        // Enabled only once an analysis is selected; the SelectedAnalyse setter also runs it
        // directly after rebuilding the mapping.
        AutoMapCommand = new RelayCommand(parameter =>
        {
            foreach (var x in FieldMapping)
            {
                x.TryMap();
            }
        }, parameter => SelectedAnalyse != null);

        this.TvIDs = TvIDs;
        this.AktuelleZV = AktuelleZV;
        this.BusyIndicator = BusyIndicator;
    }
    public bool IsDoubleColumn
    {
        get
        {
            if(AktuelleZV == null)
            {
                return false;
            }
            // True only for agreements of type LEV; with no agreement the view stays single
            // column.
            return AktuelleZV.LuvTyp == LuvTypen.LEV;
        }
    } 
    private ZielePageMappingAnalyseViewModel _SelectedAnalyse;
    public ZielePageMappingAnalyseViewModel SelectedAnalyse
    {
        get => _SelectedAnalyse;
        set
        {
            _SelectedAnalyse = value;
            // Clearing the selection keeps the previous FieldMapping entries; only a non-null
            // analysis rebuilds and auto-maps.
            if (_SelectedAnalyse != null)
            {
                GenerateFieldMapping();
                 AutoMapCommand.Execute(null);
            }
            Changed("SelectedAnalyse");
        }
    }
    private void GenerateFieldMapping()
    {
        FieldMapping.Clear();
        if (AktuelleZV == null)
        {
            return;
        }
        // Only ZvDoubleRow fields with a competency name get an entry. Example: three named rows,
        // one unnamed row and an analysis with five results give three entries, each holding the
        // same five results.
        foreach (var KompetenzField in AktuelleZV.KompetenzenFields.OfType<ZvDoubleRow>().Where(x => x.KompetenzBezeichnung != null).ToList())
        {
            ZielePageMappingFieldViewModel newViewModel = new ZielePageMappingFieldViewModel
            {
                ZVField = KompetenzField
            };
            foreach (var ergebnis in SelectedAnalyse.Ergebnisse)
            {
                newViewModel.Ergebnisse.Add(ergebnis);
            }
            FieldMapping.Add(newViewModel);
        }
    }
    public RelayCommand AutoMapCommand { get; set; }

    private ObservableCollection<ZielePageMappingAnalyseViewModel> _Analysen;
    public ObservableCollection<ZielePageMappingAnalyseViewModel> Analysen
    {
        get
        {
            // The load result is stored only in the callback, so this returns null until the
            // background work finishes and Changed("Analysen") tells bindings to read again.
            if (_Analysen == null)
            {
                {
                    BusyIndicator.SetBusy("Analysen werden geladen...", true);
                    ThreadHelper.BeginAsyncThenDispatcher(LoadAnalysen, Parameter =>
                    {
                        // A null result leaves the list unset; the busy indicator is cleared in
                        // either case.
                        if (Parameter != null)
                        {
                            _Analysen = new ObservableCollection<ZielePageMappingAnalyseViewModel>((System.Collections.Generic.List<Priletra.life.Ziele.ZielePageMappingAnalyseViewModel>)Parameter);
                            Changed("Analysen");
                            // Selecting the first analysis triggers the mapping rebuild and
                            // auto-map for it; an empty list selects null and leaves the mapping
                            // as it was.
                            SelectedAnalyse = _Analysen.FirstOrDefault();
                        }
                        BusyIndicator.IsBusy = false;
                    }, null);
                }
            }
            return _Analysen;
        }
    }

    protected override bool ChangeTrackingEnabled
    {
        get => false;
    }

    /// <summary>
    /// Work step handed to ThreadHelper.BeginAsyncThenDispatcher; its List return value reaches the
    /// Analysen callback as Parameter, which casts it back. Deleted analyses and deleted results
    /// are left out.
    /// </summary>
    private object LoadAnalysen(object Parameter)
    {
        List<ZielePageMappingAnalyseViewModel> items = new List<ZielePageMappingAnalyseViewModel>();
        // ToArray runs the query while the data context is still open; the view models are then
        // built from the fetched rows inside this block.
        using (var dataContext = ConnectionManager.NewDataContext("Analysen", (SecureString)null))
        {
            var analysen = dataContext.ProfilingTn.Where(x => TvIDs.Contains(x.TeilnahmeverlaufID) && x.TechDaten.Geloescht == false).Select(x => new
            {
                x.Bezeichnung,
                Ergebnisse = x.Ergebnisse.Where(y => y.TechDaten.Geloescht == false && TvIDs.Contains(x.TeilnahmeverlaufID)).Select(y => new
                {
                    Bezeichnung = y.Kompetenz.Bezeichnung,
                    y.Bewertung,
                    y.Foerderbedarf
                })
            }).ToArray();
            foreach (var item in analysen)
            {
                var analyse = new ZielePageMappingAnalyseViewModel(item.Bezeichnung);
                foreach (var ergebnis in item.Ergebnisse)
                {
                    analyse.Ergebnisse.Add(new ZielePageMappingObjectViewModel(ergebnis.Bezeichnung, ergebnis.Bewertung, ergebnis.Foerderbedarf));
                }
                items.Add(analyse);
            }
        }

        return items;
    }

   
}
