using NLog;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.KURSNET;

namespace Priletra.life
{

	/// <summary>
	/// ViewModel für die Bearbeitung eines Themas der Einträge im Dokumentationsbuch.
	/// </summary>
	public class EintraegePageThemenEditViewModel : Raldero.Components.UI.ViewModelBase
	{

		#region Viewmodel

		/// <summary>
		/// Erstellt ein neues Thema für die in NewParent angegebene Seite.
		/// </summary>
		public EintraegePageThemenEditViewModel()
		{
			#region Validation

			// The parameterless constructor reads its parent from the static NewParent, so
			// NewParent has to be assigned before every call to it.
			if (NewParent is null)
				throw new ArgumentException("NewParent muss gesetzt werden, bevor dieser Konstruktor aufgerufen wird.", nameof(NewParent));

			#endregion


			Parent = NewParent;

			// Only a static theme list gets a new database row here, flagged for the parent's
			// current entry type. For a dynamic list DbEntry stays null, which makes Beschreibung
			// read-only.
			if (Parent.IsStaticThemeList)
			{
				DbEntry = new EinträgeThemen()
				{
					MandantID = Identity.IdentityManager.ClientId,
					IstAusbildungsdoku = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.Ausbildungsdokumentation,
					IstGesprächsnotizen = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.Gesprächsnotiz,
					IstNotizen = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.Notiz,
					IstPBetreuung = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.RehaPsychologischeBetreuung,
					IstSozPädBetreuung = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.RehaSozialpädiadogischeBetreuung,
					IstTBetreuung = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.RehaTherapeutischeBetreuung,
					IstVerlausErfolgskontrolle = Parent.EditEntrytype == Raldero.Types.Enums.Eintragstypen.VerlaufsErfolgskontrolle
				};
			}
		}

		/// <summary>
		/// This is shared by every instance. It is read only by the parameterless constructor and
		/// is never cleared here.
		/// </summary>
		public static EinträgePageViewModel NewParent = null;

		/// <summary>
		/// Erstellt das ViewModel für das angegebene Thema.
		/// </summary>
		/// <param name="DbEntry"></param>
		public EintraegePageThemenEditViewModel(EinträgeThemen DbEntry)
		{
			this.DbEntry = DbEntry;
		}

		internal EinträgePageViewModel Parent { get; set; }

		public void SetParent(EinträgePageViewModel ViewModel)
		{
			this.Parent = ViewModel;
		}

		/// <summary>
		/// This writes the fields directly so that no per-property change notifications fire, and
		/// then calls Refresh once for the whole view model.
		/// </summary>
		internal void ResetToDbValues()
		{
			if (DbEntry is not null)
			{
				var db = DbEntry;
				_Thema = db.Thema;
				_Beschreibung = db.Beschreibung;

				Refresh();
			}
		}

		void ApplyNewValues()
		{
			if (DbEntry is not null)
			{
				var db = DbEntry;
				db.Thema = Thema;
				db.Beschreibung = Beschreibung;
			}
		}

		/// <summary>
		/// The save runs on a background thread, and SaveEnded then runs on the dispatcher with
		/// either the result or the exception.
		/// </summary>
		internal void SaveData(bool OverwriteEntries)
		{
			if (Parent.IsDynamicThemeList)
			{
				Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(SaveDynamicThemes, SaveEnded, OverwriteEntries);
			}
			else
			{
				Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(SaveStaticThemes, SaveEnded, OverwriteEntries);
			}
		}

		/// <summary>
		/// A dynamic theme has no row of its own, so only the existing entries are renamed. Without
		/// OverwriteEntries nothing is written.
		/// </summary>
		private object SaveDynamicThemes(object Parameters)
		{
			bool OverwriteEntries = (bool)Parameters;

			using (var db = ConnectionManager.NewDataContext("SaveDynamicThemes"))
			{
				if (OverwriteEntries)
				{
					UpdateTnEntries(db);
				}
			}

			return OverwriteEntries;
		}

		private object SaveStaticThemes(object Parameters)
		{
			bool OverwriteEntries = (bool)Parameters;

			using (var db = ConnectionManager.NewDataContext("SaveStaticThemes"))
			{
				if (OverwriteEntries)
				{
					// An empty or null ID set skips the bulk rename, but the theme row itself is
					// still saved.
					if (AffectedEntryIDs?.Any() ?? false)
					{
						UpdateTnEntries(db);
					}
				}

				// An ID of 0 marks a theme that was never saved. Attach marks an existing row as
				// unchanged, so the values are applied only afterwards, where change tracking can
				// see them.
				if (DbEntry.ID == 0)
				{
					db.EinträgeThemen.Add(DbEntry);
				}
				else
				{
					db.EinträgeThemen.Attach(DbEntry);
				}

				ApplyNewValues();

				db.SaveChanges();
			}

			return OverwriteEntries;
		}

		private void UpdateTnEntries(Priletra.life.data.QlDataContext db)
		{
			// The IDs are longs turned into strings and placed directly into the IN list. Only the
			// theme name travels as a parameter, and a null name is written as NULL.
			var EntryBids = AffectedEntryIDs.Select(x => x.ToString()).ToList();

			while (EntryBids.Any())
			{
				// The batches hold 1000 IDs each. For example, 2500 IDs produce three UPDATE
				// statements with 1000, 1000 and 500 IDs.
				var Current = EntryBids.Take(1000).ToArray();

				var sql = $"UPDATE ZALLELIO.EintraegeBase SET Thema=@Thema WHERE ID IN ({string.Join(",", Current)})";
				db.ExecuteStoreCommand(sql, new Microsoft.Data.SqlClient.SqlParameter("@Thema", Thema ?? (object)DBNull.Value));

				// Remaining is 0 after the last batch, and the check avoids dividing by zero. The
				// progress value is an integer division, so for 1000 done out of 1500 remaining it
				// gives 0.
				EntryBids.RemoveAll(x => Current.Contains(x));
				MainModule.UpdateSplashScreenProgress(Priletra.common.MainClass.SelectCase(EntryBids.Count, "Wird abgeschlossen...", "Ein Eintrag verbleibt...", "{} Einträge verbleiben...") ?? "", EntryBids.Count == 0 ? 0 : Current.Length / EntryBids.Count);
			}
		}

		private void SaveEnded(object Result)
		{
			MainModule.DeactivateSplashScreen();

			if (Result is Exception ex)
			{
				Raldero.Components.Dialogs.Msg.Show("Thema speichern", "Speichern nicht möglich",
					"Es trat ein Fehler beim Speichern der Änderungen auf. Die Fehleranalyse enthält weitere Einzelheiten.",
					detail: ex);
			}
			else
			{
				// This runs on the dispatcher. It copies the new name into the already loaded
				// entry view models so that the list matches the database without being reloaded.
				if (Result is true && (AffectedEntryIDs?.Any() ?? false))
				{
					var AffectedEntryViewModels = Parent.Entries.Where(x => AffectedEntryIDs.Contains(x.DbEntry.ID)).ToArray();
					foreach (var Current in AffectedEntryViewModels)
					{
						Current.DbEntry.Thema = Thema;
						Current.Changed(nameof(EintragViewModel.Thema));
					}
				}
			}
		}

		#endregion


		#region DbEntry

		/// <summary>
		/// Liefert oder legt den der Liste zugrundeliegenden Datenbankeintrag fest.
		/// </summary>
		public EinträgeThemen DbEntry
		{
			get { return GetValue<EinträgeThemen>(nameof(DbEntry)); }
			set { SetValue(value, DbEntryChanged, nameof(DbEntry)); }
		}

		/// <summary>
		/// Wird aufgerufen, sobald der Datenbankeintrag gewechselt wird.
		/// </summary>
		private void DbEntryChanged()
		{
			Refresh();
		}

		#endregion


		#region Thema

		private string _Thema;

		/// <summary>
		/// Liefert oder legt den Namen des Themas fest.
		/// </summary>
		public string Thema
		{
			get => _Thema;
			set
			{
				_Thema = value;
				Changed(nameof(Thema));
			}
		}

		#endregion


		#region Beschreibung

		private string _Beschreibung;

		/// <summary>
		/// Liefert oder legt die Beschreibung des Themas fest.
		/// </summary>
		public string Beschreibung
		{
			// Without a database entry the getter returns a hint text instead of the field, and
			// the setter ignores the value.
			get => DbEntry is not null ? _Beschreibung : "Beschreibung nur bei statischen Themenlisten.";
			set
			{
				if (DbEntry is not null)
				{
					_Beschreibung = value;
				}

				Changed(nameof(Beschreibung));
			}
		}

		/// <summary>
		/// Liefert, ob die Beschreibung bearbeitet werden darf.
		/// </summary>
		public bool IsBeschreibungEditable => DbEntry is not null;

		#endregion


		#region AffectedEntryIDs

		private IEnumerable<long> _AffectedEntryIDs;

		/// <summary>
		/// Liefert oder legt die IDs der Einträge, für die ggf. Sonderwert zum Thema umgestellt werden sollen.
		/// </summary>
		public IEnumerable<long> AffectedEntryIDs
		{
			get => _AffectedEntryIDs;
			set
			{
				_AffectedEntryIDs = value;
				Changed(nameof(AffectedEntryIDs));
				// The count is derived from the ID set, so both notifications are needed.
				Changed(nameof(AffectedEntriesCount));
			}
		}

		/// <summary>
		/// Liefert die Anzahl an Einträgen, bei denen der Sonder-Freitext bei Bestehen auf Überschreiben auf die Wert der Standardliste umzustellen oder einen temporären Wert zuweisen wird.
		/// </summary>
		public int? AffectedEntriesCount => AffectedEntryIDs?.Count();

		#endregion


		/// <summary>
		/// Change tracking is switched off. Edits live in the plain fields until ApplyNewValues
		/// copies them into the entry.
		/// </summary>
		protected override bool ChangeTrackingEnabled => false;
	}
}
