/*
 * View model for one vocational training record that mirrors a BerufsdatenAusbildungen entity in
 * observable properties and derives display values from them. ReadValues copies entity fields into
 * properties. Assigning a property that has a change callback runs a Refresh method, which
 * recomputes a dependent visibility, a display text or the inherited Bezeichnung. WriteValues
 * copies the properties back and assigns only the fields that differ. Both methods end with
 * ResetChangeTracker, and SetDefaultValues, run from the base constructors, computes every derived
 * value once so bindings start consistent.
 */
using System;
using System.Windows;
using Raldero.Components.Extensions;
using Raldero.Enums;
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// Adds training-specific fields to the shared Berufsdaten properties; the inherited
    /// Bezeichnung is not loaded from the entity here but follows Ausbildungsberuf.
    /// </summary>
    public class BerufsdatenAusbildungViewModel : BerufsdatenViewModelBase<BerufsdatenAusbildungen>
    {
        #region Ctor

        // ------------------------------------------------------------------
        public BerufsdatenAusbildungViewModel()
        {
        } // BerufsdatenAusbildungViewModel

        // ------------------------------------------------------------------
        public BerufsdatenAusbildungViewModel(BerufsdatenAusbildungen DbItem) :base(DbItem)
        {
        } // BerufsdatenAusbildungViewModel
        #endregion // Ctor
        #region Properties

        // ------------------------------------------------------------------
        public DateTime? Abschlussdatum
        {
            get { return GetValue<DateTime?>(nameof(Abschlussdatum)); }
            set { SetValue(value); }
        } // Abschlussdatum

        // ------------------------------------------------------------------
        public string Ausbildungsberuf
        {
            get { return GetValue<string>(nameof(Ausbildungsberuf)); }
            // The callback copies the new value into Bezeichnung, so after each assignment the
            // inherited title equals the training occupation.
            set { SetValue(value, OnAusbildungsberufChanged);}
        } // Ausbildungsberuf

        // ------------------------------------------------------------------
        public string Abschluss
        {
            get { return GetValue<string>(nameof(Abschluss)); }
            // Like EintragungNr, EintragungInstitut and DKZ, this string field recomputes its
            // matching Visibility property in its callback, and whitespace-only text counts as
            // empty.
            set { SetValue(value, OnAbschlussChanged); }
        } // Abschluss

        // ------------------------------------------------------------------
        public string EintragungNr
        {
            get { return GetValue<string>(nameof(EintragungNr)); }
            set { SetValue(value, OnEintragungNrChanged); }
        } // EintragungNr

        // ------------------------------------------------------------------
        public string EintragungInstitut
        {
            get { return GetValue<string>(nameof(EintragungInstitut)); }
            set { SetValue(value, OnEintragungInstitutChanged); }
        } // EintragungInstitut

        // ------------------------------------------------------------------
        public string DKZ
        {
            get { return GetValue<string>(nameof(DKZ)); }
            set { SetValue(value, OnDKZChanged); }
        } // DKZ

        // ------------------------------------------------------------------
        public int? AnsprechpartnerBetriebID
        {
            // The callback recomputes AnsprechpartnerBetriebVisibility from the ID alone, not from
            // whether AnsprechpartnerBetrieb holds a view model.
            get { return GetValue<int?>(nameof(AnsprechpartnerBetriebID)); }
            set { SetValue(value, OnAnsprechpartnerBetriebIDChanged); }
        } // AnsprechpartnerBetriebID

        // ------------------------------------------------------------------
        public bool IstAktuell
        {
            get { return GetValue<bool>(nameof(IstAktuell)); }
            // Drives two derived values at once: IstAktuellVisibility and its negation
            // IstNichtAktuell.
            set { SetValue(value, OnIstAktuellChanged); }
        } //  IstAktuell

        // ------------------------------------------------------------------
        public bool IstNichtAktuell
        {
            get { return GetValue<bool>(nameof(IstNichtAktuell)); }
            // Private setter, written only by RefreshIstNichtAktuell, so it stays the inverse of
            // IstAktuell for bindings that need the negated flag.
            private set { SetValue(value); }
        } // IstNichtAktuell

        // ------------------------------------------------------------------
        public Ausbildungsform? Ausbildungsform
        {
            get { return GetValue<Ausbildungsform?>(nameof(Ausbildungsform)); }
            // Nullable; null means no form is chosen and makes AusbildungsformDisplayText null.
            set { SetValue(value, OnAusbildungsformChanged); }
        } // Ausbildungsform

        // ------------------------------------------------------------------
        public string AusbildungsformDisplayText
        {
            get { return GetValue<string>(nameof(AusbildungsformDisplayText)); }
            private set { SetValue(value); }
        } // AusbildungsformDisplayText

        // ------------------------------------------------------------------
        public int? AusbildungsbetriebID
        {
            get { return GetValue<int?>(nameof(AusbildungsbetriebID)); }
            // The same null-or-zero rule as for AnsprechpartnerBetriebID decides
            // AusbildungsbetriebVisibility.
            set { SetValue(value, OnAusbildungsbetriebIDChanged); }
        } // AusbildungsbetriebID

        // ------------------------------------------------------------------
        public int? TeilnahmeverlaufID
        {
            get { return GetValue<int?>(nameof(TeilnahmeverlaufID)); }
            // Plain value without a callback, carried through ReadValues and WriteValues
            // unchanged.
            set { SetValue(value); }
        } // TeilnahmeverlaufID

        // ------------------------------------------------------------------
        public AusbildungenStatus Status
        {
            get { return GetValue<AusbildungenStatus>(nameof(Status)); }
            // The callback rebuilds StatusDisplayText from the description of the enum member.
            set { SetValue(value, OnStatusChanged); }
        } // Status

        // ------------------------------------------------------------------
        public string StatusDisplayText
        {
            get { return GetValue<string>(nameof(StatusDisplayText)); }
            // The setter is public, but RefreshStatusDisplayText overwrites this text whenever
            // Status changes.
            set { SetValue(value); }
        } // StatusDisplayText

        // ------------------------------------------------------------------
        public int? AkademischerAbschlussID
        {
            get { return GetValue<int?>(nameof(AkademischerAbschlussID)); }
            set { SetValue(value, OnAkademischerAbschlussIDChanged); }
        } // AkademischerAbschlussID

        // ------------------------------------------------------------------
        public string AkademischerAbschlussBezeichnung
        {
            get { return GetValue<string>(nameof(AkademischerAbschlussBezeichnung)); }
            // Filled only by ReadValues from the related entity; assigning AkademischerAbschlussID
            // afterwards does not update it, and WriteValues never writes it.
            set { SetValue(value); }
        } // AkademischerAbschlussBezeichnung

        // ------------------------------------------------------------------
        public KontaktViewModel Ausbildungsbetrieb
        {
            get { return GetValue<KontaktViewModel>(nameof(Ausbildungsbetrieb)); }
            // Built in ReadValues from the related company entity and not written back; the entity
            // keeps its link through AusbildungsbetriebID only.
            set { SetValue(value); }
        } // Ausbildungsbetrieb

        // ------------------------------------------------------------------
        public AnsprechpartnerViewModel AnsprechpartnerBetrieb
        {
            get { return GetValue<AnsprechpartnerViewModel>(nameof(AnsprechpartnerBetrieb)); }
            // Built in ReadValues from the related contact entity and not written back;
            // WriteValues stores only AnsprechpartnerBetriebID.
            set { SetValue(value); }
        } // AnsprechpartnerBetrieb

        /* Visibility */

        // ------------------------------------------------------------------
        public Visibility IstAktuellVisibility
        {
            // Private setter; follows IstAktuell through the plain ToVisibility mapping, not the
            // reversed one the empty-value checks use.
            get { return GetValue<Visibility>(nameof(IstAktuellVisibility)); }
            private set { SetValue(value); }
        } // IstAktuellVisibility

        // ------------------------------------------------------------------
        public Visibility EintragungInstitutVisibility
        {
            // This and the other Visibility properties below have public setters, but their
            // Refresh methods overwrite them whenever the source field changes.
            get { return GetValue<Visibility>(nameof(EintragungInstitutVisibility)); }
            set { SetValue(value); }
        } // EintragungInstitutVisibility

        // ------------------------------------------------------------------
        public Visibility DKZVisibility
        {
            get { return GetValue<Visibility>(nameof(DKZVisibility)); }
            set { SetValue(value); }
        } // DKZVisibility

        // ------------------------------------------------------------------
        public Visibility EintragungNrVisibility
        {
            get { return GetValue<Visibility>(nameof(EintragungNrVisibility)); }
            set { SetValue(value); }
        } // EintragungNrVisibility

        // ------------------------------------------------------------------
        public Visibility AusbildungsbetriebVisibility
        {
            get { return GetValue<Visibility>(nameof(AusbildungsbetriebVisibility)); }
            set { SetValue(value); }
        } // AusbildungsbetriebVisibility

        // ------------------------------------------------------------------
        public Visibility AnsprechpartnerBetriebVisibility
        {
            get { return GetValue<Visibility>(nameof(AnsprechpartnerBetriebVisibility)); }
            set { SetValue(value); }
        } // AnsprechpartnerBetriebVisibility

        // ------------------------------------------------------------------
        public Visibility AbschlussVisibility
        {
            get { return GetValue<Visibility>(nameof(AbschlussVisibility)); }
            set { SetValue(value); }
        } // AbschlussVisibility

        // ------------------------------------------------------------------
        public Visibility AkademischerAbschlussVisibility
        {
            get { return GetValue<Visibility>(nameof(AkademischerAbschlussVisibility)); }
            set { SetValue(value); }
        } // AkademischerAbschlussVisibility
        #endregion // Properties
        #region Public methods

        // ------------------------------------------------------------------
        public override void ReadValues(BerufsdatenAusbildungen Item)
        {
            // Properties

            Abschluss = Item.Abschluss;
            // Each assignment runs that property's change callback, so derived visibilities and
            // texts are current when the method returns without a separate refresh pass.
            AkademischerAbschlussID = Item.AkademischerAbschlussID;
            // The name comes from the related entity only when the ID is set; with no ID it
            // becomes string.Empty rather than null.
            AkademischerAbschlussBezeichnung = Item.AkademischerAbschlussID == null
                ? string.Empty
                : Item.AkademischerAbschluss.Bezeichnung;

            AnsprechpartnerBetriebID = Item.AnsprechpartnerBetriebID;
            // Null when the entity has no related contact person, otherwise a new view model
            // wrapping it.
            AnsprechpartnerBetrieb = Item.AnsprechpartnerBetrieb == null
                ? null
                : new AnsprechpartnerViewModel(Item.AnsprechpartnerBetrieb);

            // Also updates Bezeichnung through OnAusbildungsberufChanged.
            Ausbildungsberuf = Item.Ausbildungsberuf;

            AusbildungsbetriebID = Item.AusbildungsbetriebID;
            // Unlike AnsprechpartnerBetrieb above, the test here is on the ID, not on the related
            // entity object.
            Ausbildungsbetrieb = Item.AusbildungsbetriebID == null ? null : new KontaktViewModel(Item.Ausbildungsbetrieb);

            // The stored nullable integer is cast straight to the nullable enum, so a stored null
            // stays null.
            Ausbildungsform = (Ausbildungsform?) Item.Ausbildungsform;
            Bemerkungen = Item.Bemerkungen;

            BerufsdatenTeilnehmerID = Item.BerufsdatenTeilnehmerID;

            DKZ = Item.DKZ;

            EintragungInstitut = Item.EintragungInstitut;
            EintragungNr = Item.EintragungNr;

            ID = Item.ID;
            IstAktuell = Item.IstAktuell;

            // Stored as an integer and cast without a range check, so an integer with no named
            // member still becomes an AusbildungsenStatus value.
            Status = (AusbildungenStatus) Item.Status;

            TeilnahmeverlaufID = Item.TeilnahmeverlaufID;

            // Wraps the entity's period in a new ZeitraumType instance instead of assigning the
            // entity's own object.
            Zeitraum = new ZeitraumType(Item.Zeitraum);
            // A fresh TechDatenType is created first and then filled from the entity, since
            // WriteTechDaten copies from its second argument into its first.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            // Called last, after every property has been assigned, so the tracker is reset against
            // the fully loaded values.
            ResetChangeTracker();
        } // ReadValues

        // ------------------------------------------------------------------
        public override void WriteValues(BerufsdatenAusbildungen Item)
        {
            // Properties

            if (!string.Equals(Item.DKZ, DKZ))
                Item.DKZ = DKZ;
           
            // Each field is assigned only when it differs from the entity's current value;
            // string.Equals treats two nulls as equal, and null versus an empty string as
            // different.
            if (!string.Equals(Item.EintragungInstitut, EintragungInstitut))
                Item.EintragungInstitut = EintragungInstitut;

            if (!string.Equals(Item.Abschluss, Abschluss))
                Item.Abschluss = Abschluss;

            if (!string.Equals(Item.Ausbildungsberuf, Ausbildungsberuf))
                Item.Ausbildungsberuf = Ausbildungsberuf;

            if (!string.Equals(Item.EintragungNr, EintragungNr))
                Item.EintragungNr = EintragungNr;

            if (!string.Equals(Item.Bemerkungen, Bemerkungen))
                Item.Bemerkungen = Bemerkungen;

            // Nullable IDs compare through Nullable<T>.Equals, so null equals null while null and
            // 0 are different.
            if (!Item.AkademischerAbschlussID.Equals(AkademischerAbschlussID))
                Item.AkademischerAbschlussID = AkademischerAbschlussID;

            if (!Item.AnsprechpartnerBetriebID.Equals(AnsprechpartnerBetriebID))
                Item.AnsprechpartnerBetriebID = AnsprechpartnerBetriebID;

            if (!Item.AusbildungsbetriebID.Equals(AusbildungsbetriebID))
                Item.AusbildungsbetriebID = AusbildungsbetriebID;

            // The enum is turned into its integer for both comparison and storage, and a null form
            // writes null; for example, a form whose underlying value is 2 is compared and stored
            // as 2.
            if (!Item.Ausbildungsform.Equals(Ausbildungsform == null ? (int?)null : (int)Ausbildungsform))
                Item.Ausbildungsform = Ausbildungsform == null ? (int?)null : (int)Ausbildungsform;

            if (!Item.BerufsdatenTeilnehmerID.Equals(BerufsdatenTeilnehmerID))
                Item.BerufsdatenTeilnehmerID = BerufsdatenTeilnehmerID;

            // Only IstAktuell itself goes back to the entity; IstNichtAktuell and the visibilities
            // exist only in the view model.
            if (!Item.IstAktuell.Equals(IstAktuell))
                Item.IstAktuell = IstAktuell;

            // Written back as the enum's integer value, the reverse of the cast in ReadValues.
            if (!Item.Status.Equals(Status))
                Item.Status = (int) Status;

            if (!Item.TeilnahmeverlaufID.Equals(TeilnahmeverlaufID))
                Item.TeilnahmeverlaufID = TeilnahmeverlaufID;

            // The static Equals tolerates null on either side, and the entity receives a new
            // ZeitraumType instance rather than the view model's own object.
            if (!Equals(Item.Zeitraum, Zeitraum))
                Item.Zeitraum = new ZeitraumType(Zeitraum);
            
            // Direction is reversed from ReadValues: the view model's TechDaten is copied into the
            // entity's.
            WriteTechDaten(Item.TechDaten, TechDaten);
            // Reset after writing, so the tracker starts again from the values just stored in the
            // entity.
            ResetChangeTracker();
        } // WriteValues
        #endregion // Public methods
        #region Notification

        // ------------------------------------------------------------------
        private void OnIstAktuellChanged(bool oldValue)
        {
            // Both values derived from IstAktuell are refreshed together so they cannot disagree.
            RefreshIstAktuellVisibility();
            RefreshIstNichtAktuell();
        } // OnIstAktuellChanged

        // ------------------------------------------------------------------
        private void OnAusbildungsformChanged(Ausbildungsform? oldValue)
        {
            RefreshAusbildungsformDisplayText();
        } // OnAusbildungsformChanged

        // ------------------------------------------------------------------
        private void OnEintragungInstitutChanged(string oldValue)
        {
            RefreshEintragungInstitutVisibility();
        } // OnEintragungInstitutChanged

        // ------------------------------------------------------------------
        private void OnDKZChanged(string oldValue)
        {
            RefreshDKZVisibility();
        } // OnDKZChanged

        // ------------------------------------------------------------------
        private void OnEintragungNrChanged(string oldValue)
        {
            RefreshEintragungNrVisibility();
        } // OnEintragungNrChanged

        // ------------------------------------------------------------------
        private void OnStatusChanged(AusbildungenStatus oldValue)
        {
            RefreshStatusDisplayText();
        } // OnStatusChanged

        // ------------------------------------------------------------------
        private void OnAusbildungsbetriebIDChanged(int? oldValue)
        {
            RefreshAusbildungsbetriebVisibility();
        } // OnAusbildungsbetriebIDChanged

        // ------------------------------------------------------------------
        private void OnAnsprechpartnerBetriebIDChanged(int? oldValue)
        {
            RefreshAnsprechpartnerBetriebVisibility();
        }// OnAnsprechpartnerBetriebIDChanged

        // ------------------------------------------------------------------
        private void OnAbschlussChanged(string oldValue)
        {
            RefreshAbschlussVisibility();
        } // OnAbschlussChanged

        // ------------------------------------------------------------------
        private void OnAkademischerAbschlussIDChanged(int? oldValue)
        {
            RefreshAkademischerAbschlussVisibility();
        } // OnAkademischerAbschlussIDChanged

        // ------------------------------------------------------------------
        private void OnAusbildungsberufChanged(string oldValue)
        {
            // Keeps the inherited Bezeichnung equal to the training occupation.
            RefreshBezeichnung();
        } // OnAusbildungsberufChanged
        #endregion // Notification
        #region Initialisation

        // ------------------------------------------------------------------
        protected override void SetDefaultValues()
        {
            // Runs from the base constructors, before this class's constructor body, so it derives
            // values from whatever the properties hold then. The base call computes
            // ZeitraumDisplayText and BemerkungenVisibility, and the calls below compute every
            // value this class derives.
            base.SetDefaultValues();
            RefreshBezeichnung();
            RefreshIstNichtAktuell();
            RefreshIstAktuellVisibility();
            RefreshAusbildungsformDisplayText();
            RefreshEintragungInstitutVisibility();
            RefreshDKZVisibility();
            RefreshEintragungNrVisibility();
            RefreshStatusDisplayText();
            RefreshAusbildungsbetriebVisibility();
            RefreshAnsprechpartnerBetriebVisibility();
            RefreshAbschlussVisibility();
            RefreshAkademischerAbschlussVisibility();
        } // SetDefaultValues
        #endregion // Initialisation
        #region Private methods

        // ------------------------------------------------------------------
        private void RefreshBezeichnung()
        {
            Bezeichnung = Ausbildungsberuf;
        } // RefreshBezeichnung

        // ------------------------------------------------------------------
        private void RefreshAkademischerAbschlussVisibility()
        {
            // Null and 0 both count as no degree and give the same visibility; any other ID, such
            // as 5, gives the opposite one.
            AkademischerAbschlussVisibility = (!AkademischerAbschlussID.HasValue ||
                                               AkademischerAbschlussID.Value == 0).ToVisibilityReverse();
        } // RefreshAkademischerAbschlussVisibility

        // ------------------------------------------------------------------
        private void RefreshAbschlussVisibility()
        {
            // Whitespace-only text counts like null or empty, so "  " and null give the same
            // visibility.
            AbschlussVisibility = string.IsNullOrWhiteSpace(Abschluss).ToVisibilityReverse();
        } // RefreshAbschlussVisibility

        // ------------------------------------------------------------------
        private void RefreshAnsprechpartnerBetriebVisibility()
        {
            // Null and 0 both count as no contact person.
            AnsprechpartnerBetriebVisibility =
                (!AnsprechpartnerBetriebID.HasValue || AnsprechpartnerBetriebID.Value == 0).ToVisibilityReverse();
        } // RefreshAnsprechpartnerBetriebVisibility

        // ------------------------------------------------------------------
        private void RefreshAusbildungsbetriebVisibility()
        {
            // Null and 0 both count as no training company.
            AusbildungsbetriebVisibility =
                (!AusbildungsbetriebID.HasValue || AusbildungsbetriebID.Value == 0).ToVisibilityReverse();
        } // RefreshAusbildungsbetriebVisibility

        // ------------------------------------------------------------------
        private void RefreshStatusDisplayText()
        {
            // Uses the member's description, whereas Ausbildungsform uses its display name through
            // GetDisplayName.
            StatusDisplayText = EnumHelper<AusbildungenStatus>.GetDescription(Status);
        } // RefreshStatusDisplayText

        // ------------------------------------------------------------------
        private void RefreshEintragungNrVisibility()
        {
            EintragungNrVisibility = String.IsNullOrWhiteSpace(EintragungNr).ToVisibilityReverse();
        } // RefreshEintragungNrVisibility

        // ------------------------------------------------------------------
        private void RefreshDKZVisibility()
        {
            DKZVisibility = String.IsNullOrWhiteSpace(DKZ).ToVisibilityReverse();
        } // RefreshDKZVisibility

        // ------------------------------------------------------------------
        private void RefreshEintragungInstitutVisibility()
        {
            EintragungInstitutVisibility = String.IsNullOrWhiteSpace(EintragungInstitut).ToVisibilityReverse();
        } // RefreshEintragungInstitutVisibility

        // ------------------------------------------------------------------
        private void RefreshIstNichtAktuell()
        {
            // The only writer of IstNichtAktuell.
            IstNichtAktuell = !IstAktuell;
        } // RefreshIstNichtAktuell

        // ------------------------------------------------------------------
        private void RefreshIstAktuellVisibility()
        {
            // The plain mapping, opposite to ToVisibilityReverse used for the empty-value checks.
            IstAktuellVisibility = IstAktuell.ToVisibility();
        } // RefreshIstAktuellVisibility

        // ------------------------------------------------------------------
        private void RefreshAusbildungsformDisplayText()
        {
            // Null when no form is set, so bindings receive no text instead of a display name.
            AusbildungsformDisplayText = Ausbildungsform != null
                ? EnumHelper<Ausbildungsform>.GetDisplayName(Ausbildungsform.Value)
                : null;
        } // RefreshAusbildungsformDisplayText
        #endregion // Private methods  
    } // BerufsdatenAusbildungViewModel
} // Priletra.life.Content.Personen.SchuleBeruf.ViewModels
