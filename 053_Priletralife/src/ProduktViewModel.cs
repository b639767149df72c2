/*
 * Wraps a Produkte entity in an editable view model. Each entity column has a property stored
 * through the base class's GetValue/SetValue. ReadValues copies an entity's values into those
 * properties, and WriteValues copies them back onto an entity, assigning only the columns whose
 * value differs. The parameterless constructor creates a fresh TechDaten object. The entity
 * constructor chains to it, records the entity as OriginalItem and then reads it, so TechDaten
 * exists before ReadValues fills it.
 */
using System;
using System.Windows;

using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using System.Security;
using System.Linq.Expressions;
using NLog;

using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Infrastructure.Extensions;
using Raldero.Components.Dialogs;
using Qualalix.Ifx.WPF.Dialogs;
using Priletra.life.Managers;

namespace Priletra.life
{
	public class ProduktViewModel: SingleDbDataItemViewModel<Produkte>
	{
		public ProduktViewModel()
		{
			//Achtung, wenn ein neues Item erstellt wird ist die TechDatenType nicht gesetzt weil erst innherhalb des Konstruktors
			//ReadValues wird auf das OriginalItem zugegriffen. Innerhalb des ViewModels macht deshalb ein reiner Zugriff auf das
			//SourceDaten Element keinen Sinn.
			this.TechDaten = new TechDatenType();
		}
	
		public ProduktViewModel(Produkte OriginalItem)
			: this()
		{
			this.OriginalItem = OriginalItem;
			// For a null entity, ReadValues returns at once: every property keeps its default and
			// OriginalItem is null.
			this.ReadValues(OriginalItem);
		}

		// Integer für die ID des Eintrags
		public int Id
		{
			get => this.GetValue<int>();
			set => this.SetValue(value);
		}

        public string DisplayText
        {
            // Appends the product number in parentheses when one is set, so Bezeichnung "Mulch"
            // with ProduktNr "M-12" gives "Mulch (M-12)". A null number yields the name alone.
            get => ProduktNr != null ? Bezeichnung + " (" + ProduktNr + ")" : Bezeichnung;
        }

		public string Bezeichnung
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public string Kurzbezeichnung
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public string Beschreibung
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public int? Buchungsschlüssel
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public string Eigenschaften
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public string Einheit
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public bool IstÄnderung
		{
			get => this.GetValue<bool>();
			set => this.SetValue(value);
		}

		public int? Erlöskonto
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public ZeitraumType Gültigkeit
		{
			get => this.GetValue<ZeitraumType>();
			set => this.SetValue(value);
		}

		public int? Kostenkonto
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public string Kostenstelle
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public string Kostentraeger
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public int? OriginalProduktID
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public int ProduktgruppenID
		{
			get => this.GetValue<int>();
			set => this.SetValue(value);
		}

		public decimal? Preis
		{
			get => this.GetValue<decimal?>();
			set => this.SetValue(value);
		}

		public string ProduktNr
		{
			get => this.GetValue<string>();
			set => this.SetValue(value);
		}

		public int? SteuerartID
		{
			get => this.GetValue<int?>();
			set => this.SetValue(value);
		}

		public TechDatenType TechDaten
		{
			get => this.GetValue<TechDatenType>();
			set => this.SetValue(value);
		}
		public override bool SupportsTechDaten => true;


		public override void ReadValues(Produkte Item)
		{
			// A null entity is ignored and leaves the current values as they are.
			if (Item == null)
			{
				return;
			}

			this.Id = Item.ID;
			this.Bezeichnung = Item.Bezeichnung;
			this.Buchungsschlüssel = Item.Buchungsschlüssel;
			this.Eigenschaften = Item.Eigenschaften;
			this.Einheit = Item.Einheit;
			this.Erlöskonto = Item.Erlöskonto;
			// The view model builds its own ZeitraumType instance from the entity's instead of
			// holding the entity's object.
			this.Gültigkeit = new ZeitraumType(Item.Gültigkeit);
			this.Beschreibung = Item.Beschreibung;
			this.IstÄnderung = Item.IstÄnderung;
			this.Kostenkonto = Item.Kostenkonto;
			this.Kostenstelle = Item.Kostenstelle;
			this.Kostentraeger = Item.Kostentraeger;
			this.Kurzbezeichnung = Item.Kurzbezeichnung;
			this.OriginalProduktID = Item.OriginalProduktID;
			this.Preis = Item.Preis;
			this.ProduktgruppenID = Item.ProduktgruppenID;
			this.ProduktNr = Item.ProduktNr;
			this.SteuerartID = Item.SteuerartID;
			// Here the view model's TechDaten comes first and the entity's second. WriteValues
			// passes them the other way round, matching the direction of each copy.
			this.WriteTechDaten(this.TechDaten, Item.TechDaten);
		}

		public override void WriteValues(Produkte Item)
		{
			// Each column is assigned only when it differs, so unchanged columns are never
			// written. Value and nullable columns compare with Equals, and strings and the period
			// compare with object.Equals, which also accepts null on either side.
			if (!(Item.ID).Equals(this.Id))
			{
				Item.ID = this.Id;
			}
            
			if (!object.Equals(Item.Bezeichnung, this.Bezeichnung))
			{
				Item.Bezeichnung = this.Bezeichnung;
			}

			if (!(Item.Buchungsschlüssel).Equals(this.Buchungsschlüssel))
			{
				Item.Buchungsschlüssel = this.Buchungsschlüssel;
			}

			if (!object.Equals(Item.Eigenschaften, this.Eigenschaften))
			{
				Item.Eigenschaften = this.Eigenschaften;
			}

			if (!object.Equals(Item.Einheit, this.Einheit))
			{
				Item.Einheit = this.Einheit;
			}

			if (!(Item.Erlöskonto).Equals(this.Erlöskonto))
			{
				Item.Erlöskonto = this.Erlöskonto;
			}

			// When the periods differ, the entity gets a new ZeitraumType built from the view
			// model's, not the view model's own instance.
			if (!object.Equals(Item.Gültigkeit, this.Gültigkeit))
			{
				Item.Gültigkeit = new data.ValueTypeClasses.ZeitraumType(this.Gültigkeit);
			}

            if (!object.Equals(Item.Beschreibung, this.Beschreibung))
            {
                Item.Beschreibung = this.Beschreibung;
            }

			if (!(Item.IstÄnderung).Equals(this.IstÄnderung))
			{
				Item.IstÄnderung = this.IstÄnderung;
			}

			if (!(Item.Kostenkonto).Equals(this.Kostenkonto))
			{
				Item.Kostenkonto = this.Kostenkonto;
			}

			if (!object.Equals(Item.Kostenstelle, this.Kostenstelle))
			{
				Item.Kostenstelle = this.Kostenstelle;
			}

			if (!object.Equals(Item.Kostentraeger, this.Kostentraeger))
			{
				Item.Kostentraeger = this.Kostentraeger;
			}

			if (!object.Equals(Item.Kurzbezeichnung, this.Kurzbezeichnung))
			{
				Item.Kurzbezeichnung = this.Kurzbezeichnung;
			}
			
			if (!(Item.OriginalProduktID).Equals(this.OriginalProduktID))
			{
				Item.OriginalProduktID = this.OriginalProduktID;
			}

			// Decimal equality is by value, so 10.0 against 10.00 counts as equal and leaves the
			// stored price untouched.
			if (!(Item.Preis).Equals(this.Preis))
			{
				Item.Preis = this.Preis;
			}

			if (!(Item.ProduktgruppenID).Equals(this.ProduktgruppenID))
			{
				Item.ProduktgruppenID = this.ProduktgruppenID;
			}

			if (!object.Equals(Item.ProduktNr, this.ProduktNr))
			{
				Item.ProduktNr = this.ProduktNr;
			}

			if (!(Item.SteuerartID).Equals(this.SteuerartID))
			{
				Item.SteuerartID = this.SteuerartID;
			}

			// Runs last, with the entity's own TechDaten as the target.
			this.WriteTechDaten(Item.TechDaten, this.TechDaten);
		}
	}
}
