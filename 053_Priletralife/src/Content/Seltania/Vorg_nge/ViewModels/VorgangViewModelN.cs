/*
 * Holds a Vorgänge entity as change-tracked view model properties, loads it with optional related
 * data and writes it back. ReadValues copies the entity's fields into properties and then calls
 * ResetChangeTracker. WriteValues copies them back through SetIfChanged, so a column is assigned
 * only when its value differs. CreateViewModelAsync first checks whether the customer and contact
 * IDs are set, then builds a no-tracking query whose includes depend on those checks and on flags.
 * UpdateDb opens a new context, loads or creates the entity, writes the values and saves, and
 * shows a yes/no retry dialog when this fails.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Seltania.Generic.Abstract.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
	/// <summary>
	/// Each property is stored through GetValue/SetValue of the base class; WriteValues maps the
	/// properties back to the entity of the same name.
	/// </summary>
	internal class VorgangViewModelN : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Vorgänge>
	{
		public VorgangViewModelN() { }

		public VorgangViewModelN(Priletra.life.data.EntityClasses.Vorgänge item) : base(item) { }

		#region props

		public int ZuständigkeitID { get => GetValue<int>(); set => SetValue(value); }

		public int? ZufriedenheitTicketEröffnung { get => GetValue<int?>(); set => SetValue(value); }

		public int? ZufriedenheitTicketAbschluss { get => GetValue<int?>(); set => SetValue(value); }

		public int? ZufriedenheitLautKunde { get => GetValue<int?>(); set => SetValue(value); }

		public int? VorgängerTicketID { get => GetValue<int?>(); set => SetValue(value); }

		public string Titel { get => GetValue<string>(); set => SetValue(value); }

		public int? TicketTyp { get => GetValue<int?>(); set => SetValue(value); }

		public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

		public int StatuswechselgrundID { get => GetValue<int>(); set => SetValue(value); }

		public int StatusID { get => GetValue<int>(); set => SetValue(value); }

		public int? Reaktionszeit { get => GetValue<int?>(); set => SetValue(value); }

		public int? PriletraDatenbankID { get => GetValue<int?>(); set => SetValue(value); }

		/// <summary>
		/// The entity stores the priority as an int, so ReadValues and WriteValues cast between it
		/// and this enum.
		/// </summary>
		public Raldero.Types.Enums.VorgangsPrioritäten Priorität { get => GetValue<Raldero.Types.Enums.VorgangsPrioritäten>(); set => SetValue(value); }

		public int? NachfolgeTicketID { get => GetValue<int?>(); set => SetValue(value); }

		public int? KundenadresseID { get => GetValue<int?>(); set => SetValue(value); }

		public int KundeID { get => GetValue<int>(); set => SetValue(value); }

		public int? KundeAnsprechpartnerID { get => GetValue<int?>(); set => SetValue(value); }

		public int KontaktartID { get => GetValue<int>(); set => SetValue(value); }

		/// <summary>
		/// An ID of 0 marks a Vorgang that has not been saved yet; TrySaveChanges then inserts it
		/// and stores the new key here.
		/// </summary>
		public int ID { get => GetValue<int>(); set => SetValue(value); }

		public DateTime? GeschlossenZeit { get => GetValue<DateTime?>(); set => SetValue(value); }

		public int? GeschlossenDurchMaID { get => GetValue<int?>(); set => SetValue(value); }

		public string Ergebnis { get => GetValue<string>(); set => SetValue(value); }

		/// <summary>
		/// Read from EnhancedProps, but written back through PropertyManager.SetPropertyString
		/// rather than SetIfChanged.
		/// </summary>
		public VorgangEnhancedProperties Eigenschaften { get => GetValue<VorgangEnhancedProperties>(); set => SetValue(value); }

		public string Beschreibung { get => GetValue<string>(); set => SetValue(value); }

		public string Ansprechpartner { get => GetValue<string>(); set => SetValue(value); }

		public int? KategorieId { get => GetValue<int?>(); set => SetValue(value); }
		#endregion props

		public override void ReadValues(Priletra.life.data.EntityClasses.Vorgänge Item)
		{
			Ansprechpartner = Item.Ansprechpartner;
			Beschreibung = Item.Beschreibung;
			Eigenschaften = Item.EnhancedProps;
			Ergebnis = Item.Ergebnis;
			GeschlossenDurchMaID = Item.GeschlossenDurchMaID;
			GeschlossenZeit = Item.GeschlossenZeit;
			ID = Item.ID;
			KontaktartID = Item.KontaktartID;
			KundeAnsprechpartnerID = Item.KundeAnsprechpartnerID;
			KundeID = Item.KundeID;
			KundenadresseID = Item.KundenadresseID;
			NachfolgeTicketID = Item.NachfolgeTicketID;
			Priorität = (Raldero.Types.Enums.VorgangsPrioritäten)Item.Priorität;
			PriletraDatenbankID = Item.PriletraDatenbankID;
			Reaktionszeit = Item.Reaktionszeit;
			StatusID = Item.StatusID;
			StatuswechselgrundID = Item.StatuswechselgrundID;
			TechDaten = Item.TechDaten;
			TicketTyp = Item.TicketTyp;
			Titel = Item.Titel;
			VorgängerTicketID = Item.VorgängerTicketID;
			ZufriedenheitLautKunde = Item.ZufriedenheitLautKunde;
			ZufriedenheitTicketAbschluss = Item.ZufriedenheitTicketAbschluss;
			ZufriedenheitTicketEröffnung = Item.ZufriedenheitTicketEröffnung;
			ZuständigkeitID = Item.ZuständigkeitID;
			// Only the first VorgangsfilterReg entry counts as the category; with no entries
			// KategorieId is null. The collection must be loaded, which is why both loading paths
			// include VorgangsfilterReg.
			KategorieId = Item.VorgangsfilterReg.Any() ? (int?)Item.VorgangsfilterReg.First().VorgangsfilterID : null;
			// Runs after every assignment above, so it happens only once all loaded values are in
			// place.
			ResetChangeTracker();
		}

		public override void WriteValues(Priletra.life.data.EntityClasses.Vorgänge Item)
		{
			// Each call reads the entity's current value and assigns only on a difference. For
			// example, if Titel is unchanged, Item.Titel is left untouched.
			SetIfChanged(() => Item.Beschreibung, Beschreibung);
			SetIfChanged(() => Item.Titel, Titel);
			SetIfChanged(() => Item.KundeAnsprechpartnerID, KundeAnsprechpartnerID);
			SetIfChanged(() => Item.Ansprechpartner, Ansprechpartner);
			SetIfChanged(() => Item.Ergebnis, Ergebnis);
			SetIfChanged(() => Item.GeschlossenDurchMaID, GeschlossenDurchMaID);
			SetIfChanged(() => Item.GeschlossenZeit, GeschlossenZeit);
			SetIfChanged(() => Item.KontaktartID, KontaktartID);
			SetIfChanged(() => Item.KundeID, KundeID);
			SetIfChanged(() => Item.KundenadresseID, KundenadresseID);
			SetIfChanged(() => Item.NachfolgeTicketID, NachfolgeTicketID);
			// Mirrors the cast in ReadValues: the enum goes back to its int value.
			SetIfChanged(() => Item.Priorität, (int)Priorität);
			SetIfChanged(() => Item.PriletraDatenbankID, PriletraDatenbankID);
			SetIfChanged(() => Item.Reaktionszeit, Reaktionszeit);
			SetIfChanged(() => Item.StatusID, StatusID);
			SetIfChanged(() => Item.StatuswechselgrundID, StatuswechselgrundID);
			SetIfChanged(() => Item.TicketTyp, TicketTyp);
			SetIfChanged(() => Item.VorgängerTicketID, VorgängerTicketID);
			SetIfChanged(() => Item.ZuständigkeitID, ZuständigkeitID);
			SetIfChanged(() => Item.ZufriedenheitTicketEröffnung, ZufriedenheitTicketEröffnung);
			SetIfChanged(() => Item.ZufriedenheitTicketAbschluss, ZufriedenheitTicketAbschluss);
			SetIfChanged(() => Item.ZufriedenheitLautKunde, ZufriedenheitLautKunde);
			PropertyManager.SetPropertyString(Item, Eigenschaften);
			// A null KategorieId leaves the filter links as they are. Otherwise the first existing
			// link gets the new filter ID, or a new link is added. VorgängeID is set only when ID
			// is non-zero, because a new Vorgang has no key yet.
			if (KategorieId is not null)
				if (Item.VorgangsfilterReg.Any())
				{
					var vof = Item.VorgangsfilterReg.FirstOrDefault();
					if (vof is not null)
						vof.VorgangsfilterID = KategorieId.Value;
				}
				else
					Item.VorgangsfilterReg.Add(ID != default
						? new() { VorgangsfilterID = KategorieId.Value, VorgängeID = ID }
						: new() { VorgangsfilterID = KategorieId.Value });
		}


		public override bool SupportsTechDaten => true;

		/// <summary>
		/// Values are single bits and are combined with |. For example, Customers | Addresses = 2 |
		/// 1 = 3 loads Kunde together with its Adressen.
		/// </summary>
		[Flags]
		public enum VorgangIncludes
		{
			None = 0,
			Addresses = 1 << 0,
			Customers = 1 << 1,
			FilterFields = 1 << 2,
			Ansprechpartner = 1 << 3,
			Status = 1 << 4,
		}
		public static async Task<VorgangViewModelN> CreateViewModelAsync(int Id, VorgangIncludes includes = VorgangIncludes.None)
		{

			await using var db = ConnectionManager.NewDataContext();

			// This separate query reads only two booleans so that Kunde and KundeAnsprechpartner
			// are included only when their IDs are above 0. If no row matches, ots is null and the
			// later flag checks throw NullReferenceException.
			var ots = await db.Vorgänge.Where(x => x.ID == Id).Select(x => new
			{
				customerIdSet = x.KundeID > 0,
				apSet = x.KundeAnsprechpartnerID > 0
			}).FirstOrDefaultAsync();
			var q = db.Vorgänge
				.AsNoTracking();
			// Arbeitsschritte and VorgangsfilterReg are always included; ReadValues depends on
			// VorgangsfilterReg for KategorieId.
			q = q.Include(x => x.Arbeitsschritte);
			q = q.Include(x => x.VorgangsfilterReg);
			if (includes.HasFlag(VorgangIncludes.FilterFields))
				q = q.Include(x => x.FilterfelderVorgänge);
			// The Addresses flag has an effect only together with Customers or Ansprechpartner,
			// and then adds ThenInclude on the Adressen of that navigation.
			if (ots.customerIdSet && includes.HasFlag(VorgangIncludes.Customers))
				if (includes.HasFlag(VorgangIncludes.Addresses))
					q = q.Include(x => x.Kunde).ThenInclude(x => x.Adressen);
				else
					q = q.Include(x => x.Kunde);
			if (includes.HasFlag(VorgangIncludes.Ansprechpartner) && ots.apSet)
				if (includes.HasFlag(VorgangIncludes.Addresses))
					q = q.Include(x => x.KundeAnsprechpartner).ThenInclude(x => x.Adressen);
				else
					q = q.Include(x => x.KundeAnsprechpartner);
			if (includes.HasFlag(VorgangIncludes.Status))
				q = q.Include(x => x.Status);

			// If no row matches, v is null and is passed to the constructor as it is.
			var v = await q.FirstOrDefaultAsync(x => x.ID == Id);
			var r = new VorgangViewModelN(v);
			return r;
		}

		/// <summary>
		/// Returns true after a successful save, and false once the user declines to retry.
		/// </summary>
		public bool UpdateDb() => TrySaveChanges();

		private bool TrySaveChanges()
		{
			// Datenbankoperation
			var action = () =>
			{
				// Each attempt creates its own context, so a retry does not reuse entities from
				// the failed attempt.
				using var db = ConnectionManager.NewDataContext();

				bool isNew = ID == 0;

				// An existing entity is loaded with VorgangsfilterReg so that WriteValues changes
				// the existing category link instead of adding a second one. If the row is gone,
				// entity is null and SetIfChanged throws, which leads to the retry dialog.
				var entity = isNew ? new Priletra.life.data.EntityClasses.Vorgänge() : db.Vorgänge.Include(x => x.VorgangsfilterReg).FirstOrDefault(x => x.ID == ID);

				if (isNew) db.Vorgänge.Add(entity);

				//gleich mit ab Daten befüllen (ID schon mal)
				WriteValues(entity);

				// After saving, the inserted entity's generated key is available in entity.ID, and
				// the next line copies it back to ID.
				db.SaveChanges();

				if (isNew) ID = entity.ID;
			};

			// bereits vorhandene universelle Dialog-Methode - verwendet intern Msg und buttons
			return TryDbStuff(action, "Vorgang bearbeiten", "Speicherfehler", "Beim Speichern des Vorgangs ist ein Fehler aufgetreten und hat den Speichervorgang abgelehnt, möchten Sie den Speichervorgang wiederholen?");
		}

		/// <summary>
		/// Runs action again until it completes or the user answers No. Any other dialog result
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private bool TryDbStuff(Action action, string actionTitle, string caption, string text)
		{
			bool retry;
			bool success = false;

			do
			{
				try
				{
					action();  // <-- Hier wird die übergebene Funktion ausgeführt
					retry = false;
					success = true;
				}
				catch (Exception ex)
				{
					// The exception is passed to the dialog, and No is the default button, so the
					// default ends the retry loop.
					var result = Msg.Show(actionTitle, caption, text, MsgButtons.YesNo, MsgIcons.Error, MsgResult.No, ex);

					switch (result)
					{
						case MsgResult.No:
							retry = false;
							break;
						case MsgResult.Yes:
							retry = true;
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			while (retry);
			return success;
		}

		/// <summary>
		/// Setzt den übergebenen Property-Ausdruck, wenn sich der Wert geändert hat.
		/// </summary>
		/// <typeparam name="T">Typ der Property</typeparam>
		/// <param name="property">Lambda-Ausdruck mit Property, z.B. () => MyProp</param>
		/// <param name="value">Neuer Wert</param>
		/// <returns>true, wenn Wert geändert wurde, sonst false</returns>
		private bool SetIfChanged<T>(Expression<Func<T>> property, T value)
		{
			// Only expressions of the form () => obj.Prop are accepted. The part before the
			// property, such as Item in () => Item.Titel, is compiled and invoked to obtain the
			// object to write to.
			if (property.Body is not MemberExpression memberExpr)
				throw new ArgumentException("Nur direkte Properties erlaubt.");

			if (memberExpr.Member is not PropertyInfo propInfo)
				throw new ArgumentException("Nur Properties erlaubt.");

			// Objektinstanz bestimmen
			var target = System.Linq.Expressions.Expression.Lambda(memberExpr.Expression).Compile().DynamicInvoke();
			if (target == null)
				throw new InvalidOperationException("Target-Objekt darf nicht null sein.");

			// Aktuellen Wert lesen
			var currentValue = (T)propInfo.GetValue(target);

			// Vergleich
			if (Equals(currentValue, value))
				return false; // nicht geändert

			// Wert setzen
			propInfo.SetValue(target, value);
			return true; // geändert
		}
	}

}
