/*
 * Backs an editing view for one Massnahmeergebnisse row. Its bindable properties mirror the row's
 * columns: ReadValues copies a row into them and WriteCurrentValues copies them back. SaveData can
 * be called directly, or through a SaveEventMessage once RegisterSaveDataEvent has run. It reloads
 * the row by ID in a fresh data context, writes the current values, and saves with audit data only
 * when the context reports changes; on errors it lets the user ignore, cancel or retry.
 * InitializeLists fills the Beendigungsgründe and Verbleibsgründe pick lists from the shared
 * Listings, filtered by MandantID, AuftragstypID, AuftragID and AbschnittID, and appends the
 * result's stored reason if the filter removed it. IsEmawAktiv, IsLBRAktiv and IsVZ09 come from a
 * query keyed by Teilnahmeverlauf ID, loaded lazily and cached until UpdateDaten.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.emaw.Core;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Options;
using Priletra.life.Resources;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Raldero.Infrastructure.BaseClasses;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life
{
    /// <summary>
    /// Abstract base for result editors. Derived classes can override ReadValues,
    /// WriteCurrentValues, Title and ZielerreichungBeschreibung. Everything else, including the
    /// save loop and the pick-list filtering, is shared.
    /// </summary>
    public abstract class ErgebnisViewModelBase : NavigationAwareDataViewModelBase, IReadWriteData<Massnahmeergebnisse>
    {
        #region MessengerMessages
        /// <summary>
        /// Uses the process-wide default messenger, so registrations made here receive messages
        /// sent by any other part of the application through Messenger.Default.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;
        /// <summary>
        /// Starts false, matching the initial Collapsed value of _ShowObsoleteFieldsVisibility.
        /// OnObsoleteFieldOptionsChanged flips the two together.
        /// </summary>
        private bool ShowObsoleteFields;
        #endregion MessengerMessages

        /// <summary>
        /// Filled by InitializeLists. It may end with one extra entry, the result's current reason,
        /// when the filters exclude it. BeendigungsgrundTextVisibility searches this collection.
        /// </summary>
        public ObservableCollection<BeendigungsgrundDisplayViewModel> Beendigungsgründe { get; } = new ObservableCollection<BeendigungsgrundDisplayViewModel>();

        public ObservableCollection<VerbleibsgrundDisplayViewModel> Verbleibsgründe { get; } = new ObservableCollection<VerbleibsgrundDisplayViewModel>();

        /// <summary>
        /// While true, SaveData returns success immediately without opening a data context, so
        /// nothing is written.
        /// </summary>
        internal bool IsReload = false;

        #region Construction

        /// <summary>
        /// Every Change flag starts false. Outside multi mode the getters of most of them ignore
        /// the stored value and return true, so these false values only take effect once
        /// IsInMultiMode is switched on: every field then starts unselected.
        /// </summary>
        public ErgebnisViewModelBase()
        {
            IsVerticalAligned = false;
            IsInMultiMode = false;
            ChangeMassnahmzielErreicht = false;
            ChangeAussagenVerbleib = false;
            ChangeAussagenVermittlungsfaehigkeit = false;
            ChangeBeendigungsgrundID = false;
            ChangeEsf = false;
            ChangeEW = false;
            ChangeKurzbeurteilung = false;
            ChangeTaetigkeit = false;
            ChangeVerbleibsgrundID = false;
            ChangeVermittlungBegruendung = false;
            ChangeVermittlungBetriebID = false;
            ChangeVermittlungDatum = false;
            ChangeVermittlungsart = false;
            ChangeVermittlungWirksamAb = false;
            ChangeZielNichtErreichtGrund = false;
            ChangeVermittlungArbeitszeitform = false;
            ChangeVermittlungAusbildungsform = false;
            ChangeVermittlungAuftragstyp = false;
            ChangeBool1 = false;
            ChangeBool2 = false;
            ChangeBool3 = false;
            ChangeString1 = false;
            ChangeString2 = false;
            ChangeString3 = false;
            ChangeErgebnis = false;
            TitleVisibility = Visibility.Visible;
            // The registration lasts for the messenger's lifetime. The handler ignores the message
            // contents and only toggles state.
            Messenger.Register<ObsoleteFieldOptions>(this, OnObsoleteFieldOptionsChanged);
        }

        /// <summary>
        /// Call UnregisterSaveDataEvent when the view model leaves the screen. Until then every
        /// SaveEventMessage on the default messenger triggers SaveData on this instance.
        /// </summary>
        public void RegisterSaveDataEvent()
        {
            Messenger.Register<SaveEventMessage>(this, SaveDataDo);
        }

        /// <summary>
        /// Removes only the SaveEventMessage registration. The ObsoleteFieldOptions registration
        /// from the constructor stays in place.
        /// </summary>
        public void UnregisterSaveDataEvent()
        {
            Messenger.Unregister<SaveEventMessage>(this);
        }

        /// <summary>
        /// Each message flips ShowObsoleteFields regardless of the Options passed. The backing
        /// field is set directly, so the change is raised by hand for the read-only
        /// ShowObsoleteFieldsVisibility.
        /// </summary>
        private void OnObsoleteFieldOptionsChanged(ObsoleteFieldOptions Options)
        {
            ShowObsoleteFields = !ShowObsoleteFields;
            _ShowObsoleteFieldsVisibility = ShowObsoleteFields.ToVisibility();
            RaisePropertyChanged(nameof(ShowObsoleteFieldsVisibility));
        }

        #endregion Construction

        #region Grundlegende Daten

        public Auftragstyp Auftragstyp { get => GetValue<Auftragstyp>(); set => SetValue(value); }
        #endregion

        #region Functions
        /// <summary>
        /// Rebuilds both pick lists. The three IDs restrict which scoped reasons qualify, the two
        /// GründeTypen flag sets choose which scopes are allowed at all, and Ergebnis, when given,
        /// keeps its stored reasons selectable. The two halves of the method run the same steps,
        /// once for Beendigungsgründe and once for Verbleibsgründe.
        /// </summary>
        internal void InitializeLists(int? AuftragstypID, int? AuftragID, int? AbschnittID, GründeTypen BeendigungsgründeType, GründeTypen VerbleibsgründeType, Massnahmeergebnisse Ergebnis)
        {
            Beendigungsgründe.Clear();
            Verbleibsgründe.Clear();

            // Base filter over the shared listing. A reason passes when each scope it sets
            // matches: a MandantID must equal the current client, and an AuftragstypID, AuftragID
            // or AbschnittID must equal the passed ID, which must then be non-null. Reasons marked
            // deleted are dropped. The query stays lazy until ToArray.
            var Listings = Priletra.life.Enumerations.Listings.Beendigungsgründe.Where(x => (!x.Grund.MandantID.HasValue || x.Grund.MandantID.Value == IdentityManager.ClientId) && (!x.Grund.AuftragstypID.HasValue || (AuftragstypID.HasValue && x.Grund.AuftragstypID.Value == AuftragstypID.Value)) && (!x.Grund.AuftragID.HasValue || (AuftragID.HasValue && x.Grund.AuftragID.Value == AuftragID.Value)) && (!x.Grund.AbschnittID.HasValue || (AbschnittID.HasValue && x.Grund.AbschnittID.Value == AbschnittID.Value)) && !x.Grund.TechDaten.Geloescht);

            // None is treated like Unbestimmt, so a caller that passes no flags gets only the
            // unscoped reasons of the current client and the global ones.
            if (BeendigungsgründeType == GründeTypen.None)
                BeendigungsgründeType = GründeTypen.Unbestimmt;

            if (VerbleibsgründeType == GründeTypen.None)
                VerbleibsgründeType = GründeTypen.Unbestimmt;

            // Without Unbestimmt or Auftragstyp, global reasons (no MandantID) are removed.
            // Example: Auftrag alone keeps only client-owned reasons; after the later steps these
            // must also carry an AuftragID and no AuftragstypID or AbschnittID.
            if (!BeendigungsgründeType.HasFlag(GründeTypen.Unbestimmt) && !BeendigungsgründeType.HasFlag(GründeTypen.Auftragstyp))
                Listings = Listings.Where(g => g.Grund.MandantID.HasValue);

            // Each scope flag that is missing removes the reasons bound to that scope. For
            // example, Unbestimmt alone removes every reason carrying an AuftragID, AuftragstypID
            // or AbschnittID.
            if (!BeendigungsgründeType.HasFlag(GründeTypen.Auftrag))
                Listings = Listings.Where(g => !g.Grund.AuftragID.HasValue);

            if (!BeendigungsgründeType.HasFlag(GründeTypen.Auftragstyp))
                Listings = Listings.Where(g => !g.Grund.AuftragstypID.HasValue);

            if (!BeendigungsgründeType.HasFlag(GründeTypen.Abschnitt))
                Listings = Listings.Where(g => !g.Grund.AbschnittID.HasValue);

            // Without Unbestimmt, reasons bound to none of the three scopes are removed, so only
            // reasons of the chosen scopes remain. With Unbestimmt this step is skipped and
            // unscoped reasons stay.
            if (!BeendigungsgründeType.HasFlag(GründeTypen.Unbestimmt))
                Listings = Listings.Where(g => g.Grund.AuftragstypID.HasValue || g.Grund.AuftragID.HasValue || g.Grund.AbschnittID.HasValue);

            // ToArray runs the composed query once. The items are the shared display instances
            // from Listings, not copies made here.
            foreach (var I in Listings.ToArray())
            {
                Beendigungsgründe.Add(I);
            }

            // Obsolete markers live on the shared listing instances, so a mark set by an earlier
            // call would persist. This loop clears every mark before the current result is checked
            // below.
            foreach (BeendigungsgrundDisplayViewModel Reason in Priletra.life.Enumerations.Listings.Beendigungsgründe.Where(x => x.Grund.IsObsolete))
            {
                Reason.Grund.IsObsolete = false;
                Reason.Grund.ObsoleteNote = null;
            }

            // The stored reason may not have passed the filters. Adding it back lets the view
            // still show and keep the value saved on the row.
            if (Ergebnis != null)
            {
                if (Ergebnis.BeendigungsgrundID != null && !Beendigungsgründe.Any(x => x.ID == Ergebnis.BeendigungsgrundID.Value))
                {
                    // Looks first in the unfiltered shared listing. SingleOrDefault throws if two
                    // entries share the ID.
                    BeendigungsgrundDisplayViewModel Display = Priletra.life.Enumerations.Listings.Beendigungsgründe.SingleOrDefault(x => x.ID == Ergebnis.BeendigungsgrundID.Value);
                    // The stored ID is not in the listing at all, so the reason is read straight
                    // from the database. Single throws if no row with that ID exists. A display
                    // built this way is not marked obsolete.
                    if (Display == null)
                    {
                        Beendigungsgruende Grund = null;
                        using (QlDataContext db = ConnectionManager.NewDataContext())
                        {
                            // AsNoTracking, because the entity is only wrapped for display and the
                            // context is disposed right after.
                            Grund = db.Beendigungsgruende.AsNoTracking().Single(x => x.ID == Ergebnis.BeendigungsgrundID.Value);
                            List<BeendigungsgrundModel> emawDefinition = Helper.GetBeendigungsgründe();

                            // The matching definition is the one whose TypeText equals the
                            // reason's TypEmaw. When none matches, null is passed to the display
                            // constructor.
                            Display = new BeendigungsgrundDisplayViewModel(new BeendigungsgrundViewModel(Grund), emawDefinition.SingleOrDefault(d => d.TypeText == Grund.TypEmaw));
                        }
                    }
                    else
                    if (!Display.Grund.IsObsolete)
                    {
                        // The reason exists in the listing but was filtered out for this context,
                        // so it is flagged and annotated. The flag sits on the shared instance
                        // until the next InitializeLists call resets it.
                        Display.Grund.ObsoleteNote = "Dieser Grund ist für die aktuelle Maßnahme nicht mehr vorgesehen.";
                        Display.Grund.IsObsolete = true;
                    }

                    // Appended after the filtered entries, so the stored reason always appears
                    // last.
                    Beendigungsgründe.Add(Display);
                }
            }

            // Same base filter as for Beendigungsgründe, applied to the Verbleibsgründe listing
            // with the same three IDs.
            var Listings2 = Priletra.life.Enumerations.Listings.Verbleibsgründe.Where(x => (!x.Grund.MandantID.HasValue || x.Grund.MandantID.Value == IdentityManager.ClientId) && (!x.Grund.AuftragstypID.HasValue || (AuftragstypID.HasValue && x.Grund.AuftragstypID.Value == AuftragstypID.Value)) && (!x.Grund.AuftragID.HasValue || (AuftragID.HasValue && x.Grund.AuftragID.Value == AuftragID.Value)) && (!x.Grund.AbschnittID.HasValue || (AbschnittID.HasValue && x.Grund.AbschnittID.Value == AbschnittID.Value)) && !x.Grund.TechDaten.Geloescht);

            // VerbleibsgründeType was already mapped from None to Unbestimmt above, so the same
            // flag rules apply here as in the first half.
            if (!VerbleibsgründeType.HasFlag(GründeTypen.Unbestimmt) && !VerbleibsgründeType.HasFlag(GründeTypen.Auftragstyp))
                Listings2 = Listings2.Where(g => g.Grund.MandantID.HasValue);

            if (!VerbleibsgründeType.HasFlag(GründeTypen.Auftrag))
                Listings2 = Listings2.Where(g => !g.Grund.AuftragID.HasValue);

            if (!VerbleibsgründeType.HasFlag(GründeTypen.Auftragstyp))
                Listings2 = Listings2.Where(g => !g.Grund.AuftragstypID.HasValue);

            if (!VerbleibsgründeType.HasFlag(GründeTypen.Abschnitt))
                Listings2 = Listings2.Where(g => !g.Grund.AbschnittID.HasValue);

            if (!VerbleibsgründeType.HasFlag(GründeTypen.Unbestimmt))
                Listings2 = Listings2.Where(g => g.Grund.AuftragstypID.HasValue || g.Grund.AuftragID.HasValue || g.Grund.AbschnittID.HasValue);

            // Materializes the filtered Verbleibsgründe once and fills the collection cleared at
            // the start of the method.
            foreach (var I in Listings2.ToArray())
            {
                Verbleibsgründe.Add(I);
            }

            // Resets obsolete markers on the shared Verbleibsgründe instances before the stored
            // reason is checked.
            foreach (VerbleibsgrundDisplayViewModel Reason in Priletra.life.Enumerations.Listings.Verbleibsgründe.Where(x => x.Grund.IsObsolete))
            {
                Reason.Grund.IsObsolete = false;
                Reason.Grund.ObsoleteNote = null;
            }

            if (Ergebnis != null)
            {
                // Same fallback as for Beendigungsgründe: a stored VerbleibsgrundID missing from
                // the filtered list is loaded from the listing, or from the database, and
                // appended.
                if (Ergebnis.VerbleibsgrundID != null && !Verbleibsgründe.Any(x => x.ID == Ergebnis.VerbleibsgrundID.Value))
                {
                    // If the ID is found in the listing it is marked obsolete. Otherwise the row
                    // is fetched with Single, which throws when the ID no longer exists.
                    VerbleibsgrundDisplayViewModel Display = Priletra.life.Enumerations.Listings.Verbleibsgründe.SingleOrDefault(x => x.ID == Ergebnis.VerbleibsgrundID.Value);
                    if (Display == null)
                    {
                        Verbleibsgruende Grund = null;
                        using (QlDataContext db = ConnectionManager.NewDataContext())
                        {
                            Grund = db.Verbleibsgruende.AsNoTracking().Single(x => x.ID == Ergebnis.VerbleibsgrundID.Value);
                            List<VerbleibsgrundModel> emawDefinition = Helper.GetVerbleibsgründe();

                            Display = new VerbleibsgrundDisplayViewModel(new VerbleibsgrundViewModel(Grund), emawDefinition.SingleOrDefault(d => d.TypeText == Grund.TypEmaw));
                        }
                    }
                    else
                    if (!Display.Grund.IsObsolete)
                    {
                        Display.Grund.ObsoleteNote = "Dieser Grund ist für die aktuelle Maßnahme nicht mehr vorgesehen.";
                        Display.Grund.IsObsolete = true;
                    }

                    Verbleibsgründe.Add(Display);
                }
            }
        }

        /// <summary>
        /// Used as the parent of new results in CheckOrCreateErgebnis, and as the key for the lazy
        /// Daten query. While it is null, Daten stays null.
        /// </summary>
        public Teilnahmeverlauf Teilnahmeverlauf { get => GetValue<Teilnahmeverlauf>(); set => SetValue(value); }
        #endregion Grundlegende Daten

        #region I
        #region IReadWriteData
        /// <summary>
        /// Left empty. Values reach this instance through ReadValues instead.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
        }

        /// <summary>
        /// Both Requested overrides return true unconditionally and never veto a load or save.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Adapter with the void signature the messenger needs. It drops SaveData's bool result.
        /// </summary>
        public void SaveDataDo(SaveEventMessage data)
        {
            SaveData(data);
        }

        /// <summary>
        /// Geändete Daten werden nur gespeichert, wenn diese Daten aus der Datenbank geladen wurden. Also Nicht bei Neuanlage. Dort gibt es eigene Logiken.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool SaveData(SaveEventMessage data)
        {
            // IsReload short-circuits the whole save, including the error dialog, and reports
            // success.
            if (IsReload)
                return true;

            // Only exits through a return. Retry and unknown dialog results loop back and repeat
            // the whole attempt with a new data context.
            while (true)
            {
                try
                {
                    // An ID of 0 or below means the row was never loaded or created. Nothing is
                    // written, and the method still returns true.
                    if (ID > 0)
                    {
                        using (QlDataContext db = ConnectionManager.NewDataContext())
                        {
                            // Single throws if the row was deleted meanwhile. That lands in the
                            // catch, so the user sees the retry dialog.
                            Massnahmeergebnisse dbErgebnis = db.Massnahmeergebnisse.Where(d => d.ID == ID).Single();

                            // Copies the view model's values onto the tracked entity so the
                            // context can detect what differs.
                            WriteCurrentValues(dbErgebnis);

                            // Audit fields, the save and the log entry only happen when something
                            // differs. An unchanged form causes no database write.
                            if (db.HasChanges())
                            {
                                // Stamped after WriteCurrentValues, so the audit columns are never
                                // compared against view model values.
                                dbErgebnis.TechDaten.GeaendertDatum = DateTime.Now;
                                dbErgebnis.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                                db.SaveChanges();
                                Raldero.Components.UI.ViewModelBase.Log.Info($"ErgebnisViewModelBase - SaveData für ID: {ID}");

                                // Re-reads the saved entity so the properties reflect what was
                                // stored. ReadValues also sets ID again from the row.
                                ReadValues(dbErgebnis);
                            }
                        }
                    }
                    return true;
                }
                catch (Exception E)
                {
                    // MsgResult.Cancel is passed as the default result and E as the error shown.
                    // Ignore returns true even though the save failed. Cancel returns false, which
                    // callers can treat as an aborted save.
                    MsgResult result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Cancel, MsgIcons.Error, MsgResult.Cancel, E);
                    switch (result)
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                        case MsgResult.Retry: continue;
                        // Any unexpected dialog result is handled like Retry, so the loop
                        // continues rather than returning.
                        default: continue;
                    }
                }
            }
        }
        #endregion IReadWriteData

        /// <summary>
        /// ref, because a missing result is replaced by a newly created one that the caller keeps.
        /// An existing result is left untouched. Teilnahmeverlauf must be set when Ergebnis is
        /// null, or the initializer throws a NullReferenceException.
        /// </summary>
        internal void CheckOrCreateErgebnis(ref Massnahmeergebnisse Ergebnis, int? TnvAbschnittID = null)
        {
            if (Ergebnis == null)
            {
                // Only the parent link and the optional section link are set. Every other column
                // keeps its entity default.
                Ergebnis = new Massnahmeergebnisse
                {
                    TeilnahmeverlaufID = Teilnahmeverlauf.ID,
                };

                if (TnvAbschnittID.HasValue)
                {
                    Ergebnis.TeilnahmeverlaufAbschnittID = TnvAbschnittID.Value;
                }

                // Saved at once in its own context so the entity gets its database ID. The caller
                // can then work with a persisted row, which is the only kind SaveData updates.
                using (QlDataContext db = ConnectionManager.NewDataContext())
                {
                    db.Massnahmeergebnisse.Add(Ergebnis);
                    db.SaveChanges();
                }
            }
        }

        #endregion I

        public bool IsVerticalAligned { get => GetValue<bool>(); set => SetValue(value); }
        /// <summary>
        /// Switching modes changes what every Change getter returns, hence the change callback.
        /// </summary>
        public bool IsInMultiMode { get => GetValue<bool>(); set => SetValue(value, OnCheckToChangeModusChanged); }

        /// <summary>
        /// The Change getters listed here depend on IsInMultiMode, so bindings must re-read them.
        /// The flags backed by GetValue return their stored value in both modes and are not listed.
        /// </summary>
        private void OnCheckToChangeModusChanged()
        {
            // Visibility für MultiCheckBox aktualisieren
            RaisePropertiesChanged(nameof(IsInMultiMode), nameof(IsInMultiModeVisibility), nameof(ChangeMassnahmzielErreicht), nameof(ChangeZielNichtErreichtGrund), nameof(ChangeBeendigungsgrundID), nameof(ChangeVerbleibsgrundID), nameof(ChangeVermittlungsart), nameof(ChangeVermittlungDatum),
                nameof(ChangeVermittlungBetriebID), nameof(ChangeVermittlungBegruendung), nameof(ChangeTaetigkeit), nameof(ChangeAussagenVerbleib), nameof(ChangeVermittlungWirksamAb), nameof(ChangeAussagenVermittlungsfaehigkeit), nameof(ChangeKurzbeurteilung), nameof(ChangeEsf), nameof(ChangeEW));
        }
        /// <summary>
        /// Computed from IsInMultiMode. It is refreshed only through the RaisePropertiesChanged
        /// call above.
        /// </summary>
        public Visibility IsInMultiModeVisibility => IsInMultiMode.ToVisibility();

        /// <summary>
        /// The private setter is never called in this class, so Title is null unless a derived
        /// class overrides it.
        /// </summary>
        public virtual string Title { get; private set; }

        public Visibility TitleVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        /// <summary>
        /// Primary key of the loaded Massnahmeergebnisse. SaveData saves only when it is above 0.
        /// </summary>
        public int ID { get => GetValue<int>(); set => SetValue(value); }

        /// <summary>
        /// Tri-state: null means not yet assessed. The setter refreshes
        /// GrundNichterreichungVisibility, which depends on it.
        /// </summary>
        public bool? Zielerreichung
        {
            get => GetValue<bool?>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(GrundNichterreichungVisibility)));
        }

        /// <summary>
        /// Visible only for an explicit false. Both null and true collapse the reason field.
        /// </summary>
        public Visibility GrundNichterreichungVisibility => (Zielerreichung.HasValue && !Zielerreichung.Value).ToVisibility();

        /// <summary>
        /// Like Title, has a private setter never called here, so it stays null unless a derived
        /// class overrides it.
        /// </summary>
        public virtual string ZielerreichungBeschreibung { get; private set; }

        public string GrundNichterreichung { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Outside multi mode the getter returns true regardless of the stored value. In multi mode
        /// it returns the value stored through SetValue.
        /// </summary>
        public bool ChangeMassnahmzielErreicht
        {
            get => IsInMultiMode ? GetProperty(() => ChangeMassnahmzielErreicht) : true;
            set => SetValue(value);
        }

        private bool _ChangeZielNichtErreichtGrund;

        /// <summary>
        /// Same pattern with an explicit backing field. In single mode the getter always returns
        /// true, so every field counts as selected.
        /// </summary>
        public bool ChangeZielNichtErreichtGrund
        {
            get => IsInMultiMode ? _ChangeZielNichtErreichtGrund : true;
            set
            {
                _ChangeZielNichtErreichtGrund = value;
                RaisePropertyChanged(nameof(ChangeZielNichtErreichtGrund));
            }
        }

        private bool _ChangeBeendigungsgrundID;

        /// <summary>
        /// In multi mode the stored choice is used only while AllowEmptyReason is true. When empty
        /// reasons are not allowed, the reason field is forced to selected in every mode.
        /// </summary>
        public bool ChangeBeendigungsgrundID
        {
            get => IsInMultiMode ? (AllowEmptyReason ? _ChangeBeendigungsgrundID : true) : true;
            set
            {
                _ChangeBeendigungsgrundID = value;
                RaisePropertyChanged(nameof(ChangeBeendigungsgrundID));
            }
        }

        /// <summary>
        /// The setter refreshes BeendigungsgrundTextVisibility, which depends on the selected ID.
        /// </summary>
        public int? BeendigungsgrundID
        {
            get => GetValue<int?>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(BeendigungsgrundTextVisibility)));
        }

        public string BeendigungsgrundText { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Visible when the selected ID matches an entry in the current Beendigungsgründe list
        /// whose Grund is flagged IstUnbestimmt. With no selection, or an ID missing from the list,
        /// the text field is collapsed.
        /// </summary>
        public Visibility BeendigungsgrundTextVisibility => (BeendigungsgrundID.HasValue && Beendigungsgründe.Any(x => x.ID == BeendigungsgrundID.Value && x.Grund.IstUnbestimmt)).ToVisibility();

        private bool _ChangeVerbleibsgrundID;

        /// <summary>
        /// Same rule as ChangeBeendigungsgrundID: forced to true in multi mode whenever
        /// AllowEmptyReason is false.
        /// </summary>
        public bool ChangeVerbleibsgrundID
        {
            get => IsInMultiMode ? (AllowEmptyReason ? _ChangeVerbleibsgrundID : true) : true;
            set
            {
                _ChangeVerbleibsgrundID = value;
                RaisePropertyChanged(nameof(ChangeVerbleibsgrundID));
            }
        }

        public int? VerbleibsgrundID
        {
            get => GetValue<int?>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(VerbleibsgrundTextVisibility)));
        }

        public string VerbleibsgrundText { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Mirrors BeendigungsgrundTextVisibility, checking the Verbleibsgründe collection for an
        /// IstUnbestimmt entry.
        /// </summary>
        public Visibility VerbleibsgrundTextVisibility => (VerbleibsgrundID.HasValue && Verbleibsgründe.Any(x => x.ID == VerbleibsgrundID.Value && x.Grund.IstUnbestimmt)).ToVisibility();

        private bool _ChangeVermittlungsart;

        public bool ChangeVermittlungsart
        {
            get => IsInMultiMode ? _ChangeVermittlungsart : true;
            set
            {
                _ChangeVermittlungsart = value;
                RaisePropertyChanged(nameof(ChangeVermittlungsart));
            }
        }

        public Vermittlungsarten? Vermittlungsart { get => GetValue<Vermittlungsarten?>(); set => SetValue(value); }

        private bool _ChangeVermittlungDatum;

        public bool ChangeVermittlungDatum
        {
            get => IsInMultiMode ? _ChangeVermittlungDatum : true;
            set
            {
                _ChangeVermittlungDatum = value;
                RaisePropertyChanged(nameof(ChangeVermittlungDatum));
            }
        }

        public DateTime? VermittlungDatum { get => GetValue<DateTime?>(); set => SetValue(value); }

        private bool _ChangeVermittlungBetriebID;

        public bool ChangeVermittlungBetriebID
        {
            get => IsInMultiMode ? _ChangeVermittlungBetriebID : true;
            set
            {
                _ChangeVermittlungBetriebID = value;
                RaisePropertyChanged(nameof(ChangeVermittlungBetriebID));
            }
        }

        public int? VermittlungBetriebID { get => GetValue<int?>(); set => SetValue(value); }

        private bool _ChangeVermittlungBegruendung;

        public bool ChangeVermittlungBegruendung
        {
            get => IsInMultiMode ? _ChangeVermittlungBegruendung : true;
            set
            {
                _ChangeVermittlungBegruendung = value;
                RaisePropertyChanged(nameof(ChangeVermittlungBegruendung));
            }
        }

        public string VermittlungBegruendung { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Backing field of TnGeschlecht. Neither ReadValues nor WriteCurrentValues touches it, so
        /// it is not part of the saved row.
        /// </summary>
        private Geschlecht str;

        public Geschlecht TnGeschlecht
        {
            get => str;
            set
            {
                str = value;
                RaisePropertyChanged(nameof(TnGeschlecht));
            }
        }

        private bool _ChangeTaetigkeit;

        public bool ChangeTaetigkeit
        {
            get => IsInMultiMode ? _ChangeTaetigkeit : true;
            set
            {
                _ChangeTaetigkeit = value;
                RaisePropertyChanged(nameof(ChangeTaetigkeit));
            }
        }

        public string Taetigkeit { get => GetValue<string>(); set => SetValue(value); }

        private bool _ChangeAussagenVerbleib;

        public bool ChangeAussagenVerbleib
        {
            get => IsInMultiMode ? _ChangeAussagenVerbleib : true;
            set
            {
                _ChangeAussagenVerbleib = value;
                RaisePropertyChanged(nameof(ChangeAussagenVerbleib));
            }
        }

        public string AussagenVerbleib { get => GetValue<string>(); set => SetValue(value); }

        private bool _ChangeVermittlungWirksamAb;

        public bool ChangeVermittlungWirksamAb
        {
            get => IsInMultiMode ? _ChangeVermittlungWirksamAb : true;
            set
            {
                _ChangeVermittlungWirksamAb = value;
                RaisePropertyChanged(nameof(ChangeVermittlungWirksamAb));
            }
        }

        public DateTime? VermittlungWirksamAb { get => GetValue<DateTime?>(); set => SetValue(value); }

        private bool _ChangeAussagenVermittlungsfaehigkeit;

        public bool ChangeAussagenVermittlungsfaehigkeit
        {
            get => IsInMultiMode ? _ChangeAussagenVermittlungsfaehigkeit : true;
            set
            {
                _ChangeAussagenVermittlungsfaehigkeit = value;
                RaisePropertyChanged(nameof(ChangeAussagenVermittlungsfaehigkeit));
            }
        }

        public string AussagenVermittlungsfaehigkeit { get => GetValue<string>(); set => SetValue(value); }

        private bool _ChangeKurzbeurteilung;

        public bool ChangeKurzbeurteilung
        {
            get => IsInMultiMode ? _ChangeKurzbeurteilung : true;
            set
            {
                _ChangeKurzbeurteilung = value;
                RaisePropertyChanged(nameof(ChangeKurzbeurteilung));
            }
        }

        public string Kurzbeurteilung { get => GetValue<string>(); set => SetValue(value); }

        private bool _ChangeEsf;

        public bool ChangeEsf
        {
            get => IsInMultiMode ? _ChangeEsf : true;
            set
            {
                _ChangeEsf = value;
                RaisePropertyChanged(nameof(ChangeEsf));
            }
        }

        public bool? EsfArbeitssuchend { get => GetValue<bool?>(); set => SetValue(value); }

        public bool? EsfBildung { get => GetValue<bool?>(); set => SetValue(value); }

        public bool? EsfQualifizierung { get => GetValue<bool?>(); set => SetValue(value); }

        public bool? EsfArbeit { get => GetValue<bool?>(); set => SetValue(value); }

        /// <summary>
        /// Defaults to true. Setting it raises only its own property, so bindings on
        /// ChangeBeendigungsgrundID and ChangeVerbleibsgrundID refresh on their next read.
        /// </summary>
        private bool _AllowEmptyReason = true;

        public bool AllowEmptyReason
        {
            get => _AllowEmptyReason;
            set
            {
                _AllowEmptyReason = value;
                RaisePropertyChanged(nameof(AllowEmptyReason));
            }
        }

        private bool _ChangeEW;

        public bool ChangeEW
        {
            get => IsInMultiMode ? _ChangeEW : true;
            set
            {
                _ChangeEW = value;
                RaisePropertyChanged(nameof(ChangeEW));
            }
        }

        /// <summary>
        /// Raw stored form of EW, kept as a string because the entity column RvEW is compared and
        /// written as a string. ReadValues assigns it directly and raises EW by hand.
        /// </summary>
        internal string RvEW;

        /// <summary>
        /// Typed view over RvEW. Null or whitespace maps to null; anything else is parsed as an
        /// integer and cast to the enum.
        /// </summary>
        public LbrSendViewModel.ErgebnisLeistung? EW
        {
            get
            {
                // int.Parse throws on non-numeric content. Values assigned through the setter
                // always parse, for example 5 becomes "05" and reads back as 5.
                if (string.IsNullOrWhiteSpace(RvEW))
                    return null;
                else
                    return (LbrSendViewModel.ErgebnisLeistung)int.Parse(RvEW);
            }
            set
            {
                // Formats with at least two digits, so 7 is stored as "07" and 12 as "12". Null
                // clears the raw value.
                RvEW = value == null ? null : ((int)value.Value).ToString("00");
                RaisePropertyChanged(nameof(EW));
            }
        }

        /// <summary>
        /// These Change flags use plain GetValue storage, so unlike the ones above they do not turn
        /// true outside multi mode.
        /// </summary>
        public bool ChangeVermittlungArbeitszeitform { get => GetValue<bool>(); set => SetValue(value); }

        public VermittlungArbeitszeitform? VermittlungArbeitszeitform { get => GetValue<VermittlungArbeitszeitform?>(); set => SetValue(value); }

        public bool ChangeVermittlungAuftragstyp { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Recomputed on every read: the Kurzname of each shared Auftragstyp, sorted alphabetically
        /// and copied into a new array.
        /// </summary>
        public IEnumerable<string> VermittlungAuftragstypen => Priletra.life.Enumerations.Listings.Auftragstypen.Select(x => x.Kurzname).OrderBy(x => x).ToArray();

        public string VermittlungAuftragstyp { get => GetValue<string>(); set => SetValue(value); }

        public bool ChangeVermittlungAusbildungsform { get => GetValue<bool>(); set => SetValue(value); }

        public Ausbildungsform? VermittlungAusbildungsform { get => GetValue<Ausbildungsform?>(); set => SetValue(value); }

        /// <summary>
        /// Changed only by OnObsoleteFieldOptionsChanged, which also raises the notification for
        /// ShowObsoleteFieldsVisibility.
        /// </summary>
        private Visibility _ShowObsoleteFieldsVisibility = Visibility.Collapsed;
        public Visibility ShowObsoleteFieldsVisibility => _ShowObsoleteFieldsVisibility;

        public string PostVermittlungBemerkung { get => GetValue<string>(); set => SetValue(value); }

        public PostVermittlungsstatus? PostVermittlungsstatus { get => GetValue<PostVermittlungsstatus?>(); set => SetValue(value); }

        public bool ChangeBool1 { get => GetValue<bool>(); set => SetValue(value); }

        public bool? Bool1 { get => GetValue<bool?>(); set => SetValue(value); }

        public bool ChangeBool2 { get => GetValue<bool>(); set => SetValue(value); }

        public bool? Bool2 { get => GetValue<bool?>(); set => SetValue(value); }

        public bool ChangeBool3 { get => GetValue<bool>(); set => SetValue(value); }

        public bool? Bool3 { get => GetValue<bool?>(); set => SetValue(value); }

        public bool ChangeString1 { get => GetValue<bool>(); set => SetValue(value); }

        public string String1 { get => GetValue<string>(); set => SetValue(value); }

        public bool ChangeString2 { get => GetValue<bool>(); set => SetValue(value); }

        public string String2 { get => GetValue<string>(); set => SetValue(value); }

        public bool ChangeString3 { get => GetValue<bool>(); set => SetValue(value); }

        public string String3 { get => GetValue<string>(); set => SetValue(value); }

        public bool ChangeErgebnis { get => GetValue<bool>(); set => SetValue(value); }

        public string Ergebnis { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// True only while ReadValues runs, so property-change reactions can distinguish values
        /// loaded from the database from user edits.
        /// </summary>
        private bool _IsReadingValues = false;

        public bool IsReadingValues => _IsReadingValues;

        /// <summary>
        /// Order matters: the flag is set first and cleared last, so every assignment in between
        /// happens while IsReadingValues is true. The two enum columns are stored as ints and cast
        /// back.
        /// </summary>
        public virtual void ReadValues(Massnahmeergebnisse DbItem)
        {
            _IsReadingValues = true;
            Zielerreichung = DbItem.MassnahmzielErreicht;
            GrundNichterreichung = DbItem.ZielNichtErreichtGrund;
            ID = DbItem.ID;
            BeendigungsgrundID = DbItem.BeendigungsgrundID;
            VerbleibsgrundID = DbItem.VerbleibsgrundID;
            Vermittlungsart = (Vermittlungsarten?)DbItem.Vermittlungsart;
            VermittlungDatum = DbItem.VermittlungDatum;
            VermittlungBetriebID = DbItem.VermittlungBetriebID;
            VermittlungBegruendung = DbItem.VermittlungBegruendung;
            Taetigkeit = DbItem.Taetigkeit;
            AussagenVerbleib = DbItem.AussagenVerbleib;
            VermittlungWirksamAb = DbItem.VermittlungWirksamAb;
            AussagenVermittlungsfaehigkeit = DbItem.AussagenVermittlungsfaehigkeit;
            Kurzbeurteilung = DbItem.Kurzbeurteilung;
            EsfArbeitssuchend = DbItem.EsfArbeitssuchend;
            EsfBildung = DbItem.EsfBildung;
            EsfQualifizierung = DbItem.EsfQualifizierung;
            EsfArbeit = DbItem.EsfArbeit;
            // Assigned to the raw field, which raises no notification, so EW is announced
            // explicitly on the next line.
            RvEW = DbItem.RvEW;
            RaisePropertyChanged(nameof(EW));
            BeendigungsgrundText = DbItem.BeendigungsgrundText;
            VermittlungArbeitszeitform = DbItem.VermittlungArbeitszeitform;
            VermittlungAuftragstyp = DbItem.VermittlungAuftragstyp;
            VermittlungAusbildungsform = DbItem.VermittlungAusbildungsform;
            VerbleibsgrundText = DbItem.VerbleibsgrundText;
            PostVermittlungBemerkung = DbItem.PostVermittlungBemerkung;
            PostVermittlungsstatus = (PostVermittlungsstatus?)DbItem.PostVermittlungsstatus;
            Bool1 = DbItem.Bool1;
            Bool2 = DbItem.Bool2;
            Bool3 = DbItem.Bool3;
            String1 = DbItem.String1;
            String2 = DbItem.String2;
            String3 = DbItem.String3;
            Ergebnis = DbItem.Ergebnis;
            // Not reset inside a finally block. If an assignment above throws, IsReadingValues
            // stays true.
            _IsReadingValues = false;
        }

        /// <summary>
        /// Copies each property onto the entity, assigning only where object.Equals reports a
        /// difference. The multi-mode Change flags are not consulted here, so every field is
        /// considered on each call. SaveData relies on this to let the context detect changes.
        /// </summary>
        public virtual void WriteCurrentValues(Massnahmeergebnisse DbItem)
        {
            if (!object.Equals(DbItem.MassnahmzielErreicht, Zielerreichung))
            {
                DbItem.MassnahmzielErreicht = Zielerreichung;
            }
            if (!object.Equals(DbItem.ZielNichtErreichtGrund, GrundNichterreichung))
            {
                DbItem.ZielNichtErreichtGrund = GrundNichterreichung;
            }
            // ID is included, so a tracked entity whose key differs from the view model's ID gets
            // it overwritten.
            if (!object.Equals(DbItem.ID, ID))
            {
                DbItem.ID = ID;
            }
            if (!object.Equals(DbItem.BeendigungsgrundID, BeendigungsgrundID))
            {
                DbItem.BeendigungsgrundID = BeendigungsgrundID;
            }
            if (!object.Equals(DbItem.VerbleibsgrundID, VerbleibsgrundID))
            {
                DbItem.VerbleibsgrundID = VerbleibsgrundID;
            }
            if (!object.Equals(DbItem.Vermittlungsart, Vermittlungsart))
            {
                DbItem.Vermittlungsart = (int?)Vermittlungsart;
            }
            if (!object.Equals(DbItem.VermittlungDatum, VermittlungDatum))
            {
                DbItem.VermittlungDatum = VermittlungDatum;
            }
            if (!object.Equals(DbItem.VermittlungBetriebID, VermittlungBetriebID))
            {
                DbItem.VermittlungBetriebID = VermittlungBetriebID;
            }
            if (!object.Equals(DbItem.VermittlungBegruendung, VermittlungBegruendung))
            {
                DbItem.VermittlungBegruendung = VermittlungBegruendung;
            }
            if (!object.Equals(DbItem.Taetigkeit, Taetigkeit))
            {
                DbItem.Taetigkeit = Taetigkeit;
            }
            if (!object.Equals(DbItem.AussagenVerbleib, AussagenVerbleib))
            {
                DbItem.AussagenVerbleib = AussagenVerbleib;
            }
            if (!object.Equals(DbItem.VermittlungWirksamAb, VermittlungWirksamAb))
            {
                DbItem.VermittlungWirksamAb = VermittlungWirksamAb;
            }
            if (!object.Equals(DbItem.AussagenVermittlungsfaehigkeit, AussagenVermittlungsfaehigkeit))
            {
                DbItem.AussagenVermittlungsfaehigkeit = AussagenVermittlungsfaehigkeit;
            }
            if (!object.Equals(DbItem.Kurzbeurteilung, Kurzbeurteilung))
            {
                DbItem.Kurzbeurteilung = Kurzbeurteilung;
            }
            if (!object.Equals(DbItem.EsfArbeitssuchend, EsfArbeitssuchend))
            {
                DbItem.EsfArbeitssuchend = EsfArbeitssuchend;
            }
            if (!object.Equals(DbItem.EsfBildung, EsfBildung))
            {
                DbItem.EsfBildung = EsfBildung;
            }
            if (!object.Equals(DbItem.EsfQualifizierung, EsfQualifizierung))
            {
                DbItem.EsfQualifizierung = EsfQualifizierung;
            }
            if (!object.Equals(DbItem.EsfArbeit, EsfArbeit))
            {
                DbItem.EsfArbeit = EsfArbeit;
            }
            // Writes the raw string, not the parsed EW, so a value in the "05" format is stored
            // exactly as held.
            if (!object.Equals(DbItem.RvEW, RvEW))
            {
                DbItem.RvEW = RvEW;
            }
            if (!object.Equals(DbItem.BeendigungsgrundText, BeendigungsgrundText))
            {
                DbItem.BeendigungsgrundText = BeendigungsgrundText;
            }
            if (!object.Equals(DbItem.VermittlungArbeitszeitform, VermittlungArbeitszeitform))
            {
                DbItem.VermittlungArbeitszeitform = VermittlungArbeitszeitform;
            }
            if (!object.Equals(DbItem.VermittlungAuftragstyp, VermittlungAuftragstyp))
            {
                DbItem.VermittlungAuftragstyp = VermittlungAuftragstyp;
            }
            if (!object.Equals(DbItem.VermittlungAusbildungsform, VermittlungAusbildungsform))
            {
                DbItem.VermittlungAusbildungsform = VermittlungAusbildungsform;
            }
            if (!object.Equals(DbItem.VerbleibsgrundText, VerbleibsgrundText))
            {
                DbItem.VerbleibsgrundText = VerbleibsgrundText;
            }
            if (!object.Equals(DbItem.PostVermittlungBemerkung, PostVermittlungBemerkung))
            {
                DbItem.PostVermittlungBemerkung = PostVermittlungBemerkung;
            }
            if (!object.Equals(DbItem.PostVermittlungsstatus, PostVermittlungsstatus))
            {
                DbItem.PostVermittlungsstatus = (int?)PostVermittlungsstatus;
            }
            if (!object.Equals(DbItem.Bool1, Bool1))
            {
                DbItem.Bool1 = Bool1;
            }
            if (!object.Equals(DbItem.Bool2, Bool2))
            {
                DbItem.Bool2 = Bool2;
            }
            if (!object.Equals(DbItem.Bool3, Bool3))
            {
                DbItem.Bool3 = Bool3;
            }
            if (!object.Equals(DbItem.String1, String1))
            {
                DbItem.String1 = String1;
            }
            if (!object.Equals(DbItem.String2, String2))
            {
                DbItem.String2 = String2;
            }
            if (!object.Equals(DbItem.String3, String3))
            {
                DbItem.String3 = String3;
            }
            if (!object.Equals(DbItem.Ergebnis, Ergebnis))
            {
                DbItem.Ergebnis = Ergebnis;
            }
        }

        /// <summary>
        /// Returns false only when every compared field equals the entity's value. The two enum
        /// properties are cast to int? before comparing, since the entity stores ints. ID is not
        /// compared.
        /// </summary>
        public bool HasCurrentChanges(Massnahmeergebnisse DbItem)
        {
            // All fields except Ergebnis are chained with &&. If they all match, the result
            // depends on Ergebnis alone.
            if (object.Equals(DbItem.MassnahmzielErreicht, Zielerreichung) && object.Equals(DbItem.ZielNichtErreichtGrund, GrundNichterreichung) && object.Equals(DbItem.BeendigungsgrundID, BeendigungsgrundID) && object.Equals(DbItem.VerbleibsgrundID, VerbleibsgrundID)
                && object.Equals(DbItem.Vermittlungsart, (int?)Vermittlungsart) && object.Equals(DbItem.VermittlungDatum, VermittlungDatum) && object.Equals(DbItem.VermittlungBetriebID, VermittlungBetriebID) && object.Equals(DbItem.VermittlungBegruendung, VermittlungBegruendung) && object.Equals(DbItem.Taetigkeit, Taetigkeit)
                && object.Equals(DbItem.AussagenVerbleib, AussagenVerbleib) && object.Equals(DbItem.VermittlungWirksamAb, VermittlungWirksamAb) && object.Equals(DbItem.AussagenVermittlungsfaehigkeit, AussagenVermittlungsfaehigkeit) && object.Equals(DbItem.Kurzbeurteilung, Kurzbeurteilung) && object.Equals(DbItem.EsfArbeitssuchend, EsfArbeitssuchend)
                && object.Equals(DbItem.EsfBildung, EsfBildung) && object.Equals(DbItem.EsfQualifizierung, EsfQualifizierung) && object.Equals(DbItem.EsfArbeit, EsfArbeit) && object.Equals(DbItem.RvEW, RvEW) && object.Equals(DbItem.BeendigungsgrundText, BeendigungsgrundText)
                && object.Equals(DbItem.VermittlungArbeitszeitform, VermittlungArbeitszeitform) && object.Equals(DbItem.VermittlungAuftragstyp, VermittlungAuftragstyp) && object.Equals(DbItem.VermittlungAusbildungsform, VermittlungAusbildungsform) && object.Equals(DbItem.VerbleibsgrundText, VerbleibsgrundText) && object.Equals(DbItem.PostVermittlungBemerkung, PostVermittlungBemerkung)
                && object.Equals(DbItem.PostVermittlungsstatus, (int?)PostVermittlungsstatus) && object.Equals(DbItem.Bool1, Bool1) && object.Equals(DbItem.Bool2, Bool2) && object.Equals(DbItem.Bool3, Bool3) && object.Equals(DbItem.String1, String1) && object.Equals(DbItem.String2, String2) && object.Equals(DbItem.String3, String3))
                return !object.Equals(DbItem.Ergebnis, Ergebnis);
            // Reached as soon as any of the chained comparisons fails.
            return true;
        }

        /// <summary>
        /// Compares the Verfahrenszweig text with "09". A missing Daten or a null column yields an
        /// empty string and so false.
        /// </summary>
        public bool IsVZ09 { get => (Daten?.Verfahrenszweig ?? string.Empty) == "09"; }

        public bool IsLBRAktiv { get => Daten?.LBRAktiv ?? false; }

        public bool IsEmawAktiv { get => Daten?.EmawAktiv ?? false; }

        /// <summary>
        /// Loads lazily on first access and caches the result. A null query result is not cached,
        /// so the next access queries again.
        /// </summary>
        LoadAuftragDatenClass Daten
        {
            get
            {
                // Needs Teilnahmeverlauf. Before it is set, all three flags above read false and
                // no query runs.
                if (_Daten == null && Teilnahmeverlauf != null)
                {
                    using (QlDataContext db = ConnectionManager.NewDataContext())
                        _Daten = LoadAuftragDatenClass.FirstOrDefault(db, Teilnahmeverlauf.ID);
                }
                return _Daten;
            }
        }
        LoadAuftragDatenClass _Daten = null;

        /// <summary>
        /// Clears the cache and raises the three dependent flags. Bindings re-reading them trigger
        /// a new load for the current Teilnahmeverlauf.
        /// </summary>
        internal void UpdateDaten()
        {
            _Daten = null;
            RaisePropertyChanged(nameof(IsEmawAktiv));
            RaisePropertyChanged(nameof(IsLBRAktiv));
            RaisePropertyChanged(nameof(IsVZ09));
        }

        #region LoadAuftragDatenClass
        [FROM(QBASE.Auftraege)]
        [JOIN(QBASE.Auftraege, QBASE.AuftraegeTypen, 4)]
        [JOIN(QBASE.Auftraege, QBASE.AuftraegeKonfig, 5, JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.Auftraege, QBASE.Teilnahmeverlauf, 3)]
        [WHERE(QBASE.Teilnahmeverlauf, "ID =", " @p0 ")]
        private class LoadAuftragDatenClass : LoadClassBase
        {
            [COLUMN(QBASE.Teilnahmeverlauf, "EmawAktiv")]
            public bool? EmawAktiv { get; set; }
            /// <summary>
            /// Null when no AuftraegeKonfig row exists, which IsLBRAktiv reads as false.
            /// </summary>
            [COLUMN(QBASE.AuftraegeKonfig, "IsLbrActive")]
            public bool? LBRAktiv { get; set; }
            /// <summary>
            /// Declared new, so this column mapping hides any Verfahrenszweig member of
            /// LoadClassBase.
            /// </summary>
            [COLUMN(QBASE.AuftraegeTypen, "Verfahrenszweig")]
            public new string Verfahrenszweig { get; set; }
            public static new LoadAuftragDatenClass FirstOrDefault(QlDataContext db, int TvID)
            {
                return LoadClassBase.Load<LoadAuftragDatenClass>(db, new object[] { TvID }).FirstOrDefault();
            }

            /// <summary>
            /// Same lookup, run through QlDataContext.ExecuteFunction with the given context rather
            /// than calling Load directly. Daten uses the non-wrapped variant.
            /// </summary>
            public static new LoadAuftragDatenClass FirstOrDefaultSafe(QlDataContext db, int TvID)
            {
                return QlDataContext.ExecuteFunction(db, x => FirstOrDefault(x, TvID));
            }
        }
        #endregion LoadAuftragsdaten
    }
}
