using System;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Priletra.Resources;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Collections;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life.Zeiterfassung
{
	/// <summary>
	///     Buchungsmenge eines Erfassungskontos zur Bearbeitung
	/// </summary>
	public class KontoEditViewModel : ViewModelBase
	{
		#region Variables

		/// <summary>
		///     Eigentümer des Kontos, das bearbeitet wird
		/// </summary>
		private readonly ZeiterfassungskontoViewModel _Konto;

		/// <summary>
		///     Aktuell ausgewählte Erfassungsbuchung im View
		/// </summary>
		private ZeiterfassungskontoBuchungenViewModel _SelectedBuchung;

		/// <summary>
		///     Aktuell ausgewählte Kalenderwoche
		/// </summary>
		private KalenderwocheViewModel _SelectedKalenderwoche;

		/// <summary>
		///     Datenkontext für die Buchungen des Kontos
		/// </summary>
		private readonly QlDataContext db = ConnectionManager.NewDataContext();

		#endregion Variables

		#region Constructors and destructors

		/// <summary>
		///     Initialisiert eine neue Instanz der <see cref="KontoEditViewModel" />-Klasse.
		/// </summary>
		/// <param name="ParentKonto">
		///     Erfassungskonto, dessen Buchungen bearbeitet werden sollen.
		/// </param>
		public KontoEditViewModel(ZeiterfassungskontoViewModel ParentKonto)
		{
			_Konto = ParentKonto;

			// Commands
			TableKeyCommand = new RelayCommand<KeyEventArgs>(TableKeyCommandExecuted);
			TableColumnChangedCommand =
				new RelayCommand<CurrentColumnChangedEventArgs>(TableColumnChangedCommandExecuted);
			TableShownEditorCommand = new RelayCommand<EditorEventArgs>(TableShownEditorCommandExecuted);
		}

		protected override bool ChangeTrackingEnabled => false;

		#endregion Constructors and destructors

		#region Properties

		/// <summary>
		///     _
		/// </summary>
		public RelayCommand<KeyEventArgs> TableKeyCommand { get; private set; }

		/// <summary>
		///     _
		/// </summary>
		public RelayCommand<CurrentColumnChangedEventArgs> TableColumnChangedCommand { get; private set; }

		/// <summary>
		///     _
		/// </summary>
		public RelayCommand<EditorEventArgs> TableShownEditorCommand { get; private set; }

		private void TableShownEditorCommandExecuted(EditorEventArgs e)
		{
			// Don't open editor for memos or dates
			if (e.Column.AllowEditing == DefaultBoolean.True || e.Column.AllowEditing == DefaultBoolean.Default)
			{
				var Editor = e.Editor as PopupBaseEdit;
				if (Editor != null && !(Editor is MemoEdit) && !(Editor is DateEdit))
				{
					Editor.IsPopupOpen = true;
				}
			}
		}

		private void TableColumnChangedCommandExecuted(CurrentColumnChangedEventArgs e)
		{
			var Grid = e.Source as GridControl;
			DataViewBase t = Grid.View;
			// A column without TabStop is skipped right away, so keyboard navigation only stops in
			// cells that can be edited.
			if (!e.NewColumn.TabStop)
			{
				t.MoveNextCell();
			}
			else
			{
				t.ShowEditor(true);
			}
		}

		private void TableKeyCommandExecuted(KeyEventArgs e)
		{
			Log.Debug($"KEY: {e.Key} from: {e.Source}");
			var View = (TableView) e.Source;
			switch (e.Key)
			{
				// Einfg
				case Key.Insert:
					e.Handled = true;
					AddLine(SelectedBuchung, true, View);
					break;
				// Entf
				case Key.Delete:
					e.Handled = true;
					DeleteActLine(SelectedBuchung);
					break;
				// Pos1
				case Key.Home:
					e.Handled = true;
					View.TableViewCommands.MoveFirstCell.Execute(null);
					break;
				// Ende
				case Key.End:
					View.TableViewCommands.MoveNextRow.Execute(null);
					View.TableViewCommands.MoveFirstCell.Execute(null);
					break;
				// Esc
				case Key.Escape:
					View.TableViewCommands.CancelEditFocusedRow.Execute(null);
					break;
				// Num +
				case Key.Add:
					e.Handled = true;
					AddLine(SelectedBuchung, false, View);
					break;
				// Num -
				case Key.Subtract:
					e.Handled = true;
					View.TableViewCommands.MovePrevCell.Execute(null);
					break;
			}
		}

		internal void AddLine(ZeiterfassungskontoBuchungenViewModel ReferenceItem, bool Above,
			TableView View = null)
		{
			// Aktive TableView suchen
			if (View == null)
			{
				View = (TableView) ((GridControl) ServiceContainer.GetService<IObjectInstanceService>()
					.Instance).View;
			}
			View.Grid.CurrentItem = AddNewEntryLine(ReferenceItem, Above);
			View.TableViewCommands.MoveFirstCell.Execute(null);
		}

		/// <summary>
		///     Übergeordnetes Konto
		/// </summary>
		public ZeiterfassungskontoViewModel Konto => _Konto;

		/// <summary>
		///     Von Bis-Datum der Erfassungsperiode
		/// </summary>
		public ZeitraumType Periode
		{
			get => Konto.Periode;
			set
			{
				Konto.Periode = value;
				Changed();
			}
		}

		/// <summary>
		///     Aktueller Konto-Datensatz der Buchungen
		/// </summary>
		private readonly List<ZeiterfassungskontoBuchungenViewModel> _Buchungen =
			new List<ZeiterfassungskontoBuchungenViewModel>();

		/// <summary>
		///     ist die Sammlung der bereits bestehenden Buchungseinträge
		/// </summary>
		public List<ZeiterfassungskontoBuchungenViewModel> Buchungen => _Buchungen;

		/// <summary>
		///     Zur Darstellung gestellte Buchungen
		/// </summary>
		private readonly ObservableCollection<ZeiterfassungskontoBuchungenViewModel> _VirtualBuchungen =
			new ObservableCollection<ZeiterfassungskontoBuchungenViewModel>();

		/// <summary>
		///     Buchungen der aktuellen Woche (bestehende plus den 7 Tagen einer Woche)
		/// </summary>
		public ObservableCollection<ZeiterfassungskontoBuchungenViewModel> VirtualBuchungen => _VirtualBuchungen;

		/// <summary>
		///     Aktuell ausgwählter Buchungs-Eintrag
		/// </summary>
		public ZeiterfassungskontoBuchungenViewModel SelectedBuchung
		{
			get => _SelectedBuchung;
			set
			{
				if (_SelectedBuchung != null)
				{
					// Only the selected row shows its add control, so the old selection is hidden
					// before the new one is shown.
					_SelectedBuchung.AddVisibility = Visibility.Collapsed;
				}
				_SelectedBuchung = value;
				Changed();
				if (_SelectedBuchung != null)
				{
					_SelectedBuchung.AddVisibility = Visibility.Visible;
				}
			}
		}

		internal void DeleteActLine(ZeiterfassungskontoBuchungenViewModel Item)
		{
			if (Item != null)
			{
				// Only rows already stored (ID > 0) are soft-deleted and saved at once. New rows
				// only leave the view.
				if (Item.DbEntry != null && Item.DbEntry.ID > 0)
				{
					Item.DbEntry.TechDaten.Geloescht = true;
					Item.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
					Item.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
					Save();
				}

				// Eigentliches Löschen
				if (VirtualBuchungen.Any(x => x.Day == Item.Day && x != Item))
				{
					int Cnt = VirtualBuchungen.IndexOf(VirtualBuchungen.Single(x => x == Item));
					VirtualBuchungen.Remove(Item);
					// The row chosen here is assigned to the local variable only, so
					// SelectedBuchung does not move to it.
					Item = VirtualBuchungen[Math.Min(Cnt, VirtualBuchungen.Count - 1)];
				}
				else
				{
					Item.TimeFrom = null;
					Item.TimeTo = null;
					Item.Notes = null;
					Item.KindOfBooking = null;
					SelectedBuchung = Item;
				}
			}
		}

		internal ZeiterfassungskontoBuchungenViewModel AddNewEntryLine(
			ZeiterfassungskontoBuchungenViewModel Item, bool Above)
		{
			var NewItem = new ZeiterfassungskontoBuchungenViewModel(this, null);
			NewItem.Day = Item.Day;
			NewItem.DayName = Item.DayName;
			NewItem.State = EditStates.New;
			NewItem.SourceOfBooking = Zeiterfassungsquellen.Manuel;
			// Single throws if Item is not in VirtualBuchungen, so the reference row must be one
			// of the visible rows. Above inserts at its index, otherwise right after it.
			int Index = VirtualBuchungen.IndexOf(VirtualBuchungen.Single(x => x == Item));
			VirtualBuchungen.Insert(Index + (Above ? 0 : 1), NewItem);
			return NewItem;
		}

		/// <summary>
		///     Kalenderwochen des Gültigkeitszeitraums des Kontos für die Navigation
		/// </summary>
		public ObservableCollection<KalenderwocheViewModel> Kalenderwochen => _Kalenderwochen;
		private readonly ObservableCollection<KalenderwocheViewModel> _Kalenderwochen =
			new ObservableCollection<KalenderwocheViewModel>();
		
		/// <summary>
		/// Toggle für erweiterte Ansicht
		/// </summary>
		public bool EnhancedView
		{
			get => _EnhancedView;
			set
			{
				_EnhancedView = value;
				Changed("EnhancedView");
			}
		}
		private bool _EnhancedView = false;

		/// <summary>
		///     Kalenderwoche, die momentan dargestellt werden soll
		/// </summary>
		public KalenderwocheViewModel SelectedKalenderwoche
		{
			get => _SelectedKalenderwoche;
			set
			{
				_SelectedKalenderwoche = value;
				Changed();
				if (value != null) GenerateVirtualBookings();
			}
		}

		internal void UpdateSalden()
		{
			// Berechne Stand des Kontos
			double Haben = VirtualBuchungen.Sum(x => x.AddValue ?? 0);
			double Soll = VirtualBuchungen.Sum(x => x.SubstractValue ?? 0);

			// Konto Update
			Konto.WertHaben = Konto.StartwertHaben + Haben;
			Konto.WertSoll = Konto.StartwertSoll + Soll;
			Konto.WertDatum = DateTime.Now;
			Konto.Wert = Konto.WertHaben - Konto.WertSoll;
		}

		/// <summary>
		///     Datenübertragung an die Anwesenheitsliste
		/// </summary>
		/// <returns></returns>
		internal bool SynchonizeAwListe()
		{
			if (App.Settings.TimeGuardSyncWithAwList && Konto.TeilnahmeverlaufID.HasValue)
			{
				// PREPARE ALL ITEMS (DIE ÜBER DIE SELECT-ANFRAGEN NICHT ERFASST WERDEN, WEIL SIE NEU SIND...
				
				List<Aw.ZeiterfassungAw> Items = 
					new List<Aw.ZeiterfassungAw>();
				// Only bookings whose key ends in "!" and that have a database entry not marked
				// deleted are transferred. Buchungen and VirtualBuchungen can hold the same row,
				// so the same DbEntry can appear twice here; the GroupBy on DbEntry further down
				// keeps one of each. Ordering by key before grouping by day makes the per-day key
				// order follow the key text.
				foreach (var day in Buchungen
					.Concat(VirtualBuchungen)
					.Where(x => x.KindOfBooking != null 
					            && x.DbEntry != null
					            && !x.DbEntry.TechDaten.Geloescht
					            && x.KindOfBooking.Kürzel != null
					            && x.KindOfBooking.Kürzel.EndsWith("!"))
					.OrderBy(x => x.KindOfBooking.Kürzel)
					.GroupBy(x => x.Day)
					.ToList())
				{
					// Datensammlung pro Tag (hier liegen zwingend nur max. zwei unterschiedliche
					//                        anwesenheitsrelevante Schlüssel vor). Keine
					//                        Anwesenheitsschlüssel können jedoch durchaus
					//                        vorliegen. Die nicht-anwesenheitsrelevanten Schlüssel
					//                        interessieren uns jedoch nicht)
					var Entity = new Aw.ZeiterfassungAw();
					double Haben = 0;
					double Soll = 0;
					string Notes = "";
					string PrimäreAnwesenheit = "", SekundäreAnwesenheit = "";
					// Removes rows that share one DbEntry, so each stored booking is counted once
					// per day. Example: a booking present in both lists yields one element in
					// array, not two.
					var array = day.GroupBy(day => day.DbEntry).Select(Group => Group.FirstOrDefault())
						.ToArray();
					int i = 0;
					foreach (ZeiterfassungskontoBuchungenViewModel Entry in array)
					{
						// Schlüssel holen/überprüfen auf Gleichheit im Verlauf des Tages
						if (string.IsNullOrEmpty(PrimäreAnwesenheit) && string.IsNullOrEmpty(SekundäreAnwesenheit))
						{
							// A key with Berechnungsart 1 or 2 becomes the primary attendance, any
							// other key the secondary. The first distinct key of the day fixes
							// this, and a second distinct key fills the slot that is still empty.
							if (Entry.KindOfBooking.Berechnungsart == 2 || Entry.KindOfBooking.Berechnungsart == 1)
							{
								PrimäreAnwesenheit = Entry.KindOfBooking.Kürzel;
							}
							else
							{
								SekundäreAnwesenheit = Entry.KindOfBooking.Kürzel;
							}
						}
						else if (PrimäreAnwesenheit != Entry.KindOfBooking.Kürzel
						         && string.IsNullOrEmpty(SekundäreAnwesenheit))
						{
							SekundäreAnwesenheit = Entry.KindOfBooking.Kürzel;
						}
						else if (SekundäreAnwesenheit != Entry.KindOfBooking.Kürzel
						         && string.IsNullOrEmpty(PrimäreAnwesenheit))
						{
							PrimäreAnwesenheit = Entry.KindOfBooking.Kürzel;
						}
						// Testen auf unerwartete Schlüssel
						else
						{
							// A third distinct key on the same day fits no slot. The user may
							// cancel the whole transfer, which then returns false; after OK the
							// key stays out of both slots and its hours are not summed.
							if (PrimäreAnwesenheit != Entry.KindOfBooking.Kürzel
							    && SekundäreAnwesenheit != Entry.KindOfBooking.Kürzel)
							{
								MsgResult Result = Msg.Show("Zeiterfassung",
									"Übertragung in Anweseheitsliste nicht möglich",
									string.Format(
										"Es können pro Tag 2 Anwesenheitsschlüssel in die Anwesenheitsliste übernommen werden. " +
										"Am {0:d} sind es jedoch mehr als zwei. Korrigieren Sie die Buchungen. " +
										"Wenn Sie diesen Hinweis ignorieren, wird der Schlüssel '{1}' nicht übernommen.",
										Entry.Day, Entry.KindOfBooking.Kürzel), MsgButtons.OkCancel,
									MsgIcons.Warning);
								if (Result == MsgResult.Cancel)
								{
									return false;
								}
							}
						}

						// Datum
						Entity.Datum = Entry.Day;

						// Summierung Stunden für den Tag
						if (PrimäreAnwesenheit == Entry.KindOfBooking.Kürzel)
						{
							Haben += Entry.AddValue.Value;
							Soll += Entry.SubstractValue.Value;
						}

						if (!string.IsNullOrWhiteSpace(Entry.Notes))
						{
							// TimeFrom is read with .Value, so a note on a row without a start
							// time throws.
							Notes += Entry.TimeFrom.Value.ToShortTimeString() + ": " + Entry.Notes +
							         Environment.NewLine;
						}

						// True only for the last element of the day group. The day's totals are
						// written once, when every booking of that day has been summed.
						if (array.Length == i + 1)
						{
							if (Soll > Haben)
							{
								// Hours are turned into whole minutes and the fraction is cut off.
								// Example: Soll 8.0 and Haben 6.25 give (8.0 − 6.25) × 60 = 105
								// FehlMinuten. At most one of FehlMinuten and AnwesenheitsMinuten
								// is set per day.
								Entity.FehlMinuten = (int) ((Soll - Haben) * 60);
							}
							else
							{
								Entity.AnwesenheitsMinuten = (int) ((Haben - Soll) * 60);
							}
							Entity.Bemerkungen = Notes;
							Entity.TeilnahmeverlaufID = Konto.TeilnahmeverlaufID.Value;

							// Wenn nur SekundäreAnwesenheit gesetzt ist, dann setze Sie vorher auf PrimäreAnwesenheit
							// und setze SekundäreAnwesenheit dann neu! Klingt zwar ziemlicher Unsinn, stelllt aber
							// sicher, dass wir zwei in der Aw gültige Schlüssel haben.
							if (!string.IsNullOrEmpty(SekundäreAnwesenheit) && string.IsNullOrEmpty(PrimäreAnwesenheit))
							{
								PrimäreAnwesenheit = SekundäreAnwesenheit;
								SekundäreAnwesenheit = "";
							}
							// The "!" that marks a key as attendance-relevant is cut off before
							// the key is written to the attendance list. An empty slot stays an
							// empty string.
							Entity.PrimäreAnwesenheit = PrimäreAnwesenheit.TrimEnd('!');
							Entity.SekundäreAnwesenheit = SekundäreAnwesenheit.TrimEnd('!');
							Items.Add(Entity);
							// array covers a single day and this branch runs only at its last
							// element, so this condition is never true here. Each day's entity is
							// created at the top of the outer loop.
							if (array.Length > i + 1)
							{
								// Für den nächsten Tag neu anlegen
								Entity = new Aw.ZeiterfassungAw();
								Haben = 0;
								Soll = 0;
								Notes = "";
								PrimäreAnwesenheit = "";
								SekundäreAnwesenheit = "";
							}
						}
						i++;
					}
				}
				
				// Schreibe Anweseheiten
				try
				{
					Mouse.OverrideCursor = Cursors.Wait;
					if(Items.Any())
					{
						// The collected days replace the attendance values of this account.
						// SaveChanges runs under the lock on db, the same lock that Save,
						// CheckPeriode and LoadBuchungen use.
						Aw.Anwesenheiten.SetZeiterfassungAnwesenheit(db, Konto.ID, Items);
						lock (db)
						{
							db.SaveChanges();
						}
					}
					// Wenn wir nichts dazu bekommen haben, dann ist das nur logisch, dass wir auch gleich alle
					// zuvor gesetzten Werte löschen für das entsprechende Kursleiter/Stunden-Profil
					else if(Konto != null && Konto.TeilnahmeverlaufID.HasValue)
					{
						// With no attendance bookings left, values written before for this
						// participation are removed, so deleting the last "!" booking also clears
						// the attendance list.
						Aw.Anwesenheiten.RemoveAnwesenheit(db, Konto.TeilnahmeverlaufID.Value,
							Konto.OriginalItem.Teilnahmeverlauf?.AuftragID, 5, Konto.ID);
						lock (db) {
							db.SaveChanges();
						}
					}
					Mouse.OverrideCursor = null;
				}
				catch (ArgumentException Ex)
				{
					Mouse.OverrideCursor = null;
					Msg.Show("Zeiterfassung", "Übertragung in Anweseheitsliste nicht möglich",
						"Das Speichern der Anwesenheiten war nicht möglich. Die Anwesenheitsliste " +
						"hat folgenden Fehler zurückgegeben: " + Ex.Message + 
						"<br /><br />Beheben Sie das Problem und führen Sie diesen Vorgang dann erneut durch.", 
						MsgButtons.Ok, MsgIcons.Warning, exception: Ex);
				}
				catch (Exception generalException)
				{
					Mouse.OverrideCursor = null;
					Msg.Show("Zeiterfassung", "Übertragung in Anweseheitsliste nicht möglich",
						"Das Speichern der Anwesenheiten war nicht möglich. Die Anwesenheitsliste " +
						"hat folgenden Fehler zurückgegeben: " + generalException.Message + 
						"<br /><br />Wenden Sie sich ggfs. an den SUpport.", 
						MsgButtons.Ok, MsgIcons.Error, exception: generalException);
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the visible week: one empty base row per weekday first, then the stored
		/// bookings of that week merged in. This runs every time SelectedKalenderwoche is set to a
		/// value other than null.
		/// </summary>
		private void GenerateVirtualBookings()
		{
			// Altbestand löschen
			VirtualBuchungen.Clear();

			// Erstelle für jeden Tag der Woche eine Basiszeile
			for (int i = 0; i <= 6; i++)
			{
				var NewItem = new ZeiterfassungskontoBuchungenViewModel(this, null);
				NewItem.Day = SelectedKalenderwoche.From.AddDays(i);
				NewItem.DayName = NewItem.Day.ToString("dddd");
				NewItem.State = EditStates.New;
				NewItem.SourceOfBooking = Zeiterfassungsquellen.Manuel;
				VirtualBuchungen.Add(NewItem);
			}

			// Füge Bestands-Buchungen ein
			foreach (ZeiterfassungskontoBuchungenViewModel Booking in
				Buchungen.Where(x => x.DbEntry.Zeitraum.Von.Value.Date >= SelectedKalenderwoche.From &&
				                     x.DbEntry.Zeitraum.Von.Value.Date <= SelectedKalenderwoche.To).ToList())
			{
				// Zeitbuchung?
				ZeiterfassungskontoBuchungenViewModel TimeBooking =
					VirtualBuchungen.LastOrDefault(x => x.Day == Booking.DbEntry.Zeitraum.Von.Value.Date && !x.TimeFrom.HasValue);
				if (TimeBooking == null)
				{
					TimeBooking = new ZeiterfassungskontoBuchungenViewModel(this, Booking.DbEntry);

					// Füge Buchung hinzu
					if (VirtualBuchungen.Any(x => x.Day == Booking.DbEntry.Zeitraum.Von.Value.Date))
					{
						// Füge nach den anderen Buchungen ein
						int Index =
							VirtualBuchungen.IndexOf(
								VirtualBuchungen.Last(x => x.Day == Booking.DbEntry.Zeitraum.Von.Value.Date));
						VirtualBuchungen.Insert(Index + 1, TimeBooking);
					}
					else if (VirtualBuchungen.Any(x => x.Day < Booking.DbEntry.Zeitraum.Von.Value.Date))
					{
						// Füge nach den Buchungen des letzten vorher liegenden Tages ein
						int Index =
							VirtualBuchungen.IndexOf(
								VirtualBuchungen.Last(x => x.Day < Booking.DbEntry.Zeitraum.Von.Value.Date));
						VirtualBuchungen.Insert(Index + 1, TimeBooking);
					}
					else
					{
						// Füge ganz oben ein
						VirtualBuchungen.Insert(0, TimeBooking);
					}
					
				}
				else
				{
					// Tagessatz
					TimeBooking.DbEntry = Booking.DbEntry;
				}
				// Merged rows are marked unchanged, so Save does not write them again until the
				// user edits them.
				TimeBooking.State = EditStates.None;
			}
		}

		/// <summary>
		///     Buchungen der Kalenderwoche laden
		/// </summary>
		public void LoadBuchungenAsync()
		{
			SetBusy("Buchungen werden abgerufen...");

			RedirectToUiDispatcher.Start(LoadBuchungen, LoadBuchungenEnded, new object[] {db, Konto.ID},
				DispatcherPriority.Normal);
		}

		private void LoadBuchungenEnded(object Result)
		{
			ClearBusy();
			if (Result is Exception)
			{
				Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
					"Es ist ein Fehler beim Laden der Buchungen aufgetreten." +
					"<br/>Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.",
					MsgButtons.Ok, MsgIcons.Error, exception: (Exception) Result);
			}
			else
			{
				// Alle Kalenderwochen der Gültigkeitsdauer ermitteln
				DateTime Start = Konto.Periode.Von.Value;
				DateTime End = Konto.Periode.Bis ?? DateTime.Now.AddMonths(1);
				int StartCalendarWeek = Start.GetCalendarWeek();
				int EndCalendarWeek = End.GetCalendarWeek();

				// Ausgangstag holen
				DateTime StartDate = Konto.Periode.Von.Value.GetMondayDate();

				// Kalenderwochen generieren
				for (double i = 0; i <= (End - StartDate).TotalDays - 1; i++)
				{
					DateTime CheckDate = StartDate.AddDays(i).GetMondayDate();
					if (Kalenderwochen.Any(x => x.From == CheckDate)) continue;
					Kalenderwochen.Add(new KalenderwocheViewModel
					{
						From = CheckDate,
						WeekNo = CheckDate.GetCalendarWeek()
					});
				}

				// Bestandsbuchungen füllen
				foreach (ZeiterfassungskontoBuchungen Entity in (IEnumerable<ZeiterfassungskontoBuchungen>) Result)
				{
					Buchungen.Add(new ZeiterfassungskontoBuchungenViewModel(this, Entity));
				}

				// Gehe zu Kalenderwoche des Serverdatums bzw. zur letzten Woche
				KalenderwocheViewModel SelectedItem = Kalenderwochen
					.OrderBy(x => x.To).LastOrDefault(x => x.From <= DateTime.Now.Date);
				if (SelectedItem == null)
				{
					SelectedItem = Kalenderwochen.OrderBy(x => x.To).FirstOrDefault();
				}
				SelectedKalenderwoche = SelectedItem;
			}
		}

		private object LoadBuchungen(object Parameter)
		{
			List<ZeiterfassungskontoBuchungen> Entities = new List<ZeiterfassungskontoBuchungen>();
			// The parameter array order must match the call in LoadBuchungenAsync: index 0 is the
			// data context, index 1 is the account ID.
			int KontoID = Convert.ToInt32(((object[]) Parameter)[1]);
			QlDataContext db = (QlDataContext) ((object[]) Parameter)[0];
			lock (db)
			{
				var Result = db.ZeiterfassungskontoBuchungen
					.Where(x => x.KontoID == KontoID && !x.TechDaten.Geloescht)
					.OrderBy(x => x.Zeitraum.Von.Value).ToArray();
				Entities.AddRange(Result);
			}

			// Return result
			return Entities;
		}

		#endregion Properties

		#region Methods

		internal bool Save()
		{
			lock (db)
			{
				// Update Bestands-Datensätze
				foreach (ZeiterfassungskontoBuchungenViewModel day in VirtualBuchungen.Where(x => x.State.HasFlag(EditStates.Edited)))
				{

					// Only rows flagged Modified are written. A row that misses a required field
					// stops the whole save with an ArgumentException before anything is stored.
					if (!day.SaveChanges())
					{
						// Wenigstens ein Feld fehlt
						throw new ArgumentException(
							"Ein oder mehrere Pflichtfelder nicht gefüllt: Beginn-Zeit, Ende-Zeit, Art der Buchung.");
					}
					
					// Gibt es den DbEntry Datensatz eventuell noch gar nicht???
					// (HIER IN DIESEM BLOCK SETZEN WIR DIE KONTO-ID VOR DEM SPEICHERN)
					if (day.DbEntry != null && day.DbEntry.ID == 0)
					{
						day.DbEntry.KontoID = Konto.OriginalItem.ID;
						db.ZeiterfassungskontoBuchungen.Add(day.DbEntry);
					}
				}

				// Prüfen der geänderten Periode (Stunden vor Beginn bzw. nach Ende gibt es nicht!)
				CheckPeriode();

				// Salden aktualisieren
				UpdateSalden();

				// Konto schreiben
				Konto.WriteValues(Konto.OriginalItem);

				// SPEICHERN
				db.SaveChanges();
			}
			return true;
		}

		/// <summary>
		///     Überprüft die Periode des Kontos und stellt sicher, dass auch alle Buchungen im gültigen
		///     Zeitraum des Kontos liegen
		///     Im anderen Fall wird eine entsprechende Exception geworfen.
		/// </summary>
		private void CheckPeriode()
		{
			int KontoID = Konto.ID;

			lock (db)
			{
				// Prüfe geändertes Von-Datum
				DateTime? Min = db.ZeiterfassungskontoBuchungen
					.Where(x => x.KontoID == KontoID && !x.TechDaten.Geloescht).Min(x => x.Zeitraum.Von);
				// Min and Max are null when no bookings remain; comparisons with null are false,
				// so an empty account always passes. An open end date is treated as
				// DateTime.MaxValue.
				if (Min < Konto.Periode.Von.Value)
				{
					Konto.RestoreOriginalValues();
					throw new ArgumentOutOfRangeException("Periode.Beginn", Konto.Periode.Von,
						$"Die Erfassungspriode beginnt am {Konto.Periode.Von:d}. Es liegt jedoch" +
						$" mindestens eine Buchung am {Min} vor. Ändern Sie die Periode des Kontos so, dass" +
						" dieser Tag eingeschlossen ist. Sofern Sie die Priode ändern möchten, müssen alle Buchungen gelöscht werden," +
						" die außerhalb des neuen Zeitraums liegen." +
						$"{Environment.NewLine}");
				}

				// Prüfe geändertes Bis-Datum
				DateTime? Max = db.ZeiterfassungskontoBuchungen
					.Where(x => x.KontoID == KontoID && !x.TechDaten.Geloescht).Max(x => x.Zeitraum.Bis);
				if (Max > (Konto.Periode.Bis ?? DateTime.MaxValue))
				{
					Konto.RestoreOriginalValues();
					throw new ArgumentOutOfRangeException("Periode.Ende", Konto.Periode.Bis,
						$"Die Erfassungspriode endet am {Konto.Periode.Bis:d}. Es liegt jedoch" +
						$" mindestens eine Buchung am {Max} vor. Ändern Sie die Periode des Kontos so, dass" +
						" dieser Tag eingeschlossen ist. Sofern Sie die Priode ändern möchten, müssen alle Buchungen gelöscht werden," +
						" die außerhalb des neuen Zeitraums liegen." +
						$"{Environment.NewLine}");
				}
			}
		}

		#endregion Methods
	}
}
