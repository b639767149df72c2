/*
 * Maps one UnterrichteInhalte entity to bindable properties and back. ReadValues copies the
 * entity's fields into the property store, including the split Zeitraum parts, an optional
 * Lehrplanabschnitt view model and the TechDaten. WriteValues copies them back field by field and
 * assigns only where a value differs. Caption is derived from Abschnitt, Abschnittsname and Thema
 * for display.
 */
using Raldero.Components.Tools;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.Extensions;
using Raldero.Components.Converters;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Ablaufplan
{
	public class AblaufplanInhaltViewModel : SingleDbDataItemViewModel<UnterrichteInhalte>
	{
		public AblaufplanInhaltViewModel(UnterrichteInhalte DbItem) : base(DbItem)
		{
		}

		/// <summary>
		/// Abschnitt "2" with Abschnittsname "Einführung" gives "2. Einführung". With Abschnitt
		/// null or empty the prefix is dropped. With Abschnittsname null or empty, Thema is shown
		/// instead, so "2" and an empty name give "2. " followed by Thema.
		/// </summary>
		public string Caption => (String.IsNullOrEmpty(Abschnitt) ? "" : Abschnitt + ". ") + (String.IsNullOrEmpty(Abschnittsname) ? Thema : Abschnittsname);

		public int Id
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int? KompetenzId
		{
			get => GetValue<int?>();
			set => SetValue(value);
		}

		public int? LehrplanabschnittId
		{
			get => GetValue<int?>();
			set => SetValue(value);
		}
		public int? UnterrichtId
		{
			get => GetValue<int?>();
			set => SetValue(value);
		}
		public int Reihenfolge
		{
			get => GetValue<int>();
			set => SetValue(value);
		}
		public string Abschnitt
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		[Required(AllowEmptyStrings = false, ErrorMessage = "Der Abschnittsname darf nicht leer sein.")]
		public string Abschnittsname
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string BezugARP
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string BezugRLP
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Kategorie
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Methode
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Thema
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public LehrplanAbschnittStatus Status
		{
			get => GetValue<LehrplanAbschnittStatus>();
			set => SetValue(value);
		}

		public RelativerZeitraumType Zeitraum
		{
			get => GetValue<RelativerZeitraumType>();
			set => SetValue(value);
		}

		public double? ZeitraumWert
		{
			get => GetValue<double?>();
			// Value and unit are edited separately from the combined Zeitraum object, so a change
			// here also raises a notification for Zeitraum and keeps bindings on it current.
			set => SetValue(value, () => RaisePropertiesChanged("Zeitraum"));
		}

		public ZeitraumEinheiten2? ZeitraumEinheit
		{
			get => GetValue<ZeitraumEinheiten2?>();
			set => SetValue(value, () => RaisePropertiesChanged("Zeitraum"));
		}


		public TechDatenType TechDaten
		{
			get => GetValue<TechDatenType>();
			set => SetValue(value);
		}

		public LehrplanInhaltViewModel Lehrplanabschnitt
		{
			get => GetValue<LehrplanInhaltViewModel>();
			set => SetValue(value);
		}

		public override void ReadValues(UnterrichteInhalte Item)
		{
			// A null entity leaves every property as it was.
			if (Item == null)
			{
				return;
			}

			Id = Item.ID;
			UnterrichtId = Item.UnterrichtID;
			KompetenzId = Item.KompetenzID;
			LehrplanabschnittId = Item.LehrplanabschnittID;
			Reihenfolge = Item.Reihenfolge;
			Abschnitt = Item.Abschnitt;
			Abschnittsname = Item.Abschnittsname;
			BezugARP = Item.BezugARP;
			BezugRLP = Item.BezugRLP;
			Kategorie = Item.Kategorie;
			Methode = Item.Methode;
			// The stored int is cast straight to the enum with no range check, so an unknown
			// number is kept as an unnamed enum value.
			Status = (LehrplanAbschnittStatus)Item.Status;
			Thema = Item.Thema;
			// Zeitraum is wrapped in a new RelativerZeitraumType, and its Wert and Einheit are
			// also read into their own properties so they can be bound one by one.
			Zeitraum = new RelativerZeitraumType(Item.Zeitraum);
			ZeitraumWert = Item.Zeitraum.Wert;
			ZeitraumEinheit = (ZeitraumEinheiten2?)Item.Zeitraum.Einheit;

			// A linked section that is flagged as deleted is skipped. The property is then not
			// cleared and keeps any earlier value.
			if (Item.Lehrplanabschnitt != null && Item.Lehrplanabschnitt.TechDaten.Geloescht == false)
			{
				Lehrplanabschnitt = new LehrplanInhaltViewModel(Item.Lehrplanabschnitt);
			}

			// A fresh TechDatenType is filled from the entity, so later edits go to this object
			// rather than to the entity's own TechDaten.
			TechDaten = new TechDatenType();
			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		public override void WriteValues(UnterrichteInhalte Item)
		{
			// Each field is written only when it differs, so unchanged fields on the entity are
			// not reassigned.
			if (Item.ID.Equals(Id) == false)
			{
				Item.ID = Id;
			}

			if (Item.UnterrichtID.Equals(UnterrichtId) == false)
			{
				Item.UnterrichtID = UnterrichtId;
			}

			if (Item.KompetenzID.Equals(KompetenzId) == false)
			{
				Item.KompetenzID = KompetenzId;
			}

			if (Item.LehrplanabschnittID.Equals(LehrplanabschnittId) == false)
			{
				Item.LehrplanabschnittID = LehrplanabschnittId;
			}

			if (Item.Reihenfolge.Equals(Reihenfolge) == false)
			{
				Item.Reihenfolge = Reihenfolge;
			}

			if (object.Equals(Item.Abschnitt, Abschnitt) == false)
			{
				Item.Abschnitt = Abschnitt;
			}

			if (object.Equals(Item.Abschnittsname, Abschnittsname) == false)
			{
				Item.Abschnittsname = Abschnittsname;
			}

			if (object.Equals(Item.BezugARP, BezugARP) == false)
			{
				Item.BezugARP = BezugARP;
			}

			if (object.Equals(Item.BezugRLP, BezugRLP) == false)
			{
				Item.BezugRLP = BezugRLP;
			}

			if (object.Equals(Item.Kategorie, Kategorie) == false)
			{
				Item.Kategorie = Kategorie;
			}

			if (object.Equals(Item.Methode, Methode) == false)
			{
				Item.Methode = Methode;
			}

			if (Item.Status.Equals((int)Status) == false)
			{
				Item.Status = (int)Status;
			}

			if (object.Equals(Item.Thema, Thema) == false)
			{
				Item.Thema = Thema;
			}

			// The whole Zeitraum is assigned first. The separately edited ZeitraumWert and
			// ZeitraumEinheit are written after it, so their values win on Item.Zeitraum.
			if (object.Equals(Item.Zeitraum, Zeitraum) == false)
			{
				Item.Zeitraum = Zeitraum;
			}

			if (Item.Zeitraum.Wert.Equals(ZeitraumWert) == false)
			{
				Item.Zeitraum.Wert = ZeitraumWert;
			}

			// The nullable enum is cast to int? for the comparison, so a null unit on either side
			// compares as null.
			if (Item.Zeitraum.Einheit.Equals((int?)ZeitraumEinheit) == false)
			{
				Item.Zeitraum.Einheit = (int?)ZeitraumEinheit;
			}

			WriteTechDaten(Item.TechDaten, TechDaten);

		}

		/// <summary>
		/// Returning true tells the base class that TechDaten are read and written by ReadValues
		/// and WriteValues.
		/// </summary>
		public override bool SupportsTechDaten 
		{
			get { return true; }
		}
	}
}
