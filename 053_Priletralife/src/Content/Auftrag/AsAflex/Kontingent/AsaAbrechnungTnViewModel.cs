/*
 * Wraps one AsaAbrechnungenTn entity in a view model whose properties mirror its columns, each
 * read and written through the base class's GetValue and SetValue. ReadValues copies the entity
 * into the properties, fills a fresh TechDatenType via WriteTechDaten, and then calls
 * ResetChangeTracker. WriteValues copies the properties back to an entity and assigns only the
 * fields whose values differ. Several hour properties use other names than their entity columns:
 * SufHours maps to SuF, SbbHours to SbB, and SbbSozPädAgHours to SbbSozPädAg.
 */
using System;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
	public class AsaAbrechnungTnViewModel : SingleDbDataItemViewModel<AsaAbrechnungenTn>
	{
		public AsaAbrechnungTnViewModel(AsaAbrechnungenTn item) : base(item)
		{
		}

		public Guid AbrechnungId { get { return GetValue<Guid>(); } set { SetValue(value); } }
		public Guid? AntwortEreignisId { get { return GetValue<Guid?>(); } set { SetValue(value); } }
		public Guid? AufforderungEreignisId { get { return GetValue<Guid?>(); } set { SetValue(value); } }
		public string Bemerkung { get { return GetValue<string>(); } set { SetValue(value); } }
		public Guid? CosachId { get { return GetValue<Guid?>(); } set { SetValue(value); } }
		public string Eigenschaften { get { return GetValue<string>(); } set { SetValue(value); } }
		public DateTime? Geburtsdatum { get { return GetValue<DateTime?>(); } set { SetValue(value); } }
		public Guid Id { get { return GetValue<Guid>(); } set { SetValue(value); } }
		public string Kundennummer { get { return GetValue<string>(); } set { SetValue(value); } }
		public int? LfdNr { get { return GetValue<int?>(); } set { SetValue(value); } }
		public string Name { get { return GetValue<string>(); } set { SetValue(value); } }
		public string Vorname { get { return GetValue<string>(); } set { SetValue(value); } }
		/// <summary>
		/// The hour values are nullable, so an entity column without a value stays null here
		/// instead of turning into zero.
		/// </summary>
		public decimal? SbbHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public decimal? SbbAbHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public decimal? SbbAbAgHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public decimal? SbbSozPädHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public decimal? SbbSozPädAgHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public decimal? SufHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }
		public TechDatenType TechDaten { get { return GetValue<TechDatenType>(); } set { SetValue(value); } }
		public int? TnvId { get { return GetValue<int?>(); } set { SetValue(value); } }

		public override bool SupportsTechDaten => true;

		/// <summary>
		/// Loads every entity column, including AntwortEreignisId and AufforderungEreignisId, which
		/// WriteValues does not copy back.
		/// </summary>
		public override void ReadValues(AsaAbrechnungenTn Item)
		{
			// A null item leaves every property at its earlier value and also skips the
			// change-tracker reset.
			if (Item is null)
				return;

			Id = Item.Id;
			TnvId = Item.TnvId;
			AbrechnungId = Item.AbrechnungId;
			AntwortEreignisId = Item.AntwortEreignisId;
			AufforderungEreignisId = Item.AufforderungEreignisId;
			Bemerkung = Item.Bemerkung;
			CosachId = Item.CosachId;
			Geburtsdatum = Item.Geburtsdatum;
			Kundennummer = Item.Kundennummer;
			LfdNr = Item.LfdNr;
			Name = Item.Name;
			Vorname = Item.Vorname;
			Eigenschaften = Item.Eigenschaften;
			SufHours = Item.SuF;
			SbbHours = Item.SbB;
			SbbAbHours = Item.SbbAb;
			SbbAbAgHours = Item.SbbAbAg;
			SbbSozPädHours = Item.SbbSozPäd;
			SbbSozPädAgHours = Item.SbbSozPädAg;
			// A new TechDatenType is created on each read, and the item's TechDaten is passed as
			// the second argument to fill it.
			TechDaten = new TechDatenType();
			WriteTechDaten(TechDaten, Item.TechDaten);
			// Runs after all the assignments above, so it sees the fully loaded state.
			ResetChangeTracker();
		}

		/// <summary>
		/// Has no null guard, so a null Item throws a NullReferenceException at the first
		/// comparison.
		/// </summary>
		public override void WriteValues(AsaAbrechnungenTn Item)
		{
			// Each field is assigned only when object.Equals reports a difference. For example,
			// LfdNr 3 against 3 leaves the entity setter uncalled, and null against null also
			// counts as equal.
			if (!Equals(Id, Item.Id)) Item.Id = Id;
			if (!Equals(TnvId, Item.TnvId)) Item.TnvId = TnvId;
			if (!Equals(AbrechnungId, Item.AbrechnungId)) Item.AbrechnungId = AbrechnungId;
			if (!Equals(Bemerkung, Item.Bemerkung)) Item.Bemerkung = Bemerkung;
			if (!Equals(CosachId, Item.CosachId)) Item.CosachId = CosachId;
			if (!Equals(Geburtsdatum, Item.Geburtsdatum)) Item.Geburtsdatum = Geburtsdatum;
			if (!Equals(Kundennummer, Item.Kundennummer)) Item.Kundennummer = Kundennummer;
			if (!Equals(LfdNr, Item.LfdNr)) Item.LfdNr = LfdNr;
			if (!Equals(Name, Item.Name)) Item.Name = Name;
			if (!Equals(Vorname, Item.Vorname)) Item.Vorname = Vorname;
			if (!Equals(Eigenschaften, Item.Eigenschaften)) Item.Eigenschaften = Eigenschaften;
			if (!Equals(SufHours, Item.SuF)) Item.SuF = SufHours;
			if (!Equals(SbbHours, Item.SbB)) Item.SbB = SbbHours;
			if (!Equals(SbbAbHours, Item.SbbAb)) Item.SbbAb = SbbAbHours;
			if (!Equals(SbbAbAgHours, Item.SbbAbAg)) Item.SbbAbAg = SbbAbAgHours;
			if (!Equals(SbbSozPädHours, Item.SbbSozPäd)) Item.SbbSozPäd = SbbSozPädHours;
			if (!Equals(SbbSozPädAgHours, Item.SbbSozPädAg)) Item.SbbSozPädAg = SbbSozPädAgHours;
			// TechDaten is written unconditionally, with the item's TechDaten as the first
			// argument, which is the reverse of the order used in ReadValues.
			WriteTechDaten(Item.TechDaten, TechDaten);
		}
	}
}
