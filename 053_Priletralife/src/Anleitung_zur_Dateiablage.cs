/*
 * Holds the editable state of one exam result and maps it to and from a `Pruefungsergebnisse`
 * entity. `ReadValues` runs the base read first and then copies each entity field into a bindable
 * property, turning the stored integers into enum values. `WriteValues` runs the base write and
 * then assigns each property back to the entity, casting the enums to `int`. Changing
 * `Prüfungsart` raises change notifications for the properties computed from it, so views showing
 * the type text or the DTZ-dependent panels refresh.
 */
namespace Priletra.life
{

    public class PrüfungsergebnisViewModel
        : Priletra.life.Content.Doku.EntryBaseDataItemViewModel<data.EntityClasses.Pruefungsergebnisse>
        , ISupportsTeilnahmeverlaufId
    {
        public override bool SupportsTechDaten { get; } = true;

        public PrüfungsergebnisViewModel(data.EntityClasses.Pruefungsergebnisse Item, data.EntityClasses.EntryCategories[] Categories)
            : base(Item, Categories, false, false)
        {
        }

        public override void ReadValues(data.EntityClasses.Pruefungsergebnisse Item)
        {
            // A null item leaves every property at its previous value and skips the base read too;
            // `WriteValues` has no such guard.
            if (Item == null) return;

            base.ReadValues(Item);
            Handlungsbedarf = Item.Handlungsbedarf;

            ID = Item.ID;
            Datum = Item.Datum;
            // Plain casts: a stored integer with no matching enum member still converts without
            // error and is kept as that raw value.
            Prüfungsart = (Raldero.Types.Enums.Prüfungsarten)Item.Pruefungsart;
            Status = (Raldero.Types.Enums.Prüfungsstatus)Item.Status;
            Note = Item.Note;
            NoteAlpha = Item.NoteAlpha;
            Bemerkungen = Item.Bemerkungen;
            NoteMax = Item.NoteMax;
            SonstigeBezeichnung = Item.SonstigeBezeichnung;
        }

        public override void WriteValues(data.EntityClasses.Pruefungsergebnisse Item)
        {
            base.WriteValues(Item);

            // Each assignment happens only when `Equals` on the two boxed values reports a
            // difference.
            if (!Equals(Item.ID, ID)) { Item.ID = ID; }
            if (!Equals(Item.Datum, Datum)) { Item.Datum = Datum; }
            if (!Equals(Item.Pruefungsart, Prüfungsart)) { Item.Pruefungsart = (int)Prüfungsart; }
            if (!Equals(Item.Status, Status)) { Item.Status = (int)Status; }
            if (!Equals(Item.Note, Note)) { Item.Note = Note; }
            if (!Equals(Item.NoteAlpha, NoteAlpha)) { Item.NoteAlpha = NoteAlpha; }
            if (!Equals(Item.Bemerkungen, Bemerkungen)) { Item.Bemerkungen = Bemerkungen; }
            if (!Equals(Item.NoteMax, NoteMax)) { Item.NoteMax = NoteMax; }
            if (!Equals(Item.SonstigeBezeichnung, SonstigeBezeichnung)) { Item.SonstigeBezeichnung = SonstigeBezeichnung; }
        }

        public PrüfungsergebnisViewModel SelectedItem
        {
            get { return GetValue<PrüfungsergebnisViewModel>(); }
            set { SetValue(value); }
        }

        public override Content.Doku.Interfaces.DokuDataType DataType => Content.Doku.Interfaces.DokuDataType.Prüfungsergebnis;

        #region Binding-Properties

        public long ID
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// `ReadValues` and `WriteValues` neither read nor write this, so it has to be set
        /// separately.
        /// </summary>
        public int TeilnahmeverlaufId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public DateTime? Datum
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public Raldero.Types.Enums.Prüfungsarten Prüfungsart
        {
            get { return GetValue<Raldero.Types.Enums.Prüfungsarten>(); }
            // The callback runs when the value changes and refreshes the dependents listed in
            // `OnPrüfungsartChanged`.
            set { SetValue(value, OnPrüfungsartChanged); }
        }

        void OnPrüfungsartChanged()
        {
            // These properties have no storage of their own and are computed from `Prüfungsart`,
            // so without this the bindings would keep showing the old type's values.
            RaisePropertiesChanged(
                nameof(SonstigeBezeichnungVisibility),
                nameof(PrüfungsartText),
                nameof(IsDTZ),
                nameof(IsDtzVisibility),
                nameof(IsNotDtzVisibility)
            );
        }

        public bool IsDTZ => Prüfungsart == Raldero.Types.Enums.Prüfungsarten.TELC_Deutsch;

        public System.Windows.Visibility IsDtzVisibility => IsDTZ.ToVisibility();
        public System.Windows.Visibility IsNotDtzVisibility => (!IsDTZ).ToVisibility();


        public Raldero.Types.Enums.Prüfungsstatus Status
        {
            get { return GetValue<Raldero.Types.Enums.Prüfungsstatus>(); }
            set { SetValue(value); }
        }

        public double? Note
        {
            get { return GetValue<double?>(); }
            set { SetValue(value); }
        }

        public string NoteAlpha
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public double? NoteMax
        {
            get { return GetValue<double?>(); }
            set { SetValue(value); }
        }

        public string SonstigeBezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Shows the free-text name field only when the `Display2` attribute on the current exam
        /// type has `IsUnknown` set.
        /// </summary>
        public System.Windows.Visibility SonstigeBezeichnungVisibility => (Raldero.Infrastructure.EnumHelper.GetAttribute<Raldero.Types.Attributes.Display2Attribute>(Prüfungsart).IsUnknown).ToVisibility();
        public string PrüfungsartText
        {
            get
            {
                var attr = Raldero.Infrastructure.EnumHelper.GetAttribute<Raldero.Types.Attributes.Display2Attribute>(Prüfungsart);
                // An exam type marked unknown shows the user's free text from
                // `SonstigeBezeichnung`; any other type shows the attribute's `Name`.
                return attr.IsUnknown ? SonstigeBezeichnung : attr.Name;
            }
        }
        #endregion
    }

}
