/*
 * Displays one BAMF transaction row (DbEntry) together with its logged messages and its request
 * and answer documents rendered as HTML. LoadDocumentAndTransformAsync loads the messages for the
 * row's ID in Sequenz order, then fetches whichever of the two documents exist from a document
 * library and passes each through GetHtmlCode. GetHtmlCode picks an interface version from the
 * row's creation date before generating HTML. UpdateSelectedTab switches the two tab flags
 * according to Datentyp, and CurrentHtml follows the request flag. DbEntry must be assigned before
 * ID, TechDaten or loading are used.
 */
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Raldero.bamf.inge.InputMessages;
using Raldero.Components.Extensions;
using Priletra.life.Types.Annotations;

namespace Priletra.life
{
    public class BamfTransaktionenEntryViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Backing row; ID, TechDaten and GetHtmlCode all read through it, so it must be non-null
        /// before any of them run.
        /// </summary>
        public Transaktionen DbEntry;
        /// <summary>
        /// Created on the first load and reused on later loads of the same instance.
        /// </summary>
        private OnlineDokumentenBibliothek BamfLib;
        /// <summary>
        /// Written only by LoadDocumentAndTransformAsync; the getter-only properties below cannot
        /// notify, so the loader raises Changed itself after each write.
        /// </summary>
        private string _OutputHtml;
        private string _InputHtml;
        /// <summary>
        /// Read only by ShowOldTransactionHintVisibility, which raises no change notification, so
        /// it must be set before the view first reads that property.
        /// </summary>
        internal bool IsOldTransaction;
        public string OutputHtml
        {
            get => _OutputHtml;
        }

        public string InputHtml
        {
            get => _InputHtml;
        }

        public string CurrentHtml
        {
            // Example: with the request tab selected this returns the request document's HTML;
            // with both flags false it returns the answer's HTML.
            get => IsRequestTabSelected ? _InputHtml : _OutputHtml;
        }

        /// <summary>
        /// Request-type messages open on the request tab, response-type ones on the response tab;
        /// Alle or any unlisted value throws, so a new BamfDatentypen member must be added
        /// here.
        /// </summary>
        public void UpdateSelectedTab()
        {
            switch (Datentyp)
            {
                case BamfDatentypen.AnmeldungErstverfahren:
                case BamfDatentypen.AnmeldungWiederholverfahren:
                case BamfDatentypen.Kursbeginn:
                case BamfDatentypen.Sprachtest:
                case BamfDatentypen.KursplanErfassen:
                case BamfDatentypen.KursplanAktualisieren:
                case BamfDatentypen.KursplanStornieren:
                case BamfDatentypen.Kursabschnittsbeginn:
                case BamfDatentypen.Kursabschnittsaktualisierung:
                case BamfDatentypen.Kursortänderung:
                case BamfDatentypen.LiDPruefungErfassen:
                case BamfDatentypen.LiDPruefungAktualisieren:
                case BamfDatentypen.LiDPruefungStornieren:
                case BamfDatentypen.LiDPruefungTeilnehmendeMelden:
                case BamfDatentypen.AbrechnungAbschnittMelden:
                    IsRequestTabSelected = true;
                    IsResponseTabSelected = false;
                    break;
                case BamfDatentypen.Teilnehmerauskunft:
                case BamfDatentypen.KursplanAuskunft:
                case BamfDatentypen.Kursauskunft:
                case BamfDatentypen.LiDPruefungAuskunft:
                    IsRequestTabSelected = false;
                    IsResponseTabSelected = true;
                    break;
                case BamfDatentypen.Alle:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            Changed(nameof(CurrentHtml));
        }

        public bool IsRequestTabSelected
        {
            get => GetValue<bool>(nameof(IsRequestTabSelected));
            // CurrentHtml depends on this flag, so its change is raised here as well.
            set
            {
                SetValue(value, nameof(IsRequestTabSelected));
                Changed(nameof(CurrentHtml));
            }
        }

        public bool IsResponseTabSelected
        {
            get => GetValue<bool>(nameof(IsResponseTabSelected));
            // CurrentHtml reads only the request flag; this flag is kept in step with it by
            // UpdateSelectedTab.
            set
            {
                SetValue(value, nameof(IsResponseTabSelected));
                Changed(nameof(CurrentHtml));
            }
        }

        public Visibility ShowOldTransactionHintVisibility => IsOldTransaction.ToVisibility();

        /// <summary>
        /// Being async void, callers cannot await it; CompletedCallback is the only completion
        /// signal and is skipped if any step throws.
        /// </summary>
        internal async void LoadDocumentAndTransformAsync(Action CompletedCallback)
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(LoadDocumentAndTransformAsync)))
            {
                // Ordering by Sequenz keeps the displayed messages in the order they were logged.
                var meldungen = await (from x in db.TransaktionenMeldungen
                    where x.TransaktionID == ID
                    orderby x.Sequenz
                    select x).ToArrayAsync();
                Meldungen = meldungen;
                Changed(nameof(Meldungen));
                // HasItemsVisibility is computed from Meldungen, so it needs its own notification.
                Changed(nameof(HasItemsVisibility));

                if (BamfLib == null) BamfLib = new OnlineDokumentenBibliothek("BAMFlib_Interface", MainModule.DbConnectionString,
                    "[intern] bamf_(BAMF-Transaktionsdaten)", Raldero.Types.Enums.InterneBibliotheksarten.BamfTransaktionsprotokolle);

                // Either document may be absent; a missing one leaves its HTML field as it was,
                // null on a first load.
                if (DbEntry.DokumentID.HasValue || DbEntry.DokumentAntwortID.HasValue)
                {
                    if (DbEntry.DokumentID.HasValue)
                    {
                        var pf1 = BamfLib.GetFileByID(DbEntry.DokumentID.Value, false);
                        _InputHtml = GetHtmlCode(pf1.ToStream(true, false, true));
                        Changed(nameof(InputHtml));
                    }

                    if (DbEntry.DokumentAntwortID.HasValue)
                    {
                        var pf2 = BamfLib.GetFileByID(DbEntry.DokumentAntwortID.Value, false);
                        _OutputHtml = GetHtmlCode(pf2.ToStream(true, false, true));
                        Changed(nameof(OutputHtml));
                    }
                }
            }

            // Runs after the data context has been disposed and both documents are converted.
            CompletedCallback?.Invoke();
        }
        
        private string GetHtmlCode(System.IO.MemoryStream Stream)
        {
            // Uses the stored type of DbEntry, not the Datentyp property of this view model.
            var Identifier = (BamfDatentypen)DbEntry.Datentyp;
            // The version is chosen from the creation date (time part dropped), the
            // test-environment setting and the message type; when none matches, the exception ends
            // the load without the callback.
            var Version = Raldero.bamf.inge.Version.GetVersion(DbEntry.TechDaten.ErstelltDatum.Date, App.ClientDbSettings.EnableBamfTestEnvironment, Identifier);
            if (Version == null) throw new Exception("Es konnte nicht ermittelt werden, um welche Schnittstellenversion es sich handelt. Wahrscheinlich ist die Nachricht fehlerhaft oder sehr veraltet.");

            var html = IngeHtmlHelper.GenerateHtmlCode(Stream, Identifier, Version.Version);
            // Replaces tokens in the generated HTML in place, using the same version.
            KursmeldungenPage.ReplaceCodeTokens(ref html, Version.Version);
            return html;
        }

        public int ID
        {
            get => DbEntry.ID;
        }

        public DateTime Datum { get; set; }
        public string Benutzer { get; set; }
        public string Kennung { get; set; }
        public BamfDatentypen Datentyp { get; set; }
        public string Transaktionsart => Datentyp.GetEnumDescription(true);

        public bool IstAsync
        {
            // Any status other than Synchron reads as true, but the setter can only produce
            // Synchron or Asynchron.
            get { return IstAsyncStatus != Raldero.Types.Enums.BamfIsAsyncStatus.Synchron; }
            set
            {
                if (value) IstAsyncStatus = Raldero.Types.Enums.BamfIsAsyncStatus.Asynchron;
                else IstAsyncStatus = Raldero.Types.Enums.BamfIsAsyncStatus.Synchron;
            }
        }

        public Raldero.Types.Enums.BamfIsAsyncStatus IstAsyncStatus { get; set; }
        public PersonenBase Person { get; set; }
        public Auftraege Auftrag { get; set; }
        public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get => DbEntry.TechDaten; }
        /// <summary>
        /// Falls back from the person's name to the order's display name and then to Kennung.
        /// </summary>
        public string Ausführender { get => Person?.Name?.ToString() ?? Auftrag?.Anzeigename ?? Kennung; }
        public IEnumerable<TransaktionenMeldungen> Meldungen { get; set; }
        /// <summary>
        /// Visible when there are no messages (null or empty), collapsed once at least one is
        /// loaded.
        /// </summary>
        public Visibility HasItemsVisibility => Meldungen == null || !Meldungen.Any() ? Visibility.Visible : Visibility.Collapsed;

        private bool _IsSuccess = true;
        /// <summary>
        /// Starts as true until a caller sets it otherwise.
        /// </summary>
        public bool IsSuccess { get => _IsSuccess; set { _IsSuccess = value; Changed(nameof(IsSuccess)); } }

        protected override bool ChangeTrackingEnabled => false;
    }
}
