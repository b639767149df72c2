/*
 * Handles the OK, Cancel and UE-calculation commands of the lesson editor, for both carried-out
 * (TnDurchgeführterUnterrichtViewModel) and planned (TnGeplanterUnterrichtViewModel) lessons. OK
 * checks and normalises the entry and adds new entries to the shared context db. It then saves
 * through SavePage, stores the DokuHierarchieBox selection and updates any related or linked
 * Leistung. For carried-out lessons of a registration with an Auftrag, it also aligns the
 * attendance list, saving in several rounds. Cancel rejects tracked changes or clears the
 * selection, and every path ends with the tab in View mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data;
using Raldero.Components.Dialogs;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using seltania.WpfControl;
using System.Windows.Media;
using Priletra.life.data.EntityClasses;
using DevExpress.XtraRichEdit.Export.Rtf;
using Raldero.Enums;
using Raldero.Types.Enums;
using seltania.controlsWPF;
using DevExpress.XtraRichEdit;
using DevExpress.Xpf.RichEdit.Printing;
using Priletra.life.Content.Doku;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Aw;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für TnUnterrichtePage.xaml
	/// </summary>
	public partial class TnUnterrichtePage : BasePage
	{
		/// <summary>
		/// Resources from the XAML exist only after InitializeComponent, so FindResource must come
		/// after it; ViewModel is the same instance that the page's bindings use.
		/// </summary>
		public TnUnterrichtePage()
		{
			this.InitializeComponent();

			base.DataLoadingCanceled += new DataLoadingCanceledEventHandler(this.TnUnterrichtePage_DataLoadingCanceled);

			ViewModel = (TnUnterrichteViewModel)FindResource("ViewModel");
			ViewModel.SetParent(this);
			ViewModel.RegisterDialogService((string)LeistungEditDialog.Name, LeistungEditDialog);
		}
		private readonly TnUnterrichteViewModel ViewModel;

		/// <summary>
		/// Static, so its value is shared by every instance of the page.
		/// </summary>
		internal static bool CancelSynchronizePending;

		/// <summary>
		/// Works on ViewModel.CurrentEditUnterricht; every type other than
		/// TnDurchgeführterUnterrichtViewModel is cast to TnGeplanterUnterrichtViewModel in the
		/// else branch.
		/// </summary>
		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (ViewModel.CurrentEditUnterricht is TnDurchgeführterUnterrichtViewModel)
			{
				var item = (TnDurchgeführterUnterrichtViewModel)ViewModel.CurrentEditUnterricht;
				var Entry = item.DbEntry;

				//wenn beim Syncen Zeiten mitgegeben werden, wird der Datenbankeintrag zunächst nur für die Tagesanwesenheiten erzeugt Zeitangaben werden erst nach
				//Abschluß der Syncronisation an den Unterrichtseintrag angehängt. Das kann aber dazu führen, daß z.B. an der TNV 10.12.1999 02.12.1999 gespeichert wird, und zwar dann,
				//wenn zwischen 00.00 und Zeitpunkt des Synchronisierens der Termin von 10.12.1999 auf 02.12.1999 geändert wird.
				if(Entry.UE.Zeitraum.Bis != null && Entry.UE.Zeitraum.Von != null && Entry.UE.Zeitraum.Von.Value.Date != Entry.UE.Zeitraum.Bis.Value.Date)
				{
					// Moves Bis onto Von's date, keeping only hour and minute; e.g. Von 10.12.
					// 08:00 and Bis 02.12. 09:30 give Bis 10.12. 09:30, and seconds are dropped.
					var Zeit = Entry.UE.Zeitraum.Bis.Value;
					Entry.UE.Zeitraum.Bis = Entry.UE.Zeitraum.Von.Value.Date.AddHours(Zeit.Hour).AddMinutes(Zeit.Minute);
				}

				// After the date alignment only a real time inversion remains, e.g. 10:00 to
				// 09:00; the method returns without saving and the tab stays in edit mode.
				if ((Entry.UE.Zeitraum.Bis != null) && (Entry.UE.Zeitraum.Von != null) && Entry.UE.Zeitraum.Bis.Value < Entry.UE.Zeitraum.Von.Value)
				{
					Msg.Show("Fehlerhafte Daten", "Falscher Zeitraum", "Die Endzeit des Unterrichts liegt vor der Startzeit. Korrigieren Sie die Uhrzeiten.");
					return;
				}

				// A content ID that is not among the course contents is cleared, so the Single
				// lookup below meets one row or is skipped.
				if (Entry.UnterrichteInhaltID != null && !item.KursInhalte.Any(x => x.ID == Entry.UnterrichteInhaltID.Value))
					Entry.UnterrichteInhaltID = null;

				// Display text is Abschnitt plus a space plus Abschnittsname, or the name alone
				// when Abschnitt is null; e.g. "3" and "Einführung" give "3 Einführung".
				item.BezugAbschnittAblaufplan =
					Entry.UnterrichteInhaltID == null ? null
					: db.UnterrichteInhalte.Where(d => Entry.UnterrichteInhaltID.Value == d.ID).Select(d => (d.Abschnitt == null ? "" : d.Abschnitt + " ") + d.Abschnittsname).Single();

				// Only new entries are added here; in Edit mode the entry is already tracked by
				// db.
				if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.EditNew)
					db.EntryBase.AddObject(Entry);
				lock (db)
				{
					db.DetectChanges();
					// The query result is discarded; it runs only to load the referenced lesson,
					// skipping deleted ones, into the context while Entry.Unterricht is still
					// null.
					if (Entry.UnterrichtID != null && Entry.Unterricht == null)
						db.Unterrichte.OfType<Unterrichte>().Where(x => Entry.UnterrichtID == x.ID && x.TechDaten.Geloescht == false).ToArraySafe();
				}
				// All further steps depend on this save; if it fails, the tab stays in edit mode.
				if (SavePage())
				{
					// The box lives in the data template of UnterrichtEdit's content and is found
					// through its first visual child, so the template must already be applied; it
					// is saved after SavePage so that a new entry already has its ID.
					var dokuHierarchieBox = (DokuHierarchieBox)((DataTemplate)((FrameworkElement)UnterrichtEdit).FindResource(new DataTemplateKey(UnterrichtEdit.Content.GetType()))).FindName("DokuHierarchieBox", (ContentPresenter)VisualTreeHelper.GetChild(UnterrichtEdit, 0));
					dokuHierarchieBox.Save(Entry.ID);

					if (ViewModel.DurchgeführtZielZuordnungColumnIsVisible)
						item.ParentZiele = DokuHierarchieBoxViewModel.GetParentsDisplayText(item.DbEntry.TeilnahmeverlaufID, item.DbEntry.ID, Raldero.Enums.EntryType.EntryBaseDerived);

					// For a new entry this adds it to the list, clears the planned-lesson
					// selection and records whether an attendance was chosen; the mode then goes
					// to Edit before the final switch to View.
					if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.EditNew)
					{
						ViewModel.DurchgeführteUnterrichte.Add(item);
						ViewModel.SelectedGeplanterUnterricht = null;

						App.Settings.LastCourseAwSyncSetting = item.SelectedAnwesenheit != null;

						((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Edit;
					}

					// Loads the teacher's person row into the context before LehrkraftChanged is
					// called.
					if (Entry.LehrkraftID != null)
						lock (db)
							db.PersonenBase.Where(x => x.ID == Entry.LehrkraftID.Value).SingleOrDefaultSafe();

					item.PreselectedParents = null;
					item.LehrkraftChanged();

					// RelatedLeistung takes precedence; the linked Leistung is handled only when
					// there is no related one.
					if (item.RelatedLeistung != null)
						UpdateRelatedLeistung(item);
					else if (item.HasLinkedLeistung)
					{
						item.LinkedLeistung.WriteAdditionalProperties(item.LinkedLeistung.DbEntry);
						item.LinkedLeistung.CheckAutomaticGroupSelection(db);
						// ID 0 marks a Leistung not yet stored; it takes this entry's ID as source
						// and is saved at once.
						if (item.LinkedLeistung.DbEntry.ID == 0)
						{
							item.LinkedLeistung.DbEntry.QuelleID = (int)item.DbEntry.ID;
							db.Leistungen.AddObject(item.LinkedLeistung.DbEntry);
							SavePage(false, false, null, 0, false, false);
						}
					}

					// Attendance is aligned only when the registration has an Auftrag and the
					// lesson has a start time.
					if (ActiveRegistration.AuftragID != null && Entry.UE.Zeitraum.Von != null)
					{
						// A day attendance with source EinträgeBase and entry ID 0 on the lesson
						// date is removed; if the user chose no attendance, its key is set again
						// bound to this entry's ID, moving the day value onto the lesson.
						if (Anwesenheiten.HasAnwesenheit(db, ActiveRegistration.ID, AwHerkunft.EinträgeBase, 0, Entry.UE.Zeitraum.Von.Value.Date))
						{
							var key = Anwesenheiten.GetAnwesenheitKey(ActiveRegistration.ID, AwHerkunft.EinträgeBase, 0, Entry.UE.Zeitraum.Von.Value.Date);
							Anwesenheiten.RemoveAnwesenheit(db, ActiveRegistration.ID, ActiveRegistration.AuftragID, (int)AwHerkunft.EinträgeBase, 0, Entry.UE.Zeitraum.Von.Value.Date, true);
							if (key != null && item.SelectedAnwesenheit == null)
								Anwesenheiten.SetAnwesenheit(db, ActiveRegistration.ID, Entry.UE.Zeitraum.Von.Value.Date, Entry.UE.Zeitraum.Von.Value.Date, AwHerkunft.EinträgeBase, Entry.ID, new AwData { AWKey = key }, false, false, ActiveRegistration.AuftragID, true, true, null);
						}


						// Persists the step above before the entry-bound attendance is checked and
						// set.
						if (SavePage())
						{
							if (item.SelectedAnwesenheit != null && item.SelectedAnwesenheit.IsAnwesend)
							{
								if (Entry.UE.Zeitraum.Von != null)
								{
									// An entry-bound attendance is created only if none exists yet
									// for this entry and date, using the Auftrag's lesson key.
									if (!Anwesenheiten.HasAnwesenheit(db, ActiveRegistration.ID, AwHerkunft.EinträgeBase, Entry.ID, Entry.UE.Zeitraum.Von.Value.Date))
									{
										var auto = db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().Where(x => x.AuftragID == ActiveRegistration.AuftragID.Value && x.IstUnterrichtSchlüssel).FirstOrDefaultSafe();

										if (auto == null)
										{
											Msg.Show("Unterrichte", "Übernahme in Anwesenheit nicht möglich",
												"In der aktuellen Maßnahme des Tn wurde bisher kein Anwesenheitsschlüssel für die Verwendung bei der Teilnahme an Unterrichten definiert. Dies muss geschehen, "
												+ "bevor die automatische Synchronisierung der Anwesenheitsliste mit dem Unterricht durchgeführt werden kann. Kontaktieren Sie ggfs. Ihren Administrator oder den Maßnahmekoordinator.");
										}
										else
											for (; ; )
											{
												// Before each attempt every entity in state Added is
												// removed from the tracker, not only attendance
												// rows, so objects left from a failed attempt are
												// not saved again.
												db.ChangeTracker.DetectChanges();
												//Objectmanagerinhalte, die sich auf nicht persistierbare änderungen beziehen werden gelöscht und gelten danach als zusätzlich eingefügt. Sie müssen für kommende SavePage-calls entfernt werden.
												foreach (var item2 in db.ChangeTracker.Entries().Where(e => e.State == Microsoft.EntityFrameworkCore.EntityState.Added).ToArray())
													db.Remove(item2.Entity);
												var err = Anwesenheiten.SetAnwesenheit(
													db,
													ActiveRegistration.ID,
													Entry.UE.Zeitraum.Von.Value.Date,
													Entry.UE.Zeitraum.Von.Value.Date,
													AwHerkunft.EinträgeBase,
													Entry.ID,
													new AwData { AWKey = auto, FzMinuten = null },
													false,
													false,
													ActiveRegistration.AuftragID,
													true,
													false,
													null);
												// Retry after an exception starts a new attempt;
												// Cancel falls through to the frozen-date checks.
												if (err.Exception != null && Msg.Show("Anwesenheiten", "Fehler beim Abgleich mit der Anwesenheitsliste.", AnwesenheitenError.MsgExceptionDetails(), MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Retry, err.Exception) == MsgResult.Retry)
													continue;
												// Frozen set dates are checked before frozen remove
												// dates, and at most one of the two warnings is
												// shown per attempt; any answer other than Retry
												// ends the loop.
												if (err.FrozenSetDates.Any())
												{
													if (Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", err.MsgFrozenSetDetails(), MsgButtons.CancelRetry, MsgIcons.Warning, MsgResult.OK) == MsgResult.Retry)
														continue;
												}
												else if (err.FrozenRemoveDates.Any())
												{
													if (Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.", err.MsgFrozenRemoveDetails(), MsgButtons.CancelRetry, MsgIcons.Warning, MsgResult.OK) == MsgResult.Retry)
														continue;
												}
												break;
											}
									}
								}
							}

							if (item.SelectedAnwesenheit != null && !item.SelectedAnwesenheit.IsAnwesend)
							{
								// Removes all attendance bound to this entry, regardless of date,
								// and repeats until it succeeds or the user declines another
								// retry.
								if (Anwesenheiten.HasAnwesenheit(db, ActiveRegistration.ID, AwHerkunft.EinträgeBase, Entry.ID))
									for (; ; )
									{
										var err = Anwesenheiten.RemoveAnwesenheit(db, ActiveRegistration.ID, ActiveRegistration.AuftragID, (int)AwHerkunft.EinträgeBase, Entry.ID, null, false);
										if (err.Exception == null && !err.FrozenRemoveDates.Any())
											break;
										var result = Msg.Show("Anwesenheiten",
											err.Exception != null ? "Fehler beim Abgleich mit der Anwesenheitsliste." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
											err.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : err.MsgFrozenRemoveDetails(), MsgButtons.CancelRetry,
											err.Exception != null ? MsgIcons.Error : MsgIcons.Warning, MsgResult.OK);
										if (result != MsgResult.Retry)
											break;
									}
							}

							// Final save of the attendance changes; its result is not checked.
							SavePage();
						}
					}
					// Reached only when the first SavePage succeeded, whether or not attendance
					// was aligned.
					item.Refresh();

					((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.View;
				}
			}
			else
			{
				// Planned lessons get no time check, no content check and no attendance sync.
				var item = (TnGeplanterUnterrichtViewModel)ViewModel.CurrentEditUnterricht;
				var Entry = item.DbEntry;

				if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.EditNew)
					db.EntryBase.AddObject(Entry);
				if (SavePage())//column in datagrid with button only appears after first save
				{
					var dokuHierarchieBox = (DokuHierarchieBox)((DataTemplate)((FrameworkElement)UnterrichtEdit).FindResource(new DataTemplateKey(UnterrichtEdit.Content.GetType()))).FindName("DokuHierarchieBox", (ContentPresenter)VisualTreeHelper.GetChild(UnterrichtEdit, 0));
					dokuHierarchieBox.Save(Entry.ID);

					if (ViewModel.GeplantZielZuordnungColumnIsVisible)
						item.ParentZiele = DokuHierarchieBoxViewModel.GetParentsDisplayText(item.DbEntry.TeilnahmeverlaufID, item.DbEntry.ID, Raldero.Enums.EntryType.EntryBaseDerived);

					if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.EditNew)
						ViewModel.GeplanteUnterrichte.Add(item);

					// Only the first category has ResetVorlagen called, and only when at least one
					// category exists.
					if (ViewModel.Unterrichtskategorien.Any())
						ViewModel.Unterrichtskategorien.First().ResetVorlagen();

					if (Entry.LehrkraftID != null)
						lock (db)
							db.PersonenBase.Where(x => x.ID == Entry.LehrkraftID.Value).SingleOrDefaultSafe();
					item.LehrkraftChanged();

					item.Refresh();
					((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.View;
				}
			}
		}

		/// <summary>
		/// A new Leistung (Id 0) gets source TeilnahmeUe and this entry's ID, is written through
		/// AcceptValues, added and saved directly, then RestoreOriginalValues is called; an
		/// existing one only gets AcceptValues, with no save here.
		/// </summary>
		private void UpdateRelatedLeistung(TnDurchgeführterUnterrichtViewModel entry)
		{
			LeistungPersonBaseViewModel leistung = entry.RelatedLeistung;
			if (leistung.Id == 0)
			{
				leistung.Quelle = LeistungserfassungQuellen.TeilnahmeUe;
				leistung.QuelleId = (int)entry.DbEntry.ID;
				leistung.AcceptValues();
				db.Leistungen.AddObject(leistung.OriginalItem);
				db.SaveChanges(); // Validation Check
				leistung.RestoreOriginalValues();
			}
			else
			{
				leistung.AcceptValues();
			}
		}

		/// <summary>
		/// OK is always enabled.
		/// </summary>
		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// In Edit mode tracked changes are rejected and the box reloads; otherwise the selection
		/// is cleared, since an entry in EditNew is added to db only by OK.
		/// </summary>
		private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Edit)
			{
				if (ViewModel.CurrentEditUnterricht is TnDurchgeführterUnterrichtViewModel)
				{
					var item = (TnDurchgeführterUnterrichtViewModel)ViewModel.CurrentEditUnterricht;

					db.RejectChanges(item.DbEntry);
					item.PreselectedParents = null;
				}
				else
					db.RejectChanges(((TnGeplanterUnterrichtViewModel)ViewModel.SelectedUnterricht).DbEntry);

				var dokuHierarchieBox = (DokuHierarchieBox)((DataTemplate)((FrameworkElement)UnterrichtEdit).FindResource(new DataTemplateKey(UnterrichtEdit.Content.GetType()))).FindName("DokuHierarchieBox", (ContentPresenter)VisualTreeHelper.GetChild(UnterrichtEdit, 0));
				dokuHierarchieBox.Refresh();
			}
			else if (ViewModel.CurrentEditUnterricht is TnDurchgeführterUnterrichtViewModel)
				ViewModel.SelectedDurchgeführterUnterricht = null;
			else
				ViewModel.SelectedGeplanterUnterricht = null;

			((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.View;
		}

		private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Calls BerechneUE on the parameter by its type; parameters of any other type are ignored.
		/// </summary>
		private void BerechneUECommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Parameter != null)
			{
				if (e.Parameter is TnDurchgeführterUnterrichtViewModel)
					((TnDurchgeführterUnterrichtViewModel)e.Parameter).BerechneUE();
				else if (e.Parameter is ZeitraumUEViewModel)
					((ZeitraumUEViewModel)e.Parameter).BerechneUE();
			}
		}

		/// <summary>
		/// Enabled only when a parameter is passed.
		/// </summary>
		private void BerechneUECommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null;
		}

		/// <summary>
		/// Cache of the UE factor, valid for the registration in _ActiveUEID.
		/// </summary>
		private int? _ActiveUEMin = null;
		private int _ActiveUEID;

		public int ActiveUEMin
		{
			get
			{
				// Recomputed on first access and whenever ActiveRegistration.ID changes; e.g.
				// after loading registration 5, switching to 7 calls GetUeFaktorTnv(7) once.
				if ((_ActiveUEMin == null) || (_ActiveUEID != ActiveRegistration.ID))
				{
					_ActiveUEID = ActiveRegistration.ID;
					_ActiveUEMin = MerkmaleManager.GetUeFaktorTnv(_ActiveUEID);
				}
				return _ActiveUEMin.Value;
			}
		}
	}
}
