/*
 * Edit wrapper for a single invoice payment entity. The entity constructor stores OriginalItem and
 * reads its fields into named values. WriteValues pushes edits back and assigns only the fields
 * that differ. The payment method is a Zahlarten enum here and an int on the entity.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Read;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Faktura
{
	public class PaymentViewModel : SingleDbDataItemViewModel<RechnungenZahlungen>
	{
		public PaymentViewModel() : base()
		{
			TechDaten = new TechDatenType();
		}

		public PaymentViewModel(RechnungenZahlungen DbEntry) : this()
		{
			OriginalItem = DbEntry;
			ReadValues(OriginalItem);
		}

		#region Implementation

		public override bool SupportsTechDaten => true;

		public int ID { get => GetValue<int>("ID"); set => SetValue(value, "ID"); }
		public int? KontoumsatzID { get => GetValue<int?>("KontoumsatzID"); set => SetValue(value, "KontoumsatzID"); }
		public string Bemerkungen { get => GetValue<string>("Bemerkungen"); set => SetValue(value, "Bemerkungen"); }
		public decimal Betrag { get => GetValue<decimal>("Betrag"); set => SetValue(value, "Betrag"); }
		public DateTime Datum { get => GetValue<DateTime>("Datum"); set => SetValue(value, "Datum"); }
		public int RechnungID { get => GetValue<int>("RechnungID"); set => SetValue(value, "RechnungID"); }
		public Zahlarten Zahlungsweise { get => GetValue<Zahlarten>("Zahlungsweise"); set => SetValue(value, "Zahlungsweise"); }
		public TechDatenType TechDaten { get => GetValue<TechDatenType>("TechDaten"); set => SetValue(value, "TechDaten"); }

		public override void ReadValues(RechnungenZahlungen Item)
		{
			// Null input leaves all values at their defaults and keeps the TechDaten object
			// created by the constructor.
			if (Item == null) return;

			ID = Item.ID;
			KontoumsatzID = Item.KontoumsatzID;
			Bemerkungen = Item.Bemerkungen;
			Betrag = Item.Betrag;
			Datum = Item.Datum;
			RechnungID = Item.RechnungID;
			// The cast accepts any stored integer, including one with no matching Zahlarten
			// member.
			Zahlungsweise = (Zahlarten)Item.Zahlungsweise;

			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		public override void WriteValues(RechnungenZahlungen Item)
		{
			if (!Object.Equals(ID, Item.ID)) ID = Item.ID;
			if (!Object.Equals(KontoumsatzID, Item.KontoumsatzID)) Item.KontoumsatzID = KontoumsatzID;
			if (!Object.Equals(Bemerkungen, Item.Bemerkungen)) Item.Bemerkungen = Bemerkungen;
			if (!Object.Equals(Betrag, Item.Betrag)) Item.Betrag = Betrag;
			if (!Object.Equals(Datum, Item.Datum)) Item.Datum = Datum;
			if (!Object.Equals(RechnungID, Item.RechnungID)) Item.RechnungID = RechnungID;
			// Compares and stores the enum as its underlying int, so a stored 3 read in as
			// (Zahlarten)3 compares equal and is not rewritten.
			if (!Object.Equals((int)Zahlungsweise, Item.Zahlungsweise)) Item.Zahlungsweise = (int)Zahlungsweise;

			WriteTechDaten(Item.TechDaten, TechDaten);
		}

		#endregion
	}
}
