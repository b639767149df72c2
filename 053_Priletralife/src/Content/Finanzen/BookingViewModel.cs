/*
 * Represents one booking (Buchungen) row for editing and display, and keeps each value in the base
 * class's store through GetValue and SetValue. ReadValues loads an entity, and WriteValues pushes
 * the changed fields back after filling in defaults. Setting Umsatz or SH reruns AmmountChanged,
 * which splits the amount into UmsatzSoll or UmsatzHaben. Konto and Gegenkonto are kept in step
 * with their text forms through BookingManager. The Resolved properties read Batch.Parent to swap
 * the account and amount columns when the batch is viewed from one account's side.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;


namespace Priletra.life.Content.Finanzen
{
    public class BookingViewModel : SingleDbDataItemViewModel<Buchungen>
    {
        #region Constructor
        /// <summary>
        /// Leaves Batch unset, but the Resolved properties need Batch and its Parent before they
        /// can be read.
        /// </summary>
        public BookingViewModel() : base()
        {
        }

        /// <summary>
        /// Links the booking to its batch without loading an entity.
        /// </summary>
        public BookingViewModel(BookingBatchViewModel Batch)
        {
            this.Batch = Batch;
        }

        /// <summary>
        /// Hands DbItem to the base constructor and links the batch. Batch is assigned only after
        /// the base constructor has run.
        /// </summary>
        public BookingViewModel(BookingBatchViewModel Batch, Buchungen DbItem) : base(DbItem)
        {
            this.Batch = Batch;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Fetches the instance from BookingManager.GetInstance on every access instead of caching
        /// it.
        /// </summary>
        private BookingManager Manager => BookingManager.GetInstance();

        #endregion


        /// <summary>
        /// Gibt an, ob das Objekt die TechDaten für die Persistenz interpretiert und setzt
        /// </summary>
        public override bool SupportsTechDaten
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Loads every column from Item and keeps it as OriginalItem; a null Item returns early and
        /// changes nothing. SH is assigned after Umsatz, and its setter also passes AmmountChanged
        /// to SetValue, so the Soll/Haben split can be recomputed with the loaded SH.
        /// </summary>
        public override void ReadValues(Buchungen Item)
        {
            if (Item == null)
            {
                return;
            }

            this.OriginalItem = Item;
            this.Umsatz = Item.Umsatz;
            this.BelegID = Item.BelegID;
            this.Belegfeld1 = Item.Belegfeld1;
            this.Belegfeld2 = Item.Belegfeld2;
            this.Buchungsschlüssel = Item.Buchungsschlüssel;
            this.BuchungsstapelID = Item.BuchungsstapelID;
            this.Buchungstext = Item.Buchungstext;
            this.Datum = Item.Datum;
            this.FirmaID = Item.FirmaID;
            // Assigning Gegenkonto here, and Konto below, goes through their change callbacks,
            // which look up the text forms through BookingManager.
            this.Gegenkonto = Item.Gegenkonto;
            this.HerkunftID = Item.HerkunftID;
            this.Herkunft = Item.Herkunft;
            this.ID = Item.ID;
            this.Konto = Item.Konto;
            this.Kostenstelle = Item.Kostenstelle;
            this.Kostenträger = Item.Kostenträger;
            this.PersonID = Item.PersonID;
            this.SH = Item.SH;
            this.TechDaten = Item.TechDaten;
            this.WirtschaftsjahrID = Item.WirtschaftsjahrID;
            this.WKZ = Item.WKZ;
            this.WKZBasisFaktor = Item.WKZBasisFaktor;
        }

        /// <summary>
        /// Item must be non-null. Defaults are written into the view model first, so a new booking
        /// with no currency, a factor of 0 and a Herkunft of 0 is saved as "EUR", 1 and 1 and keeps
        /// those values afterwards. After that, each column is copied only when object.Equals sees
        /// a difference.
        /// </summary>
        public override void WriteValues(Buchungen Item)
        {
            if (string.IsNullOrEmpty(WKZ))
                WKZ = "EUR";

            if (WKZBasisFaktor == 0)
                WKZBasisFaktor = 1;

            if (Herkunft == 0)
                Herkunft = 1;

            // Only Umsatz and SH carry the amount to the entity; UmsatzSoll and UmsatzHaben are
            // derived and are not written.
            if (!object.Equals(Item.Umsatz, this.Umsatz))
            {
                Item.Umsatz = this.Umsatz;
            }
            if (!object.Equals(Item.BelegID, this.BelegID))
            {
                Item.BelegID = this.BelegID;
            }
            if (!object.Equals(Item.Belegfeld1, this.Belegfeld1))
            {
                Item.Belegfeld1 = this.Belegfeld1;
            }
            if (!object.Equals(Item.Belegfeld2, this.Belegfeld2))
            {
                Item.Belegfeld2 = this.Belegfeld2;
            }
            if (!object.Equals(Item.Buchungsschlüssel, this.Buchungsschlüssel))
            {
                Item.Buchungsschlüssel = this.Buchungsschlüssel;
            }
            if (!object.Equals(Item.BuchungsstapelID, this.BuchungsstapelID))
            {
                Item.BuchungsstapelID = this.BuchungsstapelID;
            }
            if (!object.Equals(Item.Buchungstext, this.Buchungstext))
            {
                Item.Buchungstext = this.Buchungstext;
            }
            if (!object.Equals(Item.Datum, this.Datum))
            {
                Item.Datum = this.Datum;
            }
            if (!object.Equals(Item.FirmaID, this.FirmaID))
            {
                Item.FirmaID = this.FirmaID;
            }
            if (!object.Equals(Item.Gegenkonto, this.Gegenkonto))
            {
                Item.Gegenkonto = this.Gegenkonto;
            }
            if (!object.Equals(Item.HerkunftID, this.HerkunftID))
            {
                Item.HerkunftID = this.HerkunftID;
            }
            if (!object.Equals(Item.Konto, this.Konto))
            {
                Item.Konto = this.Konto;
            }
            if (!object.Equals(Item.Kostenstelle, this.Kostenstelle))
            {
                Item.Kostenstelle = this.Kostenstelle;
            }
            if (!object.Equals(Item.Kostenträger, this.Kostenträger))
            {
                Item.Kostenträger = this.Kostenträger;
            }
            if (!object.Equals(Item.PersonID, this.PersonID))
            {
                Item.PersonID = this.PersonID;
            }
            if (!object.Equals(Item.SH, this.SH))
            {
                Item.SH = this.SH;
            }
            if (!object.Equals(Item.WirtschaftsjahrID, this.WirtschaftsjahrID))
            {
                Item.WirtschaftsjahrID = this.WirtschaftsjahrID;
            }
            if (!object.Equals(Item.WKZ, this.WKZ))
            {
                Item.WKZ = this.WKZ;
            }
            if (!object.Equals(Item.WKZBasisFaktor, this.WKZBasisFaktor))
            {
                Item.WKZBasisFaktor = this.WKZBasisFaktor;
            }
            if (!object.Equals(Item.Herkunft, this.Herkunft))
            {
                Item.Herkunft = this.Herkunft;
            }

            // A null TechDaten is replaced with a new TechDatenType before WriteTechDaten, so the
            // source passed to it is non-null.
            if (TechDaten == null)
                TechDaten = new TechDatenType();

            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Back-reference to the owning batch. It is set by the constructors or by
        /// BookingBatchViewModel when its Entries are read or assigned.
        /// </summary>
        public BookingBatchViewModel Batch
        {
            get
            {
                return this.GetValue<BookingBatchViewModel>(nameof(Batch));
            }
            set
            {
                this.SetValue(value, nameof(this.Batch));
            }
        }

        /// <summary>
        /// Signed amount of the booking; assigning it reruns AmmountChanged to refresh the Soll and
        /// Haben columns.
        /// </summary>
        public double? Umsatz
        {
            get
            {
                return this.GetValue<double?>(nameof(Umsatz));
            }
            set
            {
                this.SetValue(value, new Action(AmmountChanged), nameof(this.Umsatz));
            }
        }

        /// <summary>
        /// Derived from Umsatz and SH by AmmountChanged. Its own setter passes the same callback,
        /// so a value written directly here is replaced by the one computed from Umsatz.
        /// </summary>
        public double? UmsatzSoll
        {
            get
            {
                return this.GetValue<double?>(nameof(UmsatzSoll));
            }
            set
            {
                this.SetValue(value, new Action(AmmountChanged), nameof(this.UmsatzSoll));
            }
        }
        public double? UmsatzHaben
        {
            get
            {
                return this.GetValue<double?>(nameof(UmsatzHaben));
            }
            set
            {
                this.SetValue(value, new Action(AmmountChanged), nameof(this.UmsatzHaben));
            }
        }

        /// <summary>
        /// Splits Umsatz by SH with an exact, case-sensitive comparison. Umsatz 50 with SH "S"
        /// gives UmsatzSoll 50 and UmsatzHaben null, "H" gives the reverse, and any other value,
        /// such as null or "s", leaves both null.
        /// </summary>
        private void AmmountChanged()
        {
            UmsatzSoll = SH == "S" ? Umsatz : null;
            UmsatzHaben = SH == "H" ? Umsatz : null;
        }

        public int? BelegID
        {
            get
            {
                return this.GetValue<int?>(nameof(BelegID));
            }
            set
            {
                this.SetValue(value, nameof(this.BelegID));
            }
        }

        /// <summary>
        /// MaxLength is a data-annotation limit here; the setter itself does not shorten or reject
        /// longer text.
        /// </summary>
        [MaxLength(50)]
        public string Belegfeld1
        {
            get
            {
                return this.GetValue<string>(nameof(Belegfeld1));
            }
            set
            {
                this.SetValue(value, nameof(this.Belegfeld1));
            }
        }

        [MaxLength(50)]
        public string Belegfeld2
        {
            get
            {
                return this.GetValue<string>(nameof(Belegfeld2));
            }
            set
            {
                this.SetValue(value, nameof(this.Belegfeld2));
            }
        }

        /// <summary>
        /// Non-nullable origin code; WriteValues replaces 0 with 1 before saving.
        /// </summary>
        public int Herkunft
        {
            get
            {
                return this.GetValue<int>(nameof(Herkunft));
            }
            set
            {
                this.SetValue(value, nameof(this.Herkunft));
            }
        }

        public int? Buchungsschlüssel
        {
            get
            {
                return this.GetValue<int?>(nameof(Buchungsschlüssel));
            }
            set
            {
                this.SetValue(value, nameof(this.Buchungsschlüssel));
            }
        }

        /// <summary>
        /// Foreign key to the batch, copied to and from the entity independently of the Batch
        /// reference.
        /// </summary>
        public int BuchungsstapelID
        {
            get
            {
                return this.GetValue<int>(nameof(BuchungsstapelID));
            }
            set
            {
                this.SetValue(value, nameof(this.BuchungsstapelID));
            }
        }

        [MaxLength(200)]
        public string Buchungstext
        {
            get
            {
                return this.GetValue<string>(nameof(Buchungstext));
            }
            set
            {
                this.SetValue(value, nameof(this.Buchungstext));
            }
        }

        [MaxLength(10)]
        public string Kostenstelle
        {
            get
            {
                return this.GetValue<string>(nameof(Kostenstelle));
            }
            set
            {
                this.SetValue(value, nameof(this.Kostenstelle));
            }
        }

        [MaxLength(10)]
        public string Kostenträger
        {
            get
            {
                return this.GetValue<string>(nameof(Kostenträger));
            }
            set
            {
                this.SetValue(value, nameof(this.Kostenträger));
            }
        }

        /// <summary>
        /// Debit/credit marker that AmmountChanged compares against "S" and "H"; changing it reruns
        /// the split.
        /// </summary>
        [MaxLength(1)]
        public string SH
        {
            get
            {
                return this.GetValue<string>(nameof(SH));
            }
            set
            {
                this.SetValue(value, new Action(AmmountChanged), nameof(this.SH));
            }
        }


        /// <summary>
        /// Currency code, set to "EUR" by WriteValues when it is empty.
        /// </summary>
        [MaxLength(3)]
        public string WKZ
        {
            get
            {
                return this.GetValue<string>(nameof(WKZ));
            }
            set
            {
                this.SetValue(value, nameof(this.WKZ));
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                return this.GetValue<TechDatenType>(nameof(TechDaten));
            }
            set
            {
                this.SetValue(value, nameof(this.TechDaten));
            }
        }

        public DateTime? Datum
        {
            get
            {
                return this.GetValue<DateTime?>(nameof(Datum));
            }
            set
            {
                // DatumChanged runs as the SetValue callback and is an empty overridable hook
                // here.
                this.SetValue(value, new Action(this.DatumChanged), nameof(this.Datum));
            }
        }

        /// <summary>
        /// Empty by default; derived types in the same assembly can override it to react to date
        /// changes.
        /// </summary>
        internal virtual void DatumChanged()
        {
        }

        public int? FirmaID
        {
            get
            {
                return this.GetValue<int?>(nameof(FirmaID));
            }
            set
            {
                this.SetValue(value, nameof(this.FirmaID));
            }
        }

        public int? PersonID
        {
            get
            {
                return this.GetValue<int?>(nameof(PersonID));
            }
            set
            {
                this.SetValue(value, nameof(this.PersonID));
            }
        }

        public int? Gegenkonto
        {
            get
            {
                return this.GetValue<int?>(nameof(Gegenkonto));
            }
            set
            {
                this.SetValue(value, new Action(this.GegenkontoChanged), nameof(this.Gegenkonto));
            }
        }
        /// <summary>
        /// Text form of Gegenkonto. The two setters feed each other, so setting either one updates
        /// the other.
        /// </summary>
        public string GegenkontoText
        {
            get
            {
                return this.GetValue<string>(nameof(GegenkontoText));
            }
            set
            {
                this.SetValue(value, new Action(this.GegenkontoTextChanged), nameof(this.GegenkontoText));
            }
        }

        /// <summary>
        /// A value fills GegenkontoText from BookingManager.GetAccountNumber and then calls
        /// OnCounterAccountChanged. Clearing the value sets the text to null without calling that
        /// hook.
        /// </summary>
        private void GegenkontoChanged()
        {
            if (Gegenkonto.HasValue)
            {
                GegenkontoText = Manager.GetAccountNumber(Gegenkonto.Value);
                OnCounterAccountChanged();
            }
            else
            {
                GegenkontoText = null;
            }
        }

        internal virtual void OnCounterAccountChanged()
        {
        }
        internal virtual void OnAccountChanged()
        {
        }
        /// <summary>
        /// Parses the text back into Gegenkonto: "1200" gives 1200, and empty or null clears it.
        /// Text that is not a whole number, such as "12a", makes int.Parse throw FormatException,
        /// and a number outside the int range throws OverflowException.
        /// </summary>
        internal virtual void GegenkontoTextChanged()
        {
            if (string.IsNullOrEmpty(GegenkontoText))
            {
                Gegenkonto = null;
            }
            else
            {
                Gegenkonto = int.Parse(GegenkontoText);
            }
        }

        public int? Konto
        {
            get
            {
                return this.GetValue<int?>(nameof(Konto));
            }
            set
            {
                this.SetValue(value, new Action(this.KontoChanged), nameof(this.Konto));
            }
        }

        public string KontoText
        {
            get
            {
                return this.GetValue<string>(nameof(KontoText));
            }
            set
            {
                this.SetValue(value, new Action(this.KontoTextChanged), nameof(this.KontoText));
            }
        }
        /// <summary>
        /// Same pattern as GegenkontoChanged, applied to Konto: a value refreshes KontoText and
        /// calls OnAccountChanged, while null clears the text without the hook.
        /// </summary>
        private void KontoChanged()
        {
            if (Konto.HasValue)
            {
                KontoText = Manager.GetAccountNumber(Konto.Value);
                OnAccountChanged();
            }
            else
            {
                KontoText = null;
            }
        }
        /// <summary>
        /// Parses KontoText into Konto. Empty or null clears it, and non-numeric text makes
        /// int.Parse throw FormatException.
        /// </summary>
        internal virtual void KontoTextChanged()
        {
            if (string.IsNullOrEmpty(KontoText))
            {
                Konto = null;
            }
            else
            {
                Konto = int.Parse(KontoText);
            }
        }

        /// <summary>
        /// Outside the booking-account view this is KontoText. Inside it, when the viewed account
        /// is Konto, the other side is shown: with CurrentAccount 1200, Konto 1200 and Gegenkonto
        /// 8400, the result is the text for 8400.
        /// </summary>
        public string KontoResolved
        {
            get
            {
                if (!IsBookingAccountView)
                    return KontoText;

                if (IsAccountView)
                {
                    return GegenkontoText;
                }
                
                return KontoText;
            }
        }

        /// <summary>
        /// Swaps the columns when the viewed account is Gegenkonto. With CurrentAccount 8400,
        /// Gegenkonto 8400, SH "S" and Umsatz 100, UmsatzSoll is 100, so this returns UmsatzHaben,
        /// which is null, and UmsatzHabenResolved returns 100.
        /// </summary>
        public double? UmsatzSollResolved
        {
            get
            {
                if (!IsBookingAccountView)
                    return UmsatzSoll;

                if (IsCounterAccountView)
                {
                    return UmsatzHaben;
                }

                return UmsatzSoll;
            }
        }

        /// <summary>
        /// Mirror of UmsatzSollResolved, swapping under the same IsCounterAccountView condition.
        /// </summary>
        public double? UmsatzHabenResolved
        {
            get
            {
                if (!IsBookingAccountView)
                    return UmsatzHaben;

                if (IsCounterAccountView)
                {
                    return UmsatzSoll;
                }
                return UmsatzHaben;
            }
        }

        /// <summary>
        /// Reads Batch.Parent, so Batch and its Parent must be set before any Resolved property is
        /// read, or a NullReferenceException follows.
        /// </summary>
        private bool IsBookingAccountView => Batch.Parent.ActiveView == BookingViewType.Buchungskonto;

        private bool IsAccountView
        {
            get
            {
                if (!IsBookingAccountView)
                    return false;

                // A null Konto counts as 0, so it matches when CurrentAccount is 0.
                return Batch.Parent.CurrentAccount == (Konto ?? 0);
            }
        }

        private bool IsCounterAccountView
        {
            get
            {
                if (!IsBookingAccountView)
                    return false;

                // Same rule for Gegenkonto: null is compared as 0.
                return Batch.Parent.CurrentAccount == (Gegenkonto ?? 0);
            }
        }

        /// <summary>
        /// Non-nullable currency factor; WriteValues turns 0 into 1 before saving.
        /// </summary>
        public int WKZBasisFaktor
        {
            get
            {
                return this.GetValue<int>(nameof(WKZBasisFaktor));
            }
            set
            {
                this.SetValue(value, nameof(this.WKZBasisFaktor));
            }
        }

        public int? HerkunftID
        {
            get
            {
                return this.GetValue<int?>(nameof(HerkunftID));
            }
            set
            {
                this.SetValue(value, nameof(this.HerkunftID));
            }
        }

        public int WirtschaftsjahrID
        {
            get
            {
                return this.GetValue<int>(nameof(WirtschaftsjahrID));
            }
            set
            {
                this.SetValue(value, nameof(this.WirtschaftsjahrID));
            }
        }

        /// <summary>
        /// Primary key read from the entity; WriteValues does not copy it back.
        /// </summary>
        public int ID
        {
            get
            {
                return this.GetValue<int>(nameof(ID));
            }
            set
            {
                this.SetValue(value, nameof(this.ID));
            }
        }
    }

}
