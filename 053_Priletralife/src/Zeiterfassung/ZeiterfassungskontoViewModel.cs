/*
 * Wraps one Zeiterfassungskonten entity for the time-tracking page. ReadValues copies the entity's
 * fields into observable properties held through GetValue/SetValue, and WriteValues writes back
 * those that changed, plus the TechDaten. PersonName, PersonGeburtsdatum and Auftragname are
 * read-only and reach through OriginalItem's participation record to the participant and the
 * order. Parent and NewKonten link the account to the page view model and the new-account dialog.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Priletra.life.Zeiterfassung
{
	public class ZeiterfassungskontoViewModel : SingleDbDataItemViewModel<Zeiterfassungskonten>
	{
		/// <summary>
		/// Creates an instance with no entity, so OriginalItem-based properties return null or
		/// their fallback text.
		/// </summary>
		public ZeiterfassungskontoViewModel() : base()
		{ }

		public ZeiterfassungskontoViewModel(Zeiterfassungskonten DbItem) : base(DbItem)
		{ }

		#region Value Properties

		public ZeiterfassungPageViewModel Parent
		{ get => GetValue<ZeiterfassungPageViewModel>(); set => SetValue(value); }

		public string PersonImportKz
		{ get => GetValue<string>(); set => SetValue(value); }

		public string PersonNameImport
		{ get => GetValue<string>(); set => SetValue(value); }

		public string PersonName
		{ 
			// The ?. only guards OriginalItem. Teilnahmeverlauf and Teilnehmer must be loaded, or
			// reading this throws.
			get => OriginalItem?.Teilnahmeverlauf.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname); 
		}

		public DateTime? PersonGeburtsdatum
		{
			get => OriginalItem?.Teilnahmeverlauf.Teilnehmer.Geburtsdatum;
		}

		public string Auftragname
		{
			get
			{
				// With no OriginalItem the ?. chain gives null, so this message is also shown for
				// an account without an entity.
				if (this.OriginalItem?.Teilnahmeverlauf.AuftragID == null)
					return "keinem Auftrag zugeordnet";
				// An AuftragID with no loaded Auftrag yet gives the loading placeholder.
				if (OriginalItem?.Teilnahmeverlauf.Auftrag != null)
				return OriginalItem.Teilnahmeverlauf.Auftrag.Anzeigename;
				return "- wird geladen -";
			}
		}
		public NewKontenDialogViewModel NewKonten { get => GetValue<NewKontenDialogViewModel>(); set => SetValue(value); }

		public override bool SupportsTechDaten => true;
		#endregion

		#region generierte Properties

		/// <summary>
		/// The setter is private, so only ReadValues assigns ID.
		/// </summary>
		public int ID { get => GetValue<int>(); private set => SetValue(value); }

		public ZeitraumType Periode { get => GetValue<ZeitraumType>(); set => SetValue(value); }

		public int? PersonID { get => GetValue<int?>(); set => SetValue(value); }

		public string StartwertBemerkungen { get => GetValue<string>(); set => SetValue(value); }

		public double StartwertHaben { get => GetValue<double>(); set => SetValue(value); }

		public double StartwertSoll { get => GetValue<double>(); set => SetValue(value); }

		public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

		public int? TeilnahmeverlaufID { get => GetValue<int?>(); set => SetValue(value); }

		public double Wert { get => GetValue<double>(); set => SetValue(value); }

		public DateTime WertDatum { get => GetValue<DateTime>(); set => SetValue(value); }

		public double WertHaben { get => GetValue<double>(); set => SetValue(value); }

		public double WertSoll { get => GetValue<double>(); set => SetValue(value); }


		#endregion

		/// <summary>
		/// A null Item leaves all properties unchanged. Periode is stored as a new ZeitraumType
		/// built from the entity's value.
		/// </summary>
		public override void ReadValues(Zeiterfassungskonten Item)
		{
			if (Item == null)
				return;
			ID = Item.ID;
			Periode = new ZeitraumType(Item.Periode);
			PersonID = Item.PersonID;
			StartwertBemerkungen = Item.StartwertBemerkungen;
			StartwertHaben = Item.StartwertHaben;
			StartwertSoll = Item.StartwertSoll;
			TechDaten = Item.TechDaten;
			TeilnahmeverlaufID = Item.TeilnahmeverlaufID;
			Wert = Item.Wert;
			WertDatum = Item.WertDatum;
			WertHaben = Item.WertHaben;
			WertSoll = Item.WertSoll;
		}

		/// <summary>
		/// Each field, ID included, is written only when it differs. TechDaten is merged into
		/// OriginalItem's TechDaten, not into Item's.
		/// </summary>
		public override void WriteValues(Zeiterfassungskonten Item)
		{
			if (!Equals(ID, Item.ID))
				Item.ID = ID;
			if (!Equals(Periode, Item.Periode))
				Item.Periode = new ZeitraumType(Periode);
			if (!Equals(PersonID, Item.PersonID))
				Item.PersonID = PersonID;
			if (!Equals(StartwertBemerkungen, Item.StartwertBemerkungen))
				Item.StartwertBemerkungen = StartwertBemerkungen;
			if (!Equals(StartwertHaben, Item.StartwertHaben))
				Item.StartwertHaben = StartwertHaben;
			if (!Equals(StartwertSoll, Item.StartwertSoll))
				Item.StartwertSoll = StartwertSoll;
			if (!Equals(TeilnahmeverlaufID, Item.TeilnahmeverlaufID))
				Item.TeilnahmeverlaufID = TeilnahmeverlaufID;
			if (!Equals(Wert, Item.Wert))
				Item.Wert = Wert;
			if (!Equals(WertDatum, Item.WertDatum))
				Item.WertDatum = WertDatum;
			if (!Equals(WertHaben, Item.WertHaben))
				Item.WertHaben = WertHaben;
			if (!Equals(WertSoll, Item.WertSoll))
				Item.WertSoll = WertSoll;
			WriteTechDaten(OriginalItem.TechDaten, TechDaten);
		}

		/// <summary>
		/// Makes the base notification public, so code outside this class can signal changes to
		/// properties that have no setter, such as Auftragname.
		/// </summary>
		public void RaisePropertyChanged(string PropertyName)
		{
			base.RaisePropertyChanged(PropertyName);
		}
	}
}
