/*
 * Wraps one participant's monthly billing record for a WPF view. The constructor keeps the given
 * entity, or a fresh one, as OriginalItem and pulls its fields into a name-keyed value store
 * through ReadValues; WriteValues copies edited values back field by field and does nothing in
 * multi-edit mode. Payout figures are derived on demand from the stored day, hour and rate values
 * and from the parent billing's Mkp, year, month and EMAW flag, so Parent must be set before any
 * setter or calculation runs. Discrepancy values set from outside and the complaint fields of
 * OriginalItem drive the warning brushes, visibilities and tooltip texts. One Status flag set
 * drives the status symbol, its tooltip, the request letter and the read-only state.
 */
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Priletra.life.Content.Auftrag.Agh
{
    /// <summary>
    /// View model for a single AghAbrechnungenTn entity. Most properties keep their value through
    /// GetValue and SetValue under a string key that must match the property name exactly, and
    /// several setters pass a callback that re-raises change notifications for the values derived
    /// from them.
    /// </summary>
    public class AghAbrechnungenTnViewModel : SingleDbDataItemViewModel<data.EntityClasses.AghAbrechnungenTn>
    {
        #region Felder und Konstruktoren

        /// <summary>
        /// The order of steps matters. Brushes are fetched first, then the multi-edit flag is set,
        /// then the entity and Parent are stored, and ReadValues runs last. ReadValues goes through
        /// the setters, and the AuszahlungTnT, AuszahlungTnStunden and AuszahlungFK setters ask
        /// Parent whether an EMAW billing exists, so Parent has to be assigned before the read. A
        /// null DbEntry is replaced by a new entity with an empty Teilnahmezeitraum, so ReadValues
        /// never receives null from here and the complaint properties always have an OriginalItem
        /// to read.
        /// </summary>
        public AghAbrechnungenTnViewModel(bool UseMultiMode, data.EntityClasses.AghAbrechnungenTn DbEntry, AghAbrechnungViewModel Parent, AghTnModel Tn)
        {
            ThemedForeground = App.GetBrush("Theme.Foreground");
            AlertBrush = App.GetBrush("QlRedDark");
            DarkGreenBrush = App.GetBrush("QlGreenDark");
            IsMultiEdit = UseMultiMode;
            OriginalItem = DbEntry ?? new data.EntityClasses.AghAbrechnungenTn
            {
                Teilnahmezeitraum = new ZeitraumType()
            };
            this.Parent = Parent;
            TnData = Tn;
            ReadValues(OriginalItem);
        }

        /// <summary>
        /// Runs the base constructor first, so the values are already loaded when the payment
        /// fields are set. The text test ignores case: "ÜBERWEISUNG" maps to Überweisung, and any
        /// other text, "Bar" for example, maps to Quittung. A null Zahlungsart throws a
        /// NullReferenceException at ToLower, after the values have already been loaded.
        /// </summary>
        public AghAbrechnungenTnViewModel(bool UseMultiMode, data.EntityClasses.AghAbrechnungenTn DbEntry, AghAbrechnungViewModel Parent, string Zahlungsart, AghTnModel Tn) :
            this(UseMultiMode, DbEntry, Parent, Tn)
        {
            this.Zahlungsart = Zahlungsart;
            this.Zahlungsbedingung = Zahlungsart.ToLower() == "überweisung" ? Raldero.Types.Enums.Zahlarten.Überweisung : Raldero.Types.Enums.Zahlarten.Quittung;
        }

        /// <summary>
        /// Variant that takes a bool in place of a text. true gives the text "Überweisung" with the
        /// enum Überweisung; false gives "Barauszahlung" with Quittung. These are the same two enum
        /// outcomes as the string constructor.
        /// </summary>
        public AghAbrechnungenTnViewModel(bool UseMultiMode, data.EntityClasses.AghAbrechnungenTn DbEntry, AghAbrechnungViewModel Parent, bool Überweisung, AghTnModel Tn) :
            this(UseMultiMode, DbEntry, Parent, Tn)
        {
            Zahlungsart = Überweisung ? "Überweisung" : "Barauszahlung";
            Zahlungsbedingung = Überweisung ? Raldero.Types.Enums.Zahlarten.Überweisung : Raldero.Types.Enums.Zahlarten.Quittung;
        }

        /// <summary>
        /// Read-only after construction. The payout setters, MkpGesamt, TntBerechnung, the Kalk
        /// properties and IsReadOnly all consult it. IsReadOnly dereferences it without a null
        /// check.
        /// </summary>
        public AghAbrechnungViewModel Parent { get; }

        #endregion

        #region Eigenschaften

        #region Teilnehmer-spezifische Abrechnungsdaten

        /// <summary>
        /// Switching the mode also announces AllowNullInputInMultiEdit, because that property only
        /// mirrors this flag and would otherwise stay stale in the view. While it is true,
        /// WriteValues returns without touching the entity.
        /// </summary>
        public bool IsMultiEdit
        {
            get { return GetValue<bool>("IsMultiEdit"); }
            set { SetValue(value, () => { RaisePropertyChanged("AllowNullInputInMultiEdit"); }); }
        }

        public bool AllowNullInputInMultiEdit { get { return IsMultiEdit; } }

        /// <summary>
        /// This and the Edit flags that follow are plain per-field booleans kept in the value
        /// store. Each getter key repeats the property name, and the parameterless SetValue call is
        /// expected to resolve the same name, so renaming one property means renaming its string
        /// too.
        /// </summary>
        public bool EditStatus
        {
            get { return GetValue<bool>("EditStatus"); }
            set { SetValue(value); }
        }

        public bool EditTeilnahmezeitraum
        {
            get { return GetValue<bool>("EditTeilnahmezeitraum"); }
            set { SetValue(value); }
        }

        public bool EditProgramm
        {
            get { return GetValue<bool>("EditProgramm"); }
            set { SetValue(value); }
        }

        public bool EditFahrkostenMonatlich
        {
            get { return GetValue<bool>("EditFahrkostenMonatlich"); }
            set { SetValue(value); }
        }

        public bool EditTnStundenMonatlich
        {
            get { return GetValue<bool>("EditTnStundenMonatlich"); }
            set { SetValue(value); }
        }

        public bool EditMaeProStunde
        {
            get { return GetValue<bool>("EditMaeProStunde"); }
            set { SetValue(value); }
        }

        public bool EditAnwesenheitstage
        {
            get { return GetValue<bool>("EditAnwesenheitstage"); }
            set { SetValue(value); }
        }

        public bool EditUrlaubstage
        {
            get { return GetValue<bool>("EditUrlaubstage"); }
            set { SetValue(value); }
        }

        public bool EditFehltageEntschuldigt
        {
            get { return GetValue<bool>("EditFehltageEntschuldigt"); }
            set { SetValue(value); }
        }

        public bool EditFehltageUnentschuldigt
        {
            get { return GetValue<bool>("EditFehltageUnentschuldigt"); }
            set { SetValue(value); }
        }

        public bool EditTeilnahmetage
        {
            get { return GetValue<bool>("EditTeilnahmetage"); }
            set { SetValue(value); }
        }

        public bool EditAnerkannteTeilnahmetage
        {
            get { return GetValue<bool>("EditAnerkannteTeilnahmetage"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungTnT
        {
            get { return GetValue<bool>("EditAuszahlungTnT"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungTnStunden
        {
            get { return GetValue<bool>("EditAuszahlungTnStunden"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungFK
        {
            get { return GetValue<bool>("EditAuszahlungFK"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungMKP
        {
            get { return GetValue<bool>("EditAuszahlungMKP"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungMAE
        {
            get { return GetValue<bool>("EditAuszahlungMAE"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungBestätigtAm
        {
            get { return GetValue<bool>("EditAuszahlungBestätigtAm"); }
            set { SetValue(value); }
        }

        public bool EditVorabAusgezahlt
        {
            get { return GetValue<bool>("EditVorabAusgezahlt"); }
            set { SetValue(value); }
        }

        public bool EditVorabAuszahlungsdatum
        {
            get { return GetValue<bool>("EditVorabAuszahlungsdatum"); }
            set { SetValue(value); }
        }

        public bool EditAuszahlungStatus
        {
            get { return GetValue<bool>("EditAuszahlungStatus"); }
            set { SetValue(value); }
        }

        #endregion

        #region Abrechnungsdaten bei Bedarf

        /// <summary>
        /// Wird für die Erstellung der EMAW-Auszahlungsdaten benötigt. Begründung: EMAW-Dpn erfordert "Zahlungsbedingung" als Enum-Flag.
        /// </summary>
        public Raldero.Types.Enums.Zahlarten Zahlungsbedingung { get; set; }

        /// <summary>
        /// Monthly MaE total derived from hours times hourly rate. It is not stored and no setter
        /// in this class announces it.
        /// </summary>
        public decimal MaeGesamt
        {
            get
            {
                // With no monthly hours the total is 0 rather than null, so bindings always get a
                // number.
                if (TnStundenMonatlich == null)
                    return 0;

                // The double hours are cast to decimal before multiplying, and the result is
                // rounded to cents with halves away from zero. For example, 80.5 h × 2.25 =
                // 181.125, which becomes 181.13. A NaN or out-of-range double would make the cast
                // throw an OverflowException.
                return Math.Round((decimal)TnStundenMonatlich * MaeProStunde, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// The key passed to SetValue repeats the property name and must stay in sync with the
        /// getter key.
        /// </summary>
        public double? TnStundenMonatlich
        {
            get { return GetValue<double?>("TnStundenMonatlich"); }
            set { SetValue(value, "TnStundenMonatlich"); }
        }

        public int? Teilnahmetage
        {
            get { return GetValue<int?>("Teilnahmetage"); }
            set { SetValue(value, "Teilnahmetage"); }
        }

        /// <summary>
        /// Kept as decimal so that fractional recognised days can be added to the whole
        /// Teilnahmetage in the MKP and day calculations. The entity stores an int, and WriteValues
        /// truncates back to it.
        /// </summary>
        public decimal? AnerkannteTeilnahmetage
        {
            get { return GetValue<decimal?>("AnerkannteTeilnahmetage"); }
            set { SetValue(value, "AnerkannteTeilnahmetage"); }
        }

        /// <summary>
        /// Flat-rate amount for the month, pro-rated on a 30-day basis from attended plus
        /// recognised days. It yields null when the parent, its Mkp or Teilnahmetage is missing.
        /// </summary>
        public decimal? MkpGesamt
        {
            get
            {
                // The null-conditional check also covers a missing Parent, so the later
                // Parent.Mkp.Value cannot throw.
                if (Parent?.Mkp is null || Teilnahmetage is null)
                    return null;

                // A null AnerkannteTeilnahmetage counts as 0. For example, 20 attended days plus
                // 2.5 recognised days gives 22.5.
                var MonatsTage = (decimal)Teilnahmetage.Value + (AnerkannteTeilnahmetage ?? 0);
                var TagesMkp = Parent.Mkp.Value;

                // Nachdem die Regelung so unsinnig ist, wie sie ist, muss im Feb auch die Rechnung ab Do 29 Tage eingestellt werden.
                if (MonatsTage == DateTime.DaysInMonth(Parent.Jahr, Parent.Monat))
                    return TagesMkp;

                // Every month other than a full one is divided by 30 whatever its real length. For
                // example, 22.5 days with Mkp 300 gives 22.5 × 300 / 30 = 225.00, while 28 days in
                // a 28-day February returns the full 300 from the branch above.
                return Math.Round((MonatsTage * TagesMkp) / 30, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Day count used for the payout. A full calendar month maps to 30, and any other sum is
        /// returned as an int.
        /// </summary>
        public int? TntBerechnung
        {
            get
            {
                if (Parent is null || Teilnahmetage is null)
                    return null;

                // An int plus a decimal is a decimal, so a fractional sum is possible here.
                var MonatsTage = Teilnahmetage.Value + (AnerkannteTeilnahmetage ?? 0);

                // Nachdem die Regelung so unsinnig ist, wie sie ist, muss im Feb auch die Rechnung ab Do 29 Tage eingestellt werden.
                if (MonatsTage == DateTime.DaysInMonth(Parent.Jahr, Parent.Monat))
                    return 30;

                // The cast truncates, it does not round: 20 + 2.5 = 22.5 becomes 22. For a full
                // month the branch above gives 30, so 29 days in a leap-year February and 31 days
                // in a 31-day month both yield 30.
                return (int)MonatsTage;
            }
        }

        /// <summary>
        /// Payout days. The getter falls back to TntBerechnung while nothing is stored, so the view
        /// shows a computed value until the user overrides it. WriteValues reads this getter too,
        /// so the computed fallback gets saved into the entity.
        /// </summary>
        public int? AuszahlungTnT
        {
            get
            {
                var value = GetValue<int?>("AuszahlungTnT");
                return value ?? TntBerechnung;
            }
            set
            {
                // Without an EMAW billing, and also when Parent is null, the value is clamped to
                // 0..30: 35 becomes 30 and -2 becomes 0, while null stays null. With an EMAW
                // billing any value is accepted. The clamp also applies when ReadValues loads
                // values from the entity.
                if (Parent?.HasEmawAbrechnung != true)
                    value = value == null ? null : (int?)Math.Min(30, Math.Max(0, value.Value));
                // The callback refreshes the totals that depend on the day count.
                SetValue(value, AuszahlungTnTChanged);
            }
        }
        /// <summary>
        /// Announces the MKP and grand-total values after a change to the payout days. The Kalk
        /// variants compute on read, so a view bound to them gets new values once it queries them
        /// again.
        /// </summary>
        private void AuszahlungTnTChanged()
        {
            Changed("AuszahlungMKP");
            Changed("AuszahlungGesamt");
        }

        /// <summary>
        /// Payout hours. The getter falls back to the monthly hours converted from double to
        /// decimal, so a value is shown while nothing has been entered; WriteValues persists that
        /// fallback as well.
        /// </summary>
        public decimal? AuszahlungTnStunden
        {
            get
            {
                var value = GetValue<decimal?>("AuszahlungTnStunden");
                return value ?? (decimal?)TnStundenMonatlich;
            }
            set
            {
                // Without an EMAW billing, or with no parent, the hours are clamped to 0..744: 800
                // becomes 744 and -5 becomes 0. With an EMAW billing the value is taken as given.
                if (Parent?.HasEmawAbrechnung != true)
                    value = value == null ? null : (decimal?)Math.Min(744, Math.Max(0, value.Value));
                SetValue(value, AuszahlungTnStundenChanged);
            }
        }

        /// <summary>
        /// Refreshes the MAE amount and the grand total that depend on the payout hours.
        /// </summary>
        private void AuszahlungTnStundenChanged()
        {
            Changed("AuszahlungMAE");
            Changed("AuszahlungGesamt");
        }

        /// <summary>
        /// Travel-cost payout. It falls back to FahrkostenMonatlich while the stored value is null.
        /// </summary>
        public decimal? AuszahlungFK
        {
            get
            {
                return GetValue<decimal?>("AuszahlungFK") ?? FahrkostenMonatlich;
            }
            set
            {
                // With an EMAW billing the assignment is silently dropped, even during ReadValues.
                // In that case whatever the store already holds, or the monthly travel-cost
                // fallback, remains visible.
                if (Parent?.HasEmawAbrechnung != true)
                    SetValue(value, AuszahlungFkChanged);
            }
        }
        /// <summary>
        /// Raises a notification only for AuszahlungFK itself; the totals are not re-announced from
        /// here.
        /// </summary>
        private void AuszahlungFkChanged()
        {
            Changed("AuszahlungFK");
        }

        /// <summary>
        /// Also serves as the fallback for AuszahlungFK, so changing it alters that getter's result
        /// whenever no explicit travel-cost payout is stored.
        /// </summary>
        public decimal? FahrkostenMonatlich
        {
            get { return GetValue<decimal?>("FahrkostenMonatlich"); }
            set { SetValue(value, "FahrkostenMonatlich"); }
        }

        /// <summary>
        /// Reads true for either the order flag or the done flag, but the setter adds or removes
        /// only Auszahlung_Auftrag. Setting it to false while Auszahlung_Erledigt is set therefore
        /// still reads true.
        /// </summary>
        public bool IsAuszahlungAuftrag
        {
            get { return Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag) || Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt); }
            // The write goes through Status, so StatusChanged runs and all flag-based properties
            // are announced.
            set { Status = value ? Status | Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag : Status & ~Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag; }
        }

        /// <summary>
        /// Toggles only the Auszahlung_Erledigt bit; the write goes through the Status setter,
        /// which raises its notifications.
        /// </summary>
        public bool IsAuszahlungErledigt
        {
            get { return Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt); }
            set { Status = value ? Status | Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt : Status & ~Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt; }
        }

        // Wird noch benötigt ==>
        public decimal? AuszahlungMKPKalk
        {
            // Without a parent, the calculation branch is entered only when AuszahlungTnT has a
            // value, but it then returns null because Parent?.Mkp is null. With a parent, the
            // branch is used only when no EMAW billing exists; otherwise the stored AuszahlungMKP
            // is returned unchanged.
            get
            {
                if (Parent is null ? AuszahlungTnT is not null : !Parent.HasEmawAbrechnung)
                {
                    if ((AuszahlungTnT == null) || Parent?.Mkp == null)
                        return null;

                    var TagesMkp = (decimal)Parent.Mkp;

                    // Same 30-day rule as MkpGesamt, based on the payout days. With Mkp 300, 15
                    // days gives 15 × 300 / 30 = 150.00, and a day count equal to the month length
                    // gives the full 300. Because the setter caps the days at 30, a 31-day month
                    // reaches 300 through the division: 30 × 300 / 30.
                    var erg = AuszahlungTnT == DateTime.DaysInMonth(Parent.Jahr, Parent.Monat) ? TagesMkp : Math.Round(((decimal)AuszahlungTnT * TagesMkp) / 30, 2, MidpointRounding.AwayFromZero);

                    return erg;
                }

                return AuszahlungMKP;
            }
        }

        /// <summary>
        /// The stored MKP amount, used as is when an EMAW billing exists. Its setter shares
        /// MaeMkpChanged with MaeProStunde.
        /// </summary>
        public decimal? AuszahlungMKP
        {
            get { return GetValue<decimal?>("AuszahlungMKP"); }
            set { SetValue(value, MaeMkpChanged); }
        }
        /// <summary>
        /// Non-nullable rate, so it reads as 0 when nothing is stored. Changing it refreshes both
        /// stored and calculated MAE and MKP values and the total.
        /// </summary>
        public decimal MaeProStunde
        {
            get { return GetValue<decimal>("MaeProStunde"); }
            set { SetValue(value, MaeMkpChanged); }
        }
        /// <summary>
        /// Shared change callback that refreshes every payout value depending on the MKP amount or
        /// the hourly rate, including the Kalk variants and the total.
        /// </summary>
        private void MaeMkpChanged()
        {
            Changed("AuszahlungMAE");
            Changed("AuszahlungMAEKalk");
            Changed("AuszahlungMKP");
            Changed("AuszahlungMKPKalk");
            Changed("AuszahlungGesamt");
        }
        // <== Wird noch benötigt

        // Wird noch benötigt ==>
        public decimal? AuszahlungMAEKalk
        {
            get
            {
                // Same parent rules as the MKP variant. Without an EMAW billing, payout hours
                // times rate is rounded to cents: 40 h × 1.50 = 60.00. Null hours give null; with
                // an EMAW billing the stored AuszahlungMAE is returned.
                if (Parent is null ? AuszahlungTnStunden is not null : !Parent.HasEmawAbrechnung)
                    return AuszahlungTnStunden is not null ? Math.Round((decimal)AuszahlungTnStunden * MaeProStunde, 2, MidpointRounding.AwayFromZero) : null;

                return AuszahlungMAE;
            }
        }

        /// <summary>
        /// Plain stored MAE amount, written back as is by WriteValues.
        /// </summary>
        public decimal? AuszahlungMAE
        {
            get { return GetValue<decimal?>("AuszahlungMAE"); }
            set { SetValue(value, "AuszahlungMAE"); }
        }
        // <== Wird noch benötigt

        public decimal? AuszahlungGesamtKalk
        {
            get
            {
                // The sum is calculated when there is no EMAW billing, or no parent, and payout
                // days exist, or when the parent explicitly has no EMAW billing. Otherwise the
                // stored AuszahlungGesamt is returned.
                if (((Parent?.HasEmawAbrechnung != true) && AuszahlungTnT != null) || Parent?.HasEmawAbrechnung == false)
                    return (AuszahlungFK ?? 0) + (AuszahlungMKPKalk ?? 0) + (AuszahlungMAEKalk ?? 0);

                return AuszahlungGesamt;
            }
        }

        /// <summary>
        /// The stored grand total. It is kept apart from the calculated AuszahlungGesamtKalk and is
        /// the value WriteValues persists.
        /// </summary>
        public decimal? AuszahlungGesamt
        {
            get { return GetValue<decimal?>("AuszahlungGesamt"); }
            set { SetValue(value, "AuszahlungGesamt"); }
        }

        public decimal? VorabAusgezahlt
        {
            get { return GetValue<decimal?>("VorabAusgezahlt"); }
            set { SetValue(value, "VorabAusgezahlt"); }
        }

        public DateTime? VorabAuszahlungsdatum
        {
            get { return GetValue<DateTime?>("VorabAuszahlungsdatum"); }
            set { SetValue(value, "VorabAuszahlungsdatum"); }
        }

        public string VorabBemerkung
        {
            get { return GetValue<string>("VorabBemerkung"); }
            set { SetValue(value, "VorabBemerkung"); }
        }

        public DateTime? AuszahlungBestätigtAm
        {
            get { return GetValue<DateTime?>("AuszahlungBestätigtAm"); }
            set { SetValue(value, "AuszahlungBestätigtAm"); }
        }

        /// <summary>
        /// Plain auto-property outside the value store, so it raises no change notification. It is
        /// set only by the two payment constructors, after the values have been loaded.
        /// </summary>
        public string Zahlungsart { get; set; }

        #endregion

        #region Nicht zu speichernde Auftragsdaten zwecks Anzeige in der View

        /// <summary>
        /// Expected hourly rate supplied from outside. It is not read from or written to the
        /// entity, and its setter refreshes the matching complaint text and brush.
        /// </summary>
        public decimal? DiscrepancyMaeProStunde
        {
            get { return GetValue<decimal?>("DiscrepancyMaeProStunde"); }
            set { SetValue(value, DiscrepancyMaeProStundeChanged); }
        }
        private void DiscrepancyMaeProStundeChanged()
        {
            Changed("MaeProStundeBeanstandetText");
            Changed("MaeProStundeBeanstandetBrush");
        }

        /// <summary>
        /// Expected monthly hours from the attendance data. A change re-announces the tooltip text
        /// and the brush that compare it with TnStundenMonatlich.
        /// </summary>
        public double? DiscrepancyTnStundenMonatlich
        {
            get { return GetValue<double?>("DiscrepancyTnStundenMonatlich"); }
            set { SetValue(value, DiscrepancyTnStundenMonatlichChanged); }
        }
        private void DiscrepancyTnStundenMonatlichChanged()
        {
            Changed("TnStundenMonatlichBeanstandetText");
            Changed("TnStundenMonatlichBeanstandetBrush");
        }


        public int? DiscrepancyAnwesenheitstage
        {
            get { return GetValue<int?>("DiscrepancyAnwesenheitstage"); }
            set { SetValue(value, DiscrepancyAnwesenheitstageChanged); }
        }

        private void DiscrepancyAnwesenheitstageChanged()
        {
            Changed("AnwesenheitstageBeanstandetText");
            Changed("AnwesenheitstageBeanstandetBrush");
        }

        public int? DiscrepancyUrlaubstage
        {
            get { return GetValue<int?>("DiscrepancyUrlaubstage"); }
            set { SetValue(value, DiscrepancyUrlaubstageChanged); }
        }
        private void DiscrepancyUrlaubstageChanged()
        {
            Changed("UrlaubstageBeanstandetText");
            Changed("UrlaubstageBeanstandetBrush");
        }

        public int? DiscrepancyFehltageEntschuldigt
        {
            get { return GetValue<int?>("DiscrepancyFehltageEntschuldigt"); }
            set { SetValue(value, DiscrepancyFehltageEntschuldigtChanged); }
        }
        private void DiscrepancyFehltageEntschuldigtChanged()
        {
            Changed("FehltageEntschuldigtBeanstandetText");
            Changed("FehltageEntschuldigtBeanstandetBrush");
        }

        public int? DiscrepancyFehltageUnentschuldigt
        {
            get { return GetValue<int?>("DiscrepancyFehltageUnentschuldigt"); }
            set { SetValue(value, DiscrepancyFehltageUnentschuldigtChanged); }
        }
        private void DiscrepancyFehltageUnentschuldigtChanged()
        {
            Changed("FehltageUnentschuldigtBeanstandetText");
            Changed("FehltageUnentschuldigtBeanstandetBrush");
        }

        public int? DiscrepancyTeilnahmetage
        {
            get { return GetValue<int?>("DiscrepancyTeilnahmetage"); }
            set { SetValue(value, DiscrepancyTeilnahmetageChanged); }
        }
        private void DiscrepancyTeilnahmetageChanged()
        {
            Changed("TeilnahmetageBeanstandetText");
            Changed("TeilnahmetageBeanstandetBrush");
        }

        /// <summary>
        /// Expected calendar days. The dependent properties carry the TnTage names, because this
        /// value is compared with TnTage rather than with a Kalendertage property.
        /// </summary>
        public int? DiscrepancyKalendertage
        {
            get { return GetValue<int?>("DiscrepancyKalendertage"); }
            set { SetValue(value, DiscrepancyKalendertageChanged); }
        }
        private void DiscrepancyKalendertageChanged()
        {
            Changed("TnTageBeanstandetBrush");
            Changed("TnTageBeanstandetText");
        }

        /// <summary>
        /// Non-nullable, so WriteValues always compares and writes a number for it.
        /// </summary>
        public double TnStundenWöchentlich
        {
            get { return GetValue<double>("TnStundenWöchentlich"); }
            set { SetValue(value, "TnStundenWöchentlich"); }
        }

        #endregion



        #region Nicht zu speichernde Ausgabedaten

        /// <summary>
        /// ReadValues wraps the entity's data in a newly constructed TechDatenType, and WriteValues
        /// hands it back through WriteTechDaten.
        /// </summary>
        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>("TechDaten"); }
            set { SetValue(value, "TechDaten"); }
        }

        public int? Qualifizierungstage
        {
            get { return GetValue<int?>("Qualifizierungstage"); }
            set { SetValue(value, "Qualifizierungstage"); }
        }

        public string Programm
        {
            get { return GetValue<string>("Programm"); }
            set { SetValue(value, "Programm"); }
        }

        public int? Praktikumstage
        {
            get { return GetValue<int?>("Praktikumstage"); }
            set { SetValue(value, "Praktikumstage"); }
        }

        /// <summary>
        /// Non-nullable decimal, unlike FahrkostenMonatlich, so an unset value reads as 0.
        /// </summary>
        public decimal FahrkostenIndividuell
        {
            get { return GetValue<decimal>("FahrkostenIndividuell"); }
            set { SetValue(value, "FahrkostenIndividuell"); }
        }

        /// <summary>
        /// Taken directly from the entity's EnhancedProps on read, and written back on every save
        /// through PropertyManager.SetPropertyString, without the change check used for the other
        /// fields.
        /// </summary>
        public AghAbrechnungTnEnhancedProperties Eigenschaften
        {
            get { return GetValue<AghAbrechnungTnEnhancedProperties>("Eigenschaften"); }
            set { SetValue(value, "Eigenschaften"); }
        }

        public int? Anwesenheitstage
        {
            get { return GetValue<int?>("Anwesenheitstage"); }
            set { SetValue(value, "Anwesenheitstage"); }
        }

        public int? FehltageEntschuldigt
        {
            get { return GetValue<int?>("FehltageEntschuldigt"); }
            set { SetValue(value, "FehltageEntschuldigt"); }
        }

        public int? FehltageUnentschuldigt
        {
            get { return GetValue<int?>("FehltageUnentschuldigt"); }
            set { SetValue(value, "FehltageUnentschuldigt"); }
        }

        public int? Urlaubstage
        {
            get { return GetValue<int?>("Urlaubstage"); }
            set { SetValue(value, "Urlaubstage"); }
        }



        /// <summary>
        /// Stored as double. TnTageBeanstandetBrush truncates it to int before comparing, while the
        /// visibility check compares with a tolerance of 0.0001.
        /// </summary>
        public double TnTage
        {
            get { return GetValue<double>("TnTage"); }
            set { SetValue(value, "TnTage"); }
        }

        /// <summary>
        /// The complaint checks read Von and Bis from this value, so it must not be null while the
        /// view queries them. The constructor guarantees a value only for a newly created entity.
        /// </summary>
        public ZeitraumType Teilnahmezeitraum
        {
            get { return GetValue<ZeitraumType>("Teilnahmezeitraum"); }
            set { SetValue(value, "Teilnahmezeitraum"); }
        }

        #endregion



        #region Validierung in der Anzeige

        /// <summary>
        /// Brushes are fetched once in the constructor and kept for the lifetime of the instance.
        /// </summary>
        public Brush ThemedForeground { get; }

        public Brush AlertBrush { get; }

        public Brush DarkGreenBrush { get; }

        /// <summary>
        /// Three-way colour: AlertBrush when the expected value exists and equals the current one,
        /// DarkGreenBrush when it exists but differs, and the theme colour when there is no
        /// expected value. For example, expected 18 with current 18 gives AlertBrush, and 18
        /// against 17 gives DarkGreenBrush.
        /// </summary>
        public Brush AnwesenheitstageDiscrepancyBrush
        {
            get
            {
                if (DiscrepancyAnwesenheitstage != null && DiscrepancyAnwesenheitstage == Anwesenheitstage)
                    return AlertBrush;

                return DiscrepancyAnwesenheitstage is not null ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush FehltageEntschuldigtDiscrepancyBrush
        {
            get
            {
                if (DiscrepancyFehltageEntschuldigt != null && DiscrepancyFehltageEntschuldigt == FehltageEntschuldigt)
                    return AlertBrush;

                return DiscrepancyFehltageEntschuldigt is not null ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush FehltageUnentschuldigtDiscrepancyBrush
        {
            get
            {
                if (DiscrepancyFehltageUnentschuldigt != null && DiscrepancyFehltageUnentschuldigt == FehltageUnentschuldigt)
                    return AlertBrush;

                return DiscrepancyFehltageUnentschuldigt is not null ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush TeilnahmetageDiscrepancyBrush
        {
            get
            {
                if (DiscrepancyTeilnahmetage != null && DiscrepancyTeilnahmetage == Teilnahmetage)
                    return AlertBrush;

                return DiscrepancyTeilnahmetage is not null ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush UrlaubstageDiscrepancyBrush
        {
            get
            {
                if (DiscrepancyUrlaubstage != null && DiscrepancyUrlaubstage == Urlaubstage)
                    return AlertBrush;

                return DiscrepancyUrlaubstage is not null ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so either complaint alone can trigger AlertBrush. The
        /// entry complaint is matched against OriginalItem's Von, the exit complaint against the
        /// view model's current Bis. With a complaint present but no matching value the brush is
        /// DarkGreenBrush; with no complaint it is the theme colour.
        /// </summary>
        public Brush ZeitraumBeanstandetBrush
        {
            get
            {
                if (!string.IsNullOrEmpty(OriginalItem.BeanstandungEintritt) && (OriginalItem.BeanstandungEintrittWert == OriginalItem.Teilnahmezeitraum.Von) ||
                    !string.IsNullOrEmpty(OriginalItem.BeanstandungAustritt) && (OriginalItem.BeanstandungAustrittWert == Teilnahmezeitraum.Bis))
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungEintritt) || !string.IsNullOrEmpty(OriginalItem.BeanstandungAustritt) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// AlertBrush when a complaint exists and its value equals the current hours, or when the
        /// expected hours differ from the current hours, with null current hours taken as 0. Equals
        /// on boxed values, so a null expected value never matches the unwrapped number and also
        /// yields AlertBrush.
        /// </summary>
        public Brush TnStundenMonatlichBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungTnStundenMonatlich) && Equals(OriginalItem.BeanstandungTnStundenMonatlichWert, TnStundenMonatlich))
                    || !Equals(DiscrepancyTnStundenMonatlich, TnStundenMonatlich.GetValueOrDefault()))
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungTnStundenMonatlich) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// TnTage is truncated before the comparison, so 20.7 matches an expected 20. A null
        /// expected value never equals the boxed int and gives AlertBrush.
        /// </summary>
        public Brush TnTageBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungTnTage) && Equals(OriginalItem.BeanstandungTnTageWert, TnTage))
                    || !Equals(DiscrepancyKalendertage, (int)TnTage))
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungTnTage) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// The comparison is lifted over nullable decimals, so a null expected rate differs from
        /// any MaeProStunde, including 0, and gives AlertBrush.
        /// </summary>
        public Brush MaeProStundeBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungMaeProStunde) && OriginalItem.BeanstandungMaeProStundeWert == MaeProStunde)
                    || DiscrepancyMaeProStunde != MaeProStunde)
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungMaeProStunde) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// Depends on the complaint alone, with no expected-value check. The entity's complaint
        /// value is cast to decimal? so that it can be compared with the decimal property.
        /// </summary>
        public Brush AnerkannteTeilnahmetageBeanstandetBrush => !string.IsNullOrEmpty(OriginalItem.BeanstandungAnerkannteTeilnahmetage)
            ? ((decimal?)OriginalItem.BeanstandungAnerkannteTeilnahmetageWert == AnerkannteTeilnahmetage) ? AlertBrush : DarkGreenBrush
            : ThemedForeground;

        /// <summary>
        /// AlertBrush when the complaint value matches, or when expected and current differ, with
        /// both sides nullable: null against 5 differs, null against null does not.
        /// </summary>
        public Brush AnwesenheitstageBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungAnwesenheitstage) && OriginalItem.BeanstandungAnwesenheitstageWert == Anwesenheitstage)
                    || DiscrepancyAnwesenheitstage != Anwesenheitstage)
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungAnwesenheitstage) ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush FehltageEntschuldigtBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageEntschuldigt) && OriginalItem.BeanstandungFehltageEntschuldigtWert == FehltageEntschuldigt)
                    || DiscrepancyFehltageEntschuldigt != FehltageEntschuldigt)
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageEntschuldigt) ? DarkGreenBrush : ThemedForeground;
            }
        }

        public Brush FehltageUnentschuldigtBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageUnentschuldigt) && OriginalItem.BeanstandungFehltageUnentschuldigtWert == FehltageUnentschuldigt)
                    || DiscrepancyFehltageUnentschuldigt != FehltageUnentschuldigt)
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageUnentschuldigt) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// When the original entity has no Teilnahmetage, the expected value is compared with 0
        /// instead. For example, an expected 0 then gives no contradiction even if the current
        /// value was edited.
        /// </summary>
        public Brush TeilnahmetageBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungTeilnahmetage) && OriginalItem.BeanstandungTeilnahmetageWert == Teilnahmetage)
                    || DiscrepancyTeilnahmetage != (OriginalItem.Teilnahmetage != null ? Teilnahmetage : 0))
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungTeilnahmetage) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// Same pattern as the other day counts: a matching complaint value or a differing expected
        /// value gives AlertBrush.
        /// </summary>
        public Brush UrlaubstageBeanstandetBrush
        {
            get
            {
                if ((!string.IsNullOrEmpty(OriginalItem.BeanstandungUrlaubstage) && OriginalItem.BeanstandungUrlaubstageWert == Urlaubstage)
                    || DiscrepancyUrlaubstage != Urlaubstage)
                    return AlertBrush;

                return !string.IsNullOrEmpty(OriginalItem.BeanstandungUrlaubstage) ? DarkGreenBrush : ThemedForeground;
            }
        }

        /// <summary>
        /// Complaint-only check against the monthly travel costs, with no expected-value
        /// comparison.
        /// </summary>
        public Brush FahrkostenMonatlichBeanstandetBrush => !string.IsNullOrEmpty(OriginalItem.BeanstandungFahrkostenMonatlich)
            ? (OriginalItem.BeanstandungFahrkostenMonatlichWert == FahrkostenMonatlich) ? AlertBrush : DarkGreenBrush
            : ThemedForeground;

        /// <summary>
        /// Both branches return Visible whenever either complaint text is non-empty, so the result
        /// is Visible exactly when an entry or exit complaint exists, and the value comparison does
        /// not change it.
        /// </summary>
        public Visibility ZeitraumBeanstandetVisibility => !string.IsNullOrEmpty(OriginalItem.BeanstandungEintritt) && (OriginalItem.BeanstandungEintrittWert == Teilnahmezeitraum.Von) ||
            !string.IsNullOrEmpty(OriginalItem.BeanstandungAustritt) && (OriginalItem.BeanstandungAustrittWert == Teilnahmezeitraum.Bis)
                ? Visibility.Visible
                : !string.IsNullOrEmpty(OriginalItem.BeanstandungEintritt) || !string.IsNullOrEmpty(OriginalItem.BeanstandungAustritt) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility TnStundenMonatlichBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungTnStundenMonatlich) && Equals(OriginalItem.BeanstandungTnStundenMonatlichWert, TnStundenMonatlich))
                                ? Visibility.Visible
                                : !string.IsNullOrEmpty(OriginalItem.BeanstandungTnStundenMonatlich) ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// The tolerance of 0.0001 compares doubles, with a missing complaint value taken as 0. As
        /// with the other visibilities, the result is Visible exactly when a complaint text is
        /// present.
        /// </summary>
        public Visibility TnTageBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungTnTage) && Math.Abs((OriginalItem.BeanstandungTnTageWert ?? 0) - TnTage) < 0.0001)
                                ? Visibility.Visible
                                : !string.IsNullOrEmpty(OriginalItem.BeanstandungTnTage) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility MaeProStundeBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungMaeProStunde) && OriginalItem.BeanstandungMaeProStundeWert == MaeProStunde)
                                                                                                   ? Visibility.Visible
                                                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungMaeProStunde) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility AnerkannteTeilnahmetageBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungAnerkannteTeilnahmetage) && (decimal?)OriginalItem.BeanstandungAnerkannteTeilnahmetageWert == AnerkannteTeilnahmetage)
                                                                  ? Visibility.Visible
                                                                  : !string.IsNullOrEmpty(OriginalItem.BeanstandungAnerkannteTeilnahmetage)
                                                                      ? Visibility.Visible : Visibility.Collapsed;

        public Visibility AnwesenheitstageBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungAnwesenheitstage) && OriginalItem.BeanstandungAnwesenheitstageWert == Anwesenheitstage)
                                                                   ? Visibility.Visible
                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungAnwesenheitstage) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility FehltageEntschuldigtBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageEntschuldigt) && OriginalItem.BeanstandungFehltageEntschuldigtWert == FehltageEntschuldigt)
                                                                   ? Visibility.Visible
                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageEntschuldigt) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility FehltageUnentschuldigtBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageUnentschuldigt) && OriginalItem.BeanstandungFehltageUnentschuldigtWert == FehltageUnentschuldigt)
                                                                   ? Visibility.Visible
                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungFehltageUnentschuldigt) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility TeilnahmetageBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungTeilnahmetage) && OriginalItem.BeanstandungTeilnahmetageWert == Teilnahmetage)
                                                                   ? Visibility.Visible
                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungTeilnahmetage) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility UrlaubstageBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungUrlaubstage) && OriginalItem.BeanstandungUrlaubstageWert == Urlaubstage)
                                                                   ? Visibility.Visible
                                                                   : !string.IsNullOrEmpty(OriginalItem.BeanstandungUrlaubstage) ? Visibility.Visible : Visibility.Collapsed;

        public Visibility FahrkostenMonatlichBeanstandetVisibility => (!string.IsNullOrEmpty(OriginalItem.BeanstandungFahrkostenMonatlich) && OriginalItem.BeanstandungFahrkostenMonatlichWert == FahrkostenMonatlich)
            ? Visibility.Visible
                : !string.IsNullOrEmpty(OriginalItem.BeanstandungFahrkostenMonatlich) ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Returns null when neither complaint exists, so the view shows no tooltip at all rather
        /// than an empty one.
        /// </summary>
        public string ZeitraumBeanstandetText
        {
            get
            {
                if (ZeitraumBeanstandetVisibility == Visibility.Visible)
                {
                    string result = string.Empty;
                    if (!string.IsNullOrEmpty(OriginalItem.BeanstandungEintritt))
                    {
                        // A missing complaint date becomes DateTime.MinValue and is printed as a
                        // short date in the current culture.
                        result += $"Eintrittsdatum bestandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungEintrittWert.GetValueOrDefault().ToShortDateString();
                        result += Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungEintritt;
                    }
                    if (!string.IsNullOrEmpty(OriginalItem.BeanstandungAustritt))
                    {
                        result += result.ConcatString($"Austrittsdatum bestandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungAustrittWert.GetValueOrDefault().ToShortDateString(), Environment.NewLine);
                        result += Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungAustritt;
                    }
                    // null rather than an empty string, so the tooltip disappears.
                    return result == string.Empty ? null : result;
                }
                return null;
            }
        }

        /// <summary>
        /// Combines up to two parts: the stored complaint, and the mismatch with the attendance
        /// hours, separated by a blank line. It returns null when both are empty.
        /// </summary>
        public string TnStundenMonatlichBeanstandetText
        {
            get
            {
                var result = string.Empty;

                result += string.IsNullOrEmpty(OriginalItem.BeanstandungTnStundenMonatlich) ? string.Empty
                        : $"Monatliche Tn-Stunden beanstandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungTnStundenMonatlichWert + Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungTnStundenMonatlich;
                // The mismatch part appears only when the client setting AutoUpdateAghAbrechnungen
                // is on. Both nullables are boxed, so null against null counts as equal, while a
                // null expected value against a set value is reported as "Leer".
                if (App.ClientDbSettings.AutoUpdateAghAbrechnungen && !Equals(DiscrepancyTnStundenMonatlich, TnStundenMonatlich))
                    result += (string.IsNullOrEmpty(result) ? string.Empty : (Environment.NewLine + Environment.NewLine)) + "Monatliche Tn-Stunden widersprüchlich." + Environment.NewLine + "Wert der Anwesenheiten: " + (DiscrepancyTnStundenMonatlich != null ? DiscrepancyTnStundenMonatlich.Value.ToString(CultureInfo.CurrentCulture) : "Leer") + Environment.NewLine + "Begründung: Es gibt eine Differenz zwischen der Abrechnung und der Stunden in den Anwesenheiten des Tn.";

                return result == string.Empty ? null : result;
            }
        }

        /// <summary>
        /// Uses the shared builder. Its int truncation means 20.7 TnTage matches an expected 20.
        /// </summary>
        public string TnTageBeanstandetText
        {
            get { return GetTooltipText("Kalendertage", OriginalItem.BeanstandungTnTage, OriginalItem.BeanstandungTnTageWert, DiscrepancyKalendertage, TnTage); }
        }

        /// <summary>
        /// Amounts are formatted with "C", the current culture's currency format. The mismatch part
        /// is added whenever the expected rate differs from MaeProStunde, including when the
        /// expected rate is null.
        /// </summary>
        public string MaeProStundeBeanstandetText
        {
            get
            {
                var result = string.Empty;

                result += !string.IsNullOrEmpty(OriginalItem.BeanstandungMaeProStunde) ? "MaE pro Stunde beanstandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungMaeProStundeWert?.ToString("C") + Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungMaeProStunde : string.Empty;
                if (DiscrepancyMaeProStunde != MaeProStunde)
                    result += (string.IsNullOrEmpty(result) ? string.Empty : (Environment.NewLine + Environment.NewLine)) + "MaE pro Stunde widersprüchlich." + Environment.NewLine + "Wert der Maßnahmedaten: " + (DiscrepancyMaeProStunde == null ? "Leer" : ((decimal)DiscrepancyMaeProStunde).ToString("C")) + Environment.NewLine + "Begründung: Es gibt eine Differenz zwischen der Abrechnung und der MaE pro Stunde des Tn.";

                return result == string.Empty ? null : result;
            }
        }

        /// <summary>
        /// Complaint-only text with no mismatch part. It is null without a complaint.
        /// </summary>
        public string AnerkannteTeilnahmetageBeanstandetText => !string.IsNullOrEmpty(OriginalItem.BeanstandungAnerkannteTeilnahmetage)
            ? "Anerkannte Teilnahmetage beanstandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungAnerkannteTeilnahmetageWert + Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungAnerkannteTeilnahmetage
                            : null;

        /// <summary>
        /// These single-line properties pass a label, the complaint text and value from
        /// OriginalItem, the expected value and the current value to the shared builder below.
        /// </summary>
        public string AnwesenheitstageBeanstandetText { get { return GetTooltipText("Anwesenheitstage", OriginalItem.BeanstandungAnwesenheitstage, OriginalItem.BeanstandungAnwesenheitstageWert, DiscrepancyAnwesenheitstage, Anwesenheitstage); } }

        public string FehltageEntschuldigtBeanstandetText { get { return GetTooltipText("Entschuldigte Fehltage", OriginalItem.BeanstandungFehltageEntschuldigt, OriginalItem.BeanstandungFehltageEntschuldigtWert, DiscrepancyFehltageEntschuldigt, FehltageEntschuldigt); } }

        public string FehltageUnentschuldigtBeanstandetText { get { return GetTooltipText("Unentschuldigte Fehltage", OriginalItem.BeanstandungFehltageUnentschuldigt, OriginalItem.BeanstandungFehltageUnentschuldigtWert, DiscrepancyFehltageUnentschuldigt, FehltageUnentschuldigt); } }

        public string TeilnahmetageBeanstandetText { get { return GetTooltipText("Teilnahmetage", OriginalItem.BeanstandungTeilnahmetage, OriginalItem.BeanstandungTeilnahmetageWert, DiscrepancyTeilnahmetage, Teilnahmetage); } }

        public string UrlaubstageBeanstandetText { get { return GetTooltipText("Urlaubstage", OriginalItem.BeanstandungUrlaubstage, OriginalItem.BeanstandungUrlaubstageWert, DiscrepancyUrlaubstage, Urlaubstage); } }

        /// <summary>
        /// Builds tooltip text from up to two parts, the complaint and the mismatch, joined by a
        /// blank line. The int? day values convert implicitly to double? for ActualTage.
        /// </summary>
        private string GetTooltipText(string BeanstandetProperty, string BeanstandetTage, double? BeanstandetWert, int? DiscrepancyTage, double? ActualTage)
        {
            string result = string.Empty;

            // A null complaint value is printed as an empty string by the concatenation.
            result += string.IsNullOrEmpty(BeanstandetTage) ? string.Empty : BeanstandetProperty + " beanstandet." + Environment.NewLine + "Beanstandeter Wert: " + BeanstandetWert + Environment.NewLine + "Begründung: " + BeanstandetTage;
            // Both sides default to 0 and the actual value is truncated. Expected null with actual
            // 0 gives no text; expected 12 with actual 12.0 gives none; expected null with actual
            // 3 reports "Leer" as the expected value.
            if (DiscrepancyTage.GetValueOrDefault() != (int)ActualTage.GetValueOrDefault())
                result += (string.IsNullOrEmpty(result) ? string.Empty : (Environment.NewLine + Environment.NewLine)) + BeanstandetProperty + " widersprüchlich." + Environment.NewLine + "Erwarteter Wert: " + (DiscrepancyTage != null ? DiscrepancyTage.ToString() : "Leer") + Environment.NewLine + "Begründung: Es gibt eine Differenz zwischen der Abrechnung und den berechneten Werten.";

            return result == string.Empty ? null : result;
        }







        /// <summary>
        /// The complaint value falls back to 0 before currency formatting, so a complaint without a
        /// value shows a zero amount.
        /// </summary>
        public string FahrkostenMonatlichBeanstandetText => !string.IsNullOrEmpty(OriginalItem.BeanstandungFahrkostenMonatlich)
            ? $"Monatliche Fahrkosten beanstandet." + Environment.NewLine + "Beanstandeter Wert: " + OriginalItem.BeanstandungFahrkostenMonatlichWert.GetValueOrDefault().ToString("C") + Environment.NewLine + "Begründung: " + OriginalItem.BeanstandungFahrkostenMonatlich
            : null;

        #endregion

        #region Funktional relevante Auftragsdaten

        /// <summary>
        /// Flag enum holding the whole workflow state. Its setter drives all the flag-derived
        /// properties through StatusChanged.
        /// </summary>
        public Raldero.Types.Enums.AghAbrechnungTnStatus Status
        {
            get { return GetValue<Raldero.Types.Enums.AghAbrechnungTnStatus>("Status"); }
            set { SetValue(value, StatusChanged); }
        }
        /// <summary>
        /// Re-announces the flag-derived properties that bindings read, so the view updates after
        /// any direct or indirect change to Status.
        /// </summary>
        private void StatusChanged()
        {
            Changed("IsAuszahlungAuftrag");
            Changed("IsAuszahlungErledigt");
            Changed("IsIgnored");
            Changed("StatusSymbol");
            Changed("StatusSymbolTooltip");
            Changed("Anforderungsart");
        }

        /// <summary>
        /// + binds tighter than ?:, so the reminder suffix applies only to the E/N branch.
        /// Ausgeschlossen always gives "L"; Erstanzeige with Erinnerung gives "E !"; neither flag
        /// gives "N".
        /// </summary>
        public string Anforderungsart =>
            Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ausgeschlossen) ? "L" :
            (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erstanzeige) ? "E" : "N")
            + (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erinnerung) ? " !" : "");

        /// <summary>
        /// Long form of Anforderungsart, with the same precedence: "Löschung", or
        /// "Erstaufforderung"/"Nachmeldung" optionally followed by " mit Erinnerung".
        /// </summary>
        public string AnforderungsartTooltip =>
            Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ausgeschlossen) ? "Löschung" :
           ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erstanzeige) ? "Erstaufforderung" : "Nachmeldung")
           + (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erinnerung) ? " mit Erinnerung" : ""));

        /// <summary>
        /// True once the sent flag is set. IsReadOnly uses the same test for EMAW billings.
        /// </summary>
        public bool Gesendet => Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet);

        /// <summary>
        /// Picks the single highest-ranked flag for the status icon. The checks run in order:
        /// ignored (shown as Ausgeschlossen if that is also set), done, ordered, confirmation
        /// received, OK, sent, corrected, complained, first notice, reminder.
        /// </summary>
        public Raldero.Types.Enums.AghAbrechnungTnStatus StatusSymbol
        {
            get
            {
                // Ausgeschlossen without Tn_Ignoriert is not handled here and falls through to the
                // later checks.
                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert))
                    return Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ausgeschlossen) ? Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ausgeschlossen : Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlungsbestätigung_Erhalten))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlungsbestätigung_Erhalten;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_OK))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_OK;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Korrigiert))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Korrigiert;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Beanstandet))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Beanstandet;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erstanzeige))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erstanzeige;

                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erinnerung))
                    return Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erinnerung;

                // No known flag set: the empty enum value tells the view that no symbol applies.
                return 0;
            }
        }

        /// <summary>
        /// Follows the same ranking as StatusSymbol, but has no texts for the two notice flags;
        /// those, and an empty status, fall to the default text.
        /// </summary>
        public string StatusSymbolTooltip
        {
            get
            {
                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert))
                    return Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ausgeschlossen) ? "Tn wurde aus EMAW gelöscht" : "Tn wird nicht abgerechnet";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Erledigt)))
                    return "Auszahlung an Tn durchgeführt";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlung_Auftrag)))
                    return "Auszahlung an Tn angewiesen";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Auszahlungsbestätigung_Erhalten)))
                    return "Auszahlungsbestätigung erhalten";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_OK)))
                    return "Abrechnung ohne Beanstandung";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet)))
                    return "Abrechnung gesendet";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Korrigiert)))
                    return "Abrechnung korrigiert";

                if ((Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Beanstandet)))
                    return "Abrechnung beanstandet";

                return "Abrechnung angefordert";
            }
        }

        /// <summary>
        /// EMAW billings lock once the sent flag is set; other billings lock when the parent month
        /// is Erledigt. Parent must not be null here, because it is dereferenced directly.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return Parent.IsEmawAbrechnung
                    ? Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet)
                    : Parent.Status == Raldero.Types.Enums.AGHMonatsabrechnungStatus.Erledigt;
            }
        }

        /// <summary>
        /// The participant data passed in the constructor. The private setter keeps it fixed after
        /// construction.
        /// </summary>
        public AghTnModel TnData
        {
            get { return GetValue<AghTnModel>("TnData"); }
            private set { SetValue(value, "TnData"); }
        }





        /// <summary>
        /// Highlights a reminder in gold only while the billing has not yet been sent; otherwise
        /// transparent.
        /// </summary>
        public Brush AnforderungsartFarbe
        {
            get
            {
                if (Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Meldung_Erinnerung) && !Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Abrechnung_Gesendet))
                    return Brushes.Gold;

                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// The setter toggles only the Tn_Ignoriert bit and goes through Status, so StatusSymbol
        /// and the tooltip refresh automatically.
        /// </summary>
        public bool IsIgnored
        {
            get { return Status.HasFlag(Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert); }
            set { Status = value ? Status | Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert : Status & ~Raldero.Types.Enums.AghAbrechnungTnStatus.Tn_Ignoriert; }
        }

        /// <summary>
        /// The ignore control is shown only while the row is editable, and it follows IsReadOnly,
        /// so it needs a non-null Parent.
        /// </summary>
        public Visibility IgnoreVisbility
        {
            get { return IsReadOnly == false ? Visibility.Visible : Visibility.Collapsed; }
        }

        #endregion

        #endregion

        #region Methoden

        #region Schreiben und Lesen

        /// <summary>
        /// Loads every persisted field into the value store through the setters, so the clamps and
        /// the EMAW gate on AuszahlungTnT, AuszahlungTnStunden and AuszahlungFK apply on load as
        /// well. Without an EMAW billing, a stored AuszahlungTnT of 35 arrives as 30.
        /// </summary>
        public override void ReadValues(data.EntityClasses.AghAbrechnungenTn Item)
        {
            if (Item == null)
                throw new ArgumentNullException("Item");

            // The entity stores an int and the view model works with decimal, so the value is
            // widened here and narrowed again in WriteValues.
            AnerkannteTeilnahmetage = Item.AnerkannteTeilnahmetage != null ? (decimal?)Item.AnerkannteTeilnahmetage : null;
            Anwesenheitstage = Item.Anwesenheitstage;
            AuszahlungFK = Item.AuszahlungFK;
            AuszahlungGesamt = Item.AuszahlungGesamt;
            AuszahlungMAE = Item.AuszahlungMAE;
            AuszahlungMKP = Item.AuszahlungMKP;
            // The entity keeps payout hours as double; converting to decimal lets the rounding in
            // AuszahlungMAEKalk work on exact decimal values.
            AuszahlungTnStunden = Item.AuszahlungTnStunden != null ? (decimal?)Item.AuszahlungTnStunden : null;
            AuszahlungTnT = Item.AuszahlungTnT;
            FahrkostenIndividuell = Item.FahrkostenIndividuell;
            FahrkostenMonatlich = Item.FahrkostenMonatlich;
            FehltageEntschuldigt = Item.FehltageEntschuldigt;
            FehltageUnentschuldigt = Item.FehltageUnentschuldigt;
            MaeProStunde = Item.MaeProStunde;
            Praktikumstage = Item.Praktikumstage;
            Programm = Item.Programm;
            Qualifizierungstage = Item.Qualifizierungstage;
            // A null entity status becomes the empty flag set, so the flag tests always have a
            // value to work on.
            Status = (Raldero.Types.Enums.AghAbrechnungTnStatus?)Item.Status ?? 0;
            Teilnahmetage = Item.Teilnahmetage;
            Teilnahmezeitraum = Item.Teilnahmezeitraum;
            TnStundenMonatlich = Item.TnStundenMonatlich;
            TnStundenWöchentlich = Item.TnStundenWöchentlich;
            TnTage = Item.TnTage;
            Urlaubstage = Item.Urlaubstage;
            VorabAusgezahlt = Item.VorabAusgezahlt;
            VorabAuszahlungsdatum = Item.VorabAuszahlungsdatum;
            VorabBemerkung = Item.VorabBemerkung;
            AuszahlungBestätigtAm = Item.AuszahlungBestätigtAm;
            // Wraps the raw entity data in a new TechDatenType instance on every read.
            TechDaten = new TechDatenType(Item.TechDaten);
            Eigenschaften = Item.EnhancedProps;
        }

        /// <summary>
        /// Copies the edited values back to the entity, assigning a field only when it differs. In
        /// multi-edit mode it returns before the null check, so nothing is written and a null Item
        /// does not throw.
        /// </summary>
        public override void WriteValues(data.EntityClasses.AghAbrechnungenTn Item)
        {
            if (IsMultiEdit)
                return;

            if (Item == null)
                throw new ArgumentNullException("Item");

            // The comparison casts the decimal to int first, so 2.5 against a stored 2 counts as
            // equal and is not written. When a write does happen, the fraction is truncated.
            if (!Equals((int?)AnerkannteTeilnahmetage, Item.AnerkannteTeilnahmetage))
                Item.AnerkannteTeilnahmetage = AnerkannteTeilnahmetage != null ? (int?)AnerkannteTeilnahmetage : null;
            if (!Equals(Anwesenheitstage, Item.Anwesenheitstage))
                Item.Anwesenheitstage = Anwesenheitstage;
            if (!Equals(AuszahlungFK, Item.AuszahlungFK))
                Item.AuszahlungFK = AuszahlungFK;
            if (!Equals(AuszahlungGesamt, Item.AuszahlungGesamt))
                Item.AuszahlungGesamt = AuszahlungGesamt;
            if (!Equals(AuszahlungMAE, Item.AuszahlungMAE))
                Item.AuszahlungMAE = AuszahlungMAE;
            if (!Equals(AuszahlungMKP, Item.AuszahlungMKP))
                Item.AuszahlungMKP = AuszahlungMKP;
            // Payout hours go back as double. The getter's fallback to TnStundenMonatlich means an
            // empty payout field is saved as the monthly hours.
            if (!Equals(AuszahlungTnStunden, Item.AuszahlungTnStunden != null ? (decimal?)Item.AuszahlungTnStunden : null))
                Item.AuszahlungTnStunden = AuszahlungTnStunden != null ? (double?)AuszahlungTnStunden : null;
            // The getter returns TntBerechnung when nothing was entered, so saving stores the
            // computed day count. For example, 20 Teilnahmetage with no override saves 20.
            if (!Equals(AuszahlungTnT, Item.AuszahlungTnT))
                Item.AuszahlungTnT = AuszahlungTnT;
            if (!Equals(FahrkostenIndividuell, Item.FahrkostenIndividuell))
                Item.FahrkostenIndividuell = FahrkostenIndividuell;
            if (!Equals(FahrkostenMonatlich, Item.FahrkostenMonatlich))
                Item.FahrkostenMonatlich = FahrkostenMonatlich;
            if (!Equals(FehltageEntschuldigt, Item.FehltageEntschuldigt))
                Item.FehltageEntschuldigt = FehltageEntschuldigt;
            if (!Equals(FehltageUnentschuldigt, Item.FehltageUnentschuldigt))
                Item.FehltageUnentschuldigt = FehltageUnentschuldigt;
            if (!Equals(MaeProStunde, Item.MaeProStunde))
                Item.MaeProStunde = MaeProStunde;
            if (!Equals(Praktikumstage, Item.Praktikumstage))
                Item.Praktikumstage = Praktikumstage;
            if (!Equals(Programm, Item.Programm))
                Item.Programm = Programm;
            if (!Equals(Qualifizierungstage, Item.Qualifizierungstage))
                Item.Qualifizierungstage = Qualifizierungstage;
            // A null entity status is compared as 0, so an empty Status leaves a null entity
            // status untouched instead of writing 0.
            if (!Equals(Status, (Raldero.Types.Enums.AghAbrechnungTnStatus)Item.Status.GetValueOrDefault()))
                Item.Status = (int)Status;
            if (!Equals(Teilnahmetage, Item.Teilnahmetage))
                Item.Teilnahmetage = Teilnahmetage;
            if (!Equals(Teilnahmezeitraum, Item.Teilnahmezeitraum))
                Item.Teilnahmezeitraum = Teilnahmezeitraum;
            if (!Equals(TnStundenMonatlich, Item.TnStundenMonatlich))
                Item.TnStundenMonatlich = TnStundenMonatlich;
            if (!Equals(TnStundenWöchentlich, Item.TnStundenWöchentlich))
                Item.TnStundenWöchentlich = TnStundenWöchentlich;
            if (!Equals(TnTage, Item.TnTage))
                Item.TnTage = TnTage;
            if (!Equals(Urlaubstage, Item.Urlaubstage))
                Item.Urlaubstage = Urlaubstage;
            if (!Equals(VorabAusgezahlt, Item.VorabAusgezahlt))
                Item.VorabAusgezahlt = VorabAusgezahlt;
            if (!Equals(VorabAuszahlungsdatum, Item.VorabAuszahlungsdatum))
                Item.VorabAuszahlungsdatum = VorabAuszahlungsdatum;
            if (!Equals(VorabBemerkung, Item.VorabBemerkung))
                Item.VorabBemerkung = VorabBemerkung;
            if (!Equals(AuszahlungBestätigtAm, Item.AuszahlungBestätigtAm))
                Item.AuszahlungBestätigtAm = AuszahlungBestätigtAm;
            // The enhanced properties are written on every save, without the equality check used
            // above.
            data.EnhancedProperties.PropertyManager.SetPropertyString(Item, Eigenschaften);

            // TechDaten are written last through the shared helper, after all plain fields.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Tells the shared logic that TechDaten are handled, matching the TechDaten read in
        /// ReadValues and the WriteTechDaten call in WriteValues.
        /// </summary>
        public override bool SupportsTechDaten
        {
            get
            {
                return true;
            }
        }

        #endregion

        #endregion

        #region Hilfsklassen

        /// <summary>
        /// Plain carrier for the expected values and error state of one participant's billing. Its
        /// fields mirror the Discrepancy properties of the outer class, and it has no logic of its
        /// own.
        /// </summary>
        public class AnwesenheitDiscrepancyHelper
        {
            public double? TnStundenMonatlich;
            public decimal? MaeProStunde;
            public int? Anwesenheitstage;
            public int? FehltageEntschuldigt;
            public int? FehltageUnentschuldigt;
            public int? Urlaubstage;
            public int? Teilnahmetage;
            /// <summary>
            /// internal, unlike the other value fields, so it can only be set from within the same
            /// assembly.
            /// </summary>
            internal double TnStundenWöchentlich;

            /// <summary>
            /// Whole number of calendar days, matching DiscrepancyKalendertage on the outer class.
            /// </summary>
            public int Kalendertage { get; set; }

            public ZeitraumType Abrechnungszeitraum { get; set; }

            public ZeitraumType Teilnahmezeitraum { get; set; }

            public string TnName;

            public int AbrechnungTnID;

            /// <summary>
            /// Holds one error code rather than a combination. The values run 0 to 8 and are not
            /// bit values, so they cannot be combined as flags.
            /// </summary>
            public ErrorStates ErrorState;

            public bool HasDiscrepancy;

            /// <summary>
            /// Each member carries a short label and a longer description through Display2 for
            /// display. None = 0 is the default, so a newly created helper starts without an error.
            /// </summary>
            public enum ErrorStates
            {
                [Display2("Keine Diskrepanz", "Alle Werte scheinen in Ordnung zu sein.")]
                None = 0,
                [Display2("Tn-Zeitraum", "Der Teilnahmezeitraum fehlt, ist unvollständig oder fehlerhaft.")]
                TnZeitraumNull = 1,
                [Display2("Aw-Tage", "Die Anwesenheitstage stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffAnwesenheitstage = 2,
                [Display2("Entschuldigt-Tage", "Die entschuldigten Tage stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffFehltageEntschuldigt = 3,
                [Display2("Unentschuldigt-Tage", "Die unentschuldigten Tage stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffFehltageUnentschuldigt = 4,
                [Display2("Urlaubstage", "Die Urlaubstage stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffUrlaubstage = 5,
                [Display2("Tn-Tage", "Die Teilnahmetage stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffTeilnahmetage = 6,
                [Display2("Tn-Stunden", "Die monatlichen Tn-Stunden stimmen nicht mit den Daten der Anwesenheitsliste überein.")]
                DiffTnStundenMonatlich = 7,
                [Display2("Tn-Stunden", "Die Mehraufwandsentschädigung ist unterschiedlich zu den Angaben in den Tn- oder Auftragsstammdaten.")]
                DiffMaeProStunde = 8,
            }
        }

        #endregion
    }
}
