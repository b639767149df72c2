/*
 * Maps one child record of the person information to bindable properties and back. ReadValues
 * copies the entity into the properties, and WriteValues assigns only the fields that differ.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.WeitereInfos.ViewModels
{
	public class KindViewModel:SingleDbDataItemViewModel<PersonenInfosKinder>
	{
		public override bool SupportsTechDaten { get; } = true;

		public KindViewModel(PersonenInfosKinder DbItem) : base(DbItem)
		{
		}

		public DateTime? Geburtsdatum
		{
			get => GetValue<DateTime?>();
			set => SetValue(value);
		}

		public int ID
		{
			get => GetValue<int>();
			// Set only by ReadValues; InformationViewModel.SaveData treats 0 as a child not yet
			// stored.
			private set => SetValue(value);
		}

		public NameType Name
		{
			get => GetValue<NameType>();
			set => SetValue(value);
		}

		public PersonenInfosKindStatus Status
		{
			get => GetValue<PersonenInfosKindStatus>();
			set => SetValue(value);
		}

		public TechDatenType TechDaten
		{
			get => GetValue<TechDatenType>();
			set => SetValue(value);
		}

		public override void ReadValues(PersonenInfosKinder Item)
		{
			if (Item == null) return;
			
			Geburtsdatum = Item.Geburtsdatum;
			ID = Item.ID;
			Name = new NameType(Item.Name);
			// The entity keeps the status as an int.
			Status = (PersonenInfosKindStatus)Item.Status;
			TechDaten = new TechDatenType();
			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		public override void WriteValues(PersonenInfosKinder Item)
		{
			if (!Equals(Item.ID, ID)) Item.ID = ID;
			if (!Equals(Item.Geburtsdatum, Geburtsdatum)) Item.Geburtsdatum = Geburtsdatum;
			// Names count as equal when their Vorname-Nachname texts match ordinally; a changed
			// name is written as a new NameType copy.
			if (string.CompareOrdinal(Item.Name.ToString(NameType.NameFormat.VornameNachname), Name.ToString(NameType.NameFormat.VornameNachname)) != 0) Item.Name = new NameType(Name);
			if (!Equals(Item.Status, Status)) Item.Status = (int)Status;
			WriteTechDaten(Item.TechDaten, TechDaten);
		}
	}
}
