/*
 * Fills in a new order entity through a multi-step wizard, or alternatively creates the order by
 * copying an existing one. The entity is kept in NeuerAuftrag and an editable AuftragViewModel in
 * Auftrag. ApplyOrderType seeds the entity from the chosen order type, StufenActionCommand
 * generates, clears or schedules course stages, and WriteReferenznummern moves the entered
 * reference numbers into the entity. The copy path runs from SelectOrderAsTemplateCommand through
 * a selection dialog to DuplicateAuftraegeObject, which builds the copy in a background task from
 * one data context. The copy is then saved through a second context, the wizard window is closed
 * and the app navigates to the saved order.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Logging;
using Raldero.Components.UI;
using Raldero.Reporting;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Identity;
using Priletra.life.Persistence;
using Priletra.life.Styles;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Wizard state is exposed as bindable properties; most are stored through GetValue/SetValue of
    /// the base class, while NeuerAuftrag and StufenActionsVisibility use explicit backing fields
    /// and call Changed() themselves.
    /// </summary>
    public class NeuerAuftragWizardViewModel : ViewModelBase, ISupportsProductSelection
    {
        // referenz auf das controlledwindow
        internal NeuerAuftragWizardWindow WizardWindow;

        // aufgeteilt in viewmodels pro schritt
        public AuftragTypSelectViewModel AuftragTypViewModel { get; private set; } = new AuftragTypSelectViewModel();

        /// <summary>
        /// Wires both commands; StufenActionCommand takes its enablement from
        /// StufenActionCanExecute.
        /// </summary>
        public NeuerAuftragWizardViewModel()
        {
            // Always executable; opens the order picker and, on a selection, starts the copy.
            SelectOrderAsTemplateCommand = new RelayCommand<string>(DuplicateOrder, () => true);

            // The parameter selects one of three stage actions; any other string does nothing
            // here, and StufenActionCanExecute also returns false for it.
            StufenActionCommand = new RelayCommand<string>(Parameter =>
            {
                switch (Parameter)
                {
                    case "ADDSTD":
                        // Default InGe sections are added to the entity's Stufen first, then the
                        // user's edits are written from the view model into the same entity, and
                        // finally the view model is rebuilt from that entity under the same
                        // Parent.
                        GenerateStdInGeAbschnitte();
                        Auftrag.WriteValues(NeuerAuftrag);
                        Auftrag = new AuftragViewModel(NeuerAuftrag, Auftrag.Parent);
                        break;

                    case "DELALL":
                        // Clears only the view model's Abschnitte; the entity's Stufen are not
                        // touched here.
                        Auftrag.Abschnitte.Clear();
                        break;

                    case "TIMESPAN":
                        // Both ends of the period are required because SuggestModulTimespans
                        // divides that span across the sections; if either is missing, the user
                        // gets a message and nothing changes.
                        if (Auftrag.Zeitraum.Von.HasValue && Auftrag.Zeitraum.Bis.HasValue)
                        {
                            SuggestModulTimespans();
                            // Notifications for the view model and for the names Abschnitte and
                            // Items make bindings re-read the new section periods.
                            RaisePropertyChanged(nameof(Auftrag));
                            RaisePropertyChanged("Abschnitte");
                            RaisePropertyChanged("Items");
                        }
                        else
                        {
                            Msg.Show("Zeitraum vorschlagen", "Fehlende Angabe",
                                "Der Durchführungszeitraum wurde nicht bzw. nicht vollständig angegeben, daher können keine Zeiträume vorgeschlagen werden. Ergänzen Sie die Angaben und wiederholen Sie den Vorgang.",
                                MsgButtons.OK, MsgIcons.None, MsgResult.OK, null);
                        }
                        break;
                }
            }, StufenActionCanExecute);
        }

        #region Referenznummern

        /// <summary>
        /// One collection per reference-number category; InitReferenznummern creates six of them
        /// empty and WriteReferenznummern copies the entries of all seven into NeuerAuftrag.
        /// </summary>
        public ObservableCollection<ReferenznummerViewModel> BaReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> KursReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> BamfKursReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> DeuFövKursReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> DrvReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> SprachtestReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> MandantReferenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Replaces the category collections with new, empty instances, dropping any entries the
        /// wizard held before.
        /// </summary>
        internal void InitReferenznummern()
        {
            BaReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
            KursReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
            BamfKursReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
            DeuFövKursReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
            DrvReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
            SprachtestReferenznummern = new ObservableCollection<ReferenznummerViewModel>();
        }

        /// <summary>
        /// Writes every category's entries into NeuerAuftrag, so NeuerAuftrag must be set before
        /// this is called.
        /// </summary>
        internal void WriteReferenznummern()
        {
            WriteReferenznummernValues(BaReferenznummern);
            WriteReferenznummernValues(KursReferenznummern);
            WriteReferenznummernValues(BamfKursReferenznummern);
            WriteReferenznummernValues(DeuFövKursReferenznummern);
            WriteReferenznummernValues(DrvReferenznummern);
            WriteReferenznummernValues(SprachtestReferenznummern);
            WriteReferenznummernValues(MandantReferenznummern);
        }

        private void WriteReferenznummernValues(ObservableCollection<ReferenznummerViewModel> items)
        {
            // Entries with a null or empty Value are skipped, so their original entities, if any,
            // stay as they are.
            foreach (var item in items.Where(x => !string.IsNullOrEmpty(x.Value)))
            {
                // Entries loaded from an existing record write back into that entity; entries
                // without one get a fresh Referenznummern entity.
                var original = item.OriginalItem ?? new data.EntityClasses.Referenznummern();
                item.WriteValues(original);

                // Only fresh entities, still with ID 0, are added to the order's collection;
                // updated originals are not added again.
                if (original.ID == 0)
                    NeuerAuftrag.Referenznummern.Add(original);
            }
        }

        #endregion

        #region Properties

        private data.EntityClasses.Auftraege? _NeuerAuftrag;
        /// <summary>
        /// The setter ignores null, so once an order entity is set it can only be replaced, never
        /// cleared; every accepted value raises Changed().
        /// </summary>
        public data.EntityClasses.Auftraege? NeuerAuftrag { get => _NeuerAuftrag; set { if (value != null) { _NeuerAuftrag = value; Changed(); } } }

        /// <summary>
        /// Editable view model over the order; the stage commands read its Zeitraum and Abschnitte,
        /// and ADDSTD and SuggestModulTimespans replace it with instances built from NeuerAuftrag.
        /// </summary>
        public AuftragViewModel? Auftrag
        {
            get { return GetValue<AuftragViewModel?>(); }
            set { SetValue(value); }
        }

        public AuftragInGeDatenViewModelBase? InGeData
        {
            get { return GetValue<AuftragInGeDatenViewModelBase?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Bitte vor dem Schritt "Auftrag" anwenden (falls ein Typ ausgewählt wurde).
        /// </summary>
        internal void ApplyOrderType()
        {
            // With no type selected, TypID is cleared to null and the method returns, leaving all
            // other fields as they were; with a type, Leistungstitel and Anzeigename are always
            // overwritten from it, while GesetzlicheGrundlage changes only if the type has a
            // non-empty value.
            var st = AuftragTypViewModel.SelectedItem;
            NeuerAuftrag!.TypID = st?.ID;
            if (st == null) return;

            // EMAW und InGe wird hier automatisch aktiviert
            NeuerAuftrag.EmawDaten.EmawAktiv = st.EmawUnterstützung;
            // The EMAW flag goes both to the EMAW data and to the configuration and the InGe flag
            // to the configuration, so these flags follow the type and are also switched off when
            // it lacks support.
            NeuerAuftrag.Konfig.IsEmawActive = st.EmawUnterstützung;
            NeuerAuftrag.Konfig.IsInGeActive = st.InGeUnterstützung;
            NeuerAuftrag.EmawDaten.Verfahrenszweig = st.Verfahrenszweig;

            // Stufen
            NeuerAuftrag.VerwendetStufen = st.Stufenverwendung;

            // Gesetzliche Grundlage
            if (!string.IsNullOrEmpty(st.GesetzlicheGrundlage))
                NeuerAuftrag.GesetzlicheGrundlage = st.GesetzlicheGrundlage;

            // Default stages replace the entity's stages only when the type uses stages and
            // defines at least one; otherwise existing stages stay. Example: a type with two
            // defaults leaves exactly two stages, each holding only Bezeichnung and Kuerzel.
            if (NeuerAuftrag.VerwendetStufen && st.Standardstufen.Count > 0)
            {
                // Wir kopieren die Stufen in den neuen Auftrag (Clone)
                // Vorher müssen die vorhandenen aber gelöscht werden
                foreach (var item in NeuerAuftrag.Stufen.ToArray())
                    NeuerAuftrag.Stufen.Remove(item);

                NeuerAuftrag.Stufen.Clear();
                foreach (var item in st.Standardstufen)
                {
                    // Each default becomes a new entity, so the type's own stage records are not
                    // attached to the order.
                    var neu = new data.EntityClasses.AuftraegeStufen();
                    neu.Bezeichnung = item.Bezeichnung;
                    neu.Kuerzel = item.Kuerzel;

                    NeuerAuftrag.Stufen.Add(neu);
                }
            }

            // Leistungstitel
            NeuerAuftrag.Leistungstitel = st.Bezeichnung;

            // Anzeigename
            NeuerAuftrag.Anzeigename = st.Kurzname;
        }

        public RelayCommand<string> SelectOrderAsTemplateCommand { get; set; }

        /// <summary>
        /// Dialog "Auftrag Duplizieren" öffnen
        /// </summary>
        private void DuplicateOrder(string Parameter)
        {
            // vorhandenen Auftrag suchen
            var item = Dialog.ShowSelectDialog<data.EntityClasses.Auftraege>(
                    typeof(AuftraegePage),
                    "Auftrag auswählen",
                    SelectionModes.SingleSelection
            );

            // On a null result nothing happens and the wizard stays as it is.
            if (item != null)
            {
                // The busy message is shown before the copy starts; DuplicateOrderAsync is not
                // awaited, so this method returns while the copy runs, and the busy state lasts
                // until it is cleared after saving.
                SetBusy("Auftrag wird kopiert...");
                DuplicateOrderAsync(item);
            }        
        }

        /// <summary>
        /// Auftrag asynchron Duplizieren und bei Erfolg in Auftragsverwaltung wechseln
        /// </summary>
        private async void DuplicateOrderAsync(data.EntityClasses.Auftraege Order)
        {
            // Builds the copy via Task.Run on a thread-pool thread, so loading the original does
            // not block the UI thread.
            var NewOrder = await Task.Run(() => DuplicateAuftraegeObject(Order.ID));

            // zur DB hinzufügen
            await using (var db = ConnectionManager.NewDataContext())
            {
                // auftrag rein
                db.Auftraege.Add(NewOrder);
                // Adding the copy marks it and the child entities attached to it, whose keys were
                // set to 0, as new in this context; the busy text changes before SaveChangesAsync
                // writes them, and NewOrder.ID is read afterwards for loading and logging.
                SetBusy("Auftrag wird gespeichert...");
                // und speichern
                await db.SaveChangesAsync();
            }

            // Reached only when copying and saving have completed.
            ClearBusy();

            WizardWindow.Close(); // manuell schließen. Das Window MUSS offen bleiben bis DuplicateAuftraegeObject() fertig ist because:
                                  // xaml bindings holen sich noch was von den properties, und dabei "hängt" man sich an das model (window.datacontext)
                                  // also irgendwas zum Cloned hinbekommen

            // verbinden zu diesem Auftrag und navigieren
            AuftragContainer.LoadAuftragThenAction(NewOrder.ID, () =>
            {
                // Runs once the saved order has been loaded by its ID, opening the edit page with
                // the argument false.
                MainModule.NavigateTo(typeof(AuftraegeBearbeitenPage),
                    new object[] { false }, AuftraegeBearbeitenPage.GetTitle,
                    false);
            });

            Log.Info($"Auftrag-Assistent fertiggestellt: Erfolgreich dupliziert ID={NewOrder.ID}");
        }

        /// <summary>
        /// Builds an unsaved copy of the order with the given ID. The original and its related rows
        /// are loaded into one context, most child entities are moved over to the copy with their
        /// keys zeroed, and new entities are built for the InGe data, configuration, one lesson and
        /// the newest KursNet record. Because of Single, this throws if no order or more than one
        /// order has that ID.
        /// </summary>
        private data.EntityClasses.Auftraege DuplicateAuftraegeObject(int OrderToCopyID)
        {
            var cloned = new data.EntityClasses.Auftraege();

            // old obj
            using var odb = ConnectionManager.NewDataContext();
            // The includes load attendance keys, teaching materials, InGe data and configuration
            // with the order; attendance keys and materials come without the deletion filter used
            // for the sets below.
            var old = odb.Auftraege
                .Include(x => x.Anwesenheitsschluessel)
                .Include(x => x.Lehrmittel)
                .Include(x => x.InGeDaten)
                .Include(x => x.Konfig)
                .Single(x => x.ID == OrderToCopyID);

            #region Lookup alles vorhandene
            // These queries load rows into the context without using the results; the context
            // attaches them to the order's navigation collections, which the copy loops below
            // read. Rows flagged as deleted are left out for working times, debtors, locations,
            // competences, stages and responsibilities, so those are not copied.
            odb.Arbeitszeiten.Where(x => x.AuftragID == OrderToCopyID && !x.TechDaten.Geloescht).Include(x => x.Tage).Load();
            odb.AuftraegeDebitoren.Where(x => x.AuftragID == OrderToCopyID && !x.TechDaten.Geloescht).Load();
            odb.AuftraegeDurchführungsorte.Where(x => x.AuftragID == OrderToCopyID && !x.TechDaten.Geloescht).Load();
            odb.AufträgeKompetenzen.Where(x => x.AuftragID == OrderToCopyID && !x.TechDaten.Geloescht).Load();
            odb.AuftraegeStufen.Where(x => x.AuftraegeID == OrderToCopyID && !x.TechDaten.Geloescht).Load();
            odb.AuftraegeZustaendigkeiten.Where(x => x.AuftragID == OrderToCopyID && !x.TechDaten.Geloescht).Load();
            // Lesson times, filter fields and lessons are loaded without a deletion filter.
            odb.AuftraegeInGeDatenUnterrichtszeiten.Where(x => x.InGeDatenAuftragID == OrderToCopyID).Load();
            odb.FilterfelderAufträge.Where(x => x.AuftragID == OrderToCopyID).Load();
            odb.Unterrichte.Where(x => x.AuftragID == OrderToCopyID).Include(x => x.Inhalte).Load();

            // temporäre kopie des auftragskursnet-objekts erzeugen
            var ClonedData = odb.AuftraegeKursNet.Where(d => d.AuftragID == OrderToCopyID).OrderByDescending(d => d.Version).FirstOrDefault();

            // cloning der kursnetdaten
            var clonedVeranstaltungen = (ClonedData == null) ? null
                : odb.AuftraegeKursNetVeranstaltungen
                .Include(x => x.Ansprechpartner)
                .Where(d => d.AuftragKursNetID == ClonedData.ID && !d.TechDaten.Geloescht)
                .OrderBy(d => d.Zeitraum.Von).ToArray();
            #endregion

            #region Allgemein
            cloned.AnzahlTnMax = old.AnzahlTnMax;
            cloned.AnzahlTnMin = old.AnzahlTnMin;
            // The display name gets a suffix marking the copy; the order date becomes the moment
            // of copying, and the client ID is the current user's rather than the original's.
            cloned.Anzeigename = old.Anzeigename + " (Kopie)";
            cloned.Auftragsdatum = DateTime.Now;
            cloned.MandantenID = IdentityManager.ClientId;
            // EMAW data is not copied: the copy starts with EMAW off and both automatic sends on.
            cloned.EmawDaten = new data.EntityClasses.AuftraegeEmawDaten
            {
                EmawAktiv = false,
                AutoSendAW = true,
                AutoSendFZ = true
            };

            // The original's loaded child entities themselves are moved to the copy, with ID and
            // parent key set to 0 so they count as new records of the copy instead of rows of the
            // original; the same pattern repeats for the collections below.
            foreach (var item in old.Anwesenheitsschluessel.ToArray())
            {
                item.AuftragID = 0;
                item.ID = 0;
                cloned.Anwesenheitsschluessel.Add(item);
            }

            foreach (var item in old.Arbeitszeiten.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                // A working time's day entries also get ID 0, since they travel with it into the
                // copy.
                item.Tage?.ForEach(x => x.ID = 0);
                cloned.Arbeitszeiten.Add(item);
            }

            foreach (var item in old.Debitoren.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                cloned.Debitoren.Add(item);
            }

            foreach (var item in old.Durchführungsorte.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                cloned.Durchführungsorte.Add(item);
            }

            cloned.GesetzlicheGrundlage = old.GesetzlicheGrundlage;

            // InGe data is rebuilt from selected fields only, and its lesson times are moved over
            // with their IDs zeroed.
            if (old.InGeDaten != null)
            {
                cloned.InGeDaten = new data.EntityClasses.AuftraegeInGeDaten
                {
                    IsDtz = old.InGeDaten.IsDtz,
                    KompAS = old.InGeDaten.KompAS,
                    Kursabschnitt = old.InGeDaten.Kursabschnitt,
                    Kursart = old.InGeDaten.Kursart,
                    MinVergütung = old.InGeDaten.MinVergütung,
                    Vergabe = old.InGeDaten.Vergabe,
                    VergabeErstattungssatz = old.InGeDaten.VergabeErstattungssatz,
                };

                foreach (var item in old.InGeDaten.Unterrichtszeiten.ToArray())
                {
                    item.ID = 0;
                    cloned.InGeDaten.Unterrichtszeiten.Add(item);
                }
            }

            foreach (var item in old.Kompetenzen.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                cloned.Kompetenzen.Add(item);
            }

            // The configuration is copied field by field into a new entity; if the original has
            // none, a new configuration with fixed defaults is created, so the copy has a
            // configuration in both cases.
            if (old.Konfig != null)
            {
                cloned.Konfig = new data.EntityClasses.AuftraegeKonfig
                {
                    ArtAWListe = old.Konfig.ArtAWListe,
                    BeendigungsgründeType = old.Konfig.BeendigungsgründeType,
                    DocPathOther = old.Konfig.DocPathOther,
                    DocPathTemplates = old.Konfig.DocPathTemplates,
                    DocPathTN = old.Konfig.DocPathTN,
                    FreezeAWList = old.Konfig.FreezeAWList,
                    FreezeAWListDay = old.Konfig.FreezeAWListDay,
                    IsEmawActive = old.Konfig.IsEmawActive,
                    IsInGeActive = old.Konfig.IsInGeActive,
                    IsKursNetActive = old.Konfig.IsKursNetActive,
                    IsLbrActive = old.Konfig.IsLbrActive,
                    Nachbearbeitungsmodus = old.Konfig.Nachbearbeitungsmodus,
                    UseKompetenzübergreifendeTasks = old.Konfig.UseKompetenzübergreifendeTasks,
                    UseOwnDocPath = old.Konfig.UseOwnDocPath,
                    UseOwnKompetenzen = old.Konfig.UseOwnKompetenzen,
                    VerbleibsgründeType = old.Konfig.VerbleibsgründeType
                };

            }
            else
            {
                cloned.Konfig = new data.EntityClasses.AuftraegeKonfig
                {
                    ArtAWListe = 1,
                    FreezeAWList = true,
                    FreezeAWListDay = 10,
                    UseOwnDocPath = false,
                };
            }

            foreach (var item in old.Lehrmittel.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                cloned.Lehrmittel.Add(item);
            }

            cloned.Leistungsbeschreibung = old.Leistungsbeschreibung;
            cloned.Leistungstitel = old.Leistungstitel;
            cloned.ProdukteID = old.ProdukteID;
            cloned.Schulferien = old.Schulferien;
            cloned.StandortID = old.StandortID;
            cloned.VerwendetStufen = old.VerwendetStufen;

            // Stages lose their BAMF approval status and get an empty period, so the copy starts
            // without approval status or stage dates.
            foreach (var item in old.Stufen.ToArray())
            {
                item.ID = 0;
                item.AuftraegeID = 0;
                item.BamfZulassungsstatus = null; // reset
                item.Zeitraum = new(); // neu definieren
                cloned.Stufen.Add(item);
            }

            cloned.TypID = old.TypID;
            cloned.Zeitmodell = old.Zeitmodell;

            foreach (var item in old.Zustaendigkeiten.ToArray())
            {
                item.ID = 0;
                item.AuftragID = 0;
                cloned.Zustaendigkeiten.Add(item);
            }

            // Filter fields only get their order key cleared; their ID is kept as loaded.
            foreach (var item in old.Filterfelder.ToArray())
            {
                item.AuftragID = 0;
                cloned.Filterfelder.Add(item);
            }
            #endregion

            #region unterrichte
            // einen Unterricht (und dessen Inhalte) übernehmen
            if (old.Unterrichte.Any())
            {
                // Only the first loaded lesson is used: the copy gets one new lesson named
                // Auftragskursdaten with that lesson's curriculum, and its contents are moved over
                // with keys zeroed; other lessons are not copied.
                var first = old.Unterrichte.First();
                var clonedUnterricht = new data.EntityClasses.Unterrichte
                {
                    Bezeichnung = "Auftragskursdaten",
                    LehrplanID = first.LehrplanID
                };

                foreach (var item in first.Inhalte.ToArray())
                {
                    item.ID = 0;
                    item.UnterrichtID = 0;
                    clonedUnterricht.Inhalte.Add(item);
                }

                cloned.Unterrichte.Add(clonedUnterricht);
            }
            #endregion

            #region KursNet

            // KursNet data comes from the original's record with the highest Version; its fields
            // go into a new record whose Version restarts at 1. Without such a record the copy has
            // no KursNet data.
            if (ClonedData != null)
            {
                data.EntityClasses.AuftraegeKursNet clonedKursnetData = new data.EntityClasses.AuftraegeKursNet
                {
                    Abschlussart = ClonedData.Abschlussart,
                    Abschlussbezeichnung = ClonedData.Abschlussbezeichnung,
                    AbschlussTyp = ClonedData.AbschlussTyp,
                    Anrechnung = ClonedData.Anrechnung,
                    Behinderungen = ClonedData.Behinderungen,
                    Berechtigung = ClonedData.Berechtigung,
                    Bildungsart = ClonedData.Bildungsart,
                    Eigenschaften = ClonedData.Eigenschaften,
                    Förderung = ClonedData.Förderung,
                    Inhalte = ClonedData.Inhalte,
                    Kommentar = ClonedData.Kommentar,
                    KursNetID = ClonedData.KursNetID,
                    Kurstitel = ClonedData.Kurstitel,
                    Kurstyp = ClonedData.Kurstyp,
                    LinkInfomaterial = ClonedData.LinkInfomaterial,
                    RehaTrägerart = ClonedData.RehaTrägerart,
                    Schulart = ClonedData.Schulart,
                    Serienelemente = ClonedData.Serienelemente,
                    Status = ClonedData.Status,
                    StatusDatum = ClonedData.StatusDatum,
                    Suchworte = ClonedData.Suchworte,
                    Systematik = ClonedData.Systematik,
                    Version = 1, // commit auf 1 reset!
                    Zertifizierungen = ClonedData.Zertifizierungen,
                    Zielgruppe = ClonedData.Zielgruppe,
                    Zugang = ClonedData.Zugang,
                    Zusatzqualifikationen = ClonedData.Zusatzqualifikationen,
                };

                if (clonedVeranstaltungen != null)
                    foreach (var item2 in clonedVeranstaltungen)
                    {
                        // Only non-deleted events of that record are copied, in start-date order;
                        // each becomes a new entity whose period is a separate ZeitraumType built
                        // from the original's.
                        var cveranst = new data.EntityClasses.AuftraegeKursNetVeranstaltungen
                        {
                            Ablaufdatum = item2.Ablaufdatum,
                            Anmeldeschluss = item2.Anmeldeschluss,
                            Bemerkungen = item2.Bemerkungen,
                            BestellnummerIntern = item2.BestellnummerIntern,
                            Eigenschaften = item2.Eigenschaften,
                            Freigabedatum = item2.Freigabedatum,
                            FürAzubisGeeignet = item2.FürAzubisGeeignet,
                            HatPraxisanteil = item2.HatPraxisanteil,
                            IndividuellerEinstieg = item2.IndividuellerEinstieg,
                            IstBerufsbegleitend = item2.IstBerufsbegleitend,
                            IstInhouse = item2.IstInhouse,
                            Kommentar = item2.Kommentar,
                            KostenBemerkungen = item2.KostenBemerkungen,
                            KostenBetrag = item2.KostenBetrag,
                            KostenWährung = item2.KostenWährung,
                            LinkInfomaterial = item2.LinkInfomaterial,
                            Maßnahmenummer = item2.Maßnahmenummer,
                            PrüfendeStelle = item2.PrüfendeStelle,
                            QualiKurzarbeit = item2.QualiKurzarbeit,
                            TnMax = item2.TnMax,
                            TnMin = item2.TnMin,
                            Umfang = item2.Umfang,
                            UnterrichtBemerkungen = item2.UnterrichtBemerkungen,
                            Unterrichtsform = item2.Unterrichtsform,
                            UnterrichtsformText = item2.UnterrichtsformText,
                            Unterrichtszeit = item2.Unterrichtszeit,
                            Unterrichtszeiten = item2.Unterrichtszeiten,
                            Veranstaltungsablauf = item2.Veranstaltungsablauf,
                            VeranstaltungsortID = item2.VeranstaltungsortID,
                            Zeitrahmen = item2.Zeitrahmen,
                            Zeitraum = new data.ValueTypeClasses.ZeitraumType(item2.Zeitraum), // clone
                            ZulassungFörderung = item2.ZulassungFörderung
                        };

                        foreach (var a in item2.Ansprechpartner.ToArray())
                        {
                            // Contact persons are recreated rather than moved, keeping employee,
                            // responsibility and KursNet role, with Status set to 0.
                            var ap = new data.EntityClasses.ZustaendigkeitenBase()
                            {
                                MitarbeiterID = a.MitarbeiterID,
                                Status = 0,
                                ZustaendigkeitID = a.ZustaendigkeitID,
                                KursNetRolle = a.KursNetRolle,
                            };
                            cveranst.Ansprechpartner.Add(ap);
                        }

                        clonedKursnetData.Veranstaltungen.Add(cveranst);
                    }

                cloned.KursNetAngebot.Add(clonedKursnetData);
            }
            #endregion

            // The copy is not saved here; DuplicateOrderAsync adds it to a new context, since this
            // method's context is disposed on return.
            return cloned;
        }

        /// <summary>
        /// Vorschläge, Reset...
        /// </summary>
        public RelayCommand<string> StufenActionCommand { get; set; }

        private Visibility _StufenActionsVisibility = Visibility.Collapsed;
        /// <summary>
        /// The setter raises Changed() on every assignment, even when the value is the same.
        /// </summary>
        public Visibility StufenActionsVisibility
        {
            get { return _StufenActionsVisibility; }
            set { _StufenActionsVisibility = value; Changed(); }
        }
        /// <summary>
        /// Derived on each read from the client database setting EnableBamfTestEnvironment through
        /// ToVisibility.
        /// </summary>
        public Visibility SuggestTimeSpanCommandVisibility { get { return App.ClientDbSettings.EnableBamfTestEnvironment.ToVisibility(); } }

        /// <summary>
        /// Standard Kursabschnitte aus Einstellungen entsprechend der Kursart anlegen
        /// </summary>
        public void GenerateStdInGeAbschnitte()
        {
            // jetzt die Basis-Stufen anlegen
            if (NeuerAuftrag.InGeDaten.Kursart == null) return;
            // NeuerAuftrag and its InGeDaten must be set; the stored Kursart number is cast to the
            // BamfKursarten enum.
            var KursArt = (BamfKursarten)NeuerAuftrag.InGeDaten.Kursart;
            // Kursabschnitt is cast only when set, so a missing section passes on as null.
            var KA = NeuerAuftrag.InGeDaten.Kursabschnitt == null ? null : (BamfKursabschnitte?)NeuerAuftrag.InGeDaten.Kursabschnitt;
            // Allowed sections depend on the course type and the order's start date, which is used
            // both to pick the attribute and to filter the sections.
            var Attribute = ZugelasseneKursabschnitteAttribute.GetAttribute(NeuerAuftrag.Zeitraum.Von, KursArt);
            var KursAbschnitte = Attribute.GetZugelasseneKursabschnitte(NeuerAuftrag.Zeitraum.Von, KA);

            foreach (var item in KursAbschnitte)
            {
                // Each section's display attribute supplies the stage name and short name, and the
                // enum's numeric value is kept in IntKAbschnitt.
                var DisplAttrib = seltania.controlsWPF.ValueConverter.EnumToDisplayAttributeConverter.Instance.Convert(item);
                var Bezeichnung = DisplAttrib.Name;
                var Kuerzel = DisplAttrib.ShortName;

                var New = new data.EntityClasses.AuftraegeStufen
                {
                    Bezeichnung = Bezeichnung,
                    Kuerzel = Kuerzel,
                    TechDaten = new data.ValueTypeClasses.TechDatenType(),
                    IntKAbschnitt = (int)item,
                };

                // Stages are appended without removing existing ones; the ADDSTD can-execute check
                // allows this only while the entity has none.
                NeuerAuftrag.Stufen.Add(New);
            }
        }

        /// <summary>
        /// Berechnet die Modul-Zeiträume aus der Anzahl Module + Gesamtdauer
        /// </summary>
        private void SuggestModulTimespans()
        {
            // 1x Instanz, dann Abschnitte verarbeiten
            var abschnitte = Auftrag.Abschnitte;
            // TIMESPAN can execute only with at least one Abschnitt, so cnt is at least 1 when
            // this runs through the command.
            var cnt = abschnitte.Count;

            if (Auftrag.Zeitraum.Bis == null || Auftrag.Zeitraum.Von == null) return;

            var Dur = Auftrag.Zeitraum.Bis.Value - Auftrag.Zeitraum.Von.Value;
            // Ticks are divided as a double and truncated to whole ticks. Example: a 90-day period
            // over 3 sections gives a Step of 30 days; section 1 runs from day 0 to day 30,
            // section 2 from day 31 to day 61, and the last from day 62 to the order end at day
            // 90.
            var Step = new TimeSpan((long)(Dur.Ticks / (double)cnt));
            var lastEnd = Auftrag.Zeitraum.Von.Value;

            foreach (var item in abschnitte)
            {
                // Starts are cut to whole days, so any time of day on the order's start is
                // dropped.
                item.Zeitraum.Von = lastEnd.Date;
                // The last stage takes the end date of the view model, so
                // rounding of Step can never leave a gap before the order end.
                item.Zeitraum.Bis = item == abschnitte.Last() ? Auftrag.Zeitraum.Bis : lastEnd.Add(Step).Date;
                // The next section starts on the day after this one ends, so adjoining sections do
                // not share a day.
                lastEnd = item.Zeitraum.Bis.Value.AddDays(1);
            }

            // neu setzen für changed()
            var backup = Auftrag;
            // Assigning a new view model and then the saved instance changes Auftrag twice, each
            // time with an explicit notification, so bindings re-read it while the section periods
            // set above stay on the original instance.
            Auftrag = new AuftragViewModel(NeuerAuftrag, Auftrag?.Parent);
            RaisePropertyChanged(nameof(Auftrag));
            Auftrag = backup;
            RaisePropertyChanged(nameof(Auftrag));
        }

        /// <summary>
        /// zB. für DatePicker-Controls den referenze DateTime-Wert
        /// </summary>
        public DateTime? PredefinedReferenceDate
            => NeuerAuftrag.Zeitraum?.Von ?? NeuerAuftrag.Zeitraum?.Bis ?? NeuerAuftrag.Auftragsdatum;

        #endregion Properties

        /// <summary>
        /// The base class's change tracking is switched off for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled { get => false; }

        /// <summary>
        /// RelayCommand can exec check
        /// </summary>
        private bool StufenActionCanExecute(string Parameter)
        {
            // A null or empty parameter disables the command.
            if (string.IsNullOrEmpty(Parameter)) return false;

            switch (Parameter)
            {
                // ADDSTD is enabled only while the order entity exists without stages and the view
                // model exists without sections, so default stages are never added on top of
                // existing ones.
                case "ADDSTD": return (NeuerAuftrag == null || NeuerAuftrag.Stufen.Any() || Auftrag is null) ? false : !Auftrag.Abschnitte.Any();
                case "DELALL":
                // DELALL and TIMESPAN share one rule: the entity must exist with no stages, and
                // the view model must hold at least one section.
                case "TIMESPAN": return (NeuerAuftrag == null || NeuerAuftrag.Stufen.Any()) ? false : Auftrag is not null && Auftrag.Abschnitte.Any();
            }

            // Any other parameter leaves the command disabled.
            return false;
        }
    }
}
