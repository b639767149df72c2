/*
 * Flattens one case entity into display values for a row in a case list. ReadValues pulls these
 * values from the case's customer, contact, responsibility, address, reference numbers, filter
 * fields and its newest work step. WriteValues does nothing, so edits to the row never reach the
 * entity. Work-step tooltip entries are not read with the row: they are loaded on demand through
 * LoadASEntriesAsyncCommand. StatusProgress turns the work-step counts and the status into a
 * brush.
 */
using Raldero.Types.ValueTypeClasses;
using Priletra.life.Content.Seltania.Vorgänge.Models;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Input;
using Raldero.Components.Commands;
using Raldero.Types;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
    using Vorgänge = Priletra.life.data.EntityClasses.Vorgänge;
    internal class VorgangRowViewModel : SingleDbDataItemViewModel<Vorgänge>
    {
        #region Ctor/Fields

        public StatusBrushData StatusBrushData { get; set; } = new StatusBrushData();

        public VorgangRowViewModel()
        {
            // The ??= keeps the first task, so running the command again reuses that load instead
            // of querying again.
            LoadASEntriesAsyncCommand = new RelayCommand(_ => LoadASEntriesAsyncTask ??= LoadASEntriesAsync());
        }

        private async Task LoadASEntriesAsync()
        {
            // Each load opens its own data context, and the await using releases it when the query
            // finishes.
            await using var db = ConnectionManager.NewDataContext(nameof(LoadASEntriesAsync));
            // Id is read when the query runs, so it must already hold the case ID. Deleted steps
            // are excluded, and the projection into tooltip entries happens inside the query.
            ASEntries = await db.VorgängeArbeitsschritte.AsNoTracking().WhereNotDeleted().Where(x => x.VorgangID == Id).Select(x => new ArbeitsschrittTooltipEntry(x.Titel, x.TechDaten, x.StatusID)).ToArrayAsync();
        }

        public VorgangRowViewModel(Vorgänge vorgang)
            : base(vorgang)
        {
            // Sets up the same cached loading command as the parameterless constructor.
            LoadASEntriesAsyncCommand = new RelayCommand(_ => LoadASEntriesAsyncTask ??= LoadASEntriesAsync());
        }

        #endregion
        #region Properties

        public Task LoadASEntriesAsyncTask { get; private set; }
        public ICommand LoadASEntriesAsyncCommand { get; }     
        public int Id { get => GetValue<int>(); set => SetValue(value); }
        public DateTime ErstellDatum { get => GetValue<DateTime>(); set => SetValue(value); }
        public DateTime LetzteÄnderung { get => GetValue<DateTime>(); set => SetValue(value); }
        public String Datenbank { get => GetValue<String>(); set => SetValue(value); }
        public String LetzterArbeitsschrittTitel { get => GetValue<String>(); set => SetValue(value); }
        public String Zuständig { get => GetValue<String>(); set => SetValue(value); }
        public String Kundenreferenz { get => GetValue<String>(); set => SetValue(value); }
        public String Titel { get => GetValue<String>(); set => SetValue(value); }
        public String Kunde { get => GetValue<String>(); set => SetValue(value); }
        public String Ansprechpartner { get => GetValue<String>(); set => SetValue(value); }
        public String Standort { get => GetValue<String>(); set => SetValue(value); }
        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        public String PrioritätString { get => GetValue<String>(); set => SetValue(value); }

        public Raldero.Types.Enums.VorgangsPrioritäten Priorität { get => GetValue<Raldero.Types.Enums.VorgangsPrioritäten>(); set => SetValue(value); }
        public String Kontaktart { get => GetValue<String>(); set => SetValue(value); }
        public String WechselGrund { get => GetValue<String>(); set => SetValue(value); }
        public String Nr { get => GetValue<String>(); set => SetValue(value); }
        public DateTime? Wiedervorlage { get => GetValue<DateTime?>(); set => SetValue(value); }
        public int StatusID { get => GetValue<int>(); set => SetValue(value); }
        /// <summary>
        /// Unlike the SetValue-backed properties, the three counts are plain properties set from
        /// outside this class.
        /// </summary>
        public int? ASCount { get; set; }
        public int? ASCountWIdOne { get; set; }
        public int? ASCountWIdTwo { get; set; }
        /// <summary>
        /// Missing counts become 0, and a new brush is built on every read.
        /// </summary>
        public LinearGradientBrush StatusProgress => StatusBrushData.GetBrush(ASCount ?? 0, ASCountWIdOne ?? 0, ASCountWIdTwo ?? 0, StatusID);
        #endregion

        public override void ReadValues(Vorgänge Item)
        {
            // letzten Arbeitsschritt finden, wird noch für weitere Felder benötigt
            VorgängeArbeitsschritte lastAS = Item.Arbeitsschritte?.OrderByDescending(x => x.ID).FirstOrDefault();
         
            // Vorhandene Felder von Item direkt ausfüllen
            this.TechDaten    = Item.TechDaten;
            this.ErstellDatum = Item.TechDaten.ErstelltDatum;
            // The newest step is the one with the highest ID. The date falls back from that step's
            // change date, to its creation date, to the case's creation date. For example, a case
            // with no steps shows its own creation date.
            this.LetzteÄnderung = lastAS?.TechDaten?.GeaendertDatum ?? lastAS?.TechDaten?.ErstelltDatum ?? this.TechDaten.ErstelltDatum;
            this.LetzterArbeitsschrittTitel = lastAS?.Titel;
            this.Kundenreferenz = Item.EnhancedProps.Kundenreferenz;
            this.Id = Item.ID;
            this.Titel = Item.Titel;

            this.Kunde = Item.Kunde?.Anzeigename ?? "";
            // A linked contact's name wins over the free-text contact field.
            this.Ansprechpartner = Item.KundeAnsprechpartner?.ToName() ?? Item.Ansprechpartner;  
            this.Zuständig = Item.Zuständigkeit != null ? Item.Zuständigkeit.Name.ToString() : "";
            this.Standort = Item.Kundenadresse?.Anzeigename ?? "";
            this.Priorität = (Raldero.Types.Enums.VorgangsPrioritäten)Item.Priorität;
            // Enum.GetName returns null when the stored priority value is not defined in the enum.
            this.PrioritätString = Enum.GetName<Raldero.Types.Enums.VorgangsPrioritäten>(this.Priorität);
            this.Datenbank = Item.PriletraDatenbank?.Bezeichnung ?? "";
            this.Kontaktart = Item.Kontaktart?.Bezeichnung ?? "";
            // Takes the first non-empty, non-deleted reference number that is a customer or
            // creditor number, in collection order, and falls back to an empty string.
            this.Nr = Item.Kunde?.Referenznummern?.Where(x => !string.IsNullOrEmpty(x.Wert))?.FirstOrDefault(x => !x.TechDaten.Geloescht && (x.ArtID == (int)Raldero.Types.Enums.RefNrArten.KundenNr || x.ArtID == (int)Raldero.Types.Enums.RefNrArten.KreditorNr))?.Wert ?? "";

            // The follow-up date is set only when the entry parses with the current culture.
            // Otherwise the property keeps its previous value.
            if (DateTime.TryParse(Item.FilterfelderVorgänge.FirstOrDefault(x => x.FilterfeldID == FilterfeldArten.VORGANG_VORGANGSDATUM)?.Eintrag, out DateTime wvDate))
                this.Wiedervorlage = wvDate;

            // Arbeitsschritt-Kram
            this.StatusID = Item.StatusID;
            // Resolves the status-change reason from the cached listing, and gives null when no
            // reason matches.
            this.WechselGrund = Listings.VorgängeStatusWechselGründe.Where(x => x.ID == Item.StatuswechselgrundID).Select(x => x.Grund).FirstOrDefault();
        }

        /// <summary>
        /// Left empty, so this row never writes back to the case.
        /// </summary>
        public override void WriteValues(Vorgänge Item)
        {
        }
        public override Boolean SupportsTechDaten
        {
            get { return false; }
        }
        #region Properties - Nicht in der DB - Allgemeine Infos
        public String Kategorie { get => GetValue<String>(); set => SetValue(value); }
        /// <summary>
        /// Status is a plain property and, unlike Kategorie, does not go through SetValue.
        /// </summary>
        public String Status { get; set; }
        /// <summary>
        /// Filled by LoadASEntriesAsync.
        /// </summary>
        public ArbeitsschrittTooltipEntry[] ASEntries { get => GetValue<ArbeitsschrittTooltipEntry[]>(); set => SetValue(value); }
        #endregion
    }

    /// <summary> IDs of the filter fields that the cases pages read by name. </summary>
    internal static class FilterfeldArten
    {
        /// <summary> The case's follow-up date (VorgängePageViewModel reads it under this ID too). </summary>
        public const int VORGANG_VORGANGSDATUM = 75;
    }
}
