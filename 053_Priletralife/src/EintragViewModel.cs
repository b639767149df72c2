/*
 * Wraps one documentation entry, which is an EintraegeBase row of one of seven concrete subtypes,
 * so the entry page and the takeover dialog can edit it. The constructor maps the runtime subtype
 * to an Eintragstypen value. Changing Eintragsart while the type selector is visible rebuilds
 * DbEntry as a new object of the chosen subtype, copied from OrgDbEntry. Effort is stored in
 * seconds on DbEntry.Aufwand and shown as minutes, teaching units (UE) or hours, using a UE factor
 * taken from ÜbernahmeUE, the parent page or the client settings. For conversation notes, the
 * partners live in AdditionalGesprächspartner until ApplyGesprächspartnerValues writes them into a
 * data context or RejectGesprächspartnerValues rebuilds them from the entity.
 */
#region Usings

using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Controls.Navigation;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Components.UI.RichText;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.connect.core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.life.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;

#endregion Usings

namespace Priletra.life
{
    /// <summary>
    /// Besides the editing state, it implements IZuordnungableItem by passing Id and
    /// TeilnahmeverlaufId through to DbEntry and returning fixed values for the other members.
    /// </summary>
    public class EintragViewModel : EntryViewModelBase<EintragViewModel>, IZuordnungableItem
    {

        #region public Properties

        #region Eintragswerte
        
        /// <summary>
        /// Starts empty. The takeover constructor replaces it with the caller's collection when
        /// that collection is non-null.
        /// </summary>
        public ObservableCollection<object> Responsibilities { get; set; } = new ObservableCollection<object>();

        /// <summary>
        /// When set, this per-instance minutes-per-UE value takes priority over the parent page's
        /// dictionary and the client default in GetMinProUE.
        /// </summary>
        public int? ÜbernahmeUE = null;

        /// <summary>
        /// Working-time source used by CalcTageToSekunden when Parent is null, because every lookup
        /// there is written as Parent?.Arbeitszeiten[id] ?? ÜbernahmeArbeitszeiten.
        /// </summary>
        public ArbeitszeitenContainer ÜbernahmeArbeitszeiten = null;

        #endregion Eintragswerte

        #region Zuweisungen

        /// <summary>
        /// The live entity that almost every property reads and writes. The Eintragsart setter can
        /// replace it with a new object of another subtype, so code must not cache this reference
        /// across a type change.
        /// </summary>
        public EintraegeBase DbEntry { get; set; }

        /// <summary>
        /// Set when the entry is edited in the takeover dialog. The Datum setter and the Thema
        /// setter consult it the same way they consult Parent.
        /// </summary>
        public EintragÜbernahmeViewModel ParentÜbername { get; set; }

        /// <summary>
        /// Set only by the third constructor after the chained constructor has run, so Parent is
        /// still null while the constructor body assigns Eintragsart and calls Refresh.
        /// </summary>
        public EinträgePageViewModel Parent { get; set; }

        /// <summary>
        /// Accepts only the "UnlockRoles" parameter. Both handlers throw for any other string.
        /// </summary>
        public RelayCommand<string> ActionCommand { get; }

        #endregion Zuweisungen

        #endregion public Properties

        #region private Properties

        /// <summary>
        /// Written only by the Aufwand setter: NaN when the converted seconds equal -1, otherwise
        /// 0. AufwandTage and AufwandWochen return these fields whenever an effort is stored.
        /// </summary>
        private double _Tage;
        private double _Wochen;
        private Eintragstypen _Eintragsart;

        /// <summary>
        /// The entity the instance was built with. ChangeEntryType always copies from this object
        /// rather than from the current DbEntry, so every type switch starts again from the
        /// original values.
        /// </summary>
        internal EintraegeBase OrgDbEntry;

        #endregion private Properties

        #region Konstruktoren

        /// <summary>
        /// Creates the commands first, then rejects a null entry, loads categories and fixes the
        /// starting type. Parent is still null and TypeVisibility is still Collapsed here, so the
        /// Eintragsart setter skips both its permission check and its entity rebuild during
        /// construction.
        /// </summary>
        public EintragViewModel(EintraegeBase DbEntry, IEnumerable<EntryCategories> Categories, IEnumerable<string> GesprächspartnerRoles = null) : base(Categories)
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            AddPartnerCommand = new RelayCommand(AddPartnerCommandExecuted, AddPartnerCommandCanExecute);
            DeletePartnerCommand = new RelayCommand<EintragGesprächspartnerViewModel>(DeletePartnerCommandExecuted, DeletePartnerCommandCanExecute);
            this.GesprächspartnerRoles = GesprächspartnerRoles;
            if (DbEntry == null)
            {
                throw new ArgumentException("Es ist ein Fehler aufgetreten in der Einträge-Seite. Bitte kontaktieren Sie den Support.");
            }

            // Categories are read from the entity passed in before the DbEntry property is
            // assigned.
            ReadCategories(DbEntry.Categories);
            this.DbEntry = DbEntry;
            // Both references point to the same object until the first type switch.
            OrgDbEntry = DbEntry;


            if (Responsibilities != null)
                Responsibilities = Responsibilities;
            else
                foreach (var item in Responsibilities)
                {
                    Responsibilities.Add(item);
                }

            //Zuweisung Eintragstyp anhand des Datenbankeintragstyps

            #region Zuweisung Eintragstyp

            if (DbEntry is EintraegeVerlaufsErfolgskontrolle)
            {
                Eintragsart = Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation;
            }
            else if (DbEntry is EintraegeAusbildungsdoku)
            {
                Eintragsart = Eintragstypen.AusbildungOderLerndokumentation;
            }
            else if (DbEntry is EintraegeGespraechsnotizen)
            {
                Eintragsart = Eintragstypen.Gespraechsnotiz;
                // Loads the partner view models. If the entity has no partners at all, this opens
                // a dialog asking for an employee.
                InitializeGesprächspartner();
            }
            else if (DbEntry is EintraegeNotizen)
            {
                Eintragsart = Eintragstypen.Notiz;
            }
            else if (DbEntry is EintraegeSozpaedBetreuung)
            {
                Eintragsart = Eintragstypen.SozPaedBetreuung;
            }
            else if (DbEntry is MedDatPBetreuung)
            {
                Eintragsart = Eintragstypen.MedDatPBetreuung;
            }
            else if (DbEntry is MedDatTBetreuung)
            {
                Eintragsart = Eintragstypen.MedDatTBetreuung;
            }
            else
                throw new NotImplementedException("Type of DbEntry Is Not implemented.");

            #endregion Zuweisung Eintragstyp

            // Records the starting type. When CopyVisibility is not Collapsed, AvailableEntrytypes
            // leaves this type out of the list.
            OrgEintragsart = Eintragsart;

            Refresh();
        }

        /// <summary>
        /// Takeover from another page: the entry dialog offers that page's responsibilities.
        /// </summary>
        public EintragViewModel(EintraegeBase DbEntry, IEnumerable<EntryCategories> Categories, ObservableCollection<object> Responsibilities, IEnumerable<string> GesprächspartnerRoles) : this(DbEntry, Categories, GesprächspartnerRoles)
        {
            // Runs after the chained constructor. A null argument keeps the empty default
            // collection.
            if (Responsibilities != null)
                this.Responsibilities = Responsibilities;
        }

        /// <summary>
        /// Reads Parent.Categories before the constructor body runs, so a null Parent throws a
        /// NullReferenceException at this point.
        /// </summary>
        public EintragViewModel(EintraegeBase DbEntry, EinträgePageViewModel Parent, IEnumerable<string> GesprächspartnerRoles = null) : this(DbEntry, Parent.Categories, GesprächspartnerRoles)
        {
            this.Parent = Parent;
        }

        #endregion Konstruktoren

        #region Properties

        public bool IsCommonProjectType
        {
            get
            {
                // Defined as the exact negation of IsAsaFlex.
                return !IsAsaFlex;
            }
        }

        public bool IsAsaFlex
        {
            get
            {
                // Evaluated on every read. True when the active participant's order type is either
                // ASA-Flex step.
                return MainModule.TeilnehmerOperations.IsAuftragstyp(new[] { Auftragstyp.ASAFlexStep1, Auftragstyp.ASAFlexStep2 });
            }
        }

        public bool IsAsaFlexRoleLimitationEnabled
        {
            get
            {
                // When no enhanced properties are available, the limitation counts as enabled.
                return MainModule.TeilnehmerOperations.GetEnhancedProperties()?.AsaLockGesprächspartnerrollen ?? true;
            }
        }

        #endregion Properties

        #region Methoden

        #region ActionCommand

        private void ActionCommandExecuted(string parameter)
        {
            // "UnlockRoles" is the only supported action. It returns before reaching the throw.
            if (parameter == "UnlockRoles")
            {
                UnlockRoles();
                return;
            }
            throw new NotSupportedException($"Der Parameter \"{parameter}\" wird nicht unterstützt.");
        }

        private bool ActionCommandCanExecute(string parameter)
        {
            // This CanExecute throws for unknown parameters instead of returning false, so a
            // binding must pass exactly "UnlockRoles".
            if (parameter == "UnlockRoles")
            {
                return true;
            }
            throw new NotSupportedException($"Der Parameter \"{parameter}\" wird nicht unterstützt.");
        }

        private void UnlockRoles()
        {
            // Unlocks only the partners present at the time of the call, then confirms with an
            // information message.
            foreach (var item in AdditionalGesprächspartner)
            {
                item.UnlockRoleLimitation();
            }
            Msg.Show("Dokumentation", "Vorgang erfolgreich", "Die Gesprächspartnerrollen können nun manuell eingegeben werden.", MsgButtons.OK, MsgIcons.Information);
        }

        #endregion ActionCommand

        #region Datumsbehandlung

        public DateTime Datum
        {
            get
            {
                // Tolerates a null DbEntry and returns default(DateTime), but the setter
                // dereferences DbEntry without a check.
                return DbEntry?.Datum ?? default(DateTime);
            }
            set
            {
                // When the date changes, attendance reconciliation is re-run on whichever parent
                // exists, because the reconciliation depends on the entry date.
                if (DbEntry.Datum != value)
                {
                    DbEntry.Datum = value;
                    Changed(nameof(Datum));
                    Parent?.AnwesenheitAbgleichVm?.DetermineCurrentState(true);
                    ParentÜbername?.AnwesenheitAbgleichVm?.DetermineCurrentState(true);
                }
            }
        }

        #endregion Datumsbehandlung

        #region Aufwandsbehandlung

        public AufwandEinheiten AufwandEinheit
        {
            // Stored as an int on the entity and cast straight to the enum.
            get { return (AufwandEinheiten)(DbEntry.AufwandEinheit); }
            set
            {
                // Keeps the displayed number and reinterprets it in the new unit, which changes
                // the stored seconds. Example: 5400 s in minutes reads as 90; switching to hours
                // writes 90 × 3600 = 324000 s.
                var aufwand = Aufwand;
                DbEntry.AufwandEinheit = (int)value;
                Aufwand = aufwand;
                Changed(nameof(AufwandEinheit));
            }
        }

        public string AufwandEinheitText
        {
            get
            {
                // Any enum value not listed here falls back to its enum name.
                switch (AufwandEinheit)
                {
                    case AufwandEinheiten.Unterrichtseinheiten:
                        return "Unterrichtseinheiten";
                    case AufwandEinheiten.Minuen:
                        return "Minuten";
                    case AufwandEinheiten.Stunden:
                        return "Stunden";
                    default:
                        return AufwandEinheit.ToString();
                }
            }
        }

        public string AufwandEinheitKurz
        {
            get
            {
                // Short unit labels, with the same enum-name fallback as AufwandEinheitText.
                switch (AufwandEinheit)
                {
                    case AufwandEinheiten.Unterrichtseinheiten:
                        return "UE";
                    case AufwandEinheiten.Minuen:
                        return "Min";
                    case AufwandEinheiten.Stunden:
                        return "Std";
                    default:
                        return AufwandEinheit.ToString();
                }
            }
        }

        public double? Aufwand
        {
            get
            {
                // Returns null when no effort is stored or when the unit is not one of the three
                // handled ones. Otherwise it returns the matching unit property.
                if (DbEntry?.Aufwand == null)
                    return null;
                return AufwandEinheit switch
                {
                    AufwandEinheiten.Minuen => AufwandMinuten,
                    AufwandEinheiten.Unterrichtseinheiten => AufwandUE,
                    AufwandEinheiten.Stunden => AufwandStunden,
                    _ => null,
                };
            }
            set
            {
                // Null or NaN clears the stored effort without raising any change notification.
                // Any non-null value requires DbEntry to be non-null.
                if (value == null || double.IsNaN(value.Value))
                    DbEntry.Aufwand = null;
                else
                {
                    // Example: 1.5 in hours gives 5400 seconds. All derived unit properties are
                    // notified together because they are all computed from this one stored value.
                    var result = CalcToSekunden(value.Value, AufwandEinheit);
                    if (result == -1 || DbEntry.Aufwand == null || DbEntry.Aufwand != result)
                    {
                        DbEntry.Aufwand = result;
                        _Tage = result == -1 ? double.NaN : 0;
                        _Wochen = _Tage;
                        Changed(nameof(Aufwand));
                        Changed(nameof(AufwandMinuten));
                        Changed(nameof(AufwandUE));
                        Changed(nameof(AufwandStunden));
                        Changed(nameof(AufwandTage));
                        Changed(nameof(AufwandWochen));
                    }
                }
            }
        }

        public double? AufwandMinuten
        {
            get
            {
                // Positive seconds are divided by 60, so 5400 becomes 90. Zero or a negative
                // value, such as -1, is returned unchanged.
                if(DbEntry?.Aufwand != null)
                    return DbEntry.Aufwand > 0 ? DbEntry.Aufwand.Value / 60.0 : DbEntry.Aufwand.Value;
                return null;
            }
        }

        public double? AufwandUE
        {
            get
            {
                // Seconds are converted to minutes and then to UE. With 45 minutes per UE, 5400 s
                // gives 90 / 45 = 2. Non-positive values pass through unchanged.
                if(DbEntry?.Aufwand != null)
                    return DbEntry.Aufwand > 0 ? DbEntry.Aufwand.Value / 60.0 / GetMinProUE() : DbEntry.Aufwand.Value;
                return null;
            }
        }

        public double? AufwandStunden
        {
            get
            {
                // 5400 s gives 1.5 hours. Non-positive values pass through unchanged.
                if(DbEntry?.Aufwand != null)
                    return DbEntry.Aufwand > 0 ? DbEntry.Aufwand.Value / 3600.0 : DbEntry.Aufwand.Value;
                return null;
            }
        }

        public double AufwandTage
        {
            get
            {
                // Returns 0 when no effort is stored, so _Tage is visible only while
                // DbEntry.Aufwand has a value.
                if(DbEntry?.Aufwand != null)
                    return _Tage;
                return 0;
            }
        }

        public double AufwandWochen
        {
            get
            {
                // Mirrors AufwandTage and uses _Wochen.
                if(DbEntry?.Aufwand != null)
                    return _Wochen;
                return 0;
            }
        }

        private void CheckParentArbeitszeitenAndUE(int tvid)
        {
            // Lazily creates the working-time container for this participation. The UE factor is
            // fetched only together with a new container and only if none is cached yet. Nothing
            // happens without a Parent.
            if (Parent != null && !Parent.Arbeitszeiten.ContainsKey(tvid))
            {
                Parent.Arbeitszeiten.Add(tvid, new ArbeitszeitenContainer(tvid));
                if (!Parent._ÜbernahmeUE.ContainsKey(tvid))
                {
                    var ue = MerkmaleManager.GetUeFaktorTnv(tvid);
                    Parent._ÜbernahmeUE.Add(tvid, ue);
                }
            }
        }

        /// <summary>
        /// Priority order: ÜbernahmeUE, then the parent's factor for this participation, then the
        /// client-wide UE minutes. A result of zero or less becomes 1, so AufwandUE never divides
        /// by zero or by a negative factor.
        /// </summary>
        public int GetMinProUE()
        {
            int minProUE;
            if (ÜbernahmeUE != null)
                minProUE = ÜbernahmeUE.Value;
            else if (Parent != null && Parent._ÜbernahmeUE.ContainsKey(DbEntry.TeilnahmeverlaufID))
                minProUE = Parent._ÜbernahmeUE[DbEntry.TeilnahmeverlaufID];
            else
                minProUE = App.ClientDbSettings.UEMinutes;

            if (minProUE > 0)
                return minProUE;
            return 1;
        }

        /// <summary>
        /// Converts a number of attendance days into working seconds. It walks forward day by day
        /// from the entry date, adds each day's scheduled time and returns -1 when no usable
        /// schedule exists.
        /// </summary>
        private int CalcTageToSekunden(double Tage)
        {
            var TeilnahmeverlaufId = DbEntry.TeilnahmeverlaufID;
            var FirstDay = DbEntry.Datum.Date;
            var Sekunden = 0;

            // Ensures the Parent.Arbeitszeiten lookups below find a container for this
            // participation.
            CheckParentArbeitszeitenAndUE(TeilnahmeverlaufId);

            if (Tage > 0)//Hochrechnen falls Anwesenheitstage vorhanden
            {
                var CurrentDay = FirstDay;
                ArbeitszeitenContainer.Arbeitszeit currArbeitszeit = null;

                using (var context = ConnectionManager.NewDataContext())
                {
                    // Runs until all requested days are used up. Days with no working time do not
                    // consume anything, so the loop continues until enough working days are found.
                    while (Tage > 0 && CurrentDay < DateTime.MaxValue)
                    {
                        // Looks up the schedule again only when none is loaded yet or the loaded
                        // one ended before the current day.
                        if (currArbeitszeit is null || currArbeitszeit.GültigBis < CurrentDay)
                            currArbeitszeit = (Parent?.Arbeitszeiten[TeilnahmeverlaufId] ?? ÜbernahmeArbeitszeiten)?.GetArbeitszeit(context, CurrentDay);

                        // Returns -1 when no schedule exists. An open-ended schedule with no
                        // weekday times and no exceptions from today on would never yield working
                        // seconds, so that case also returns -1 rather than loop forever.
                        if (currArbeitszeit is null)
                            return -1;
                        else if (currArbeitszeit.GültigBis is null)
                        {
                            if (!((currArbeitszeit.Wochentage().Any(x => x.Von != null && x.Bis != null)) || currArbeitszeit.Ausnahmen().Any(x => x.Ausnahmedatum >= CurrentDay)))
                                return -1;
                        }

                        // Exceptions dated exactly on the current day replace both the weekday
                        // schedule and the holiday check for that day.
                        var Overrides = currArbeitszeit.Ausnahmen().Where(x => x.Ausnahmedatum == CurrentDay)?.ToArray();

                        var SekundenTag = 0;

                        if (Overrides.Any())
                        {
                            SekundenTag = Overrides.Sum(Ausnahme =>
                            {
                                if (Ausnahme.Bis == null || Ausnahme.Von == null)
                                    return 0;
                                // Seconds per slot are (end − start) minus the pause, floored and
                                // clamped at 0. Example: 08:00–16:30 with a 1800 s pause gives
                                // 30600 − 1800 = 28800.
                                return (int)Math.Round(Math.Max(0, Math.Floor((Ausnahme.Bis.Value.TimeOfDay - Ausnahme.Von.Value.TimeOfDay).TotalSeconds - (Ausnahme.PauseDauer ?? 0))));
                            });
                        }
                        else if (!(Parent?.Arbeitszeiten[TeilnahmeverlaufId] ?? ÜbernahmeArbeitszeiten).IsFeiertag(context, CurrentDay))
                        {
                            // Converts .NET's Sunday-first DayOfWeek to a Monday-first index:
                            // Monday (1) becomes 0 and Sunday (0) becomes 6.
                            var Tag = ((int)CurrentDay.DayOfWeek + 6) % 7;

                            SekundenTag = currArbeitszeit.Wochentage().Where(x => (int)x.Tag == Tag).Sum(Wochentag =>
                            {
                                if (Wochentag.Bis == null || Wochentag.Von == null)
                                    return 0;
                                return (int)Math.Round(Math.Max(0, Math.Floor((Wochentag.Bis.Value.TimeOfDay - Wochentag.Von.Value.TimeOfDay).TotalSeconds - (Wochentag.PauseDauer ?? 0))));
                            });
                        }

                        // A whole day adds its full seconds. A final fractional day adds the
                        // rounded-up share. Example: 1.5 days at 28800 s each gives 28800 + 14400
                        // = 43200.
                        if (SekundenTag > 0)
                        {
                            if (Tage >= 1)
                            {
                                Sekunden += SekundenTag;
                                Tage--;
                            }
                            else
                            {
                                Sekunden += (int)Math.Round(Math.Ceiling(SekundenTag * Tage));
                                Tage = 0;
                            }
                        }

                        CurrentDay = CurrentDay.AddDays(1);
                    }
                }
            }
            else//Direktrechnung
            {
                // For zero or negative days nothing is summed. The code only checks that a usable
                // schedule exists on the entry date, then returns 0 or -1.
                var Arbeitszeit = (Parent?.Arbeitszeiten[TeilnahmeverlaufId] ?? ÜbernahmeArbeitszeiten)?.GetArbeitszeit(null, FirstDay);
                if (Arbeitszeit == null || !(Arbeitszeit.GültigBis != null || (Arbeitszeit.Wochentage().Any(x => x.Von != null && x.Bis != null) || Arbeitszeit.Ausnahmen().Any(x => x.Ausnahmedatum >= FirstDay))))
                    return -1;
            }

            return Sekunden;
        }

        private int CalcToSekunden(double Wert, AufwandEinheiten Einheit)
        {
            // Example: 2 UE at 45 minutes per UE gives 2 × 60 × 45 = 5400 s, and 90 minutes gives
            // 5400 s. An unhandled unit throws.
            switch (Einheit)
            {
                case AufwandEinheiten.Unterrichtseinheiten:
                    return (int)Math.Round(Wert * 60 * GetMinProUE());
                case AufwandEinheiten.Minuen:
                    return (int)Math.Round(Wert * 60);
                case AufwandEinheiten.Stunden:
                    return (int)Math.Round(Wert * 3600);
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion Aufwandsbehandlung

        #region Eintragstypen

        public Eintragstypen Eintragsart
        {
            get
            {
                return _Eintragsart;
            }
            set
            {
                // The permission check applies only on the entry page, when a Parent exists that
                // is not busy. If saving to the target type is denied, a message is shown, the
                // change notification is raised with the old value so the binding reverts, and the
                // method returns.
                if (Parent != null && !Parent.IsBusy && Parent.Parent is EintraegePage page
                    && !MainModule.RightManager().AllowSavePage(typeof(EintraegePage), new object[] { value }))
                {
                    Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um den markierten Eintrag in die " + page.GetPageName(value) + " zu kopieren oder zu verschieben. Sie benötigen mindestens Schreibberechtigung in diesem Programmbereich.", MsgButtons.OK, MsgIcons.Error);
                    Changed(nameof(Eintragsart));
                    return;
                }
                _Eintragsart = value;
                Changed(nameof(EintragsartString));
                Changed(nameof(AvailableEntrytypes));
                // The entity is rebuilt only when the type selector is visible and a Parent
                // exists. The new entity is copied from OrgDbEntry, and conversation notes then
                // reload their partners.
                if (TypeVisibility == Visibility.Visible && Parent != null)
                {
                    Parent.UpdateTopicList(value);
                    DbEntry = ChangeEntryType(_Eintragsart, OrgDbEntry);
                    if (_Eintragsart == Eintragstypen.Gespraechsnotiz)
                        InitializeGesprächspartner();
                    Refresh();
                }
                // Clears the cached permission so IsReadOnly is recomputed for the new type before
                // the dependent properties are notified.
                ResetPermissons();
                Changed(nameof(IsReadOnly));
                Changed(nameof(IsEnabled));
                Changed(nameof(IsReadOnlyVisibility));

                Changed(nameof(Eintragsart));
            }
        }


        public string EintragsartString
        {
            // Shows the enum value's description attribute through the shared converter.
            get { return seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter.Instance.Convert(Eintragsart, typeof(string), typeof(Eintragstypen), null).ToString(); }
        }

        public string OrgEintragsartString
        {
            get { return seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter.Instance.Convert(OrgEintragsart, typeof(string), typeof(Eintragstypen), null).ToString(); }
        }

        private Eintragstypen _OrgEintragsart;

        /// <summary>
        /// Cache for IsReadOnly. Null means "not yet computed", and ResetPermissons sets it back to
        /// null.
        /// </summary>
        private bool? _IsReadOnly;
        public void ResetPermissons()
        {
            _IsReadOnly = null;
        }
        public bool IsReadOnly
        {
            get
            {
                // Read-only when there is no save right for this type, or when another user
                // created the entry and the rights manager is not a RightsGuard granting save-all
                // for the type.
                if (_IsReadOnly == null)
                {
                    _IsReadOnly = !MainModule.RightManager().AllowSavePage(typeof(EintraegePage), new object[] { Eintragsart }) ||
                        (DbEntry.TechDaten.ErstelltUser != MainModule.ActUser.Acronym &&
                            (!(MainModule.RightManager() is RightsGuard) || !((RightsGuard)MainModule.RightManager()).AllowSaveAllEntries(typeof(EintraegePage), new object[] { Eintragsart })));

                    // A writable result is then checked against the participant's status. Statuses
                    // other than active or waiting leave the entry writable.
                    if (_IsReadOnly == false)
                    {
                        var Needed = EinträgePageViewModel.EintragstypTnStatusMapping[Eintragsart];
                        var OwnInfo = MainModule.TeilnehmerOperations.GetActiveRegistration();
                        bool OwnIsActivePhase = OwnInfo.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                        bool OwnIsWaitPhase = OwnInfo.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;

                        if (OwnIsActivePhase)
                        {
                            if (MainModule.TeilnehmerOperations.Active?.HasTnStatus(Needed) == true)
                            {
                                _IsReadOnly = false;
                                return _IsReadOnly.Value;
                            }
                            // For an active participant without the required status, the entry
                            // becomes read-only once the registration end plus the configured
                            // aftercare months and days has passed. Example: with 3 months and 0
                            // days, it locks three months after the end date. With no end date, or
                            // with TimeLessNachbetreuung on, it stays writable.
                            _IsReadOnly = !App.DbSettings.TimeLessNachbetreuung && OwnInfo.Zeitraum.Bis?.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays(App.DbSettings.NachbetreuungDays) <= DateTime.Now;
                        }
                        else if (OwnIsWaitPhase)
                        {
                            if (MainModule.TeilnehmerOperations.Active?.HasTnStatus(Needed) == true)
                            {
                                _IsReadOnly = false;
                                return _IsReadOnly.Value;
                            }
                            // A waiting participant without the required status can edit only when
                            // waiting is configured to count as active or when EmawAktiv is set.
                            _IsReadOnly = !App.DbSettings.WartetLikeAktiv && !OwnInfo.EmawAktiv;
                        }
                    }
                }

                return _IsReadOnly.Value;
            }
        }

        public Visibility IsReadOnlyVisibility => IsReadOnly.ToVisibility();

        public bool IsEnabled => !IsReadOnly;

        #endregion Eintragstypen

        #region Thema und Bemerkungen

        public string Thema
        {
            get
            {
                // A missing or blank topic is shown as a placeholder text rather than null.
                if (DbEntry == null || String.IsNullOrWhiteSpace(DbEntry.Thema))
                    return "- kein Thema angegeben -";
                return DbEntry.Thema;
            }

            set
            {
                // With automatic topics, any value is accepted. Without a parent, any value is
                // also accepted. With read-only static topics, a value missing from the parent's
                // topic list is silently dropped. The setter never raises a change notification.
                if (!App.ClientDbSettings.DokuUseAutoTopics)
                {
                    if (Parent == null && ParentÜbername == null)
                    {
                        DbEntry.Thema = value;
                        return;
                    }
                    else if (!App.ClientDbSettings.DokuStaticTopicsReadOnly ||
                        (Parent != null && Parent.ThemenList.Contains(value)) ||
                        (ParentÜbername != null && ParentÜbername.ThemenList.Contains(value)))
                            DbEntry.Thema = value;
                }
                else
                    DbEntry.Thema = value;
            }
        }

        public string ThemaBeschreibung
        {
            get
            {
                // Returns the first description whose topic text matches exactly. It returns null
                // outside the entry page, because only Parent is consulted.
                if (DbEntry != null && !String.IsNullOrWhiteSpace(DbEntry.Thema) && Parent != null && Parent.ThemenBeschreibungList != null)
                {
                    return Parent.ThemenBeschreibungList
                        .Where(x => x.Item1 == DbEntry.Thema)
                        .Select(x => x.Item2)
                        .FirstOrDefault();
                }

                return null;
            }
        }

        public string Bemerkungen
        {
            get
            {
                if (DbEntry != null)
                {
                    // Only some entity subtypes define Bemerkungen, so the property is looked up
                    // by reflection. A missing property yields null.
                    PropertyInfo pi = DbEntry.GetType().GetProperty("Bemerkungen");
                    if (pi != null)
                        return pi.GetValue(DbEntry, null)?.ToString();
                    return null;
                }
                return null;
            }
        }

        #endregion Thema und Bemerkungen

        #region Gesprächspartner

        /// <summary>
        /// Prüft, ob jeder Gesprächspartner eine Rolle angegeben hat.
        /// </summary>
        internal bool GesprächspartnerValuesValid()
        {
            // Intern und Extern werden nachträglich hinzugefügt!
            var isValid = true;
            // Once one partner lacks a role the flag stays false. A warning is shown and the
            // caller should abort.
            foreach (var item in AdditionalGesprächspartner)
            {
                if (isValid)
                    isValid = !String.IsNullOrEmpty(item.Role);
            }

            if(!isValid)
            {
                Msg.Show("Gespräch bearbeiten", "Fehlende Angaben", "Es wurde bei min. einem Gesprächspartner keine Rolle angegeben.<br/><br/>Hierbei handelt es sich um eine Pflichtangbe.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
            }
            return isValid;
        }

        #endregion Gesprächspartner

        #region TechDaten

        /// <summary>
        /// Creator and editor acronyms are upper-cased, with "-" as the fallback.
        /// </summary>
        public string ErstelltKürzel => DbEntry?.TechDaten.ErstelltUser?.ToUpper() ?? "-";

        public DateTime? ErstelltZeit => DbEntry?.TechDaten.ErstelltDatum;

        /// <summary>
        /// The editor acronym is shown only when an edit time exists.
        /// </summary>
        public string GeändertKürzel => (GeändertZeit != null ? DbEntry?.TechDaten.GeaendertUser?.ToUpper() : null) ?? "-";

        public DateTime? GeändertZeit => DbEntry?.TechDaten.GeaendertDatum;

        public PersonenBase ErstelltPerson => DbEntry?.TechDaten?.ErstelltPerson;

        public PersonenBase GeändertPerson => DbEntry?.TechDaten?.GeaendertPerson;

        public PersonenBase ArchiviertPerson => DbEntry?.TechDaten?.ArchiviertPerson;

        public PersonenBase GelöschtPerson => DbEntry?.TechDaten?.GeloeschtPerson;

        #endregion TechDaten

        #region Eintragswerte

        public string Eintrag => DbEntry?.Eintrag;

        public override HandlungsbedarfType Handlungsbedarf => DbEntry?.Handlungsbedarf;

        public override int Sichtbarkeit
        {
            // Reads 0 when there is no entity. The setter raises its notification even when
            // DbEntry is null and nothing was stored.
            get => DbEntry?.Sichtbarkeit ?? default;
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Sichtbarkeit = value;
                }
                Changed(nameof(Sichtbarkeit));
            }
        }

        public override TechDatenType TechDaten => DbEntry?.TechDaten;

        #endregion Eintragswerte

        #region Eintrags-Helferparameter

        /// <summary>
        /// Defaults to Collapsed. While it is not Visible, choosing another Eintragsart changes
        /// only the displayed type and does not rebuild DbEntry.
        /// </summary>
        private Visibility _TypeVisibility = Visibility.Collapsed;

        public Visibility TypeVisibility
        {
            get { return _TypeVisibility; }
            set
            {
                _TypeVisibility = value;
                Changed(nameof(TypeVisibility));
            }
        }

        /// <summary>
        /// When not Collapsed, AvailableEntrytypes omits the original type so a copy or move always
        /// targets a different type.
        /// </summary>
        private Visibility _CopyVisibility = Visibility.Collapsed;

        public Visibility CopyVisibility
        {
            get { return _CopyVisibility; }
            set
            {
                _CopyVisibility = value;
                Changed(nameof(CopyVisibility));
            }
        }

        public Eintragstypen OrgEintragsart
        {
            get
            {
                return _OrgEintragsart;
            }
            set
            {
                _OrgEintragsart = value;
                Changed(nameof(OrgEintragsart));
            }
        }

        /// <summary>
        /// Defaults to true. It is only stored and notified here.
        /// </summary>
        private bool _ChangeTypeAsCopy = true;

        public bool ChangeTypeAsCopy
        {
            get
            {
                return _ChangeTypeAsCopy;
            }
            set
            {
                _ChangeTypeAsCopy = value;
                Changed(nameof(ChangeTypeAsCopy));
            }
        }

        #endregion Eintrags-Helferparameter

        #region Eintragstypbehandlung

        /// <summary>
        /// Creates an empty entity of the target subtype and copies only the shared fields,
        /// category links and Handlungsbedarf. Subtype-specific fields, LeistungID and TechDaten
        /// are not carried over.
        /// </summary>
        protected internal static EintraegeBase ChangeEntryType(Eintragstypen NewEntryType, EintraegeBase SourceEntry)
        {
            EintraegeBase result;
            switch (NewEntryType)
            {
                case Eintragstypen.AusbildungOderLerndokumentation:
                    result = new EintraegeAusbildungsdoku();
                    break;
                case Eintragstypen.Gespraechsnotiz:
                    result = new EintraegeGespraechsnotizen();
                    break;
                case Eintragstypen.Notiz:
                    result = new EintraegeNotizen();
                    break;
                case Eintragstypen.MedDatPBetreuung:
                    result = new MedDatPBetreuung();
                    break;
                case Eintragstypen.SozPaedBetreuung:
                    result = new EintraegeSozpaedBetreuung();
                    break;
                case Eintragstypen.MedDatTBetreuung:
                    result = new MedDatTBetreuung();
                    break;
                case Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation:
                    result = new EintraegeVerlaufsErfolgskontrolle();
                    break;
                default:
                    throw new ArgumentException("EntryType Is unknown", NewEntryType.ToString());
            }
            // Example: ID 42 becomes -42, while 0 and negative IDs are kept as they are.
            result.ID = SourceEntry.ID > 0 ? -SourceEntry.ID : SourceEntry.ID; //ID ist ein Primärschlüssel, muss bei Wechsel des Tabellennamens negativ sein (wegen fk Kategorie)
            result.Datum = SourceEntry.Datum;
            result.Eintrag = SourceEntry.Eintrag;
            result.Sichtbarkeit = SourceEntry.Sichtbarkeit;
            result.Thema = SourceEntry.Thema;
            result.TeilnahmeverlaufID = SourceEntry.TeilnahmeverlaufID;
            result.AufwandEinheit = SourceEntry.AufwandEinheit;
            result.Aufwand = SourceEntry.Aufwand;
            foreach (var item in SourceEntry.Categories)
            {
                // New link objects carry only the category ID, so the source entry's link rows are
                // not shared.
                result.Categories.Add(new EntryBaseCategoryLinks() { CategoryID = item.CategoryID });
            }
            result.Handlungsbedarf = new HandlungsbedarfType(SourceEntry.Handlungsbedarf);
            return result;
        }

        /// <summary>
        /// Gibt die Eintragsart im dynamischen Bindungsformat zurück. Hier müssen alle Typen aufgelistet werden.
        /// </summary>
        public List<AvailableEntrytypesViewModel> AvailableEntrytypes
        {
            get
            {
                List<AvailableEntrytypesViewModel> result = new List<AvailableEntrytypesViewModel>();
                // Builds a new list on every read from all enum values, skipping Ungespeciert and,
                // in copy mode, the original type.
                foreach (var item in Enum.GetValues(typeof(Eintragstypen)))
                {
                    if (CopyVisibility != Visibility.Collapsed && OrgEintragsart == (Eintragstypen)item)
                        continue;
                    if (((Eintragstypen)item) == Eintragstypen.Ungespeciert) //Hier wird immer entschieden, welche Typen man haben will.
                        continue;

                    result.Add(new AvailableEntrytypesViewModel((Eintragstypen)item));
                }
                return result;
            }
        }

        #endregion Eintragstypbehandlung

        #region Leistung

        public int? LeistungID
        {
            get
            {
                return DbEntry?.LeistungID;
            }
            set
            {
                // Also notifies IsNewLeistung, because that property depends only on whether
                // LeistungID is null.
                DbEntry.LeistungID = value;
                Changed(nameof(LeistungID));
                Changed(nameof(IsNewLeistung));
            }
        }

        public bool HasLeistung
        {
            get
            {
                // Counts as having a service when a service view model is attached, when DbEntry
                // is null, or when LeistungID is non-zero. A LeistungID of 0 counts as none.
                return RelatedLeistung != null || LinkedLeistung != null || DbEntry == null || (DbEntry.LeistungID ?? 0) != 0;
            }
        }

        public bool IsNewLeistung
        {
            get
            {
                // True for a null LeistungID and also when DbEntry itself is null.
                return DbEntry?.LeistungID == null;
            }
        }

        #endregion Leistung

        #region Verknüpfte Leistungserfassung

        private LeistungBaseViewModel _LinkedLeistung;

        public LeistungBaseViewModel LinkedLeistung
        {
            get
            {
                return _LinkedLeistung;
            }
            set
            {
                // Also notifies HasLeistung and the display text, which both read this field.
                _LinkedLeistung = value;
                Changed(nameof(LinkedLeistung));
                Changed(nameof(HasLeistung));
                Changed(nameof(LinkedLeistungDisplayText));
            }
        }

        public string LinkedLeistungDisplayText
        {
            get
            {
                // Prefers the product name, then the service's own name, then a placeholder.
                return _LinkedLeistung?.Produkt?.Bezeichnung ?? _LinkedLeistung?.Bezeichnung ?? "- keine Leistung ausgewählt -";
            }
        }

        #endregion Verknüpfte Leistungserfassung

        #region Eigene Leistungserfassung

        private LeistungBaseViewModel _relatedLeistung;

        public LeistungBaseViewModel RelatedLeistung
        {
            get { return _relatedLeistung; }
            set
            {
                // Notifies HasLeistung, which also checks this field.
                _relatedLeistung = value;
                Changed(nameof(RelatedLeistung));
                Changed(nameof(HasLeistung));
            }
        }

        #endregion Eigene Leistungserfassung

        #region Gesprächspartner

        #region Werkseinstellungen

        private IEnumerable<string> _GesprächspartnerRoles;

        /// <summary>
        /// Role choices handed to every partner view model created in this class.
        /// </summary>
        public IEnumerable<string> GesprächspartnerRoles
        {
            get { return _GesprächspartnerRoles; }
            set { _GesprächspartnerRoles = value; }
        }

        /// <summary>
        /// Holds the real partners and also the pseudo partners "Intern" and "Extern", whose names
        /// are stored in PartnerEigen and PartnerFremd on the entity.
        /// </summary>
        private ObservableCollection<EintragGesprächspartnerViewModel> _AdditionalGesprächspartner = new ObservableCollection<EintragGesprächspartnerViewModel>();

        public ObservableCollection<EintragGesprächspartnerViewModel> AdditionalGesprächspartner
        {
            get { return _AdditionalGesprächspartner; }
            set
            {
                _AdditionalGesprächspartner = value;
                Changed(nameof(AdditionalGesprächspartner));
            }
        }

        private string _GesprächspartnerDisplayText;

        /// <summary>
        /// Filled by EvaluateGesprächspartnerDisplayTextAsync as one line per partner.
        /// </summary>
        public string GesprächspartnerDisplayText
        {
            get
            {
                return _GesprächspartnerDisplayText;
            }
            set
            {
                _GesprächspartnerDisplayText = value;
                Changed(nameof(GesprächspartnerDisplayText));
            }
        }

        /// <summary>
        /// Replaced with a new list on each evaluation, in the same order as
        /// AdditionalGesprächspartner.
        /// </summary>
        internal List<string> GesprächspartnerDisplayRows;

        public GesprächsArten? Kommunikationsart
        {
            get
            {
                // Null for any entry that is not a conversation note. The setter casts directly
                // and throws InvalidCastException for other subtypes.
                return (GesprächsArten?)((DbEntry as EintraegeGespraechsnotizen)?.Kommunikationsart);
            }
            set
            {
                ((EintraegeGespraechsnotizen)DbEntry).Kommunikationsart = (int?)value;
                Changed(nameof(Kommunikationsart));
            }
        }

        /// <summary>
        /// Resolves the display name of each partner in a single data context and then builds one
        /// row per partner. Unresolved IDs become a "gelöscht" text with the ID, and the pseudo
        /// partners show the free text from PartnerEigen or PartnerFremd.
        /// </summary>
        internal async Task EvaluateGesprächspartnerDisplayTextAsync()
        {
            // These ID sequences are deferred and are only enumerated when the queries below are
            // translated into SQL.
            var ContactIds = AdditionalGesprächspartner.Where(x => x.Quelle == EintragGespächspartnerArt.Kontakt).Select(x => x.QuelleId);
            var EmplyoeeIds = AdditionalGesprächspartner.Where(x => x.Quelle == EintragGespächspartnerArt.Mitarbeiter).Select(x => x.QuelleId);
            var ContactApIds = AdditionalGesprächspartner.Where(x => x.Quelle == EintragGespächspartnerArt.KontaktAnsprechpartner).Select(x => x.QuelleId);

            Dictionary<int, string> ContactDict = [];
            Dictionary<int, string> EmployeeDict = [];
            Dictionary<int, string> KontaktApeDict = [];

            await using (var db = ConnectionManager.NewDataContext())
            {
                // Soft-deleted records are excluded, so their partners fall back to the "gelöscht"
                // placeholder text.
                var ContactData = await db.Kontakte.AsNoTracking().Where(x => ContactIds.Contains(x.ID) && !x.TechDaten.Geloescht).Select(x => new { x.ID, x.Anzeigename }).ToArrayAsync();

                ContactDict = ContactData.ToDictionary(x => x.ID, x => x.Anzeigename);

                KontaktApeDict = (await db.KontakteAnsprechpartner.AsNoTracking().Where(x => ContactApIds.Contains(x.ID) && !x.TechDaten.Geloescht).Select(x => new { x.ID, x.Name }).ToArrayAsync())
                            .ToDictionary(x => x.ID, x => x.Name.ToString());

                EmployeeDict = (await db.Mitarbeiter.AsNoTracking().Where(x => EmplyoeeIds.Contains(x.ID) && !x.TechDaten.Geloescht).Select(x => new { x.ID, x.Name }).ToArrayAsync())
                            .ToDictionary(x => x.ID, x => x.Name.ToString());
            }

            GesprächspartnerDisplayRows = new List<string>();

            foreach (var item in AdditionalGesprächspartner)
            {
                var Value = item.Quelle switch
                {
                    EintragGespächspartnerArt.Mitarbeiter => EmployeeDict.GetValueOrDefault(item.QuelleId, $"gelöschte Person {item.QuelleId}"),
                    EintragGespächspartnerArt.Kontakt => ContactDict.GetValueOrDefault(item.QuelleId, $"gelöschter Kontakt {item.QuelleId}"),
                    EintragGespächspartnerArt.KontaktAnsprechpartner => KontaktApeDict.GetValueOrDefault(item.QuelleId, $"gelöschte Person {item.QuelleId}"),
                    EintragGespächspartnerArt.IntSozPaedAnsprechpartner => ((EintraegeGespraechsnotizen)DbEntry).PartnerEigen,
                    EintragGespächspartnerArt.ExtSozPaedAnsprechpartner => ((EintraegeGespraechsnotizen)DbEntry).PartnerFremd,
                    _ => null
                };
                // A non-empty role is appended in parentheses, for example "Name (Rolle)". The
                // rows are then joined with a comma and a line break.
                if (!String.IsNullOrEmpty(item.Role)) Value += $" ({item.Role})";

                GesprächspartnerDisplayRows.Add(Value);
            }
            GesprächspartnerDisplayText = string.Join($",{Environment.NewLine}", GesprächspartnerDisplayRows);
        }

        #endregion Werkseinstellungen

        #region ZUMODAL_Zuordnung-Ajustierungen

        /// <summary>
        /// The Zuordnung values live in the base class's property store instead of in fields.
        /// </summary>
        [ChangeTrackerExclude]
        public string ParentItemsDisplayText
        {
            get => GetValue<string>(nameof(ParentItemsDisplayText));
            set
            {
                SetValue<string>(value);
            }
        }

        [ChangeTrackerExclude]
        public EntryLinkDataViewModel[] DisplayItems
        {
            get => GetValue<EntryLinkDataViewModel[]>(nameof(DisplayItems));
            set
            {
                SetValue<EntryLinkDataViewModel[]>(value);
            }
        }
        /// <summary>
        /// Unlike the neighbouring store-backed properties, this one carries no
        /// ChangeTrackerExclude attribute.
        /// </summary>
        public (long, EntryType)[] EditedParents
        {
            get => GetValue<(long, EntryType)[]>(nameof(EditedParents));
            set
            {
                SetValue<(long, EntryType)[]>(value);
            }
        }

        [ChangeTrackerExclude]
        public (long, EntryType)[] PreselectedParents
        {
            get => GetValue<(long, EntryType)[]>(nameof(PreselectedParents));
            set
            {
                SetValue<(long, EntryType)[]>(value);
            }
        }

        #endregion ZUMODAL_Zuordnung-Ajustierungen

        #region Interface

        public long Id
        {
            // Both accessors pass straight through to the entity key, and DbEntry must be
            // non-null.
            get => DbEntry.ID;
            set => DbEntry.ID = value;
        }

        public int TeilnahmeverlaufId
        {
            get => DbEntry.TeilnahmeverlaufID;
            set => DbEntry.TeilnahmeverlaufID = value;
        }

        /// <summary>
        /// Fixed interface values. The display and detail texts are always empty.
        /// </summary>
        public EntryType ItemType => EntryType.Eintrag;

        public DokuModus DokuMode => DokuModus.Standard;

        public string DisplayText => "";

        public string DetailsText => "";

        #endregion Interface

        #region Gesprächspartner-Commands

        #region Add Partner

        /// <summary>
        /// Ruft ein Dialog auf, um einen Gesprächspartner auszuwählen        
        /// </summary>
        public RelayCommand AddPartnerCommand { get; private set; }

        private bool AddPartnerCommandCanExecute(object Parameter)
        {
            // Always executable. Each action's own checks run inside AddPartnerCommandExecuted.
            return true;
        }
        private void AddPartnerCommandExecuted(object Parameter)
        {
            // A null parameter fails on ToString. Intern and Extern are allowed at most once each,
            // detected by the exact role text. Any other string throws ArgumentException.
            switch (Parameter.ToString())
            {
                case "MITARBEITER":
                    StartAddPartnerMitarbeiter();
                    break;
                case "KONTAKT":
                    StartAddPartnerKontakte();
                    break;
                case "KONTAKTAP":
                    StartAddPartnerKontaktAnsprechpartner();
                    break;
                case "PARTNERINTERN":
                    if (!AdditionalGesprächspartner.Any(x => String.Compare(x.Role, "Intern") == 0))
                        AddPartnerIntern();
                    else
                        Msg.Show("Gesprächspartner hinzufügen", "Hinzufügen nicht möglich", "Es ist bereits ein interner Gesprächspartner vorhanden.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                    break;
                case "PARTNEREXTERN":
                    if (!AdditionalGesprächspartner.Any(x => String.Compare(x.Role, "Extern") == 0))
                        AddPartnerExtern();
                    else
                        Msg.Show("Gesprächspartner hinzufügen", "Hinzufügen nicht möglich", "Es ist bereits ein externer Gesprächspartner vorhanden.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Exclamation);
                    break;
                default:
                    throw new ArgumentException($"{nameof(EintragViewModel)}::{nameof(AddPartnerCommandExecuted)} - Parameter {Parameter} not supported");
            }
        }

        private void StartAddPartnerMitarbeiter()
        {
            // The employee dialog may return a single item or a sequence. An empty sequence, or
            // any other result, adds nothing.
            var an = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", false);

            if (an != null)
            {
                IEnumerable<int> Ids = null;

                if (an is MitarbeiterPage.SimpleMitarbeiter)
                    Ids = new int[] { ((MitarbeiterPage.SimpleMitarbeiter)an).ID };
                else if (an is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> && ((IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)an).Any())
                    Ids = ((IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)an).Select(x => x.ID);

                if (Ids != null)
                    AddPartner(Ids, EintragGespächspartnerArt.Mitarbeiter);
            }
        }

        private void StartAddPartnerKontakte()
        {
            // Multi-select dialog for contacts. A null result, such as a cancelled dialog, adds
            // nothing.
            var Result = Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakte auswählen", KontaktePage.ModalModus.Kontakt, true);

            if (Result != null)
            {
                var KontakteIds = Result.Select(x => x.ID);

                AddPartner(KontakteIds, EintragGespächspartnerArt.Kontakt);
            }
        }

        private void StartAddPartnerKontaktAnsprechpartner()
        {
            // Uses the same contacts page in contact-person mode.
            var Result = Dialog.ShowSelectDialog<IEnumerable<AnsprechpartnerDataModel>>(typeof(KontaktePage), "Ansprechpartner auswählen", KontaktePage.ModalModus.Ansprechpartner, true);

            if (Result != null)
            {
                var AnsprechParterIds = Result.Select(x => x.ID);

                AddPartner(AnsprechParterIds, EintragGespächspartnerArt.KontaktAnsprechpartner);
            }
        }

        private void AddPartner(IEnumerable<int> Ids, EintragGespächspartnerArt Type, string Role = null)
        {
            // Creates one unsaved partner entity per ID, with an optional role. An ID that is
            // already present is added again as another partner.
            foreach (var TeilnehmerId in Ids)
            {
                var EintragsGesprächspartner = new EinträgeGesprächsnotizenPartner()
                {
                    Quelle = (int)Type,
                    QuelleId = TeilnehmerId,
                    Rolle = Role
                };
                AdditionalGesprächspartner.Add(new EintragGesprächspartnerViewModel(EintragsGesprächspartner, GesprächspartnerRoles, this));
            }
        }

        private void AddPartnerExtern()
        {
            // The pseudo partner has no source ID. The role text "Extern" is what identifies it
            // elsewhere in this class.
            var EintragsGesprächspartner = new EinträgeGesprächsnotizenPartner()
            {
                Quelle = (int)EintragGespächspartnerArt.ExtSozPaedAnsprechpartner, //in GesprächsNotizen gibt es nur int- und ext-SozPäd-Gesprächspartner
                Rolle = "Extern"
            };
            AdditionalGesprächspartner.Add(new EintragGesprächspartnerViewModel(EintragsGesprächspartner, GesprächspartnerRoles, this));
        }

        private void AddPartnerIntern()
        {
            // Counterpart to AddPartnerExtern for the internal free-text partner, identified by
            // the role "Intern".
            var EintragsGesprächspartner = new EinträgeGesprächsnotizenPartner()
            {
                Quelle = (int)EintragGespächspartnerArt.IntSozPaedAnsprechpartner, //in GesprächsNotizen gibt es nur int- und ext-SozPäd-Gesprächspartner
                Rolle = "Intern"
            };
            AdditionalGesprächspartner.Add(new EintragGesprächspartnerViewModel(EintragsGesprächspartner, GesprächspartnerRoles, this));
        }

        #endregion Add Partner

        #region Delete Partner

        public RelayCommand<EintragGesprächspartnerViewModel> DeletePartnerCommand { get; private set; }

        private bool DeletePartnerCommandCanExecute(EintragGesprächspartnerViewModel Parameter)
        {
            // A null parameter also disables deletion.
            return Parameter != null && AdditionalGesprächspartner.Count > 1; //Der letzte Eintrag darf nicht entfernt werden;
        }

        private void DeletePartnerCommandExecuted(EintragGesprächspartnerViewModel Parameter)
        {
            // The removal happens only after the user confirms in the dialog.
            DeletePartnerByDialog(Parameter);
        }

        private void DeletePartnerByDialog(EintragGesprächspartnerViewModel ItemToDelete)
        {
            if (Msg.Show("Eintrag bearbeiten", "Gesprächspartner löschen", "Wollen Sie den Gesprächspartner wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                // Marks the item as soft-deleted. The actual write happens later in
                // ApplyGesprächspartnerValues.
                ItemToDelete.TechDaten.Geloescht = true;
                ItemToDelete.TechDaten.GeloeschtDatum = DateTime.Now;
                ItemToDelete.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                // This check runs before the Remove below, so the item being deleted still counts
                // here. Removing an Intern or Extern pseudo partner therefore clears its text only
                // during the next ApplyGesprächspartnerValues.
                ApplySpecialRoleValues((EintraegeGespraechsnotizen)DbEntry); //Löscht die Referenzen in PartnerEigen und PartnerFremd auf gelöschte Mitarbeiter

                ItemToDelete.QuelleText = null;
                AdditionalGesprächspartner.Remove(ItemToDelete);
                DeletedGesprächspartner.Add(ItemToDelete); //Die echten Löschungen werden bei Abgang bearbeitet
            }
        }
        #endregion Delete Partner

        #region Speichere / Lade Partner

        /// <summary>
        /// Partners removed since the last apply. Their values are written back and the list is
        /// cleared in ApplyGesprächspartnerValues, and it is discarded in
        /// RejectGesprächspartnerValues.
        /// </summary>
        private List<EintragGesprächspartnerViewModel> DeletedGesprächspartner = new List<EintragGesprächspartnerViewModel>();

        //Find Mitarbeiter PartnerFremd PartnerEigen
        internal void ApplyGesprächspartnerValues(QlDataContext db)
        {
            if (DbEntry is EintraegeGespraechsnotizen GesprächEntry)
            {
                // Iterates over a snapshot because the loop body may remove items from the
                // collection.
                foreach (var Mitarbeiter in AdditionalGesprächspartner.ToArray())
                {
                    Mitarbeiter.WriteValues(Mitarbeiter.OriginalItem);

                    // New real partners (Id 0) are linked to the entry and added to the context.
                    // New pseudo partners are not stored as rows, because their text lives on the
                    // entry itself.
                    if (Mitarbeiter.Id == 0 && Mitarbeiter.Quelle != EintragGespächspartnerArt.IntSozPaedAnsprechpartner && Mitarbeiter.Quelle != EintragGespächspartnerArt.ExtSozPaedAnsprechpartner)
                    {
                        Mitarbeiter.OriginalItem.Gesprächsnotizen = (EintraegeGespraechsnotizen)DbEntry;
                        db.EinträgeGesprächsnotizenPartner.Add(Mitarbeiter.OriginalItem);
                    }
                    else if (Mitarbeiter.Quelle == EintragGespächspartnerArt.IntSozPaedAnsprechpartner || Mitarbeiter.Quelle == EintragGespächspartnerArt.ExtSozPaedAnsprechpartner)
                    {
                        // A saved row (Id > 0) with a pseudo-partner source is soft-deleted and
                        // moved to the deleted list. That removes the pseudo partner from the
                        // collection.
                        if (Mitarbeiter.Id > 0)
                        {
                            Mitarbeiter.OriginalItem.TechDaten.Geloescht = true;
                            Mitarbeiter.OriginalItem.TechDaten.GeloeschtDatum = DateTime.Now;
                            Mitarbeiter.OriginalItem.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                            AdditionalGesprächspartner.Remove(Mitarbeiter);
                            DeletedGesprächspartner.Add(Mitarbeiter); //Die echten Löschungen werden bei Abgang bearbeitet
                        }
                    }
                }
                ApplySpecialRoleValues(GesprächEntry); //Löscht Einträge in PartnerEigen und PartnerFremd, wenn benötigt

                // Writes the soft-delete markers of the removed partners into their entities so
                // the context can persist them.
                foreach (var MitarbeiterToDelete in DeletedGesprächspartner)
                {
                    MitarbeiterToDelete.WriteValues(MitarbeiterToDelete.OriginalItem);
                }

                DeletedGesprächspartner.Clear();
                EvaluateGesprächspartnerDisplayTextAsync(); //Fire & Forget
            }
        }

        /// <summary>
        /// Überprüft, ob die Spezialrollen gebraucht werden. Falls nicht, werden die Texte in PartnerEigen/PartnerFremd auf <see langword="null"/> gesetzt.
        /// </summary>
        private void ApplySpecialRoleValues(EintraegeGespraechsnotizen GesprächEntry)
        {
            // Clears the free text when no partner with exactly the role "Intern" or "Extern"
            // remains.
            if (!AdditionalGesprächspartner.Any(x => String.Compare(x.Role, "Intern") == 0))
                GesprächEntry.PartnerEigen = null;

            if (!AdditionalGesprächspartner.Any(x => String.Compare(x.Role, "Extern") == 0))
                GesprächEntry.PartnerFremd = null;
        }

        internal void RejectGesprächspartnerValues(QlDataContext db)
        {
            // Discards all unsaved partner edits and rebuilds the collection from the entity's
            // saved rows, plus the pseudo partners for any non-empty free text. The display text
            // is not recomputed here.
            AdditionalGesprächspartner.Clear();
            DeletedGesprächspartner.Clear();
            if (DbEntry is EintraegeGespraechsnotizen)
            {
                foreach (var Mitarbeiter in ((EintraegeGespraechsnotizen)DbEntry).Gesprächspartner)
                {
                    AdditionalGesprächspartner.Add(new EintragGesprächspartnerViewModel(Mitarbeiter, GesprächspartnerRoles, this));
                }

                if (!String.IsNullOrEmpty(((EintraegeGespraechsnotizen)DbEntry).PartnerEigen))
                    AddPartnerIntern();

                if (!String.IsNullOrEmpty(((EintraegeGespraechsnotizen)DbEntry).PartnerFremd))
                    AddPartnerExtern();
            }
        }

        internal void ReadGesprächspartnerValues()
        {
            // Reloads each partner view model from its underlying entity.
            foreach (var item in AdditionalGesprächspartner)
            {
                item.ReadValues(item.OriginalItem);
            }
        }

        internal void InitializeGesprächspartner()
        {
            // Runs only for conversation notes. It rebuilds the collection the same way
            // RejectGesprächspartnerValues does, then refreshes the display text or, when there
            // are no partners at all, asks for one.
            if (DbEntry is EintraegeGespraechsnotizen)
            {
                AdditionalGesprächspartner.Clear();
                var GesprächEntry = (EintraegeGespraechsnotizen)DbEntry;
                foreach (var item in GesprächEntry.Gesprächspartner)
                {
                    AdditionalGesprächspartner.Add(new EintragGesprächspartnerViewModel(item, GesprächspartnerRoles, this));
                }

                if (!String.IsNullOrEmpty(GesprächEntry.PartnerEigen))
                    AddPartnerIntern();

                if (!String.IsNullOrEmpty(GesprächEntry.PartnerFremd))
                    AddPartnerExtern();

                if (AdditionalGesprächspartner.Any())
                    _ = EvaluateGesprächspartnerDisplayTextAsync(); //Fire & Forget
                else //Grundbesetzung, darf nicht vorkommen falls doch Fallbackwert
                    ApplyFirstGesprächspartnerAsync(); //Fire & Forget
            }
        }

        internal async void ApplyFirstGesprächspartnerAsync()
        {
            // Task.FromResult wraps an already finished synchronous dialog call, so the dialog
            // opens on the calling thread before the await continues.
            var Mitarbeiter = (await Task.FromResult(Dialog.ShowSelectDialog<MitarbeiterPage.SimpleMitarbeiter>(typeof(MitarbeiterPage), "Ein Mitarbeiter muss Gesprächspartner sein", false)))?.ID;

            // Cancelling the dialog leaves the note without any partner and shows only an error
            // message.
            if (Mitarbeiter == null) //Falls diese Methode verschoben wird: Invoke einbauen
                Msg.Show("Gesprächsnotiz", "Gesprächspartner fehlt", "Es wurde kein Mitarbeiter als Gesprächspartner ausgewählt. Ein Mitarbeiter muss Gesprächspartner sein.", MsgButtons.OK, MsgIcons.Error);
            else
                AddPartner([(int)Mitarbeiter], EintragGespächspartnerArt.Mitarbeiter);
        }

        #endregion Speichere / Lade Partner

        #endregion Gesprächspartner-Commands

        #endregion Gesprächspartner
    }
    #endregion Methoden
}
