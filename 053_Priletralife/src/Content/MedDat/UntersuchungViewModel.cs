/*
 * Wraps one MedDatUntersuchungen entity as an editable view model for a medical examination entry.
 * ReadValues copies the entity columns into bindable properties, turning the stored ints for Art
 * and Tauglichkeit into enums, and then recomputes the visibility flags. WriteValues copies them
 * back and assigns only the fields that differ. The setters of ArztDisplayText, Befund,
 * Empfehlung, Tauglichkeit and TauglichkeitDisplayText call handlers that keep the matching
 * Visibility properties in step. Tauglichkeit feeds TauglichkeitDisplayText, which in turn sets
 * its own visibility. A change of examination type is not applied here: the command passes this
 * instance and the new type to the action given to the constructor.
 */
using Raldero.Infrastructure.Extensions;
namespace Priletra.life.Content.MedDat
{
    using Raldero.Components.Commands;
    using Raldero.Components.Dialogs;
    using Raldero.Components.Extensions;
    using Raldero.Infrastructure;
    using Raldero.Types.Enums;
    using Priletra.life.Content.Doku;
    using Priletra.life.data.EntityClasses;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class UntersuchungViewModel :
        EntryBaseDataItemViewModel<MedDatUntersuchungen>
    {
        /// <summary>
        /// Receives this view model and the chosen type; it is not null-checked, so a null action
        /// throws when the command executes.
        /// </summary>
        private readonly Action<UntersuchungViewModel, UntersuchungsartenEnum> changeArtAction;

        public override Doku.Interfaces.DokuDataType DataType => Doku.Interfaces.DokuDataType.EntryBase;

        public RelayCommand<UntersuchungsartenEnum> UntersuchungsartChangedCommand { get; set; }

        public UntersuchungsartenEnum Art { get => GetValue<UntersuchungsartenEnum>(); set => SetValue(value); }

        public int? ArztID { get => GetValue<int?>(); set => SetValue(value); }

        public string ArtDisplayText { get => GetValue<string>(); set => SetValue(value); }

        public string ArztDisplayText { get => GetValue<string>(); set => SetValue(value, OnArztDisplayTextChanged); }

        public Visibility ArztDisplayTextVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        public string Befund { get => GetValue<string>(); set => SetValue(value, OnBefundChanged); }

        public Visibility BefundDisplayTextVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        public DateTime Datum { get => GetValue<DateTime>(); set => SetValue(value); }

        public string Eigenschaften { get => GetValue<string>(); set => SetValue(value); }

        public string Empfehlung
        {
            get => GetValue<string>();
            set => SetValue(value, OnEmpfehlungChanged);
        }

        public Visibility EmpfehlungDisplayTextVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        public Tauglichkeit? Tauglichkeit
        {
            get => GetValue<Tauglichkeit?>(); set => SetValue(value, OnTauglichkeitChanged);
        }

        public string TauglichkeitDisplayText
        {
            get => GetValue<string>(); set => SetValue(value, OnTauglichkeitDisplayTextChanged);
        }

        public Visibility TauglichkeitDisplayTextVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        public UntersuchungViewModel(
            MedDatUntersuchungen dbItem, 
            EntryCategories[] Categories, 
            Action<UntersuchungViewModel, UntersuchungsartenEnum> changeArtAction,
            bool isReadOnly = false, 
            bool isVorgängerTn = false) : base(dbItem, Categories, isReadOnly, isVorgängerTn)
        {
            UntersuchungsartChangedCommand = new RelayCommand<UntersuchungsartenEnum>(UntersuchungsartChangedExecuted, UntersuchungsartChangedCanExecute);
            this.changeArtAction = changeArtAction;
        }

        /// <summary>
        /// Runs all four visibility handlers directly so the flags match the current values without
        /// relying on each setter's callback.
        /// </summary>
        protected void SetDefaultVisibilities()
        {
            OnArztDisplayTextChanged();
            OnBefundChanged();
            OnEmpfehlungChanged();
            OnTauglichkeitDisplayTextChanged();
        }

        private bool UntersuchungsartChangedCanExecute(UntersuchungsartenEnum parameter)
        {
            return true;
        }

        private void UntersuchungsartChangedExecuted(UntersuchungsartenEnum parameter)
        {
            changeArtAction.Invoke(this, parameter);
        }

        public override void ReadValues(MedDatUntersuchungen Item)
        {
            // A null entity leaves every property unchanged, including those set by the base
            // class.
            if (Item is null)
                return;

            base.ReadValues(Item);

            // The cast has no range check, so a stored int outside UntersuchungsartenEnum still
            // becomes the Art value.
            Art = (UntersuchungsartenEnum)Item.Art;
            ArztID = Item.ArztID;
            Befund = Item.Befund;
            Datum = Item.Datum;
            Eigenschaften = Item.Eigenschaften;
            Empfehlung = Item.Empfehlung;
            // Null stays null. Setting this runs OnTauglichkeitChanged, which fills
            // TauglichkeitDisplayText and, through it, its visibility.
            Tauglichkeit = (Tauglichkeit?)Item.Tauglichkeit;

            // Derived from Art only at read time; the Art setter has no callback that would
            // refresh it.
            ArtDisplayText = EnumHelper<UntersuchungsartenEnum>.GetDescription(Art);

            SetDefaultVisibilities();
        }

        public override void WriteValues(MedDatUntersuchungen Item)
        {
            base.WriteValues(Item);

            // Each field is assigned only when it differs, so unchanged columns are left
            // untouched; for example, Art 2 against a stored 2 leaves Item.Art alone.
            if (Id != Item.ID)
                Item.ID = Id;

            if ((int)Art != Item.Art)
                Item.Art = (int)Art;

            if (ArztID != Item.ArztID)
                Item.ArztID = ArztID;

            if (Befund != Item.Befund)
                Item.Befund = Befund;

            if (Datum != Item.Datum)
                Item.Datum = Datum;

            if (Eigenschaften != Item.Eigenschaften)
                Item.Eigenschaften = Eigenschaften;

            if (Empfehlung != Item.Empfehlung)
                Item.Empfehlung = Empfehlung;

            // Compared as nullable ints, so null equals null, and a null Tauglichkeit clears the
            // stored value.
            if ((int?)Tauglichkeit != Item.Tauglichkeit)
                Item.Tauglichkeit = (int?)Tauglichkeit;
        }

        private void OnArztDisplayTextChanged()
        {
            // Visibility depends only on whether the text is null, empty or whitespace, mapped
            // through ToVisibilityReverse.
            ArztDisplayTextVisibility = string.IsNullOrWhiteSpace(ArztDisplayText).ToVisibilityReverse();
        }

        private void OnBefundChanged()
        {
            BefundDisplayTextVisibility = string.IsNullOrWhiteSpace(Befund).ToVisibilityReverse();
        }

        private void OnEmpfehlungChanged()
        {
            EmpfehlungDisplayTextVisibility = string.IsNullOrWhiteSpace(Empfehlung).ToVisibilityReverse();
        }

        private void OnTauglichkeitDisplayTextChanged()
        {
            TauglichkeitDisplayTextVisibility = string.IsNullOrWhiteSpace(TauglichkeitDisplayText).ToVisibilityReverse();
        }

        private void OnTauglichkeitChanged()
        {
            // Without a value the display text becomes empty, and its own handler then updates
            // TauglichkeitDisplayTextVisibility.
            if (!Tauglichkeit.HasValue)
            {
                TauglichkeitDisplayText = string.Empty;
                return;
            }

            TauglichkeitDisplayText = EnumHelper<Tauglichkeit>.GetDisplayName(Tauglichkeit.Value);
        }

        public override IEnumerable<ContentUiCommand> GetDialogCommands()
        {
            // Offers the two dialog commands inherited from the base class for this entry.
            return [HandlungsbedarfDialogCommand, MarkierungenDialogCommand];
        }
    }
}
