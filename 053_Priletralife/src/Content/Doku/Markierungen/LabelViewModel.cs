/*
 * Edit view model for one marking category record: ReadValues copies the entity's fields into
 * plain properties, and WriteValues copies them back.
 */
using Raldero.Infrastructure;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.Content.Doku.Markierungen {
	public class LabelViewModel : SingleDbDataItemViewModel<EntryCategories> {
		public LabelViewModel() {
		}

		public LabelViewModel(EntryCategories DbItem) : base(DbItem) {
		}

		public override bool SupportsTechDaten { get; } = true;

		public string Bezeichnung { get; set; }

		public string Beschreibung { get; set; }

		public string Eigenschaften { get; set; }

		public string Farbe { get; set; }

		public int ID { get; set; }

		public long? Nutzung { get; set; }

		public TechDatenType TechDaten { get; set; }

		public override void ReadValues(EntryCategories Item) {
			// A null entity leaves the properties as they were.
			if (Item is null) return;
			Bezeichnung = Item.Bezeichnung;
			Beschreibung = Item.Beschreibung;
			Eigenschaften = Item.Eigenschaften;
			Farbe = Item.Farbe;
			ID = Item.ID;
			Nutzung = Item.Nutzung;
			TechDaten = Item.TechDaten;
		}

		public override void WriteValues(EntryCategories Item) {
			// Each field is assigned only when it differs, so unchanged values never reach the
			// entity's setters.
			if (!Equals(Bezeichnung, Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;
			if (!Equals(Beschreibung, Item.Beschreibung)) Item.Beschreibung = Beschreibung;
			if (!Equals(Eigenschaften, Item.Eigenschaften)) Item.Eigenschaften = Eigenschaften;
			if (!Equals(Farbe, Item.Farbe)) Item.Farbe = Farbe;
			if (!Equals(ID, Item.ID)) Item.ID = ID;
			if (!Equals(Nutzung, Item.Nutzung)) Item.Nutzung = Nutzung;
			// Technical data go through the base class helper, not a direct assignment.
			WriteTechDaten(Item.TechDaten, TechDaten);
		}
	}
}
