/*
 * Edits one Sprachkenntnisse record and supplies the list of language names for selection. Both
 * constructors end in SetDefaultValues, which fills Sprachen and sets BemerkungenVisibility.
 * ReadValues and WriteValues copy the fields, including the TechDaten block, between the entity
 * and the view model, and each resets change tracking afterwards.
 */
using Ql.APIExtensions;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    using Sprachkenntnisse = Priletra.life.data.EntityClasses.Sprachkenntnisse;
	public class SprachkenntnisViewModel : SingleDbDataItemViewModel<Sprachkenntnisse>
	{
		public SprachkenntnisViewModel()
		{
			SetDefaultValues();
		}

		public SprachkenntnisViewModel(Sprachkenntnisse DbItem) : base(DbItem)
		{
			SetDefaultValues();
		}

		/// <summary>
		/// Unlike the other properties, this is not stored through SetValue; it is assigned only in
		/// SetDefaultValues.
		/// </summary>
		public IEnumerable<string> Sprachen { get; private set; }

		public int? Ausprägung { get => GetValue<int?>("Ausprägung"); set => SetValue(value, "Ausprägung"); }

		public string Bemerkungen { get => GetValue<string>("Bemerkungen"); set => SetValue(value, "Bemerkungen"); }

		public string Eigenschaften { get => GetValue<string>("Eigenschaften"); set => SetValue(value, "Eigenschaften"); }

		public int ID { get => GetValue<int>("ID"); set => SetValue(value, "ID"); }
		public int PersonID { get => GetValue<int>("PersonID"); set => SetValue(value, "PersonID"); }
		public string Sprache { get => GetValue<string>("Sprache"); set => SetValue(value, "Sprache"); }

		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get => GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>("TechDaten"); set => SetValue(value, "TechDaten"); }

		public Visibility BemerkungenVisibility { get => GetValue<Visibility>("BemerkungenVisibility"); set => SetValue(value, "BemerkungenVisibility"); }

		public override bool SupportsTechDaten => true;

		public override void ReadValues(Sprachkenntnisse Item)
		{
			this.Ausprägung = Item.Ausprägung;
			this.Bemerkungen = Item.Bemerkungen;
			this.Eigenschaften = Item.Eigenschaften;
			this.ID = Item.ID;
			this.PersonID = Item.PersonID;
			this.Sprache = Item.Sprache;
			this.TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType();
			this.WriteTechDaten(this.TechDaten, Item.TechDaten);
			ResetChangeTracker();
		}

		public override void WriteValues(Sprachkenntnisse Item)
		{
			// object.Equals handles null on either side and compares boxed int? values by value,
			// so a field whose value has not changed is left alone.
			if (!object.Equals(Item.Ausprägung, this.Ausprägung))
			{
				Item.Ausprägung = this.Ausprägung;
			}
			if (!object.Equals(Item.Bemerkungen, this.Bemerkungen))
			{
				Item.Bemerkungen = this.Bemerkungen;
			}
			if (!object.Equals(Item.Eigenschaften, this.Eigenschaften))
			{
				Item.Eigenschaften = this.Eigenschaften;
			}
			if (!object.Equals(Item.ID, this.ID))
			{
				Item.ID = this.ID;
			}
			if (!object.Equals(Item.PersonID, this.PersonID))
			{
				Item.PersonID = this.PersonID;
			}
			if (!object.Equals(Item.Sprache, this.Sprache))
			{
				Item.Sprache = this.Sprache;
			}
			this.WriteTechDaten(Item.TechDaten, this.TechDaten);
			ResetChangeTracker();
		}

		public void SetDefaultValues()
		{
			// Computed from whether Bemerkungen is null, so an empty string still counts as
			// present. Nothing in this class recomputes it after Bemerkungen changes, except a new
			// call to SetDefaultValues.
			this.BemerkungenVisibility = (Bemerkungen != null).ToVisibility();

			// ToArray runs the query at once, so Sprachen holds a fixed snapshot of the German
			// names in Listings.Sprachen order.
			this.Sprachen = Listings.Sprachen.Select(x => x.NameGerman).ToArray();
		}
	}
}
