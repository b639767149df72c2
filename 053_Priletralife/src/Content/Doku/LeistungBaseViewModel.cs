/*
 * Wraps one Leistungen entity as an editable view model. Field values sit in the base class's
 * GetValue/SetValue store, and the constructor applies the parameters before reading the entity
 * in. Many derived properties feed the UI: visibility flags, editability and read-only reasons,
 * and duration totals in minutes, UE and hours, split into Ist and Soll by the sign of LbrAnzahl.
 * Dauer holds UE amounts as minutes and converts them through Parameters.UeMinutes. WriteValues
 * copies only changed fields back, then serializes the extra properties into Eigenschaften and
 * writes the tech data. Async helpers load selectable groups, product names and display entities,
 * and can create a group from a product.
 */
using Raldero.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;
namespace Priletra.life.Content.Doku {
    using Priletra.life.data.EnhancedProperties;
    using Raldero.Components.Extensions;
    using Priletra.connect.core.Manager;
    using Priletra.life.Content.Auftrag.Stammdaten;
    using Priletra.life.data;
    using Priletra.life.Infrastructure.Providers;
    using Priletra.life.Infrastructure.SqlServerManager;
    using Priletra.life.Infrastructure.TagSystem;
    using Priletra.life.Managers;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Serialization;


    public partial class LeistungBaseViewModel : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Leistungen> {
        /// <summary>
        /// When true, OnProduktIdChanged also calls CreateGroupFromProduktAsync after a product id
        /// is set, so choosing a product creates or selects a matching group.
        /// </summary>
        internal bool ApplyGroupFromProdukt;
        /// <summary>
        /// When set, CreateGroupFromProduktAsync first looks for a group with Quelle Unterricht and
        /// this QuelleID before creating one, and stamps a new group with it.
        /// </summary>
        internal int? UnterrichtId;
        /// <summary>
        /// Filled on the first GetProductVersion call from the Produkt at that moment and returned
        /// unchanged on every later call in this file.
        /// </summary>
        private ProductVersion _ProductVersion;
        /// <summary>
        /// Only when this flag is true can IsSourceTypeReadOnly return true.
        /// </summary>
        internal bool IsSourceTypeReadOnlyOverride;

        /// <summary>
        /// Supplies UeMinutes to DauerWert, group view models and Kontingent view models. When the
        /// parameterless constructor is used or null is passed, it stays null until ApplyParameters
        /// runs, so UE conversions cannot run before then.
        /// </summary>
        public LeistungParameters Parameters { get; set; }

        public LeistungBaseViewModel() { }

        /// <summary>
        /// Parameters are applied before ReadValues runs, so anything reading Parameters during the
        /// read already sees them. A null Parameters argument simply skips that step.
        /// </summary>
        public LeistungBaseViewModel(Priletra.life.data.EntityClasses.Leistungen OriginalItem, LeistungParameters Parameters) : base() {
            if (Parameters != null) {
                ApplyParameters(Parameters);
            }
            this.OriginalItem = OriginalItem;
            ReadValues(OriginalItem);
        }

        /// <summary>
        /// Also copies IsLbrActive into IsLbrVisible, whose setter re-announces LbrVisibility.
        /// </summary>
        internal void ApplyParameters(LeistungParameters Parameters) {
            this.Parameters = Parameters;
            IsLbrVisible = Parameters.IsLbrActive;
        }

        #region Properties für BindingControls
        /// <summary>
        /// Returns false at this level, and IsNotEmaw is its negation. A derived type can override
        /// it to change both.
        /// </summary>
        public virtual bool IsEmaw { get { return false; } }

        public virtual bool IsNotEmaw { get { return !IsEmaw; } }

        public Visibility HasIncorrectProductVisibility { get { return HasIncorrectProduct.ToVisibility(); } }
        /// <summary>
        /// The setter's callback re-announces HasIncorrectProductVisibility, because that value is
        /// computed from this flag.
        /// </summary>
        public bool HasIncorrectProduct {
            get { return GetValue<bool>(); }
            set {
                SetValue(value, () => {
                    RaisePropertyChanged(nameof(HasIncorrectProductVisibility));
                });
            }
        }

        /// <summary>
        /// Id 0 also keeps IsSourceTypeReadOnly false, so an unsaved record is never read-only
        /// because of its source.
        /// </summary>
        public int Id {
            get { return GetValue<int>(); }
            set {
                SetValue(value, OnIdChanged);
            }
        }
        /// <summary>
        /// ActionState is a getter-only virtual, so it is re-announced here for bindings whenever
        /// the id changes.
        /// </summary>
        private void OnIdChanged() {
            RaisePropertyChanged(nameof(ActionState));
        }

        public int? PersonId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value);
            }
        }

        public int? TeilnahmeverlaufId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value);
            }
        }

        public int? OriginalLeistungId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value);
            }
        }

        public int? AuftragId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value);
            }
        }


        #region Group List (for Klick&Klar)
        /// <summary>
        /// The groups the user can choose from. LoadGroupsAsync fills or extends this list, and
        /// CreateGroupFromProduktAsync replaces it. OnGruppeIdChanged looks up the selected id in
        /// it.
        /// </summary>
        public ObservableCollection<LeistungGroupViewModel> Gruppen {
            get { return GetValue<ObservableCollection<LeistungGroupViewModel>>(); }
            set {
                SetValue(value);
            }
        }
        #endregion

        #region Art
        public Raldero.Types.Enums.Leistungsart Art {
            get { return GetValue<Raldero.Types.Enums.Leistungsart>(); }
            set {
                // OnArtChanging can veto the change. When it returns false, the stored value and
                // the UI stay as they were.
                if (OnArtChanging(value)) {
                    SetValue(value, OnArtChanged);
                }
            }
        }

        /// <summary>
        /// A grouping key made of the Von and Bis dates, each formatted as yyyyMMdd and joined by a
        /// hyphen, then a colon and ProduktId. A null ProduktId leaves nothing after the colon.
        /// </summary>
        public string ProduktZeitraumGroup {
            get {
                return $"{Zeitraum.Von:yyyyMMdd}-{Zeitraum.Bis:yyyyMMdd}:{ProduktId}";
            }
        }

        public string ProduktZeitraumGroupText {
            get {
                // Prefers the product's Kurzbezeichnung and falls back to Bezeichnung when that is
                // null.
                if (Produkt != null) {
                    return $"{Zeitraum}: {Produkt.Kurzbezeichnung ?? Produkt.Bezeichnung}";
                }
                else {
                    return $"{Zeitraum}";
                }
            }
        }

        /// <summary>
        /// Only a switch to Reha with a fractional LbrAnzahl asks the user. Confirming rounds the
        /// count through LbrAnzahlInt, so 2.5 becomes 2 and 3.5 becomes 4 under the default to-even
        /// rounding. Declining returns false and the Art change is dropped.
        /// </summary>
        private bool OnArtChanging(Raldero.Types.Enums.Leistungsart value) {
            if (value == Raldero.Types.Enums.Leistungsart.Reha) {
                // The modulo test catches fractions of either sign. For example, -1.5 % 1 is -0.5,
                // which is not zero.
                if (LbrAnzahl != null && LbrAnzahl % 1 != 0) {
                    if (Raldero.Components.Dialogs.Msg.Show("Leistungen", "Leistungsart ändern",
                        "Es wurde eine Anzahl mit Dezimalstellen eingetragen.<br/><br/>" +
                        "Eine Reha-Leistung unterstützt allerdings nur Ganzzahlen.<br/><br/>Die Dezimalzahl wird im Folgenden zu einer Ganzzahl gerundet. " +
                        "Wollen Sie fortfahren?",
                        buttons: Raldero.Components.Dialogs.MsgButtons.YesNo, icon: Raldero.Components.Dialogs.MsgIcons.Question) != Raldero.Components.Dialogs.MsgResult.Yes) {
                        return false;
                    }
                    // The count is rounded before Art is stored, so the Reha value never exists
                    // alongside a fractional count.
                    LbrAnzahl = LbrAnzahlInt;
                }
            }
            return true;
        }
        private void OnArtChanged() {
        }

        #endregion

        public virtual string Bezeichnung {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum {
            get { return GetValue<Priletra.life.data.ValueTypeClasses.ZeitraumType>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Edits the Date of the current Zeitraum object in place instead of replacing Zeitraum,
        /// and re-announces only FixedDate.
        /// </summary>
        public DateTime? FixedDate {
            get { return Zeitraum.Date; }
            set { Zeitraum.Date = value; RaisePropertyChanged(nameof(FixedDate)); }
        }

        public Priletra.life.data.ValueTypeClasses.RelativerZeitraumType Dauer {
            get { return GetValue<Priletra.life.data.ValueTypeClasses.RelativerZeitraumType>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// For minutes or hours this returns Dauer.Wert as stored. For UE, Wert holds minutes and
        /// is divided by UeMinutes: with 45 minutes per UE, a Wert of 90 shows as 2. A null Wert
        /// shows as 0 in UE.
        /// </summary>
        public double? DauerWert {
            get {
                if (DauerEinheit != Raldero.Types.Enums.AufwandEinheiten.UE) {
                    return Dauer.Wert;
                }
                else {
                    return (Dauer.Wert ?? 0) / Parameters.UeMinutes;
                }
            }
            // The inverse of the getter: 2 UE with 45 minutes per UE is stored as 90. Nothing
            // happens when the converted value equals the current Wert. Otherwise Wert is changed
            // in place, mirrored into the store, and the duration is recalculated.
            set {
                double? newVal = null;
                if (value.HasValue) {
                    newVal = DauerEinheit != Raldero.Types.Enums.AufwandEinheiten.UE ? value.Value : value.Value * Parameters.UeMinutes;
                }

                if (!Equals(newVal, Dauer.Wert)) {
                    Dauer.Wert = newVal;
                    SetValue(newVal, nameof(DauerWert));
                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// Here lastVal is the requested unit mapped to ZeitraumEinheiten, with UE as null, and
        /// newVal is the unit currently stored in Dauer. Because UE amounts are kept as minutes,
        /// only moves to or from Stunden rescale Wert. For example, 1.5 hours switched to minutes
        /// or UE becomes 90, and 90 minutes or UE switched to hours becomes 1.5.
        /// </summary>
        public Raldero.Types.Enums.AufwandEinheiten DauerEinheit {
            get { return GetValue<Raldero.Types.Enums.AufwandEinheiten>(); }
            set {
                Raldero.Types.Enums.ZeitraumEinheiten? lastVal = ConvertEinheit(value);
                // Dauer.Einheit is a nullable int, so it is cast back to the enum. A null Einheit
                // stays null and stands for UE.
                Raldero.Types.Enums.ZeitraumEinheiten? newVal = Dauer.Einheit != null ? (Raldero.Types.Enums.ZeitraumEinheiten)Dauer.Einheit : (Raldero.Types.Enums.ZeitraumEinheiten?)null;
                if (!Equals(lastVal, newVal)) {
                    if (Dauer.Wert != null) {
                        if (lastVal == null || lastVal == Raldero.Types.Enums.ZeitraumEinheiten.Minuten) {
                            //Einheit Stunden -> wechsel auf min
                            if (newVal == Raldero.Types.Enums.ZeitraumEinheiten.Stunden) {
                                Dauer.Wert = Dauer.Wert * 60;
                            }
                        }
                        //Einheit min -> wechsel auf Stunden
                        else if (Dauer.Einheit == null || newVal == Raldero.Types.Enums.ZeitraumEinheiten.Minuten) {
                            Dauer.Wert = Dauer.Wert / 60;
                        }
                    }
                    // Stores the requested unit in Dauer, with UE kept as a null Einheit, matching
                    // how ConvertEinheit maps UE.
                    Dauer.Einheit = lastVal == null ? null : (int?)lastVal;
                    SetValue(value, nameof(DauerEinheit));
                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// CalculateDauer runs first, and then ValidateDauer checks the minute value. Both editable
        /// properties are then re-announced, because a unit change also changes the displayed
        /// DauerWert and the reverse.
        /// </summary>
        private void OnDauerChanged() {
            CalculateDauer();
            ValidateDauer();
            RaisePropertiesChanged(nameof(DauerWert), nameof(DauerEinheit));
        }

        /// <summary>
        /// Warns when the duration in minutes has a fraction beyond a 0.00001 tolerance. For
        /// example, 67.5 minutes warns and suggests 68, while 67.000001 passes silently. A null
        /// DauerMinuten never warns.
        /// </summary>
        private void ValidateDauer() {
            bool hasWarning = false;
            if (DauerMinuten != null) {
                double rounded = Math.Round(DauerMinuten.Value, 0);
                if (Math.Abs(DauerMinuten.Value - rounded) > 0.00001) {

                    // When the unit is already minutes there is no other unit to suggest, so
                    // automatic correction is not offered. For hours or UE, switching to rounded
                    // minutes is offered.
                    if (DauerEinheit == Raldero.Types.Enums.AufwandEinheiten.Minuten) {
                        ValueWarningText = $"Der von Ihnen erfasste Wert {DauerWert:N2} {DauerEinheit} enthält Bruchteile von Minuten. Dies verursacht Rundungsdifferenzen in der Abrechnung und sollte vermieden werden. Überprüfen Sie die Einheit und den Wert.";
                        CanValueAutoCorrection = false;
                    }
                    else {
                        ValueWarningText = $"Der von Ihnen erfasste Wert {DauerWert:N2} {DauerEinheit} entspricht {DauerMinuten:N2} Minuten. Bruchteile von Minuten verursachen Rundungsdifferenzen in der Abrechnung und sollten vermieden werden. Es wird empfohlen die Einheit auf Minuten umzustellen und den Wert {rounded:N0} zu erfassen.";
                        CanValueAutoCorrection = true;
                    }
                    hasWarning = true;
                }

            }
            // Cleared on every run without a fraction. ValueWarningText keeps its last text, and
            // visibility hides it.
            HasValueWarning = hasWarning;
        }

        /// <summary>
        /// Acts only for a current warning in a unit other than minutes. The rounded minutes are
        /// taken before the unit switch. The switch first rescales Wert, and DauerWert then
        /// overwrites it with the rounded whole number, which triggers validation again and clears
        /// the warning.
        /// </summary>
        public void AutocorrectValueWarning() {
            if (HasValueWarning && DauerEinheit != Raldero.Types.Enums.AufwandEinheiten.Minuten) {
                if (DauerMinuten != null) {
                    double rounded = Math.Round(DauerMinuten.Value, 0);
                    DauerEinheit = Raldero.Types.Enums.AufwandEinheiten.Minuten;
                    DauerWert = rounded;
                }
            }
        }

        public Visibility ShowWarningTextVisibility { get { return HasValueWarning.ToVisibility(); } }
        public Visibility ValueAutoCorrectionVisibility { get { return CanValueAutoCorrection.ToVisibility(); } }

        public string ValueWarningText {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public bool HasValueWarning {
            get { return GetValue<bool>(); }
            set { SetValue(value, HasHasValueWarningChanged); }
        }

        public bool CanValueAutoCorrection {
            get { return GetValue<bool>(); }
            set { SetValue(value, CanValueAutoCorrectionChanged); }
        }

        /// <summary>
        /// Keeps the auto-correction button's visibility in step with the flag.
        /// </summary>
        private void CanValueAutoCorrectionChanged() {
            Changed(nameof(ValueAutoCorrectionVisibility));
        }

        /// <summary>
        /// Re-announces the text as well, since ValueWarningText may have been set before the flag
        /// changed.
        /// </summary>
        private void HasHasValueWarningChanged() {
            Changed(nameof(ValueWarningText));
            Changed(nameof(ShowWarningTextVisibility));
        }



        #region Gruppe
        public int? GruppeId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value, OnGruppeIdChanged);
            }
        }

        /// <summary>
        /// When a group is chosen and the list is loaded, the group's product becomes this entry's
        /// product, which in turn triggers OnProduktIdChanged. Single throws unless the id occurs
        /// exactly once in Gruppen, so the list has to hold the selected group before GruppeId is
        /// set.
        /// </summary>
        private void OnGruppeIdChanged() {
            if (GruppeId.HasValue && Gruppen != null) {
                var grp = Gruppen.Single(x => x.Id == GruppeId.Value);
                if (grp.ProduktId.HasValue) {
                    ProduktId = grp.ProduktId.Value;
                }
            }
        }
        #endregion
        #region Produkt
        public int? ProduktId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value, OnProduktIdChanged);
            }
        }

        /// <summary>
        /// Runs as async void from the ProduktId setter, so the setter returns before the name
        /// lookup or group creation finishes. The name is read from the database only when
        /// Bezeichnung is still empty. SingleAsync throws when no product row has this id.
        /// </summary>
        internal virtual async void OnProduktIdChanged() {
            if (ProduktId.HasValue) {
                bool loadName = false;
                if (string.IsNullOrEmpty(Bezeichnung) && string.IsNullOrEmpty(Bezeichnung)) {
                    loadName = true;
                }


                if (loadName) {
                    // A fresh, untracked context is used only for this single name query and is
                    // disposed when the method ends.
                    using var db = ConnectionManager.NewDataContext();
                    var name = await db.Produkte.AsNoTracking().Where(x => x.ID == ProduktId.Value).Select(x => x.Bezeichnung).SingleAsync();
                    Bezeichnung = name;
                }

                if (ApplyGroupFromProdukt) {
                    // Runs after the name has been filled in, so a newly created group takes its
                    // Bezeichnung from the product record itself.
                    await CreateGroupFromProduktAsync();
                }

            }
        }

        /// <summary>
        /// This display model is kept separately from ProduktId and is only set by ApplyProduct,
        /// ClearProduct and UpdateDisplayValuesAsync.
        /// </summary>
        public ProduktViewModel? Produkt {
            get { return GetValue<ProduktViewModel?>(); }
            set {
                SetValue(value, OnProduktChanged);
            }
        }

        private void OnProduktChanged() {
            RaisePropertiesChanged(nameof(ProductDisplayText));
        }


        /// <summary>
        /// Falls back to a fixed placeholder text when no product view model is loaded.
        /// </summary>
        public virtual string ProductDisplayText {
            get {
                if (Produkt != null) {
                    return Produkt.DisplayText;
                }
                else {
                    return "- Kein Produkt - ";
                }
            }
        }



        /// <summary>
        /// Built lazily from Produkt.OriginalItem, so Produkt has to be set before the first call.
        /// Later calls return the same cached instance even if Produkt has changed since.
        /// </summary>
        public ProductVersion GetProductVersion() {
            if (_ProductVersion == null) {
                _ProductVersion = new ProductVersion(Produkt.OriginalItem);
            }
            return _ProductVersion;
        }

        internal void ApplyProduct(Priletra.life.data.EntityClasses.Produkte Product) {
            Produkt = new ProduktViewModel(Product);
        }

        internal void ClearProduct() {
            Produkt = null;
        }

        #endregion

        #region Personen und Rollen

        /// <summary>
        /// The setter re-announces the matching display-name property, because that name depends on
        /// the person object.
        /// </summary>
        public Priletra.life.data.EntityClasses.PersonenBase? Leistungserbringer {
            get { return GetValue<Priletra.life.data.EntityClasses.PersonenBase?>(); }
            set {
                SetValue(value, () => {
                    RaisePropertyChanged(nameof(LeistungserbringerDisplayName));
                });
            }
        }

        public Priletra.life.data.EntityClasses.PersonenBase? Leistungsempfänger {
            get { return GetValue<Priletra.life.data.EntityClasses.PersonenBase?>(); }
            set {
                SetValue(value, () => {
                    RaisePropertyChanged(nameof(LeistungsempfängerDisplayName));
                });
            }
        }

        #endregion

        #region Quelle
        /// <summary>
        /// Visible whenever QuelleId has a value, whatever Quelle holds.
        /// </summary>
        public Visibility HasQuelleVisibility { get { return QuelleId.HasValue.ToVisibility(); } }

        public Raldero.Types.Enums.LeistungserfassungQuellen? Quelle {
            get { return GetValue<Raldero.Types.Enums.LeistungserfassungQuellen?>(); }
            set {
                SetValue(value);
            }
        }

        public int? QuelleId {
            get { return GetValue<int?>(); }
            set {
                SetValue(value);
            }
        }

        #endregion

        /// <summary>
        /// These flags each compare Art with a single Leistungsart value, so at most one of them is
        /// true at a time.
        /// </summary>
        public bool IsRehaLeistung {
            get {
                return Art == Raldero.Types.Enums.Leistungsart.Reha;
            }
        }
        public Visibility RehaLeistungVisibility {
            get { return IsRehaLeistung.ToVisibility(); }
        }

        public bool IsStandardLeistung {
            get {
                return Art == Raldero.Types.Enums.Leistungsart.Normal;
            }
        }
        public Visibility StandardLeistungVisibility {
            get { return IsStandardLeistung.ToVisibility(); }
        }

        public bool IsGruppe {
            get { return Art == Raldero.Types.Enums.Leistungsart.Gruppe; }
        }
        public Visibility GruppeVisibility {
            get { return IsGruppe.ToVisibility(); }
        }
        public Visibility NotGruppeVisibility {
            get { return IsGruppe.ToVisibilityReverse(); }
        }
        public bool IsEmawKontingent {
            get { return Art == Raldero.Types.Enums.Leistungsart.EmawKontingent; }
        }




        public Visibility LbrVisibility {
            get { return IsLbrVisible.ToVisibility(); }
        }

        public bool IsLbrVisible {
            get { return GetValue<bool>(); }
            set {
                SetValue(value, () => {
                    RaisePropertyChanged(nameof(LbrVisibility));
                });
            }
        }


        /// <summary>
        /// A frozen entry, or one read-only because of its source, is never editable. Otherwise a
        /// known LBR status allows editing only for the three listed statuses, and a null status
        /// leaves the entry editable.
        /// </summary>
        public virtual bool IsEnabled {
            get {
                if (!IsFrozen && !IsSourceTypeReadOnly) {
                    if (LbrÜbermittlungStatus != null) {
                        // Editierbar nur wenn noch nicht übermittelt oder verworfen. ansonsten nur Einsichtnahme
                        return new[] { Raldero.Types.Enums.LbrStatus.NichtÜbermittelt, Raldero.Types.Enums.LbrStatus.ÄnderungsAntragGestellt, Raldero.Types.Enums.LbrStatus.ÄnderungsAntragNichtManipuliert }.Contains((Raldero.Types.Enums.LbrStatus)LbrÜbermittlungStatus);
                    }
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Frozen takes precedence over the source reason. A non-editable LBR status gives no
        /// reason text here, even though IsEnabled is false.
        /// </summary>
        public virtual string ReadOnlyReason {
            get {
                if (IsFrozen) {
                    return "Die Leistung ist schreibgeschützt, da diese eingefroren wurde.";
                }
                else if (IsSourceTypeReadOnly) {
                    return "Die Leistung ist schreibgeschützt, da diese über eine andere Quelle erfasst wurde.";
                }
                else {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Shown only while ReadOnlyReason returns a non-empty text.
        /// </summary>
        public Visibility ReadOnlyReasonVisibility {
            get { return string.IsNullOrEmpty(ReadOnlyReason).ToVisibilityReverse(); }
        }



        /// <summary>
        /// Liefert true wenn der Datensatz aufgrund der Erfassungsquelle nur im lesen/anzeige modus geöffnet werden kann.
        /// </summary>
        public virtual bool IsSourceTypeReadOnly {
            // All four must hold: Quelle is set, the record has a non-zero Id,
            // IsSourceTypeReadOnlyOverride is true, and Quelle is VoelligeVerhinderung. Any other
            // source returns false.
            get {
                if (Quelle.HasValue && Id != 0) {
                    if (IsSourceTypeReadOnlyOverride) {
                        switch (Quelle.Value) {
                            case Raldero.Types.Enums.LeistungserfassungQuellen.VoelligeVerhinderung:
                                return true;
                            default:
                                return false;
                        }
                    }
                }
                return false;
            }
        }

        public bool IsReadOnly {
            get {
                return IsEnabled == false;
            }
        }


        public bool IsFrozen {
            get { return GetValue<bool>(); }
            set {
                SetValue(value, OnIsFrozenChanged);
            }
        }
        /// <summary>
        /// Re-announces every property derived from IsFrozen so the editability bindings refresh
        /// together.
        /// </summary>
        private void OnIsFrozenChanged() {
            RaisePropertiesChanged(nameof(IsEnabled), nameof(IsReadOnly), nameof(ReadOnlyReason), nameof(ReadOnlyReasonVisibility));
        }


        /// <summary>
        /// Soll is encoded as a negative LbrAnzahl. The setter ignores the assigned value and flips
        /// the sign: 3 becomes -3, the next assignment gives 3 again, and a null count becomes 1
        /// and then -1.
        /// </summary>
        public bool IstSoll {
            get { return GetIstSoll(); }
            set {
                if (LbrAnzahl == null) { LbrAnzahl = 1; }
                LbrAnzahl = LbrAnzahl * -1;
                RaisePropertiesChanged(nameof(IstSoll), nameof(LbrAnzahlAbs));
            }
        }


        /// <summary>
        /// Only a strictly negative count is Soll. Null and zero both count as Ist.
        /// </summary>
        private bool GetIstSoll() {
            if (LbrAnzahl.HasValue) {
                return LbrAnzahl.Value < 0;
            }
            else {
                return false;
            }
        }

        #region Nur Lesezugriff LbrMerger

        /// <summary>
        /// These per-unit durations have no setter here and are only read from the value store.
        /// </summary>
        public double? DauerMinuten { get { return GetValue<double?>(); } }

        public double? DauerUE { get { return GetValue<double?>(); } }

        public double? DauerStunden { get { return GetValue<double?>(); } }

        /// <summary>
        /// Per-unit minutes times the count, with a null count counted as 0. For example, 45
        /// minutes times 2 gives 90, and times -2 gives -90.
        /// </summary>
        public double? GesamtDauerMinuten {
            get {
                if (DauerMinuten != null) {
                    return DauerMinuten * (LbrAnzahl ?? 0);
                }
                return null;
            }
        }
        /// <summary>
        /// A null count is not less than zero, so it takes the Ist path. A count of -2 yields null
        /// here.
        /// </summary>
        public double? GesamtDauerMinutenIst {
            get {
                return !(LbrAnzahl < 0) ? GesamtDauerMinuten : null;
            }
        }
        /// <summary>
        /// Only for a negative count, and the negative total is turned positive: 45 minutes times
        /// -2 gives -90, returned as 90. A null total stays null after the multiplication.
        /// </summary>
        public double? GesamtDauerMinutenSoll {
            get {
                if (!(LbrAnzahl < 0)) {
                    return null;
                }
                double? value = -1;
                value *= GesamtDauerMinuten;
                return value;
            }
        }

        public double? GesamtDauerUE {
            get {
                if (DauerUE.HasValue) {
                    return DauerUE * (LbrAnzahl ?? 0);
                }
                return null;
            }
        }
        /// <summary>
        /// The listed contingent states yield no calculated value. Every other state, including a
        /// null State, picks Soll or Ist by the sign of LbrAnzahl.
        /// </summary>
        public double? GesamtDauerUeKalk {
            get {
                switch (State) {
                    case Raldero.Types.Enums.ContingentState.DurchSachverstand:
                    return null;
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtUeb:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtBGW:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtLatenz:
                    case Raldero.Types.Enums.ContingentState.ZeitkontingentNichtMehrVorhanden:
                    case Raldero.Types.Enums.ContingentState.SachverstandAbgelehnt:
                        return null;
                }
                return (LbrAnzahl < 0) ? GesamtDauerUESoll : GesamtDauerUEIst;
            }
        }

        public double? GesamtDauerUEIst {
            get {
                return !(LbrAnzahl < 0) ? GesamtDauerUE : null;
            }
        }
        public double? GesamtDauerUESoll {
            get {
                if (!(LbrAnzahl < 0)) {
                    return null;
                }
                double? value = -1;
                value *= GesamtDauerUE;
                return value;
            }
        }

        /// <summary>
        /// Same scheme as the minute and UE totals, built on DauerStunden.
        /// </summary>
        public double? GesamtDauerStunden {
            get {

                if (DauerStunden.HasValue) {
                    return DauerStunden * (LbrAnzahl ?? 0);
                }
                return null;
            }
        }

        public double? GesamtDauerStundenKalk {

            get {
                switch (State) {
                    case Raldero.Types.Enums.ContingentState.DurchSachverstand:
                    return null;
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtUeb:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtBGW:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtLatenz:
                    case Raldero.Types.Enums.ContingentState.ZeitkontingentNichtMehrVorhanden:
                    case Raldero.Types.Enums.ContingentState.SachverstandAbgelehnt:
                        return null;
                }
                return (LbrAnzahl < 0) ? GesamtDauerStundenSoll : GesamtDauerStundenIst;
            }
        }
        /// <summary>
        /// Uses the same state filter as the UE and hour totals, then delegates to
        /// GetGesamtDauerAutoKalk, which returns null at this level.
        /// </summary>
        public double? GesamtDauerAutoKalk {
            get {
                switch (State) {
                    case Raldero.Types.Enums.ContingentState.DurchSachverstand:
                    return null;
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtUeb:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtBGW:
                    case Raldero.Types.Enums.ContingentState.ÜberbuchtLatenz:
                    case Raldero.Types.Enums.ContingentState.ZeitkontingentNichtMehrVorhanden:
                    case Raldero.Types.Enums.ContingentState.SachverstandAbgelehnt:
                        return null;
                }
                return GetGesamtDauerAutoKalk();
            }
        }
        /// <summary>
        /// Returns null at this level. Derived view models can override it, like
        /// GetGesamtDauerAutoKalk.
        /// </summary>
        public virtual double? DauerAuto { get { return null; } }

        internal virtual double? GetGesamtDauerAutoKalk() {
            return null;
        }

        public double? GesamtDauerStundenIst {
            get {
                return !(LbrAnzahl < 0) ? GesamtDauerStunden : null;
            }
        }
        public double? GesamtDauerStundenSoll {
            get {
                if (!(LbrAnzahl < 0)) {
                    return null;
                }
                double? value = -1;
                value *= GesamtDauerStunden;
                return value;
            }
        }

        public decimal? SollIstRate { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstÜberbuchtRate { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstÜberbuchtStdMaxValue { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstÜberbuchtUeMaxValue { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstÜberbuchtAutoMaxValue { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstUnterbuchtRate { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstUnterbuchtStdMinValue { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        public decimal? SollIstUnterbuchtUeMinValue { get { return GetValue<decimal?>(); } set { SetValue(value); } }

        #endregion

        #region LBR-Schnittstelle


        /// <summary>
        /// The sign carries the Ist or Soll meaning (see IstSoll). The count is written back to the
        /// entity as text.
        /// </summary>
        public double? LbrAnzahl {
            get { return GetValue<double?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Rounds to the nearest whole number with ties to even: 2.5 gives 2, 3.5 gives 4 and -1.5
        /// gives -2. Convert.ToInt32 throws OverflowException for values outside the int range.
        /// </summary>
        public int? LbrAnzahlInt {
            get {
                return LbrAnzahl != null ? Convert.ToInt32(Math.Round(LbrAnzahl.Value, 0)) : null;
            }
        }

        public double? LbrAnzahlAbs {
            get {
                return LbrAnzahl != null ? Math.Abs(LbrAnzahl.Value) : null;
            }
            // For a planned entry the value is stored negated, so the planned state is kept.
            // The getter always returns the absolute value.
            set {
                // For example, with a stored -3, setting 5 stores -5, while with a stored 3 it
                // stores 5. Setting null stores null, which also drops the Soll sign.
                LbrAnzahl = value != null && GetIstSoll() ? -Math.Abs(value.Value) : value;
                RaisePropertiesChanged(nameof(LbrAnzahl), nameof(LbrAnzahlAbs));
            }
        }

        public string? LbrÜbermittlungUser {
            get { return GetValue<string?>(); }
            set { SetValue(value); }
        }

        public Raldero.Types.Enums.LbrArten? LbrArt {
            get { return GetValue<Raldero.Types.Enums.LbrArten?>(); }
            set { SetValue(value); }
        }

        public string? LbrCode {
            get { return GetValue<string?>(); }
            set { SetValue(value); }
        }

        public Raldero.Types.Enums.LbrDauerEnum? LbrDauer {
            get { return GetValue<Raldero.Types.Enums.LbrDauerEnum?>(); }
            set { SetValue(value); }
        }

        public DateTime? LbrÜbermittlungZeit {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// IsEnabled reads this status to decide whether an entry that has been sent or is pending
        /// can still be edited.
        /// </summary>
        public Raldero.Types.Enums.LbrStatus? LbrÜbermittlungStatus {
            get { return GetValue<Raldero.Types.Enums.LbrStatus?>(); }
            set { SetValue(value); }
        }

        public int? LbrÜbermittlungDocumentID {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        #endregion

        #region Bemerkungen
        public string Bemerkungen {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion



        /// <summary>
        /// Set by EvaluateDefaultLeistungserbringerVisibility, not computed on read.
        /// </summary>
        public Visibility DefaultLeistungserbringerVisibility {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Gibt das Tech-Datenobjekt
        /// </summary>
        public Priletra.life.data.ValueTypeClasses.TechdatenType TechDaten {
            get { return GetValue<Priletra.life.data.ValueTypeClasses.TechdatenType>(); }
            set {
                SetValue(value);
            }
        }


        public override bool SupportsTechDaten {
            get {
                return true;
            }
        }

        #region EnhancedProperties

        /// <summary>
        /// The deserialized object is kept between read and write, so any fields on it that this
        /// class does not map are serialized back unchanged.
        /// </summary>
        LeistungEnhancedProperties? enhancedProperties;



        internal void ReadAdditionalProperties(Priletra.life.data.EntityClasses.Leistungen OriginalItem) {
            enhancedProperties = Priletra.life.data.EnhancedProperties.PropertyManager.Instance.Deserialize<LeistungEnhancedProperties>(OriginalItem.Eigenschaften);
            // Set through SetValue directly instead of the property setter, so the
            // OnGruppengrößeChanged hook does not run while the stored values are loaded.
            SetValue(enhancedProperties.Gruppengröße, nameof(Gruppengröße));
            IsNotProvided = enhancedProperties.IsNotProvided;
            IsNotProvidedReason = enhancedProperties.IsNotProvidedReason;
            HasPendingKontingentChanges = enhancedProperties.HasPendingKontingentChanges;
            ChangeRequestId = enhancedProperties.ChangeRequestId;
            if (enhancedProperties.Leistungserbringer != null) {
                // Each wrapped entry gets EvaluateDefaultLeistungserbringerVisibility as its
                // callback. The evaluation also runs once after the list is built.
                var items = enhancedProperties.Leistungserbringer.Select(x => new LeistungserbringerViewModel(x, EvaluateDefaultLeistungserbringerVisibility));
                AdditionalLeistungserbringer = new ObservableCollection<LeistungserbringerViewModel>(items);
                EvaluateDefaultLeistungserbringerVisibility();
            }
            else {
                // An empty list instead of null lets WriteAdditionalProperties and the visibility
                // check enumerate it without a null check.
                AdditionalLeistungserbringer = new ObservableCollection<LeistungserbringerViewModel>();
            }
        }
        /// <summary>
        /// A new properties object is created when none was read. Each additional
        /// Leistungserbringer first writes its edits into its own OriginalItem, and only then are
        /// those items collected into the array that is serialized into Eigenschaften.
        /// </summary>
        internal void WriteAdditionalProperties(Priletra.life.data.EntityClasses.Leistungen OriginalItem) {
            if (enhancedProperties == null) {
                enhancedProperties = new LeistungEnhancedProperties();
            }
            enhancedProperties.Gruppengröße = Gruppengröße;
            enhancedProperties.IsNotProvided = IsNotProvided;
            enhancedProperties.IsNotProvidedReason = IsNotProvidedReason;
            enhancedProperties.HasPendingKontingentChanges = HasPendingKontingentChanges;
            enhancedProperties.ChangeRequestId = ChangeRequestId;
            foreach (var leistuingsErbringer in AdditionalLeistungserbringer) {
                leistuingsErbringer.WriteCurrentValues(leistuingsErbringer.OriginalItem);
            }
            enhancedProperties.Leistungserbringer = AdditionalLeistungserbringer.Select(x => x.OriginalItem).ToArray();

            OriginalItem.Eigenschaften = Priletra.life.data.EnhancedProperties.PropertyManager.Instance.Serialize(enhancedProperties);
        }


        /// <summary>
        /// Hält alle zusätzlichen Leistungserbringer 
        /// </summary>
        public ObservableCollection<LeistungserbringerViewModel> AdditionalLeistungserbringer {
            get { return GetValue<ObservableCollection<LeistungserbringerViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Die Anzahl der Teilnehmer je Gruppenleistung.
        /// </summary>
        public int Gruppengröße {
            get { return GetValue<int>(); }
            set {
                SetValue(value, OnGruppengrößeChanged);
            }
        }

        internal virtual void OnGruppengrößeChanged() {
        }

        /// <summary>
        /// Gibt an, ob die Leistung nicht erbracht wurde.
        /// </summary>
        public bool? IsNotProvided {
            get { return GetValue<bool?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Gibt den Grund an, warum eine Leistung nicht erbracht wurde
        /// </summary>
        public string IsNotProvidedReason {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }





        public Raldero.Types.Enums.ContingentState? State {
            get { return GetValue<Raldero.Types.Enums.ContingentState?>(); }
            set { SetValue(value); }
        }



        public virtual ContingentGroupState? ActionState { get; }
        #endregion



        public Guid? CoSachId {
            get { return GetValue<Guid?>(); }
            set { SetValue(value); }
        }

        public Guid? EreignisIdInitial {
            get { return GetValue<Guid?>(); }
            set { SetValue(value); }
        }
        public Priletra.life.data.EntityClasses.Ereignisse? EreignisInitial {
            get { return GetValue<Priletra.life.data.EntityClasses.Ereignisse?>(); }
            set { SetValue(value); }
        }

        public Guid? EreignisIdReaktion {
            get { return GetValue<Guid?>(); }
            set { SetValue(value); }
        }
        public Priletra.life.data.EntityClasses.Ereignisse? EreignisReaktion {
            get { return GetValue<Priletra.life.data.EntityClasses.Ereignisse?>(); }
            set { SetValue(value); }
        }

        public Guid? EreignisIdBezug {
            get { return GetValue<Guid?>(); }
            set { SetValue(value); }
        }

        public bool HasPendingKontingentChanges {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public int? ChangeRequestId {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        #endregion

        #region Load / Write / Helper Methoden
        /// <summary>
        /// Loads undeleted group entries that either belong to the current Teilnahmeverlauf, whose
        /// Teilnahmeverlauf, Teilnehmer and any Auftrag are not deleted, or are the currently
        /// selected group from any Teilnahmeverlauf. Results are sorted by Von, Bis and ID.
        /// TeilnahmeverlaufId has to be set, since its Value is read for the query.
        /// </summary>
        internal async Task LoadGroupsAsync(Priletra.life.data.QlDataContext db) {
            var groups = (await db.Leistungen.AsNoTracking().Where(x => x.Art == (int)Raldero.Types.Enums.Leistungsart.Gruppe
            && x.TechDaten.Geloescht == false
            && (x.Teilnahmeverlauf.ID == TeilnahmeverlaufId.Value //Leistung im Aktuelllen Teilnahmeverlauf
            && x.Teilnahmeverlauf.TechDaten.Geloescht == false
            && x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false
            && (x.Teilnahmeverlauf.AuftragID == null || x.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false)
                || (GruppeId.HasValue ? x.ID == GruppeId.Value : false))) // die verwendete Gruppe kann auch aus einem anderem Teilnahmeverlauf kommen
                   .OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis).ThenBy(x => x.ID).ToArrayAsync()).Select(x => new LeistungGroupViewModel(x, Parameters));

            // An existing list is appended to rather than replaced, so loading again adds the same
            // groups a second time.
            if (Gruppen == null) {
                Gruppen = new ObservableCollection<LeistungGroupViewModel>(groups);
            }
            else {
                foreach (var gruppe in groups) {
                    Gruppen.Add(gruppe);
                }
            }

            // Runs only after all loaded groups are in Gruppen.
            await EvaluateAutomaticGroupsAsync();
        }

        /// <summary>
        /// Does nothing without either a passed product or a ProduktId. A missing product is loaded
        /// from ProduktId, and SingleAsync throws when no such row exists. The Unterricht lookup
        /// compares against ProduktId even when a product is passed in.
        /// </summary>
        internal async Task CreateGroupFromProduktAsync(Priletra.life.data.EntityClasses.Produkte? Produkt = null) {

            if (Produkt == null && !ProduktId.HasValue) {
                return;
            }

            Priletra.life.data.EntityClasses.Leistungen? Group = null;
            using (var db = ConnectionManager.NewDataContext()) {
                if (Produkt == null) {
                    Produkt = await db.Produkte.AsNoTracking().SingleAsync(x => x.ID == ProduktId.Value);
                }

                if (UnterrichtId.HasValue) {
                    // Reuses an existing group for the same product and Unterricht source, so
                    // repeated calls for one lesson share a single group.
                    Group = db.Leistungen.FirstOrDefault(x => x.Art == (int)Raldero.Types.Enums.Leistungsart.Gruppe &&
                    x.ProduktId.HasValue &&
                    x.ProduktId.Value == ProduktId.Value &&
                    x.Quelle.HasValue &&
                    x.QuelleID.HasValue &&
                    x.Quelle.Value == (int)Raldero.Types.Enums.LeistungserfassungQuellen.Unterricht &&
                    x.QuelleID.Value == UnterrichtId.Value);
                }




                if (Group == null) {
                    // A new group is a Soll entry, since its count text is "-1". It takes its name
                    // and product from the product record and is marked as coming from Unterricht.
                    // It is not saved here; it is only attached through OriginalItem.Gruppe.
                    Group = new Priletra.life.data.EntityClasses.Leistungen() {
                        Art = (int)Raldero.Types.Enums.Leistungsart.Gruppe,
                        LbrAnzahl = "-1",
                        Bezeichnung = Produkt.Bezeichnung,
                        ProduktId = Produkt.ID,
                        Quelle = (int)Raldero.Types.Enums.LeistungserfassungQuellen.Unterricht,
                    };
                    if (UnterrichtId.HasValue) {
                        Group.QuelleID = UnterrichtId.Value;
                    }
                    OriginalItem.Gruppe = Group;
                }
            }
            // Gruppen is replaced by a list holding only this group. It is set before GruppeId, so
            // OnGruppeIdChanged finds the id in the new list.
            Gruppen = new ObservableCollection<LeistungGroupViewModel>(new[] { new LeistungGroupViewModel(Group, Parameters) });
            // A newly created group still has ID 0 at this point. WriteValues does not copy a
            // GruppeId of 0, so the link to a new group goes through OriginalItem.Gruppe instead.
            GruppeId = Group.ID;
        }

        /// <summary>
        /// Hides the default Leistungserbringer when an additional entry is the same person as
        /// PersonId, comes from Quelle Person, and has one of the SozPäd role names. Roles are
        /// trimmed and compared ordinally. Without a PersonId the default stays visible.
        /// </summary>
        internal void EvaluateDefaultLeistungserbringerVisibility() {
            if (PersonId.HasValue) {
                var hasOtherSozPädLeistungserbringer = AdditionalLeistungserbringer.Any(x =>
                       Priletra.life.Managers.LeistungenManager.SozPädRoleNames.Any(z => x.Role != null && string.CompareOrdinal(z, x.Role.Trim()) == 0) &&
                       x.Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Person &&
                        x.QuelleId == PersonId.Value);
                DefaultLeistungserbringerVisibility = (!hasOtherSozPädLeistungserbringer).ToVisibility();
            }
            else {
                DefaultLeistungserbringerVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Maps the duration unit to the Zeitraum unit. UE, and any unit not listed, map to null,
        /// which is how Dauer stores UE.
        /// </summary>
        internal Raldero.Types.Enums.ZeitraumEinheiten? ConvertEinheit(Raldero.Types.Enums.AufwandEinheiten Einheit) {
            switch (Einheit) {
                case Raldero.Types.Enums.AufwandEinheiten.UE:
                return null;
                case Raldero.Types.Enums.AufwandEinheiten.Minuten:
                return Raldero.Types.Enums.ZeitraumEinheiten.Minuten;
                case Raldero.Types.Enums.AufwandEinheiten.Stunden:
                return Raldero.Types.Enums.ZeitraumEinheiten.Stunden;
            }
            return null;
        }

        /// <summary>
        /// The reverse mapping: null or -1 gives UE, and any unlisted unit falls back to Stunden.
        /// </summary>
        private Raldero.Types.Enums.AufwandEinheiten ConvertEinheit(Raldero.Types.Enums.ZeitraumEinheiten? Einheit) {
            if (Einheit == null || (int)Einheit == -1) {
                return Raldero.Types.Enums.AufwandEinheiten.UE;
            }
            switch (Einheit) {
                case Raldero.Types.Enums.ZeitraumEinheiten.Minuten:
                return Raldero.Types.Enums.AufwandEinheiten.Minuten;
                case Raldero.Types.Enums.ZeitraumEinheiten.Stunden:
                return Raldero.Types.Enums.AufwandEinheiten.Stunden;
            }
            return Raldero.Types.Enums.AufwandEinheiten.Stunden;
        }




        /// <summary>
        /// Passes UeMinutes so the Kontingent view model converts with the same minutes per UE as
        /// this entry.
        /// </summary>
        private KontingentViewModel CreateKontingentViewModel(Priletra.life.data.EntityClasses.Kontingente x) => new KontingentViewModel(x, Parameters.UeMinutes, null);

        #endregion

        #region WriteValues

        /// <summary>
        /// Each field is assigned only when it differs from the entity's value, so unchanged entity
        /// properties are left untouched. The enhanced properties and tech data follow last.
        /// </summary>
        public override void WriteValues(Priletra.life.data.EntityClasses.Leistungen Item) {
            if (!Equals(AuftragId, Item.AuftragID)) {
                Item.AuftragID = AuftragId;
            }

            if (!Equals((int)Art, Item.Art)) {
                Item.Art = (int)Art;
            }

            if (!Equals(Bemerkungen, Item.Bemerkungen)) {
                Item.Bemerkungen = Bemerkungen;
            }

            if (!Equals(Bezeichnung, Item.Bezeichnung)) {
                Item.Bezeichnung = Bezeichnung;
            }

            // Only null or positive group ids are copied. An id of 0 from a new group or a
            // negative id leaves Item.GruppeId as it is.
            if (!Equals(GruppeId, Item.GruppeId) && (GruppeId == null || GruppeId > 0)) {
                Item.GruppeId = GruppeId;
            }

            // Either a different unit or a different Dauer value replaces the entity's Dauer with
            // this view model's Dauer object.
            if (!Equals(Dauer.Einheit, Item.Dauer.Einheit) || !Equals(Dauer, Item.Dauer)) {
                Item.Dauer = Dauer;
            }

            if (!Equals(LbrAnzahl, Item.LbrAnzahl)) {
                // The count is stored as its ToString text in the current culture, and null stays
                // null.
                Item.LbrAnzahl = LbrAnzahl?.ToString();
            }

            if (!Equals(LbrArt, Item.LbrArt)) {
                // Both LBR enums are stored as their enum name text, while the status below is
                // stored as an int.
                Item.LbrArt = LbrArt?.ToString();
            }

            if (!Equals(LbrDauer, Item.LbrDauer)) {
                Item.LbrDauer = LbrDauer?.ToString();
            }

            if (!Equals(LbrÜbermittlungStatus, Item.LbrÜbermittlungStatus)) {
                Item.LbrÜbermittlungStatus = (int?)LbrÜbermittlungStatus;
            }

            if (!Equals(LbrCode, Item.LbrCode)) {
                Item.LbrCode = LbrCode;
            }

            if (!Equals(LbrÜbermittlungDocumentID, Item.LbrÜbermittlungDocumentID)) {
                Item.LbrÜbermittlungDocumentID = LbrÜbermittlungDocumentID;
            }

            if (!Equals(LbrÜbermittlungUser, Item.LbrÜbermittlungUser)) {
                Item.LbrÜbermittlungUser = LbrÜbermittlungUser;
            }

            if (!Equals(LbrÜbermittlungZeit, Item.LbrÜbermittlungZeit)) {
                Item.LbrÜbermittlungZeit = LbrÜbermittlungZeit;
            }

            if (!Equals(PersonId, Item.PersonID)) {
                Item.PersonID = PersonId;
            }

            if (!Equals(ProduktId, Item.ProduktId)) {
                Item.ProduktId = ProduktId;
            }

            if (!Equals(Quelle, Item.Quelle)) {
                Item.Quelle = (int?)Quelle;
            }

            if (!Equals(QuelleId, Item.QuelleID)) {
                Item.QuelleID = QuelleId;
            }

            if (!Equals(TeilnahmeverlaufId, Item.TeilnahmeverlaufID)) {
                Item.TeilnahmeverlaufID = TeilnahmeverlaufId;
            }

            // Null and 0 are treated alike, so null against 0 causes no write.
            if (!Equals(OriginalLeistungId ?? 0, Item.OriginalLeistungId ?? 0)) {
                Item.OriginalLeistungId = OriginalLeistungId;
            }

            // The contingent State is stored as an int in the entity's Status column.
            if (!Equals((int?)State, Item.Status)) {
                Item.Status = (int?)State;
            }

            if (!Equals(CoSachId, Item.CoSachId)) {
                Item.CoSachId = CoSachId;
            }

            if (!Equals(EreignisIdInitial, Item.EreignisIdIntial)) {
                Item.EreignisIdIntial = EreignisIdInitial;
            }

            if (!Equals(EreignisIdReaktion, Item.EreignisIdReaktion)) {
                Item.EreignisIdReaktion = EreignisIdReaktion;
            }

            if (!Equals(EreignisIdBezug, Item.EreignisIdBezug)) {
                Item.EreignisIdBezug = EreignisIdBezug;
            }


            if (!Equals(Zeitraum, Item.Zeitraum)) {
                Item.Zeitraum = Zeitraum;
            }


            // Runs after the scalar fields so Eigenschaften reflects the current enhanced values,
            // and TechDaten is written last.
            WriteAdditionalProperties(Item);

            WriteTechDaten(Item.TechDaten, TechDaten);
        }
        #endregion

        /// <summary>
        /// The person is reloaded only when PersonId is set and differs from the loaded person, and
        /// it is cleared when there is no PersonId. The product view model is rebuilt on every call
        /// that has a ProduktId. SingleAsync throws when a referenced row is missing.
        /// </summary>
        public async Task UpdateDisplayValuesAsync() {
            using (var db = ConnectionManager.NewDataContext()) {

                if (PersonId.HasValue && (Leistungserbringer == null || Leistungserbringer.ID != PersonId.Value)) {
                    var per = await db.PersonenBase.AsNoTracking().SingleAsync(x => x.ID == PersonId.Value);
                    Leistungserbringer = per;
                }
                else if (!PersonId.HasValue) {
                    Leistungserbringer = null;
                }

                if (ProduktId.HasValue) {
                    var Prod = await db.Produkte.AsNoTracking().SingleAsync(x => x.ID == ProduktId.Value);
                    Produkt = new ProduktViewModel(Prod);
                }
                else {
                    Produkt = null;
                }

            }
        }
    }
}
