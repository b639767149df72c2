/*
 * Wraps one payment-term entity for editing. ReadValues copies each entity field into the base
 * class's named value store through GetValue and SetValue, and WriteValues copies the edited
 * values back into an entity. The entity constructor stores the entry as OriginalItem and loads it
 * at once, after the parameterless constructor has created the TechDaten object that ReadValues
 * fills. The payment-target field is an int? on the entity and a nullable enum here.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Read;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Faktura
{
	public class PaymentTermViewModel : SingleDbDataItemViewModel<RechnungenZahlungsbedingungen>
	{
		public PaymentTermViewModel() : base()
		{
			TechDaten = new TechDatenType();
		}

		public PaymentTermViewModel(RechnungenZahlungsbedingungen DbEntry) : this()
		{
			OriginalItem = DbEntry;
			ReadValues(OriginalItem);
		}

		#region Implementation

		public override bool SupportsTechDaten => true;

		public string Bezeichnung { get => GetValue<string>("Bezeichnung"); set => SetValue(value, "Bezeichnung"); }
		public int ID { get => GetValue<int>("ID"); set => SetValue(value, "ID"); }
		public string Rechnungstext { get => GetValue<string>("Rechnungstext"); set => SetValue(value, "Rechnungstext"); }
		public double Skonto { get => GetValue<double>("Skonto"); set => SetValue(value, "Skonto"); }
		public int SkontoTage { get => GetValue<int>("SkontoTage"); set => SetValue(value, "SkontoTage"); }
		public int Zahlungsweise { get => GetValue<int>("Zahlungsweise"); set => SetValue(value, "Zahlungsweise"); }
		public int ZahlungszielArt { get => GetValue<int>("ZahlungszielArt"); set => SetValue(value, "ZahlungszielArt"); }
		public RechnungFälligkeitsarten? ZahlungszielTage { get => GetValue<RechnungFälligkeitsarten?>("ZahlungszielTage"); set => SetValue(value, "ZahlungszielTage"); }
		public TechDatenType TechDaten { get => GetValue<TechDatenType>("TechDaten"); set => SetValue(value, "TechDaten"); }

		public override void ReadValues(RechnungenZahlungsbedingungen Item)
		{
			// A null entity leaves every property at its default and leaves TechDaten untouched.
			if (Item == null) return;

			Bezeichnung = Item.Bezeichnung;
			ID = Item.ID;
			Rechnungstext = Item.Rechnungstext;
			Skonto = Item.Skonto;
			SkontoTage = Item.SkontoTage;
			Zahlungsweise = Item.Zahlungsweise;
			ZahlungszielArt = Item.ZahlungszielArt;
			// Converts without a range check: null stays null, and a stored 2 becomes
			// (RechnungFälligkeitsarten)2 even if no member has that value.
			ZahlungszielTage = Item.ZahlungszielTage == null ? null : (RechnungFälligkeitsarten?)Item.ZahlungszielTage;

			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		/// <summary>
		/// Item must not be null, since its fields are read at once. Each field is assigned only
		/// when Object.Equals finds it different, so unchanged entity fields are not touched.
		/// </summary>
		public override void WriteValues(RechnungenZahlungsbedingungen Item)
		{
			if (!Object.Equals(Bezeichnung, Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;
			if (!Object.Equals(ID, Item.ID)) Item.ID = ID;
			if (!Object.Equals(Rechnungstext, Item.Rechnungstext)) Item.Rechnungstext = Rechnungstext;
			if (!Object.Equals(Skonto, Item.Skonto)) Item.Skonto = Skonto;
			if (!Object.Equals(SkontoTage, Item.SkontoTage)) Item.SkontoTage = SkontoTage;
			if (!Object.Equals(Zahlungsweise, Item.Zahlungsweise)) Item.Zahlungsweise = Zahlungsweise;
			if (!Object.Equals(ZahlungszielArt, Item.ZahlungszielArt)) Item.ZahlungszielArt = ZahlungszielArt;
			// The enum is turned back into int? before comparing, so a null value against a null
			// column counts as equal and nothing is written.
			if (!Object.Equals(ZahlungszielTage == null ? (int?)null : (int)ZahlungszielTage, Item.ZahlungszielTage)) Item.ZahlungszielTage = ZahlungszielTage == null ? (int?)null : (int)ZahlungszielTage;

			WriteTechDaten(Item.TechDaten, TechDaten);
		}

		#endregion
	}
}
