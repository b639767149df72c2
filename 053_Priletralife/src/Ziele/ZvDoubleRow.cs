/*
 * Models one competence group of a goal agreement and keeps its screen rows in step with stored
 * tasks. It holds two assessment rows (LeftSide and RightSide) and per-executor task tables, and
 * dispatches edit commands to the page. LoadDataAsync reloads these only for an agreement that
 * already has an ID. It then reconciles each table's sub-items with the database rows: it removes,
 * adds or updates them and leaves at least one row. Saving pushes both side rows and every
 * sub-item, then signals each table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using c = Priletra.life.data.QlDataContext;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Ziele
{
	public class ZvDoubleRow : ZvRowBase
	{
		internal Basiskompetenz? KompetenzEnumID;//=> enum => KompetenzID = -KompetenzEnumID

		public ZvDoubleRow() { }

		/// <summary>
		/// A competence group; id tells whether the competence has a rating.
		/// </summary>
		public ZvDoubleRow(String Header, Zielvereinbarung ParentZv, Int32 MinHeight, Int32 MaxHeight, Int32 RowHeight, Boolean id = false, Basiskompetenz? kompetenzEnumID = null)
			: base(Header, ParentZv, "SG" + Header.GetHashCode().ToString().Replace("-", "M"), MinHeight, MaxHeight)
		{
			// The base receives a key built from "SG" plus the header's hash code with "-"
			// replaced by "M", so a hash of -42 gives "SGM42".
			this.RowHeight = RowHeight;
			HasBewertung = id;
			KompetenzEnumID = kompetenzEnumID;
		}

		public Int32 RowHeight { get; }
		public Boolean HasBewertung { get; }
		public List<ZvRowBase> Rows { get; } = [];

		/// <summary>
		/// ParentRow is set before the row joins Rows.
		/// </summary>
		public void AddAndCreate(ZvRowBase Row)
		{
			Row.ParentRow = this;
			Rows.Add(Row);
		}

		/// <summary>
		/// Enabled for a ZvDoubleRow argument or for a mouse event with ClickCount 2, i.e. a double
		/// click.
		/// </summary>
		public override Boolean ActionCommandCanExecute(Object Arg)
		{
			return Arg is ZvDoubleRow
				|| (Arg as MouseButtonEventArgs)?.ClickCount == 2;
		}

		/// <summary>
		/// Only the argument type is checked here; the click count is tested in
		/// ActionCommandCanExecute.
		/// </summary>
		public override void ActionCommandExecuted(Object Arg)
		{
			if (Arg is ZvDoubleRow
				|| Arg is MouseButtonEventArgs)
				Page.EditKompetenz(this);
		}

		public ZieleKompetenzenPageViewModel Viewmodel => Zv._pageViewModel;
		public String KompetenzBezeichnung { get; set; }
		public String EditHeader { get; set; }
		public Int32? KompetenzID;

		public ZvFoerderbedarfRow LeftSide { get; set; }
		public ZvFoerderbedarfRow RightSide { get; set; }
		private IEnumerable<ZvAufgabenTableRow> _Aufgaben;
		/// <summary>
		/// The setter drops null entries and stores an array, while assigning null keeps null.
		/// </summary>
		public IEnumerable<ZvAufgabenTableRow> Aufgaben { get => _Aufgaben; set => _Aufgaben = value?.Where(x => x != null)?.ToArray(); }

		public async Task LoadDataAsync()
		{
			if ((Zv?.ID ?? 0) != 0)//nur wenn ZV schon gespeichert innerhalb des ViewModels
			{
				if (LeftSide != null) await LeftSide.LoadAsync();
				if (RightSide != null) await RightSide.LoadAsync();
				var zvID = Zv?.ID ?? 0;
				await using (c db = ConnectionManager.NewDataContext())
				{
					IQueryable<ZielvereinbarungenAufgaben> query;
					// KompetenzID selects the query. Null means extra tasks with neither
					// BasiskompetenzID nor AlternativeID. A negative value means an individual
					// competence, so -3 matches AlternativeID 3. A positive value matches
					// BasiskompetenzID.
					if (KompetenzID == null) // zusätzliche Aufgaben => KompetenzID == null und AlternativeID == null
						query = db.ZielvereinbarungenAufgaben
							.Where(x => x.BasiskompetenzID == null && x.AlternativeID == null && x.ZielvereinbarungID == zvID && x.TechDaten.Geloescht == false);
					else if (KompetenzID < 0) // Individuelle Kompetenz
					{
						var EnumID = -KompetenzID.Value;
						query = db.ZielvereinbarungenAufgaben
							.Where(x => x.BasiskompetenzID == null && x.AlternativeID != null && x.AlternativeID.Value == EnumID && x.ZielvereinbarungID == zvID && x.TechDaten.Geloescht == false);
					}
					else // Standardkompetenz
						query = db.ZielvereinbarungenAufgaben
							.Where(x => x.BasiskompetenzID != null && x.BasiskompetenzID.Value == KompetenzID.Value && x.AlternativeID == null && x.ZielvereinbarungID == zvID && x.TechDaten.Geloescht == false);
					var set = query
						.Select(x => new { ID = x.ID, Ausfuehrender = x.Ausfuehrender, Aufgabe = x.Aufgabe, Ergebnis = x.Ergebnis, Status = x.Status })
						.ToArray();
					// Aufgaben must be set before loading, since it is enumerated directly.
					foreach (var Aufgabentyp in Aufgaben)
					{
						// Rows are grouped by matching their Ausfuehrender number with the table's
						// Ausführender enum cast to Int32.
						var TypAufgaben = set.Where(x => x.Ausfuehrender == (Int32)Aufgabentyp.Ausführender).ToArray();
						if (Aufgabentyp.SubItems == null)
							continue;
						// del holds sub-items whose ID no longer appears in the query. add holds
						// rows with no sub-item of that ID. neu pairs rows by ID whose content
						// differs and updates them in place.
						var del = Aufgabentyp.SubItems.Where(x => x.ID != null && TypAufgaben.Any(y => y.ID == x.ID.Value) == false).ToArray();
						var add = TypAufgaben.Where(x => Aufgabentyp.SubItems.Any(y => y.ID == x.ID) == false).ToArray();
						var neu = Aufgabentyp.SubItems
							.Where(x => x.ID != null)
							.Join(TypAufgaben, old => old.ID, neu => (Int32?)neu.ID, (old, neu) => new { old, neu = new ZvAufgabenRow.AufgabeContent() { Aufgabe = neu.Aufgabe, Ergebnis = neu.Ergebnis, Status = neu.Status } })
							.Where(a => a.neu.Equals(a.old.Value) == false).ToArray();
						foreach (var Aufgabe in del)
							Aufgabentyp.SubItems.Remove(Aufgabe);
						// A non-negative or null KompetenzID is passed as the first id; a negative
						// one is passed as the second.
						foreach (var Aufgabe in add)
							Aufgabentyp.AddSubItem(Aufgabe.ID, KompetenzID < 0 ? (Int32?)null : KompetenzID, KompetenzID < 0 ? KompetenzID : (Int32?)null, Aufgabentyp.Ausführender, Aufgabe.Aufgabe, Aufgabe.Ergebnis, Aufgabe.Status);
						foreach (var a in neu)
							a.old.InitValue(a.neu);
						//beim ersten Laden einer Kompetenz werden mehr als eine Zeile angezeigt
						if (Aufgabentyp.SubItems.Count > 0)
						{
							// One empty sub-item, such as the placeholder added after a previous
							// load, is removed.
							var first = Aufgabentyp.SubItems.FirstOrDefault(x => x.Value == null || x.Value.Equals(null));
							if (first != null)
								Aufgabentyp.SubItems.Remove(first);
						}
						// Every table keeps at least one row for input.
						if (Aufgabentyp.SubItems.Any() == false)
							Aufgabentyp.AddSubItem();
					}
				}
			}
		}

		/// <summary>
		/// Despite its name this returns void. The side rows' SaveAsync(false) results are not
		/// awaited, and sub-items are saved synchronously.
		/// </summary>
		public void SaveAsync()
		{
			LeftSide?.SaveAsync(false);
			RightSide?.SaveAsync(false);
			foreach (var Aufgabentyp in Aufgaben)
			{
				foreach (var item in Aufgabentyp.SubItems)
				{
					item.SaveSync();
				}
				Aufgabentyp.SubItemsChanged();
			}
		}

		public override void SaveSync()
		{
			LeftSide?.SaveSync();
			RightSide?.SaveSync();
			foreach (var Aufgabentyp in Aufgaben)
			{
				foreach (var item in Aufgabentyp.SubItems)
				{
					item.SaveSync();
				}
				Aufgabentyp.SubItemsChanged();
			}
		}

		/// <summary>
		/// LoadDataAsync is started without awaiting, so LoadIntern returns before loading ends.
		/// </summary>
		protected override void LoadIntern() =>
			LoadDataAsync();

		protected override void SaveIntern() => SaveSync();

		/// <summary>
		/// Falls back to "KÜ" unless both a name and a KompetenzID exist.
		/// </summary>
		public override String TokenFieldName =>
			KompetenzBezeichnung != null && KompetenzID != null ? KompetenzBezeichnung.AsVariableName(true, false, true) : "KÜ";

		/// <summary>
		/// Returns no token when both sides and Aufgaben are all null.
		/// </summary>
		public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer) =>
			LeftSide == null && RightSide == null && Aufgaben == null ? null : createToken(new ZvKompetenzToken(Tokenizer, this));

		/// <summary>
		/// A null KompetenzID yields "FörderbedarfSG_".
		/// </summary>
		public String SGFörderbedarf => $"FörderbedarfSG_{KompetenzID}";
		public String SGEinschätzung => $"EinschätzungSG_{KompetenzID}";

		private Int32 _ShowEF = -1;
		public Int32 ShowEinschätzungFörderbedarf 
		{ 
			get => _ShowEF;
			// Setting 0 toggles direction: a positive offset becomes -1, anything else becomes 1;
			// other values are stored unchanged.
			set { _ShowEF = value == 0 ? _ShowEF > 0 ? -1 : 1 : value; }
		} // -1 = gestern, 1 = morgen, ...
		public Object OtherEinschätzungFörderbedarf
		{
			get
			{
				if (KompetenzID == null) return null;
				else
				{
					// The offset is clamped into range and written back. For example, with ZvCount
					// 3, pos 2 and offset 1, the offset becomes 0 and null is returned.
					var pos = Viewmodel.IndexOf(Zv);
					if (pos + _ShowEF < 0) _ShowEF = -pos;
					else if (pos + _ShowEF >= Viewmodel.ZvCount) _ShowEF = Viewmodel.ZvCount - pos - 1;
					if (_ShowEF == 0) return null;
					// Finds the same competence, by KompetenzID, in the neighbouring agreement.
					return Viewmodel.GetZv(pos + _ShowEF).KompetenzenFields.OfType<ZvDoubleRow>().FirstOrDefault(x => x.KompetenzID != null && x.KompetenzID.Value == KompetenzID.Value);
				}
			}
		}
	}
}
