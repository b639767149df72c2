/*
 * Maps a "further development" result entity (`MaßnahmeergebnisseWeitereEntwicklung`) to and from
 * the view model's bindable properties. `ReadValues` copies every entity field in. The explicit
 * `WriteCurrentValues` copies each property back only when `Equals` reports a difference, and
 * `WriteValues` is the public entry point that forwards to it. `TechDaten` is read as one object
 * but written back member by member into the entity's own `TechDaten`. `GültigAb` also drives the
 * computed `Title`.
 */
namespace Priletra.life
{
	public partial class WeitereEntwicklungItemViewModel
	{

		/// <summary>
		/// Formats the date with the current culture's short date pattern; the time part is
		/// dropped.
		/// </summary>
		public override string Title => "Ergebnis ab dem " + GültigAb.ToShortDateString();

		public DateTime GültigAb
		{
			get { return GetValue<DateTime>(); }
			// `Title` is computed from this value, so it is re-announced whenever `GültigAb`
			// changes.
			set { SetValue(value, () => RaisePropertyChanged(nameof(Title))); }
		}

		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten
		{
			get { return GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// `Item` must not be null, because the first line dereferences it and would throw.
		/// </summary>
		public void ReadValues(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung Item)
		{
			Zielerreichung = Item.MassnahmzielErreicht;
			ID = Item.ID;
			BeendigungsgrundID = Item.BeendigungsgrundID;
			VerbleibsgrundID = Item.VerbleibsgrundID;
			// A null stored value stays null; any other integer is cast to the enum, whether or
			// not it names a member.
			Vermittlungsart = Item.Vermittlungsart == null ? null : (Raldero.Types.Enums.Vermittlungsarten?)(Raldero.Types.Enums.Vermittlungsarten)Item.Vermittlungsart.GetValueOrDefault();
			VermittlungDatum = Item.VermittlungDatum;
			VermittlungBegruendung = Item.VermittlungBegruendung;
			Taetigkeit = Item.Taetigkeit;
			AussagenVerbleib = Item.AussagenVerbleib;
			VermittlungWirksamAb = Item.VermittlungWirksamAb;
			AussagenVermittlungsfaehigkeit = Item.AussagenVermittlungsfaehigkeit;
			BeendigungsgrundText = Item.BeendigungsgrundText;
			GültigAb = Item.GültigAb;
			// The entity column `KontaktID` holds what the view model calls
			// `VermittlungBetriebID`.
			VermittlungBetriebID = Item.KontaktID;
			VermittlungArbeitszeitform = Item.VermittlungArbeitszeitform;
			VermittlungAuftragstyp = Item.VermittlungAuftragstyp;
			VermittlungAusbildungsform = Item.VermittlungAusbildungsform;
			VerbleibsgrundText = Item.VerbleibsgrundText;
			PostVermittlungBemerkung = Item.PostVermittlungBemerkung;
			// On write, a null status is stored as 0, because `GetValueOrDefault` supplies the
			// enum's default value.
			PostVermittlungsstatus = (Raldero.Types.Enums.PostVermittlungsstatus)Item.PostVermittlungsstatus;

			Bool1 = Item.Bool1;
			Bool2 = Item.Bool2;
			Bool3 = Item.Bool3;
			String1 = Item.String1;
			String2 = Item.String2;
			String3 = Item.String3;

			// This takes the entity's `TechDaten` as a whole; writing back is done per member
			// further down.
			TechDaten = Item.TechDaten;
		}

		/// <summary>
		/// This is an explicit interface implementation, so it can be called only through
		/// `IReadWriteData` or the public `WriteValues` wrapper.
		/// </summary>
		void Raldero.Infrastructure.Interfaces.IReadWriteData<data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>.WriteCurrentValues(data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung Item)
		{
			if (!Equals(Item.MassnahmzielErreicht, Zielerreichung)) { Item.MassnahmzielErreicht = Zielerreichung; }
			if (!Equals(Item.ID, ID)) { Item.ID = ID; }
			if (!Equals(Item.BeendigungsgrundID, BeendigungsgrundID)) { Item.BeendigungsgrundID = BeendigungsgrundID; }
			if (!Equals(Item.VerbleibsgrundID, VerbleibsgrundID)) { Item.VerbleibsgrundID = VerbleibsgrundID; }
			// A null `Vermittlungsart` is written as null; otherwise the enum's integer value is
			// stored.
			if (!Equals(Item.Vermittlungsart, Vermittlungsart)) { Item.Vermittlungsart = Vermittlungsart == null ? null : (int?)Vermittlungsart.GetValueOrDefault(); }
			if (!Equals(Item.VermittlungDatum, VermittlungDatum)) { Item.VermittlungDatum = VermittlungDatum; }
			if (!Equals(Item.VermittlungBegruendung, VermittlungBegruendung)) { Item.VermittlungBegruendung = VermittlungBegruendung; }
			if (!Equals(Item.Taetigkeit, Taetigkeit)) { Item.Taetigkeit = Taetigkeit; }
			if (!Equals(Item.AussagenVerbleib, AussagenVerbleib)) { Item.AussagenVerbleib = AussagenVerbleib; }
			if (!Equals(Item.VermittlungWirksamAb, VermittlungWirksamAb)) { Item.VermittlungWirksamAb = VermittlungWirksamAb; }
			if (!Equals(Item.AussagenVermittlungsfaehigkeit, AussagenVermittlungsfaehigkeit)) { Item.AussagenVermittlungsfaehigkeit = AussagenVermittlungsfaehigkeit; }
			if (!Equals(Item.BeendigungsgrundText, BeendigungsgrundText)) { Item.BeendigungsgrundText = BeendigungsgrundText; }
			if (!Equals(Item.GültigAb, GültigAb)) { Item.GültigAb = GültigAb; }
			if (!Equals(Item.KontaktID, VermittlungBetriebID)) { Item.KontaktID = VermittlungBetriebID; }
			if (!Equals(Item.VermittlungArbeitszeitform, VermittlungArbeitszeitform)) { Item.VermittlungArbeitszeitform = VermittlungArbeitszeitform; }
			if (!Equals(Item.VermittlungAuftragstyp, VermittlungAuftragstyp)) { Item.VermittlungAuftragstyp = VermittlungAuftragstyp; }
			if (!Equals(Item.VermittlungAusbildungsform, VermittlungAusbildungsform)) { Item.VermittlungAusbildungsform = VermittlungAusbildungsform; }
			if (!Equals(Item.VerbleibsgrundText, VerbleibsgrundText)) { Item.VerbleibsgrundText = VerbleibsgrundText; }
			if (!Equals(Item.PostVermittlungBemerkung, PostVermittlungBemerkung)) { Item.PostVermittlungBemerkung = PostVermittlungBemerkung; }
			if (!Equals(Item.PostVermittlungsstatus, PostVermittlungsstatus)) { Item.PostVermittlungsstatus = (int)PostVermittlungsstatus.GetValueOrDefault(); }

			if (!Equals(Item.Bool1, Bool1)) { Item.Bool1 = Bool1; }
			if (!Equals(Item.Bool2, Bool2)) { Item.Bool2 = Bool2; }
			if (!Equals(Item.Bool3, Bool3)) { Item.Bool3 = Bool3; }
			if (!Equals(Item.String1, String1)) { Item.String1 = String1; }
			if (!Equals(Item.String2, String2)) { Item.String2 = String2; }
			if (!Equals(Item.String3, String3)) { Item.String3 = String3; }

			// Only the archive, delete and change members listed here are transferred, into the
			// entity's existing `TechDaten`; any other member of it is left as the entity holds
			// it.
			if (!Equals(Item.TechDaten.Archiviert, TechDaten.Archiviert)) { Item.TechDaten.Archiviert = TechDaten.Archiviert; }
			if (!Equals(Item.TechDaten.ArchiviertUser, TechDaten.ArchiviertUser)) { Item.TechDaten.ArchiviertUser = TechDaten.ArchiviertUser; }
			if (!Equals(Item.TechDaten.ArchiviertDatum, TechDaten.ArchiviertDatum)) { Item.TechDaten.ArchiviertDatum = TechDaten.ArchiviertDatum; }
			if (!Equals(Item.TechDaten.Geloescht, TechDaten.Geloescht)) { Item.TechDaten.Geloescht = TechDaten.Geloescht; }
			if (!Equals(Item.TechDaten.GeloeschtUser, TechDaten.GeloeschtUser)) { Item.TechDaten.GeloeschtUser = TechDaten.GeloeschtUser; }
			if (!Equals(Item.TechDaten.GeloeschtDatum, TechDaten.GeloeschtDatum)) { Item.TechDaten.GeloeschtDatum = TechDaten.GeloeschtDatum; }
			if (!Equals(Item.TechDaten.GeaendertUser, TechDaten.GeaendertUser)) { Item.TechDaten.GeaendertUser = TechDaten.GeaendertUser; }
			if (!Equals(Item.TechDaten.GeaendertDatum, TechDaten.GeaendertDatum)) { Item.TechDaten.GeaendertDatum = TechDaten.GeaendertDatum; }
		}

		/// <summary>
		/// The cast to the interface is needed to reach the explicitly implemented method from
		/// inside the class.
		/// </summary>
		public void WriteValues(data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung Item)
		{
			((Raldero.Infrastructure.Interfaces.IReadWriteData<data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>)this).WriteCurrentValues(Item);
		}
	}
}
