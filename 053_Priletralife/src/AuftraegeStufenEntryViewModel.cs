/*
 * Wraps one stored section entity (AuftraegeStufen) for binding, keeping an editable copy of its
 * name, short name, period, section kind and result flag in view-model fields. ApplyDbEntryValues
 * loads that copy from the entity, and ApplyViewModelValues writes it back, so a dialog can edit
 * the copy and the caller chooses to commit or reload. The other display properties are worked out
 * from the entity's BAMF status and from the parent list view model's IsInge and
 * ShowAbschnittStatistik flags. Both read-only lock levels can be lifted for one edit through
 * BamfActionCommand, which sets IsReadOnlyOverride after the user confirms.
 */
using System;
using System.Text;
using System.Windows;
using Raldero.Components.UI;
using Raldero.Components.UI.AttachableProperties;
using Raldero.Components.Extensions;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Types.Enums;
using seltania.controlsWPF.ValueConverter;

namespace Priletra.life
{
    public class AuftraegeStufenEntryViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing entity; reload and commit go through the Apply methods, except the two
        /// Teamteaching counts, which read and write it directly.
        /// </summary>
        internal AuftraegeStufen DbEntry;

        #region CTOR

        public AuftraegeStufenEntryViewModel(AuftraegeStufen DbEntry)
        {
            BamfActionCommand = new RelayCommand<object>(BamfActionCommandExecuted, BamfActionCanExecute);

            this.DbEntry = DbEntry;
            // The command is created before the values are loaded, and Parent stays null here
            // until the two-argument constructor sets it.
            ApplyDbEntryValues();
        }

        /// <summary>
        /// Use this overload whenever the visibility or lock properties are bound, since those read
        /// Parent without a null check.
        /// </summary>
        public AuftraegeStufenEntryViewModel(AuftraegeStufen DbEntry, AuftraegeStufenViewModel Parent)
            : this(DbEntry)
        {
            this.Parent = Parent;
        }

        #endregion

        #region Properties

        public AuftraegeStufenViewModel Parent
        {
            get { return base.GetValue<AuftraegeStufenViewModel>("Parent"); }
            set { base.SetValue<AuftraegeStufenViewModel>(value, "Parent"); }
        }

        #endregion

        #region Value-Binding

        /// <summary>
        /// Order matters: setting IntKAbschnitt calls AutoFillKürzel, which overwrites Bezeichnung
        /// and Kürzel from the enum's display attribute. The stored Bezeichnung therefore gives way
        /// to the display name whenever a section kind is set, while the stored Kuerzel is assigned
        /// afterwards and wins.
        /// </summary>
        internal void ApplyDbEntryValues()
        {
            Bezeichnung = DbEntry.Bezeichnung;
            Zeitraum = new ZeitraumType(DbEntry.Zeitraum);
            IntKAbschnitt = (Raldero.bamf.inge.BamfKursabschnitte?)DbEntry.IntKAbschnitt;
            Kürzel = DbEntry.Kuerzel;
            // A null flag in the entity is shown as false, so committing later writes false rather
            // than null.
            ErgebnisErfassen = DbEntry.ErgebnisErfassen ?? false;
        }

        internal void ApplyViewModelValues()
        {
            DbEntry.Bezeichnung = Bezeichnung;
            // A new ZeitraumType is built from Von and Bis so the entity does not hold the same
            // instance the dialog keeps editing.
            DbEntry.Zeitraum = new ZeitraumType { Von = Zeitraum.Von, Bis = Zeitraum.Bis };
            DbEntry.IntKAbschnitt = (int?)IntKAbschnitt;
            DbEntry.Kuerzel = Kürzel;
            DbEntry.ErgebnisErfassen = ErgebnisErfassen;
        }

        #endregion

        #region ViewModel-Properties

        public int ID 
        {
            get
            {
                // Returns 0 when no entity is attached.
                return DbEntry?.ID ?? 0;
            }
        }
        
        private ZeitraumType _Zeitraum;
        public ZeitraumType Zeitraum
        {
            get { return _Zeitraum; }
            set
            {
                _Zeitraum = value;
                Changed("Zeitraum");
            }
        }

        public string BezeichnungKürzel
        {
            // Example: Bezeichnung "A" with Kürzel "B" gives "A (B)". A null or empty Kürzel gives
            // just "A".
            get { return Bezeichnung + (!string.IsNullOrEmpty(Kürzel) ? " (" + Kürzel + ")" : string.Empty); }
        }

        private string _Bezeichnung;
        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set
            {
                _Bezeichnung = value;
                Changed("Bezeichnung");
                Changed("BezeichnungKürzel");
            }
        }

        private string _Kürzel;
        public string Kürzel
        {
            get { return _Kürzel; }
            set
            {
                _Kürzel = value;
                Changed("Kürzel");
                Changed("BezeichnungKürzel");
            }
        }

        private int? _Eingebucht;
        /// <summary>
        /// Occupancy count for the section; its setter also refreshes the three visibilities that
        /// depend on it.
        /// </summary>
        public int? Eingebucht
        {
            get { return _Eingebucht; }
            set
            {
                _Eingebucht = value;
                Changed("Eingebucht");
                Changed("EingebuchtVisibility");
                Changed("KeineEingebuchtVisibility");
                Changed("IngeVisibility");
            }
        }

        public Visibility EingebuchtVisibility
        {
            // Visible only for a positive count while the parent shows statistics. Null, zero and
            // negative counts collapse it.
            get { return (Eingebucht.HasValue && Eingebucht.Value > 0 && Parent.ShowAbschnittStatistik).ToVisibility(); }
        }

        public Visibility KeineEingebuchtVisibility
        {
            // The reverse of the check above when statistics are shown: visible for null or
            // non-positive counts. When statistics are hidden, it is always collapsed.
            get { return Parent.ShowAbschnittStatistik ? (Eingebucht.HasValue && Eingebucht.Value > 0).ToVisibilityReverse() : Visibility.Collapsed; }
        }

        public Visibility IngeVisibility
        {
            get { return (Parent.IsInge && EingebuchtVisibility == Visibility.Visible && Parent.ShowAbschnittStatistik).ToVisibility(); }
        }

        public Visibility IconVisibility
        {
            get { return Parent.IsInge.ToVisibility(); }
        }

        public Visibility IsIngeVisibility
        {
            get { return Parent.IsInge.ToVisibility(); }
        }

        public Visibility IsNotIngeVisibility
        {
            get { return (!Parent.IsInge).ToVisibility(); }
        }

        private int _EingebuchtAktiv;
        private int _EingebuchtWartend;
        public string EingebuchtAktivWartend
        {
            // Example: after UpdateEingebuchtAktivWartend(3, 1) this reads "3/1". Before any
            // update, both counts are 0 and it reads "0/0".
            get { return _EingebuchtAktiv.ToString() + "/" + _EingebuchtWartend.ToString(); }
        }

        /// <summary>
        /// The counts have no separate properties, so one change notice for the combined string is
        /// enough.
        /// </summary>
        public void UpdateEingebuchtAktivWartend(int Aktiv, int Wartend)
        {
            _EingebuchtAktiv = Aktiv;
            _EingebuchtWartend = Wartend;
            Changed("EingebuchtAktivWartend");
        }

        public string IconSource
        {
            get 
            {
                // The stored status is an int cast to the enum. A null status, Ausstehend, and any
                // value with no case here all use the gray help icon.
                if (DbEntry?.BamfZulassungsstatus != null)
                {
                    switch ((BamfZulassungsstatus)DbEntry.BamfZulassungsstatus)
                    {
                        case BamfZulassungsstatus.Beendet:
                        case BamfZulassungsstatus.ImportEnddatum:
                        case BamfZulassungsstatus.MkdsEndmeldung:
                            return "button-ok-small";

                        case BamfZulassungsstatus.Abgebrochen:
                        case BamfZulassungsstatus.Falsch:
                        case BamfZulassungsstatus.ManuellAbgebrochen:
                        case BamfZulassungsstatus.Nichteroeffnet:
                            return "button-cancel-small";

                        case BamfZulassungsstatus.Beantragt:
                        case BamfZulassungsstatus.KeineAktion:
                            return "button-ok-yellow-small";

                        case BamfZulassungsstatus.Ausstehend:
                        default:
                            return "button-help-gray-small";
                    }
                }
                else
                {
                    return "button-help-gray-small";
                }
            }
        }

        public string IconTooltip
        {
            get 
            {
                // A null status and values with no case fall back to the same "pending" text as
                // Ausstehend.
                if (DbEntry?.BamfZulassungsstatus != null)
                {
                    switch ((BamfZulassungsstatus)DbEntry.BamfZulassungsstatus)
                    {
                        case BamfZulassungsstatus.Ausstehend:
                            return "Abschnittsbeginnmeldung ausstehend"; 

                        case BamfZulassungsstatus.KeineAktion:
                            return "Planung gesendet - Abschnittsbeginnmeldung ausstehend";

                        case BamfZulassungsstatus.Beendet:
                        case BamfZulassungsstatus.ImportEnddatum:
                        case BamfZulassungsstatus.MkdsEndmeldung:
                            return "Abschnittsbeginnmeldung erfolgreich übermittelt";

                        case BamfZulassungsstatus.Abgebrochen:
                            return "Abschnitt storniert";

                        case BamfZulassungsstatus.Beantragt:
                            return "Abschnittsbeginnmeldung beantragt";

                        case BamfZulassungsstatus.Falsch:
                            return "Letzte Abschnittsbeginnmeldung fehlerhaft";

                        case BamfZulassungsstatus.ManuellAbgebrochen:
                            return "Letzte Abschnittsbeginnmeldung fehlerhaft";

                        case BamfZulassungsstatus.Nichteroeffnet:
                            return "Abschnitt übersprungen";

                        default:
                            return "Abschnittsbeginnmeldung ausstehend";
                    }
                }
                else
                {
                    return "Abschnittsbeginnmeldung ausstehend";
                }
            }
        }

        private Raldero.bamf.inge.BamfKursabschnitte? _IntKAbschnitt;
        public Raldero.bamf.inge.BamfKursabschnitte? IntKAbschnitt
        {
            get { return _IntKAbschnitt; }
            // Setting a non-null section kind replaces Bezeichnung and Kürzel through
            // AutoFillKürzel. Setting null leaves both as they are.
            set
            {
                _IntKAbschnitt = value;
                AutoFillKürzel();

                Changed("IntKAbschnitt");
                Changed("Bezeichnung");
                Changed("BezeichnungKürzel");
            }
        }

        public decimal? AnzahlUETeamteaching
        {
            get { return DbEntry?.AnzahlUETeamteaching; }
            // Writes straight to the entity, so ApplyDbEntryValues does not bring back an earlier
            // value. It needs a non-null DbEntry.
            set
            {
                DbEntry.AnzahlUETeamteaching = value;
                Changed("AnzahlUETeamteaching");
            }
        }

        public decimal? AnzahlUETeamteachingPraxisphase
        {
            get { return DbEntry?.AnzahlUETeamteachingPraxisphase; }
            set
            {
                DbEntry.AnzahlUETeamteachingPraxisphase = value;
                Changed("AnzahlUETeamteachingPraxisphase");
            }
        }

        private void AutoFillKürzel()
        {
            if (IntKAbschnitt.HasValue)
            {
                // The converter is called twice, once for the long display name and once for the
                // short one.
                Bezeichnung = EnumToDisplayAttributeConverter.Instance.Convert(IntKAbschnitt.Value).Name;
                Kürzel = EnumToDisplayAttributeConverter.Instance.Convert(IntKAbschnitt.Value).ShortName;
            }
        }

        private int _EingebuchtGefördert;
        public int EingebuchtGefördert
        {
            get { return _EingebuchtGefördert; }
            set
            {
                _EingebuchtGefördert = value;
                Changed("EingebuchtGefördert");
            }
        }

        private int _EingebuchtUngefördert;
        public int EingebuchtUngefördert
        {
            get { return _EingebuchtUngefördert; }
            set
            {
                _EingebuchtUngefördert = value;
                Changed("EingebuchtUngefördert");
            }
        }

        private string _InfoText;
        public string InfoText
        {
            get { return _InfoText; }
            set
            {
                _InfoText = value;
                Changed("InfoText");
            }
        }

        public bool LockedLevel1
        {
            get
            {
                // True for the InGe case when the section is finished or already locked at level
                // 2, so level 2 always implies level 1. IsReadOnlyOverride clears both.
                return Parent.IsInge && (DbEntry?.BamfZulassungsstatus == (int)BamfZulassungsstatus.Beendet || LockedLevel2) && !IsReadOnlyOverride;
            }
        }

        public bool LockedLevel2
        {
            get
            {
                // Needs a status number above Ausstehend, and a period end that is either missing
                // or before today. Example: an end date of today is not yet before today, so the
                // section stays unlocked at this level until tomorrow.
                return Parent.IsInge && DbEntry?.BamfZulassungsstatus > (int)BamfZulassungsstatus.Ausstehend && (!Zeitraum.Bis.HasValue || Zeitraum.Bis.Value < DateTime.Now.Date) && !IsReadOnlyOverride;
            }
        }

        public Visibility LockedHintVisibility
        {
            get { return (LockedLevel1 || LockedLevel2).ToVisibility(); }
        }

        public string LockedHint
        {
            // Level 2 is checked first, because level 1 is also true whenever level 2 is.
            get { return LockedLevel2 ? "Es sind alle Felder schreibgeschützt, da dieser Abschnitt durchgeführt wurde und bereits an das BAMF gemeldet wurde. Wenn die gewünschten Änderungen mit dem BAMF abgesprochen sind, können Sie die" : LockedLevel1 ? "Die Kursabschnittsart und das Beginndatum sind schreibgeschützt, da dieser Abschnitt bereits an das BAMF gemeldet wurde. Wenn die gewünschten Änderungen mit dem BAMF abgesprochen sind, können Sie die" : string.Empty; }
        }

        /// <summary>
        /// Set by the BAMF action after confirmation. The editing control resets it to false after
        /// each add or edit dialog.
        /// </summary>
        internal bool IsReadOnlyOverride = false;
        public RelayCommand<object> BamfActionCommand { get; private set; }
        
        private bool BamfActionCanExecute(object Parameter)
        {
            // Only offered while one of the locks is active.
            return (LockedLevel1 || LockedLevel2);
        }
        
        private void BamfActionCommandExecuted(object Parameter)
        {
            if(Msg.Show("Kursabschnitt", "Kursabschnitt korrigieren", "Die Änderungen der Angaben zum Kursabschnitt können nicht über die InGe-Online-Schnittstelle übertragen werden. Daher ist die Korrektur der Daten nur zulässig, wenn sie beim BAMF bereits geändert wurden.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                // Lifting the override flips both lock properties to false, so all four
                // lock-related properties are announced again.
                IsReadOnlyOverride = true;
                Changed("LockedLevel1");
                Changed("LockedLevel2");
                Changed("LockedHintVisibility");
                Changed("LockedHint");
            }
        }
        
        private bool _ErgebnisErfassen;
        public bool ErgebnisErfassen
        {
            get { return _ErgebnisErfassen; }
            set
            {
                _ErgebnisErfassen = value;
                Changed("ErgebnisErfassen");
            }
        }
        #endregion

        /// <summary>
        /// Turns off the base class's change tracking for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
