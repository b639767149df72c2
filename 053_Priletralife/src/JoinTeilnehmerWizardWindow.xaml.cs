/*
 * Runs a wizard that merges several person records into one main person. The constructor wires the
 * page and finish events and opens the data context; the programmes page loads the main and
 * secondary persons into MainTn and SecTns, and the memberships page reuses them, so it relies on
 * the programmes page being selected first. Both pages fill Join with selectable items. On finish,
 * checked items move to the main person and unchecked ones are flagged deleted. Programme chains
 * are then relinked, and the photo, school data and job data of the secondary persons are folded
 * in across two saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Components.Dialogs;
using Raldero.Components.Utils;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for JoinTeilnehmerWizardWindow.xaml
	/// </summary>
	public partial class JoinTeilnehmerWizardWindow : ThemedWindow
	{
		/// <summary>
		/// Shared routed commands; their handlers in this class only forward to Join's AddTns and
		/// DelTn.
		/// </summary>
		public static RoutedCommand AddTnCommand = new RoutedCommand();
		public static RoutedCommand DelTnCommand = new RoutedCommand();

		/// <summary>
		/// View model taken from the window resources; it holds the main and secondary person IDs
		/// and the item lists that the pages and finishing share.
		/// </summary>
		public TnJoinViewModel Join;
		private QlDataContext db;
		/// <summary>
		/// Set by Folgemaßnahmen_Selected and read by Mitgliedschaften_Selected, so the memberships
		/// handler depends on the programmes handler having run.
		/// </summary>
		private PersonenBase MainTn;
		private IEnumerable<PersonenBase> SecTns;

		public JoinTeilnehmerWizardWindow()
		{
			InitializeComponent();
			this.Owner = MainModule.GetMainWindow();
			Closing += WizardWindow_Closing;
			Closed += WizardWindow_Closed;
			wizard.Finish += wizard_Finish;
			((WizardPageBase)Folgemaßnahmen).Selected += Folgemaßnahmen_Selected;
			((WizardPageBase)Mitgliedschaften).Selected += Mitgliedschaften_Selected;
			Join = (TnJoinViewModel)FindResource("Join");
			// One context for the wizard's life: the programmes and memberships listed on its pages
			// are the entities that finishing moves and saves.
			db = ConnectionManager.NewDataContext();

			Log.Info("TnZusammenführungs-Assistent wird aufgerufen");
		}

		/// <summary>
		/// Preselects the main person; the parameterless constructor runs first, so Join already
		/// exists here.
		/// </summary>
		public JoinTeilnehmerWizardWindow(int tnID) : this()
		{
			Join.MainTnID = tnID;
		}

		private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Blocks closing only while no dialog result is set and the wizard's cancel button is
			// disabled.
			e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
		}

		private void WizardWindow_Closed(object sender, EventArgs e)
		{
			Log.Info("TnZusammenführungs-Assistent geschlossen!");
		}

		private void AddTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Join.AddTns();
		}

		private void AddTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Join != null;
		}

		private void DelTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Join.DelTn((Tuple<int, string>)e.Parameter);
		}

		private void DelTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Requiring the tuple type here keeps the cast in DelTnCommandExecuted from throwing
			// when the command is invoked through routing.
			e.CanExecute = Join != null && e.Parameter is Tuple<int, string>;
		}
		
		
		/// <summary>
		/// Any exception in the merge, including the NotImplementedException for items with neither
		/// a programme nor a member person, reaches the outer catch, which logs it and cancels the
		/// finish; a declined save retry returns instead and does not cancel.
		/// </summary>
		private void wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				Log.Info("TnZusammenführungs-Assistent wird Fertiggestellt");
				// School and job data are loaded with the person so they can be created or
				// undeleted here, before secondary entries are added to their collections.
				PersonenBase tn = db.PersonenBase.Include("Berufsdaten").Include("Schuldaten").Where(t => t.ID == Join.MainTnID).FirstOrDefault();
				if (tn.Schuldaten == null)
				{
					tn.Schuldaten = new Schuldaten();
				}
				else if (tn.Schuldaten.TechDaten.Geloescht)
				{
					tn.Schuldaten.TechDaten.Geloescht = false;
				}
				if (tn.Berufsdaten == null)
				{
					tn.Berufsdaten = new Berufsdaten();
				}
				else if (tn.Berufsdaten.TechDaten.Geloescht)
				{
					tn.Berufsdaten.TechDaten.Geloescht = false;
				}

				// Each item carries either a programme (tv) or a membership (mg); both lists are
				// walked in one snapshot.
				foreach (var i in Join.Maßnahmen.Concat(Join.Mitgliedschaften).ToArray())
				{
					if (i.Checked)
					{
						if (i.tv != null)
						{
							// Items already belonging to the main person stay untouched; for moved
							// programmes the groups are repointed too, so they follow their
							// programme.
							if (i.tv.TeilnehmerID != Join.MainTnID.Value)
							{
								Log.Info("Personenzusammenführen: TVID=" + i.tv.ID + " von TNID=" + i.tv.TeilnehmerID + " zu TNID=" + Join.MainTnID + " verschoben");
								i.tv.TeilnehmerID = Join.MainTnID.Value;
								foreach (var gr in i.tv.Teilnehmergruppen.ToList())
								{
									gr.PersonID = Join.MainTnID.Value;
								}
							}
						}
						else if (i.mg.MitgliedPerson != null)
						{
							if (i.mg.MitgliedPersonID != Join.MainTnID.Value)
							{
								Log.Info("Personenzusammenführen: MGID=" + i.mg.ID + " von TNID=" + i.mg.MitgliedPersonID + " zu TNID=" + Join.MainTnID + " verschoben");
								i.mg.MitgliedPersonID = Join.MainTnID.Value;
							}
						}
						else
						{
							throw new NotImplementedException("Kontakte können nicht zusammengeführt werden!");
						}
					}
					else if (i.tv != null)
					{
						Log.Info("Personenzusammenführen: TVID=" + i.tv.ID + " von TNID=" + i.tv.TeilnehmerID + " gelöscht");
						i.tv.TechDaten.Geloescht = true;
						i.tv.TechDaten.GeloeschtDatum = DateTime.Now;
						i.tv.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
					}
					else if (i.mg.MitgliedPerson != null)
					{
						Log.Info("Personenzusammenführen: MGID=" + i.mg.ID + " von TNID=" + i.mg.MitgliedPersonID + " gelöscht");
						i.mg.TechDaten.Geloescht = true;
						i.mg.TechDaten.GeloeschtDatum = DateTime.Now;
						i.mg.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
					}
					else
					{
						throw new NotImplementedException("Kontakte können nicht zusammengeführt werden!");
					}
				}

				// Chain ends are checked programmes that no other checked programme names as its
				// predecessor. With checked A, B following A and C following B, only C is an end;
				// if B is unchecked, A and C are both ends.
				var tvs = Join.Maßnahmen.Where(m => m.Checked && m.tv != null && !Join.Maßnahmen.Any(m2 => m2.Checked && m2.tv != null && m2.FolgeVonID == m.ID)).Select(m => m.tv).ToList();
				var ms = new List<Tuple<Teilnahmeverlauf, int>>();
				foreach (var m in tvs)
				{
					// A chain end has no AktuellID; its checked predecessor is queued together
					// with the end's ID.
					m.AktuellID = null;
					if (m.FolgeVonID.HasValue)
					{
						ms.AddRange(Join.Maßnahmen.Where(x => x.Checked && x.tv != null && x.tv.ID == m.FolgeVonID.Value).Select(x => new Tuple<Teilnahmeverlauf, int>(x.tv, m.ID)));
					}
				}
				// Works as a queue walking back along FolgeVonID: for A, B, C all checked, B and
				// then A get AktuellID = C.ID. An unchecked predecessor stops the walk.
				while (ms.Any())
				{
					var m = ms.First();
					ms.Remove(m);
					m.Item1.AktuellID = m.Item2;
					if (m.Item1.FolgeVonID.HasValue)
					{
						ms.AddRange(Join.Maßnahmen.Where(x => x.Checked && x.tv != null && x.tv.ID == m.Item1.FolgeVonID.Value).Select(x => new Tuple<Teilnahmeverlauf, int>(x.tv, m.Item2)));
					}
				}

				//Foto nicht vorhanden?
				if (!db.TeilnehmerFotos.Any(f => f.TeilnehmerID == (int)Join.MainTnID && f.TechDaten.Geloescht == false))
				{
					// Only when the main person has no undeleted photo is the first undeleted
					// photo of a secondary person used.
					var f = db.TeilnehmerFotos.Where(f => Join.SecTnIDs.Contains(f.TeilnehmerID) && f.TechDaten.Geloescht == false).FirstOrDefault();
					if (f != null)
					{
						// A new photo record is created for the main person with the same picture
						// data and TechDaten; the secondary photo record itself is not changed.
						tn.Foto = new TeilnehmerFotos()
						{
							PictureData = f.PictureData,
							TeilnehmerID = Join.MainTnID.Value,
							TechDaten = f.TechDaten
						};
					}
				}

				//Schulungsdaten
				bool aktuell = false;
				// aktuell becomes true if the main person already has a current, undeleted
				// academic, vocational or general school entry; the moved entries below then
				// cannot keep a current flag.
				if (!db.SchuldatenAkademisch.Any(a => a.SchuldatenTeilnehmerID == tn.ID && a.IstAktuell == true && a.TechDaten.Geloescht == false))
				{
					if (!db.SchuldatenBeruflich.Any(a => a.SchuldatenTeilnehmerID == tn.ID && a.IstAktuell == true && a.TechDaten.Geloescht == false))
					{
						if (!db.SchuldatenAllgemein.Any(a => a.SchuldatenTeilnehmerID == tn.ID && a.IstAktuell == true && a.TechDaten.Geloescht == false))
						{
							//keine aktuellen Schuldaten vorhanden...
						}
						else
						{
							aktuell = true;
						}
					}
					else
					{
						aktuell = true;
					}
				}
				else
				{
					aktuell = true;
				}

				// Retries until the save succeeds or the user answers No; Yes sends the same
				// pending changes again, No logs and returns.
				for(;;)
				{
					try
					{
						db.SaveChanges();
						break;
					}
					catch(Exception ex)
					{
						if (Msg.Show("Personen zusammenführen", "Fehler beim Speichern der zusammenführung", "Beim Speichern der zusammengeführten Personen ist ein Fehler aufgetreten", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, ex) == MsgResult.No)
						{
							Log.Info("TnZusammenführungs-Assistent Abgebrochen: Fehler - " + ex.ToString());
							return;
						}
					}
				}

				// For each undeleted school record of a secondary person, a field of the main
				// record is filled only when it is null, zero, false or blank, so the first
				// secondary value wins and a true flag from any secondary replaces false.
				foreach (var s in db.Schuldaten.Include("Allgemein").Include("Akademisch").Include("Beruflich").Where(s => Join.SecTnIDs.Contains(s.TeilnehmerID) && s.TechDaten.Geloescht == false).ToArray())
				{
					if (tn.Schuldaten.AnzahlSchuljahre == null || tn.Schuldaten.AnzahlSchuljahre == 0) tn.Schuldaten.AnzahlSchuljahre = s.AnzahlSchuljahre;
					if (tn.Schuldaten.BamfAnmeldedatum == null) tn.Schuldaten.BamfAnmeldedatum = s.BamfAnmeldedatum;
					if (tn.Schuldaten.BamfAntragKostenbefreiung == false) tn.Schuldaten.BamfAntragKostenbefreiung = s.BamfAntragKostenbefreiung;
					if (tn.Schuldaten.BamfEntgeltUnterhalbGrenze == null) tn.Schuldaten.BamfEntgeltUnterhalbGrenze = s.BamfEntgeltUnterhalbGrenze;
					if (tn.Schuldaten.BamfFahrkostenVorleistung == null) tn.Schuldaten.BamfFahrkostenVorleistung = s.BamfFahrkostenVorleistung;
					if (tn.Schuldaten.BamfKursabschnitt == null) tn.Schuldaten.BamfKursabschnitt = s.BamfKursabschnitt;
					if (tn.Schuldaten.BamfKursart == null) tn.Schuldaten.BamfKursart = s.BamfKursart;
					if (tn.Schuldaten.BamfTestdatum == null) tn.Schuldaten.BamfTestdatum = s.BamfTestdatum;
					if (tn.Schuldaten.BamfTestdatumOkurs == null) tn.Schuldaten.BamfTestdatumOkurs = s.BamfTestdatumOkurs;
					if (tn.Schuldaten.BamfTestdatumOkursIstExtern == null) tn.Schuldaten.BamfTestdatumOkursIstExtern = s.BamfTestdatumOkursIstExtern;
					if (tn.Schuldaten.BamfTestdatumSprachkurs == null) tn.Schuldaten.BamfTestdatumSprachkurs = s.BamfTestdatumSprachkurs;
					if (tn.Schuldaten.BamfTestdatumSprachkursIstExtern == null) tn.Schuldaten.BamfTestdatumSprachkursIstExtern = s.BamfTestdatumSprachkursIstExtern;
					if (tn.Schuldaten.BamfTestExtern == false) tn.Schuldaten.BamfTestExtern = s.BamfTestExtern;
					if (tn.Schuldaten.BamfTestExternID == null) tn.Schuldaten.BamfTestExternID = s.BamfTestExternID;
					if (tn.Schuldaten.BamfTestStatus == null) tn.Schuldaten.BamfTestStatus = s.BamfTestStatus;
					if (tn.Schuldaten.BamfTestTräger == null) tn.Schuldaten.BamfTestTräger = s.BamfTestTräger;
					if (tn.Schuldaten.BamfTestVerzicht == false) tn.Schuldaten.BamfTestVerzicht = s.BamfTestVerzicht;
					if (tn.Schuldaten.BamfZulassungsstatus == null) tn.Schuldaten.BamfZulassungsstatus = s.BamfZulassungsstatus;
					if (tn.Schuldaten.DeutschFremdsprache == false) tn.Schuldaten.DeutschFremdsprache = s.DeutschFremdsprache;
					if (string.IsNullOrWhiteSpace(tn.Schuldaten.IscedLevel)) tn.Schuldaten.IscedLevel = s.IscedLevel;
					if (string.IsNullOrWhiteSpace(tn.Schuldaten.Muttersprache)) tn.Schuldaten.Muttersprache = s.Muttersprache;
					if (tn.Schuldaten.Niederschwellig == false) tn.Schuldaten.Niederschwellig = s.Niederschwellig;
					if (tn.Schuldaten.Schreibkundigkeit == null) tn.Schuldaten.Schreibkundigkeit = s.Schreibkundigkeit;
					if (tn.Schuldaten.Sprachkundigkeit == null) tn.Schuldaten.Sprachkundigkeit = s.Sprachkundigkeit;
					if (string.IsNullOrWhiteSpace(tn.Schuldaten.SprachkundigkeitExt)) tn.Schuldaten.SprachkundigkeitExt = s.SprachkundigkeitExt;

					// Loops over copies because adding an entry to the main collection reassigns
					// it to the main record. While aktuell is false, the first current entry keeps
					// its flag and sets aktuell; every later one is cleared.
					foreach (var d in s.Allgemein.ToList())
					{
						if (d.TechDaten.Geloescht == false)
						{
							if (aktuell == true) d.IstAktuell = false;
							else if (d.IstAktuell == true) aktuell = true;
							tn.Schuldaten.Allgemein.Add(d);
						}
					}

					// Same current-flag rule for academic and, below, vocational entries, with the
					// flag carried across all three kinds and across secondary records.
					foreach (var d in s.Akademisch.ToList())
					{
						if (aktuell == true) d.IstAktuell = false;
						else if (d.IstAktuell == true) aktuell = true;
						if (d.TechDaten.Geloescht == false)
						{
							tn.Schuldaten.Akademisch.Add(d);
						}
					}

					foreach (var d in s.Beruflich.ToList())
					{
						if (aktuell == true) d.IstAktuell = false;
						else if (d.IstAktuell == true) aktuell = true;
						if (d.TechDaten.Geloescht == false)
						{
							tn.Schuldaten.Beruflich.Add(d);
						}
					}
				}


				//Berufliches
				aktuell = false;
				// Among job data only trainings carry a current flag, so aktuell restarts from the
				// main person's own current trainings.
				if (db.BerufsdatenAusbildungen.Any(a => a.BerufsdatenTeilnehmerID == tn.ID && a.IstAktuell == true && a.TechDaten.Geloescht == false))
					aktuell = true;

				// Only secondary job records with at least one child entry are loaded; their
				// undeleted trainings, internships, qualifications and career entries are moved to
				// the main person.
				foreach (var by in db.Berufsdaten.Include("Ausbildungen").Include("Praktika").Include("Qualifikationen").Include("Werdegang").Where(f => Join.SecTnIDs.Contains(f.TeilnehmerID) && f.TechDaten.Geloescht == false && (f.Ausbildungen.Any() || f.Praktika.Any() || f.Qualifikationen.Any() || f.Werdegang.Any())).ToArray())
				{
					foreach (var a in by.Ausbildungen.ToList())
					{
						if (a.TechDaten.Geloescht == false)
						{
							if (aktuell == true) a.IstAktuell = false;
							else if (a.IstAktuell == true) aktuell = true;
							tn.Berufsdaten.Ausbildungen.Add(a);
						}
					}
					foreach (var p in by.Praktika.ToList())
					{
						if (p.TechDaten.Geloescht == false)
						{
							tn.Berufsdaten.Praktika.Add(p);
						}
					}
					foreach (var q in by.Qualifikationen.ToList())
					{
						if (q.TechDaten.Geloescht == false)
						{
							tn.Berufsdaten.Qualifikationen.Add(q);
						}
					}
					foreach (var w in by.Werdegang.ToList())
					{
						if (w.TechDaten.Geloescht == false)
						{
							tn.Berufsdaten.Werdegang.Add(w);
						}
					}
				}

				// Second save with the same retry rule, committing the school and job entries
				// moved above.
				for(;;)
				{
					try
					{
						db.SaveChanges();
						break;
					}
					catch(Exception ex)
					{
						if (Msg.Show("Personen zusammenführen", "Fehler bei der Zusammenführung", "Beim Speichern der zusammengeführten Personen ist ein Fehler aufgetreten.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, ex) == MsgResult.No)
						{
							Log.Info("TnZusammenführungs-Assistent Abgebrochen: Fehler - " + ex.ToString());
							return;
						}
					}
				}

				// Marks the person page for reload and refreshes filter and person lists so the
				// merged data show up.
				BasePage.MustReload(typeof(TeilnehmerPage));
				TeilnehmerFilter.Refresh();
				MainModule.TeilnehmerOperations.Reload();
				Msg.Show("Personen zusammenführen", "Personen zusammengeführt", "Die Daten der ausgewählten Personen wurden erfolgreich zusammengeführt und die ausgewählten sekundären Personen sind nun gelöscht.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK, null);
				Log.Info("TnZusammenführungs-Assistent Fertiggestellt: Erfolgreich");
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Personen zusammenführen: Fehler bei der Zusammenführung");
				e.Cancel = true;
			}
		}

		private void Folgemaßnahmen_Selected(object sender, WizardSelectedPageChangeEventArgs e)
		{
			// The programmes of all persons are listed, built like the membership list below.
			if ((e.SelectionFlags & WizardPageSelectionFlags.Max) == WizardPageSelectionFlags.Max)
			{
				// The persons chosen on the first page.
				MainTn = db.PersonenBase.Include("Registrierungen").Include("Mitgliedschaften").Single(t => t.ID == Join.MainTnID);
				// Materialised once so both page handlers and finishing work on the same tracked
				// entities.
				SecTns = db.PersonenBase.Include("Registrierungen").Include("Mitgliedschaften").Where(t => Join.SecTnIDs.Contains(t.ID)).ToList();
				var tvs = MainTn.Registrierungen.Where(x => !x.TechDaten.Geloescht).ToList();
				foreach (var s in SecTns)
				{
					tvs.AddRange(s.Registrierungen.Where(x => !x.TechDaten.Geloescht));
				}
				// The list is rebuilt on each such selection, so earlier checks on this page are
				// discarded.
				Join.Maßnahmen = tvs.Select(x => new TnJoinViewModel.MaMgClass() { tv = x, Join = this.Join }).ToList();
			}
		}

		private void Mitgliedschaften_Selected(object sender, WizardSelectedPageChangeEventArgs e)
		{
			if ((e.SelectionFlags & WizardPageSelectionFlags.Max) == WizardPageSelectionFlags.Max)
			{
				// Unlike programmes, memberships are taken without filtering on the deletion flag.
				var mgs = MainTn.Mitgliedschaften.ToList();
				foreach (var s in SecTns)
				{
					mgs.AddRange(s.Mitgliedschaften.ToList());
				}
				Join.Mitgliedschaften = mgs.Select(x => new TnJoinViewModel.MaMgClass() { mg = x, Join = this.Join }).ToList();
				// With fewer than two memberships there is nothing to choose between, so the
				// wizard jumps straight to the finish page.
				if (Join.Mitgliedschaften.Count() < 2)
				{
					this.wizard.NavigationController.SetPage(finishPage);
				}
			}
		}
	}
}
