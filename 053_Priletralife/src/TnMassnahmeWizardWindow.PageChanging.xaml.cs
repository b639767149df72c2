/*
 * Handles the wizard's page-change event. On a forward move it checks the page being left, and
 * cancels with a message box when input is missing or clashes with AGH billings. It also sets
 * Modus and the edit model's flags and may swap the target page. On a backward move it only undoes
 * state that the page being left had built. Forward work runs in three stages: per-page checks,
 * then the batch EMAW block, then a chain keyed mainly on the target page. The chain sees any page
 * the earlier stages substituted, so a redirect to MultiEmawPage loads the registrations to send
 * for. Single registrations open EmawWizardWindow directly instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Managers;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.Resources;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life;

public partial class TnMassnahmeWizardWindow
{
	/// <summary>
	/// Runs before each page switch. Setting e.Cancel keeps the current page, and assigning
	/// e.NewSelectedPage replaces the target. Every cancel is followed by a return, so the later
	/// stages never change state for a move that does not happen.
	/// </summary>
	private void wizard_SelectedPageChanging(object? sender, WizardSelectedPageChangeEventArgs e)
	{
		// DataContext must be a TnEditModel, or the cast throws. multiEditObject is null for a
		// single registration; the batch-only branches below rely on it being set.
		var editObject = (TnEditModel)DataContext;
		var multiEditObject = editObject as MultiTnEditModel;

		// Validation and page redirection below only run when the wizard moves forward.
		// The else-branch further down only undoes state that the page being left had set up.
		if ((e.SelectionFlags & WizardPageSelectionFlags.ForwardProgress) == WizardPageSelectionFlags.ForwardProgress)
		{
			if (e.OldSelectedPage == KorrekturPage)
			{
				// This is a trial run. The predecessor stored on AlteTNV is copied onto its entry
				// in Teilnahmeverläufe, so CheckCirclePossibility tests the chain as edited. A
				// true result means the predecessors would form a loop, and the move is cancelled.
				if (editObject.AlteTNV != null)
				{
					// tnv and AlteTNV are compared by ID, so tnv is null if AlteTNV is not
					// contained in Teilnahmeverläufe, and the next line would then throw.
					var tnv = editObject.Teilnahmeverläufe.FirstOrDefault(x => x.ID == editObject.AlteTNV.ID);
					var oldid = tnv.FolgeVonID;
					// The finally block writes oldid back. On the cancel path oldid still holds
					// the entry's value from before the trial, so the trial is undone. On the
					// success path oldid was set to the trial value first, so the new predecessor
					// stays.
					try
					{
						tnv.FolgeVonID = editObject.AlteTNV.FolgeVonID;
						if (CheckCirclePossibility(tnv, editObject.Teilnahmeverläufe))
						{
							editObject.AlteTNV.FolgeVonID = oldid;
							Msg.Show("Korrektur erforderlich", "Fehler bei der Eingabe",
								"Sie haben die vorangegangenen Teilnahmen so eingestellt, dass diesen einen Zirkelbezug bilden würden." +
								"<br /><br />" + "Korrigieren Sie ihre Eingabe oder brechen Sie den Vorgang ab.",
								MsgButtons.Ok, MsgIcons.Warning, MsgResult.Yes);
							e.Cancel = true;
							return;
						}

						oldid = tnv.FolgeVonID;
					}
					finally
					{
						tnv.FolgeVonID = oldid;
					}
				}

				// When billings exist, moving the registration to another Auftrag triggers a
				// warning. The default answer is No, which cancels; Yes skips the remaining pages
				// and goes straight to finishPage.
				if (editObject.HasAghAbrechnung)
				{
					// DetectChanges refreshes tracking so the state entry lists edits made through
					// bindings. The second test compares the original AuftragID with the current
					// one, so a property that is marked modified but was set back to its old value
					// raises no warning.
					db.DetectChanges();
					var state = db.ObjectStateManager.GetObjectStateEntry(editObject.AlteTNV);
					if (state.GetModifiedPropertyNames().Contains("AuftragID"))
					{
						if ((int?)state.OriginalValues["AuftragID"] != editObject.AlteTNV.AuftragID)
						{
							if (Msg.Show("Teilnahme entfernen", "Entfernen nicht empfohlen",
								    "Der Tn sollte aus der Maßnahme entfernt werden, da er bereits in mindestens einer AGH-Abrechnung vorhanden ist.<br />" +
								    "Tn, für die Abrechnungen angefordert oder durchgeführt wurden, sollten nicht gelöscht werden.",
								    MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.No)
							{
								e.Cancel = true;
								return;
							}

							e.NewSelectedPage = finishPage;
						}
					}
				}
			}
			else
			{
				// This is only checked when the client setting requires reasons, and an MErgebnis
				// without a view model passes. If both reasons are missing, only the missing
				// Beendigungsgrund is reported; the Verbleibsgrund message appears on the next
				// attempt.
				if (e.OldSelectedPage == AustrittPage && App.ClientDbSettings.NeedsReasonToExit)
				{
					if (MErgebnis?.ErgebnisViewModel != null &&
					    (!MErgebnis.ErgebnisViewModel.BeendigungsgrundID.HasValue ||
					     !MErgebnis.ErgebnisViewModel.VerbleibsgrundID.HasValue))
					{
						if (!MErgebnis.ErgebnisViewModel.BeendigungsgrundID.HasValue)
						{
							Msg.Show("Teilnahme beenden", "Fehlender Beendigungsgrund",
								"Es wurde kein Beendigungsgrund angegeben.<br/>" +
								"Die Richtlinien erfordern einen Beendigungsgrund zum Abschluss der Teilnahme. Geben Sie einen Beendigungsgrund an, bevor Sie fortfahren." +
								"<br /><br />" + "Dieses Verhalten kann in den Mandanteneinstellungen geändert werden.",
								MsgButtons.Ok, MsgIcons.Warning, MsgResult.Yes);
						}
						else
						{
							Msg.Show("Teilnahme beenden", "Fehlender Verbleibsgrund",
								"Es wurde kein Verbleibsgrund angegeben.<br/>" +
								"Die Richtlinien erfordern einen Verbleibsgrund zum Abschluss der Teilnahme. Geben Sie einen Verbleibsgrund an, bevor Sie fortfahren." +
								"<br /><br />" + "Dieses Verhalten kann in den Mandanteneinstellungen geändert werden.",
								MsgButtons.Ok, MsgIcons.Warning, MsgResult.Yes);
						}

						e.Cancel = true;
						return;
					}
				}

				// The page check comes first in the && chain, so multiEditObject is only
				// dereferenced for the batch correction page. A Yes answer to the warning skips
				// the remaining pages and goes to finishPage.
				if (e.OldSelectedPage == MultiKorrekturPage && multiEditObject.PseudoMultiTNV.HasAuftragChanged() && editObject.HasAghAbrechnung)
				{
					if (Msg.Show("Teilnahme entfernen", "Entfernen nicht empfohlen",
						    "Die Tn sollten nicht aus der Maßnahme entfernt werden, da mindestens einer der ausgewählten Tn bereits in einer AGH-Abrechnung vorhanden ist.<br />" +
						    "Tn, für die Abrechnungen angefordert oder durchgeführt wurden, sollten nicht gelöscht werden.",
						    MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.No)
					{
						e.Cancel = true;
						return;
					}

					e.NewSelectedPage = finishPage;
				}
				else if (e.OldSelectedPage == EinbuchenPage || e.OldSelectedPage == UmbuchenPage)
				{
					// Booking in or rebooking is checked in this order: an Auftrag, then an entry
					// section if the Auftrag uses sections, then an entry date if the target is
					// the direct-activation page, then a primary Betreuer. The first gap found
					// cancels the move with its own message.
					if (!editObject.NeueWerte.MaßnahmeID.HasValue)
					{
						Msg.Show("Tn einbuchen", "Fehlender Auftrag",
							"Wählen Sie den Auftrag aus, in den der Tn eingebucht werden soll.<br/><br/>" +
							"Klicken Sie dazu im Feld \"Auftrag\" auf die LUPE-Schaltfläche rechts.");
						e.Cancel = true;
						return;
					}

					// Single() throws unless exactly one Auftrag has the chosen ID.
					if (db.Auftraege.Where(a => a.ID == editObject.NeueWerte.MaßnahmeID.Value).Single().VerwendetStufen)
					{
						if (!editObject.NeueWerte.EinstiegsstufeID.HasValue)
						{
							Msg.Show("Tn einbuchen", "Fehlender Abschnitt",
								"Der ausgewählte Auftrag ist in Abschnitte unterteilt, Sie haben aber keinen Einstiegsabschnitt angegeben.<br/><br/>" +
								"Wählen Sie den Einstiegsabschnitt aus, bevor Sie fortfahren.");
							e.Cancel = true;
							return;
						}
					}

					// EinbuchenAktivPage only serves as a routing target here. The final chain
					// sets the status to Aktiv and redirects to finishPage.
					if (e.NewSelectedPage == EinbuchenAktivPage)
					{
						if (!editObject.NeueWerte.Einstiegsdatum.HasValue)
						{
							Msg.Show("Tn einbuchen", "Fehlende Angaben",
								"Wenn der Teilnehmer direkt aktiviert werden soll, muss das Maßnahmeeinstiegsdatum eingegeben werden. Dieses Datum gibt an, seit wann der Teilnehmer an dieser Maßnahem teilnimmt.",
								MsgButtons.Ok, MsgIcons.Warning);
							e.Cancel = true;
							return;
						}
					}

					if (!editObject.NeueWerte.BetreuerID.HasValue)
					{
						Msg.Show("Teilnehmer einbuchen", "Fehlende Angaben",
							"Geben Sie einen primären Betreuer an bevor Sie fortfahren.",
							MsgButtons.Ok, MsgIcons.Warning, MsgResult.Yes);
						e.Cancel = true;
						return;
					}
				}
			}

			#region Handle EMAW

			// Batch EMAW handling. Each branch chooses an EmawType and the message payload, then
			// redirects to MultiEmawPage. The final chain below then sees MultiEmawPage as the
			// target and loads the registrations for the EMAW page.
			if (IsMultiTnWizardEditObject(editObject))
			{
				// The three start-page shortcuts (extension, AGH no-show and AGH early exit) skip
				// their own pages. They set Modus to RückmeldungKontakt and go to the EMAW page.
				if (e.NewSelectedPage == SendVerlaengerungPage && e.OldSelectedPage == MultiStartPage)
				{
					Modus = TnEditModus.RückmeldungKontakt;
					editObject.EmawType = editObject.IsAsaPhaseI ? EmawSendTypes.PhaseIVerlaengerung : EmawSendTypes.Verlaengerung;
					e.NewSelectedPage = MultiEmawPage;
				}
				else if (e.NewSelectedPage == AGHNichtantrittPage && e.OldSelectedPage == MultiStartPage)
				{
					Modus = TnEditModus.RückmeldungKontakt;
					editObject.EmawType = EmawSendTypes.AGHNichtantrittVonTraeger;
					e.NewSelectedPage = MultiEmawPage;
				}
				else if (e.NewSelectedPage == AGHAustrittPage && e.OldSelectedPage == MultiStartPage)
				{
					Modus = TnEditModus.RückmeldungKontakt;
					editObject.EmawType = EmawSendTypes.AGHAustrittVorzeitigVonTraeger;
					e.NewSelectedPage = MultiEmawPage;
				}
				else if (e.OldSelectedPage == MultiRückmeldungPage || (editObject.SendAbsage && e.NewSelectedPage == finishPage))
				{
					// SendAbsage carries the decision across pages. Moving from
					// MultiRückmeldungPage to BeendenPage sets it, and the later move from
					// BeendenPage to finishPage enters this branch again and sends a rejection.
					// Going to finishPage directly from the feedback page sends an acceptance.
					editObject.SendAbsage = false;
					if (e.NewSelectedPage == finishPage)
					{
						//Masstn-assistent
						Modus = TnEditModus.RückmeldungKontakt;
						if (e.OldSelectedPage == BeendenPage)
						{
							if (editObject.IsAgh)
							{
								editObject.EmawType = EmawSendTypes.AGHAbsageTraeger;
							}
							else
							{
								// Non-AGH feedback uses a single message type and passes the
								// decision as its parameter: false for a rejection here, true for
								// an acceptance below.
								editObject.EmawType = EmawSendTypes.RueckmeldungKontakt;
								MultiEmawParameter = [false];
							}
						}
						else
						{
							if (editObject.IsAgh)
							{
								editObject.EmawType = EmawSendTypes.AGHZusageTraeger;
							}
							else
							{
								editObject.EmawType = EmawSendTypes.RueckmeldungKontakt;
								MultiEmawParameter = [true];
							}
						}

						e.NewSelectedPage = MultiEmawPage;
					}
					else if (e.NewSelectedPage == BeendenPage)
					{
						editObject.SendAbsage = true;
					}

					editObject.Changed(nameof(editObject.SendAbsage));
				}
				else if (e.NewSelectedPage == finishPage)
				{
					// Entry and entry correction are only sent when the matching checkbox is
					// checked, enabled and visible, and the batch is EMAW-relevant.
					// Convert.ToBoolean turns a null EditValue into false.
					if (((Modus == TnEditModus.MaßnahmeFortsetzen && Convert.ToBoolean(EmawCheck2.EditValue) && EmawCheck2.IsEnabled && EmawCheck2.Visibility == Visibility.Visible) ||
					     (Modus == TnEditModus.EintrittKorrigieren && Convert.ToBoolean(EmawCheck3.EditValue) && EmawCheck3.IsEnabled && EmawCheck3.Visibility == Visibility.Visible)) &&
					    editObject.IsEmaw)
					{
						// The start date falls back to today's date when no entry date was
						// entered.
						MultiEmawObject = new emaw218.EintrittTyp
						{
							beginn = new emaw218.DatumTyp(editObject.NeueWerte.Einstiegsdatum ?? (DateTime.Now).Date)
						};
						if (Modus == TnEditModus.EintrittKorrigieren)
						{
							editObject.EmawType = EmawSendTypes.Korrektur;
						}
						else
						{
							editObject.EmawType = EmawSendTypes.Eintritt;
						}

						// For a continuation, the EMAW page lists only the waiting registrations.
						if (Modus == TnEditModus.MaßnahmeFortsetzen)
						{
							multiEditObject.OnlyShowWaitingTnv = true;
						}

						e.NewSelectedPage = MultiEmawPage;
					}
					else if (Modus == TnEditModus.MaßnahmeNichtantritt && (bool)EmawCheckNA.EditValue &&
					         EmawCheckNA.IsEnabled && EmawCheckNA.Visibility == Visibility.Visible)
					{
						MultiEmawObject = new emaw218.NichtantrittTyp();
						e.NewSelectedPage = MultiEmawPage;
					}
					else if (Modus == TnEditModus.StufenWechsel && editObject.IsAsaPhaseI &&
					         (bool)EmawCheckAsAPhaseI.EditValue && EmawCheckAsAPhaseI.IsEnabled &&
					         EmawCheckAsAPhaseI.Visibility == Visibility.Visible)
					{
						// letztertag uses the start of the planned period, so
						// GeplanterZeitraum.Von must have a value here.
						MultiEmawObject = new emaw218.PhaseIEndeTyp
						{
							letztertag = editObject.NeueWerte.GeplanterZeitraum.Von.Value.Date
						};
						e.NewSelectedPage = MultiEmawPage;
					}
					else if (Modus == TnEditModus.MaßnahmeBeenden || Modus == TnEditModus.MaßnahmeAbbrechen || Modus == TnEditModus.MaßnahmeUmbuchen)
					{
						// Ending, aborting or rebooking builds an exit message and/or attendance
						// messages for the previous and current month, depending on the three
						// Create flags. With none of the flags set, there is no redirect.
						if (editObject.CreateAustritt || editObject.CreateCurrentAnwesenheit ||
						    editObject.CreatePreviousAnwesenheit)
						{
							if (!editObject.NeueWerte.AustrittKorrigieren)
							{
								multiEditObject.OnlyShowActiveTnv = true;
							}

							// MultiEmawOnlyAnwesenheiten is true when attendance is sent without
							// an exit message.
							MultiEmawOnlyAnwesenheiten = !editObject.CreateAustritt;

							if (editObject.CreateAustritt)
							{
								// regulaer and unbekannterVerbleib are the fallbacks whenever no reason is
								// stored or the stored reason maps to nothing.
								var beendigung = emaw218.BeendigungTyp.regulaer;
								var verbleibsgrund = emaw218.VerbleibTyp.unbekannterVerbleib;
								// The reason comes from the loaded navigation property, or is read
								// by its ID when that property is not loaded.
								if (editObject.Ergebnis.BeendigungsgrundID.HasValue)
								{
									var beendigungs =
										editObject.Ergebnis.Beendigungsgrund ?? db.Beendigungsgruende.FirstOrDefault(
											vg => vg.ID == editObject.Ergebnis.BeendigungsgrundID);
									if (beendigungs?.TypEmaw != null)
									{
										// Enum.Parse throws on a TypEmaw text that is not a member
										// name. A valid member that the EMAW wizard does not offer
										// falls back to regulaer.
										beendigung = Enum.Parse<emaw218.BeendigungTyp>(beendigungs.TypEmaw);
										if (!EmawWizardWindow.Beendigungstypen.Any(x => x.Item1 == beendigung))
										{
											beendigung = emaw218.BeendigungTyp.regulaer;
										}
									}
								}

								if (editObject.Ergebnis.VerbleibsgrundID.HasValue)
								{
									var verbleibs =
										editObject.Ergebnis.Verbleibsgrund ?? db.Verbleibsgruende.FirstOrDefault(
											vg => vg.ID == editObject.Ergebnis.VerbleibsgrundID);
									if (verbleibs?.TypEmaw != null)
									{
										verbleibsgrund = Enum.Parse<emaw218.VerbleibTyp>(verbleibs.TypEmaw);
										if (!EmawWizardWindow.Verbleibstypen.Any(x => x.Item1 == verbleibsgrund))
										{
											verbleibsgrund = emaw218.VerbleibTyp.unbekannterVerbleib;
										}
									}
								}

								// The Auftrag type selects one of three exit formats. BNF and BVB
								// produce one payload per registration in MultiEmawObjectDict.
								// Every other type produces one shared AustrittTyp in
								// MultiEmawObject.
								var tvids = multiEditObject.tvids;
								var verlagsgrund =
									AufträgeManager.GetAuftragstyp(db.Auftraege.Include(a => a.Typ)
										.Single(x => x.ID == multiEditObject.PseudoMultiTNV.AuftragID).Typ);

								// The range test relies on enum order: every Auftragstyp value
								// from ProfilingBonn through ProfilingDortmund counts.
								if (verlagsgrund == Auftragstyp.ABH ||
								    verlagsgrund == Auftragstyp.BVD ||
								    (verlagsgrund >= Auftragstyp.ProfilingBonn &&
								     verlagsgrund <= Auftragstyp.ProfilingDortmund))
								{
									editObject.EmawType = EmawSendTypes.AustrittBNF;
									var Absarten = new List<int>(2) { 5, 6 };
									// One query returns, for each registration, the Status of its
									// newest non-deleted result of Pruefungsart 5 or 6, ordered by
									// Datum. Registrations without such a result are absent from
									// the array.
									var letzteKundebzPruef =
										db.Pruefungsergebnisse
											.AsNoTracking()
											.WhereNotDeleted()
											.Where(x => tvids.Contains(x.TeilnahmeverlaufID) && Absarten.Contains(x.Pruefungsart))
											.Select(p => new { p.Status, p.Datum, p.TeilnahmeverlaufID })
											.GroupBy(p => p.TeilnahmeverlaufID)
											.Select(x => new { TeilnahmeverlaufID = x.Key, Status = x.OrderByDescending(g => g.Datum).Select(g => g.Status).FirstOrDefault() }).ToArray();

									foreach (var tn in tvids)
									{
										// Status 3 or 4 gives Abschlusserreicht. Any other status,
										// or no result at all (null), gives
										// Abschlussnichterreicht. Example: with results of Status
										// 4 and then a later-dated Status 2, the later one
										// decides, so the outcome is Abschlussnichterreicht.
										var ia = letzteKundebzPruef.Where(x => x.TeilnahmeverlaufID == tn).FirstOrDefault()?.Status switch
										{
											3 => emaw218.ErgebnisAusbildungTyp.Abschlusserreicht,
											4 => emaw218.ErgebnisAusbildungTyp.Abschlusserreicht,
											_ => emaw218.ErgebnisAusbildungTyp.Abschlussnichterreicht
										};
										// Each registration ID gets one entry. MultiEmawObjectDict
										// is cleared when the wizard goes back from MultiEmawPage,
										// so a new pass starts empty. Ausstiegsdatum must have a
										// value here.
										MultiEmawObjectDict.Add(tn, new emaw218.AustrittBNFTyp()
										{
											ergebnisausbildung = ia,
											kuendigung = new emaw218.KuendigungTyp(),
											beendigung = beendigung,
											letztertag = new emaw218.DatumTyp(editObject.NeueWerte.Ausstiegsdatum.Value),
											verbleib = verbleibsgrund,
											zielerreicht = editObject.Ergebnis.MassnahmzielErreicht == true
												? emaw218.BooleanStringTyp.J
												: emaw218.BooleanStringTyp.N
										});
									}
								}
								else if (db.Auftraege.Any(a => a.ID == multiEditObject.PseudoMultiTNV.AuftragID && a.Typ.Kuerzel.ToUpper().StartsWith("BVB")))
								{
									editObject.EmawType = EmawSendTypes.AustrittBVB;
									// For each registration, HSA is true when a non-deleted
									// Massnahmeziele row plans the HSA. HSABes is true when any
									// non-deleted result of Pruefungsart 1 or 2 has Status 3.
									var arten = new List<int>(2) { 1, 2 };
									var bestanden = 3;
									var werte =
										db.Teilnahmeverlauf
											.AsNoTracking()
											.Include(x => x.Massnahmeziele)
											.Include(x => x.Pruefungsergebnisse.Where(y => y.TechDaten.Geloescht == false))
											.Where(x => tvids.Contains(x.ID))
											.Select(x => new
											{
												x.ID,
												HSA = (x.Massnahmeziele.HSAvorgesehen == true && !x.Massnahmeziele.TechDaten.Geloescht),
												HSABes =
													x.Pruefungsergebnisse.Any(p => p.Status == bestanden && arten.Contains(p.Pruefungsart))
											}).ToArray();
									foreach (var tn in tvids)
									{
										// hsaziel depends on that row. If there is no row, or the
										// HSA is not planned, it is HSAnichtangestrebt. If it is
										// planned and passed, HSAerworben. If it is planned but
										// not passed, HSAangestrebtabernichterworben.
										var resultdata = werte.FirstOrDefault(x => x.ID == tn);
										MultiEmawObjectDict.Add(tn, new emaw218.AustrittBVBTyp()
										{
											kuendigung = new emaw218.KuendigungTyp(),
											beendigung = beendigung,
											letztertag = new emaw218.DatumTyp(editObject.NeueWerte.Ausstiegsdatum.Value),
											verbleib = verbleibsgrund,
											zielerreicht = editObject.Ergebnis.MassnahmzielErreicht == true
												? emaw218.BooleanStringTyp.J
												: emaw218.BooleanStringTyp.N,
											hsaziel = resultdata != null && resultdata.HSA
												? resultdata.HSABes
													? emaw218.HSAZielTyp.HSAerworben
													: emaw218.HSAZielTyp.HSAangestrebtabernichterworben
												: emaw218.HSAZielTyp.HSAnichtangestrebt
										});
									}
								}
								else
								{
									// All other Auftrag types share one AustrittTyp in
									// MultiEmawObject instead of having per-registration entries.
									editObject.EmawType = EmawSendTypes.Austritt;
									MultiEmawObject = new emaw218.AustrittTyp
									{
										kuendigung = new emaw218.KuendigungTyp(),
										beendigung = beendigung,
										letztertag = new emaw218.DatumTyp(editObject.NeueWerte.Ausstiegsdatum.Value),
										verbleib = verbleibsgrund,
										zielerreicht = editObject.Ergebnis.MassnahmzielErreicht == true
											? emaw218.BooleanStringTyp.J
											: emaw218.BooleanStringTyp.N
									};
								}

								// A corrected exit keeps the payload built above but is sent as
								// Korrektur.
								if (editObject.NeueWerte.AustrittKorrigieren)
								{
									editObject.EmawType = EmawSendTypes.Korrektur;
								}
							}
							else if (editObject.NeedsRueckmeldungKontakt)
							{
								// Without an exit message, the log records the reason: outstanding
								// feedback first, otherwise a deselected EMAW option. Nothing is
								// logged for a batch that is not EMAW-relevant.
								Log.Info("Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss(Austritt) wurden übersprungen da noch keine Rückmeldungen gesendet wurden.");
							}
							else if (editObject.IsEmaw)
							{
								Log.Info("Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss(Austritt) wurde abgewählt.");
							}

							// Attendance months are identified by their first day. Example:
							// running on the 20th gives the 1st of this month and the 1st of the
							// previous month; in January, AddMonths(-1) yields December of the
							// year before.
							var month = DateTime.Now;
							var actualmonth = new DateTime(month.Year, month.Month, 1);
							var previousmonth = new DateTime(month.Year, month.Month, 1).AddMonths(-1);

							// Previous-month attendance is added when it is selected. Otherwise
							// the log records the first matching reason for skipping it.
							if (editObject.CreatePreviousAnwesenheit)
							{
								MultiEmawExtraAW.Add(previousmonth);
							}
							else if (editObject.NeedsRueckmeldungKontakt)
							{
								Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({previousmonth:MM/yyyy}) wurden übersprungen da noch keine Rückmeldungen gesendet wurden.");
							}
							else
							{
								// When attendance is sent automatically, the previous month counts
								// as already sent from the 10th of the month on. Before the 10th
								// this reason is not used, and the later checks apply instead.
								if (editObject.IsAutoAw && DateTime.Now.Date.Day >= 10)
								{
									Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({previousmonth:MM/yyyy}) weil diese schon automatisch am 9. gesendet wurden.");
								}
								else if (editObject.NeueWerte.Ausstiegsdatum.Value < previousmonth)
								{
									Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({previousmonth:MM/yyyy}) weil die Tn schon vor diesem Monat ausgetreten sind.");
								}
								else if (editObject.IsEmaw)
								{
									Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({previousmonth:MM/yyyy}) wurde abgewählt.");
								}
							}

							// The current month follows the same pattern, minus the
							// automatic-sending case.
							if (editObject.CreateCurrentAnwesenheit)
							{
								MultiEmawExtraAW.Add(actualmonth);
							}
							else if (editObject.NeedsRueckmeldungKontakt)
							{
								Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({actualmonth:MM/yyyy}) wurden übersprungen da noch keine Rückmeldungen gesendet wurden.");
							}
							else
							{
								if (editObject.NeueWerte.Ausstiegsdatum.Value < actualmonth)
								{
									Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({actualmonth:MM/yyyy}) weil die Tn schon vor diesem Monat ausgetreten sind.");
								}
								else if (editObject.IsEmaw)
								{
									Log.Info($"Maßnahme-Massenassistent Übersprungen: Erstellen von EMAW-Ereigniss({actualmonth:MM/yyyy}) wurde abgewählt.");
								}
							}
							// Any set Create flag leads to the EMAW page, even if the exit part
							// only produced log entries.
							e.NewSelectedPage = MultiEmawPage;
						}
					}
				}
			}

			#endregion

			// Final chain, keyed mostly on the target page, which the stages above may have
			// replaced. Only the first matching branch runs.
			if (e.NewSelectedPage == EinbuchenAktivPage)
			{
				// The two booking pages only choose the status; both continue straight to
				// finishPage.
				editObject.NeueWerte.Status = Teilnahmestatus.Aktiv;
				e.NewSelectedPage = finishPage;
			}
			else if (e.NewSelectedPage == EinbuchenWartetPage)
			{
				editObject.NeueWerte.Status = Teilnahmestatus.Wartet;
				e.NewSelectedPage = finishPage;
			}
			else if (e.NewSelectedPage == AustrittAbbruchPage)
			{
				// Abort and normal end both preselect the exit and both attendance months. They
				// differ only in Modus, and both continue on the shared AustrittPage.
				Modus = TnEditModus.MaßnahmeAbbrechen;
				editObject.CreateAustritt = true;
				editObject.CreateCurrentAnwesenheit = true;
				editObject.CreatePreviousAnwesenheit = true;
				e.NewSelectedPage = AustrittPage;
			}
			else if (e.NewSelectedPage == MultiEmawPage && e.OldSelectedPage == MultiEmawPage && IsMultiTnWizardEditObject(editObject))
			{
				// A forward move while already on MultiEmawPage confirms that page. Waiting ends
				// and the EMAW messages are created.
				multiEditObject.WaitingEmawSend = false;

				createEmawMessages(multiEditObject);
			}
			else if (e.NewSelectedPage == MultiEmawPage && e.OldSelectedPage != MultiEmawPage && IsMultiTnWizardEditObject(editObject))
			{
				// On entering the EMAW page, WaitingEmawSend is set and the registrations are
				// loaded untracked with their Auftrag, EMAW and participant data. An empty result
				// skips to finishPage. If every loaded entry has the eStatus Ignoriert, the batch
				// counts as sent and there is no waiting.
				multiEditObject.WaitingEmawSend = true;
				var tvids = multiEditObject.tvids;
				multiEditObject.EmawTnv = db.Teilnahmeverlauf.AsNoTracking().Include(x => x.Auftrag)
					.ThenInclude(x => x.EmawDaten).Include(x => x.Teilnehmer)
					.Include(x => x.EmawDaten)
					.Where(x => tvids.Contains(x.ID)).Select(x =>
						new EmawTvViewModel()
						{
							TnID = x.TeilnehmerID.GetValueOrDefault(),
							TvID = x.ID,
							AuftragID = x.AuftragID,
							AuftragTypID = x.Auftrag.TypID,
							AuftragAutoAw = x.Auftrag.EmawDaten.AutoSendAW,
							Name = x.Teilnehmer.Name,
							Auftrag = x.Auftrag.Anzeigename,
							Status = x.Status,
							Zeitraum = x.Zeitraum,
							Geburtsdatum = x.Teilnehmer.Geburtsdatum
						}).ToArray();
				if (!multiEditObject.EmawTnv.Any())
				{
					multiEditObject.WaitingEmawSend = false;
					e.NewSelectedPage = finishPage;
				}
				else if (!multiEditObject.EmawTnv.Any(x => x.eStatus != emawtvstatus.Ignoriert))
				{
					multiEditObject.WaitingEmawSend = false;
					multiEditObject.IsEmawSend = true;
				}
			}
			else if (e.NewSelectedPage == NichtEintrittPage)
			{
				Modus = TnEditModus.MaßnahmeNichtantritt;
				// The no-show checkbox starts with whether an EMAW no-show is needed. When none is
				// needed, the page is skipped.
				EmawCheckNA.EditValue = editObject.NeedsEintrittNichtAntritt;

				if (!editObject.NeedsEintrittNichtAntritt)
				{
					e.NewSelectedPage = finishPage;
				}
			}
			else if (e.NewSelectedPage == AustrittBeendenPage)
			{
				Modus = TnEditModus.MaßnahmeBeenden;
				editObject.CreateAustritt = true;
				editObject.CreateCurrentAnwesenheit = true;
				editObject.CreatePreviousAnwesenheit = true;
				e.NewSelectedPage = AustrittPage;
			}
			else if (e.NewSelectedPage == EinbuchenPage)
			{
				Modus = TnEditModus.MaßnahmeNeu;
			}
			else if (e.NewSelectedPage == MultiKorrekturPage)
			{
				Modus = TnEditModus.MaßnahmeKorrektur;
				// A correction of a single registration (AlteTNV set) uses the single correction
				// page instead.
				if (editObject.AlteTNV != null)
				{
					e.NewSelectedPage = KorrekturPage;
				}
			}
			else if (e.NewSelectedPage == KorrekturPage)
			{
				Modus = TnEditModus.MaßnahmeKorrektur;
			}
			else if (e.NewSelectedPage == KorrekturAWPage)
			{
				// These are the target Auftrag and the registrations for the attendance
				// correction. Coming from KorrekturPage, they are the single registration's;
				// otherwise they are the batch's.
				int? aids = editObject.AlteTNV?.ID ?? multiEditObject.PseudoMultiTNV.AuftragID;
				IEnumerable<int> tvids = Array.Empty<int>();
				if (e.OldSelectedPage == KorrekturPage)
				{
					aids = editObject.AlteTNV.AuftragID;
					tvids = [editObject.AlteTNV.ID];
				}
				else
				{
					aids = multiEditObject.PseudoMultiTNV.AuftragID;
					tvids = multiEditObject.tvids;
				}

				// These are attendance rows of the registrations whose key belongs to an Auftrag
				// other than the target. They are grouped by key in memory after ToArray. gid does
				// the same for planning keys. Each group needs a key of the target Auftrag.
				var ids = (from a in db.AnwesenheitTn
						join k in db.AnwesenheitsschluesselMassnahmen on a.AnwesenheitsschluesselID equals (int?)k.ID
						where tvids.Contains(a.TeilnahmeverlaufID) && a.AnwesenheitsschluesselID != null && k.AuftragID != aids
						select new { a, k.ID, k.AnwesenheitsschluesselID, k.Bezeichnung, k.emawName, k.emawNamePlanung }).ToArray()
					.GroupBy(x => new { x.ID, x.AnwesenheitsschluesselID, x.Bezeichnung, x.emawName, x.emawNamePlanung }, x => x.a)
					.Select(Aw => new { Aw.Key.ID, Aw.Key.Bezeichnung, Aw, Aw.Key.emawName, Aw.Key.emawNamePlanung, Aw.Key.AnwesenheitsschluesselID }).ToArray();

				var gid = (from a in db.AnwesenheitTn
						join k in db.AnwesenheitsschluesselMassnahmen on a.PlanungsschluesselID equals (int?)k.ID
						where tvids.Contains(a.TeilnahmeverlaufID) && a.PlanungsschluesselID != null && k.AuftragID != aids
						select new { a, k.ID, k.Bezeichnung, k.emawName, k.emawNamePlanung }).ToArray()
					.GroupBy(x => new { x.ID, x.Bezeichnung, x.emawName, x.emawNamePlanung }, x => x.a)
					.Select(Aw => new { Aw.Key.ID, Aw.Key.Bezeichnung, Aw, Aw.Key.emawName, Aw.Key.emawNamePlanung }).ToArray();

				if (ids.Any() || gid.Any())
				{
					// Replacement candidates are the target Auftrag's keys. For actual keys the
					// default is the first key once planning keys are sorted to the front.
					// Planning keys are offered and defaulted only from planning keys. With no
					// candidates, NewID is 0.
					var werte = db.AnwesenheitsschluesselMassnahmen.Where(a => a.AuftragID == aids).Select(a =>
						new { a.ID, a.AnwesenheitsschluesselID, a.Bezeichnung, a.emawName, a.emawNamePlanung, IstPlanung = a.IstPlanung }).ToArray();

					var Repl = new List<AWKorekturObject>();
					foreach (var idp in ids)
					{
						Repl.Add(new AWKorekturObject()
						{
							Aws = idp.Aw, Old = idp.Bezeichnung,
							NewKeys = werte.Select(x => new Tuple<int, string>(x.ID, x.Bezeichnung)).ToArray(),
							NewID = werte.OrderByDescending(flö => flö.IstPlanung).Select(flö => flö.ID).FirstOrDefault()
						});
					}
					foreach (var idp in gid)
					{
						Repl.Add(new AWKorekturObject()
						{
							IsPlanung = true,Aws = idp.Aw, Old = idp.Bezeichnung,
							NewKeys = werte.Where(x => x.IstPlanung).Select(x => new Tuple<int, string>(x.ID, x.Bezeichnung)).ToArray(),
							NewID = werte.Where(n => n.IstPlanung).OrderByDescending(flö => flö.IstPlanung).Select(flö => flö.ID).FirstOrDefault()
						});
					}
					AWKorrekturGrid.DataContext = Repl;
				}
				else
				{
					// There is nothing to correct, so the grid is cleared and the attendance page
					// is skipped.
					AWKorrekturGrid.DataContext = null;
					e.NewSelectedPage = finishPage;
				}

				CirclePossibilityList.Clear();
			}
			else if (e.NewSelectedPage == LöschenPage)
			{
				// Delete info is only collected for a single registration, which is passed as a
				// one-element array.
				if (editObject is not MultiTnEditModel)
				{
					editObject.AdditionalDeleteInfo = TeilnahmeManager.CheckDeleteInfo([editObject.AlteTNV], false);
				}

				Modus = TnEditModus.MaßnahmeLöschen;
			}
			else if (e.NewSelectedPage == AussetzenPage)
			{
				Modus = TnEditModus.MaßnahmeAussetzen;
			}
			else if (e.NewSelectedPage == FortsetzenPage)
			{
				Modus = TnEditModus.MaßnahmeFortsetzen;
			}
			else if (e.NewSelectedPage == KorrekturEintrittPage)
			{
				Modus = TnEditModus.EintrittKorrigieren;
			}
			else if (e.NewSelectedPage == StufenWechselPage)
			{
				Modus = TnEditModus.StufenWechsel;
				if (editObject.IsAsaPhaseI)
				{
					editObject.EmawType = EmawSendTypes.PhaseIEnde;
				}
			}
			else if (e.NewSelectedPage == KorrekturAustrittPage)
			{
				// Exit correction reuses the end pages with AustrittKorrigieren set. Going back
				// from KorrekturAustrittPage clears the flag again.
				editObject.NeueWerte.AustrittKorrigieren = true;
				e.NewSelectedPage = editObject is MultiTnEditModel ? MultiBeendenPage : BeendenPage;
			}
			else if (e.OldSelectedPage == RückmeldungPage || (e.OldSelectedPage == BeendenPage && e.NewSelectedPage == finishPage))
			{
				// Single-registration feedback uses the same SendAbsage flow as the batch branch
				// above. Instead of redirecting, it sets the wizard's DialogResult to true and
				// opens an EmawWizardWindow at once. After the finish case the method returns.
				editObject.SendAbsage = false;
				if (e.NewSelectedPage == finishPage)
				{
					Modus = TnEditModus.RückmeldungKontakt;
					DialogResult = true;

					// Without send permission only a notice is shown, and DialogResult stays true.
					if (HasEmawSendPermission)
					{
						EmawWizardWindow? emaw = null;
						if (e.OldSelectedPage == BeendenPage)
						{
							if (editObject.IsAgh)
							{
								editObject.EmawType = EmawSendTypes.AGHAbsageTraeger;
								emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.AGHAbsageTraeger, null);
							}
							else
							{
								editObject.EmawType = EmawSendTypes.RueckmeldungKontakt;
								emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.RueckmeldungKontakt, [false]);
							}
						}
						else
						{
							if (editObject.IsAgh)
							{
								editObject.EmawType = EmawSendTypes.AGHZusageTraeger;
								emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.AGHZusageTraeger, null);
							}
							else
							{
								editObject.EmawType = EmawSendTypes.RueckmeldungKontakt;
								emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.RueckmeldungKontakt, [true]);
							}
						}

						if (emaw != null)
						{
							// Negating a bool? keeps null, and ?? false turns null into false. So
							// only an explicit false result shows the error text and returns
							// before the success message.
							if (!emaw.ShowDialog(false) ?? false)
							{
								if (!string.IsNullOrWhiteSpace(emaw.Err))
								{
									Msg.Show("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist fehlerhaft: " + emaw.Err, MsgButtons.Ok, MsgIcons.Error);
								}
								return;
							}
						}

						if (emaw != null)
						{
							Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Success);
						}
					}
					else
					{
						Msg.Show(Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
							MsgButtons.Ok, MsgIcons.EmawSendUnauthorized);
					}

					return;
				}
				else if (e.NewSelectedPage == BeendenPage)
				{
					editObject.SendAbsage = true;
				}

				editObject.Changed(nameof(editObject.SendAbsage));
			}
			else if (e.NewSelectedPage == AGHAustrittPage && (e.OldSelectedPage == StartPage || e.OldSelectedPage == MultiStartPage))
			{
				// Start-page shortcuts for a single registration set the mode and message type,
				// set DialogResult to true and open the EMAW window directly with no parameter. A
				// failed window shows its error text; a successful one shows the success message.
				Modus = TnEditModus.RückmeldungKontakt;
				editObject.EmawType = EmawSendTypes.AGHAustrittVorzeitigVonTraeger;
				DialogResult = true;

				if (HasEmawSendPermission)
				{
					EmawWizardWindow? emaw = null;
					emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.AGHAustrittVorzeitigVonTraeger, null);
					if (emaw != null)
					{
						if (!emaw.ShowDialog(false) ?? false)
						{
							if (!string.IsNullOrWhiteSpace(emaw.Err))
							{
								Msg.Show("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist fehlerhaft: " + emaw.Err, MsgButtons.Ok, MsgIcons.Error);
							}
						}
						else
						{
							Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Success);
						}
					}
				}
				else
				{
					Msg.Show(Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
						MsgButtons.Ok, MsgIcons.EmawSendUnauthorized);
				}
			}
			else if (e.NewSelectedPage == AGHNichtantrittPage && (e.OldSelectedPage == StartPage || e.OldSelectedPage == MultiStartPage))
			{
				Modus = TnEditModus.RückmeldungKontakt;
				editObject.EmawType = EmawSendTypes.AGHNichtantrittVonTraeger;
				DialogResult = true;

				if (HasEmawSendPermission)
				{
					EmawWizardWindow? emaw = null;
					emaw = new EmawWizardWindow(editObject.AlteTNV, EmawSendTypes.AGHNichtantrittVonTraeger, null);
					if (emaw != null)
					{
						if (!emaw.ShowDialog(false) ?? false)
						{
							if (!string.IsNullOrWhiteSpace(emaw.Err))
							{
								Msg.Show("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist fehlerhaft: " + emaw.Err, MsgButtons.Ok, MsgIcons.Error);
							}
						}
						else
						{
							Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Success);
						}
					}
				}
				else
				{
					Msg.Show(Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
						MsgButtons.Ok, MsgIcons.EmawSendUnauthorized);
				}
			}
			else if (e.NewSelectedPage == SendVerlaengerungPage && (e.OldSelectedPage == StartPage || e.OldSelectedPage == MultiStartPage))
			{
				Modus = TnEditModus.RückmeldungKontakt;
				// EmawType is set first because the window receives it. Phase-I registrations send
				// PhaseIVerlaengerung; all others send Verlaengerung.
				editObject.EmawType = editObject.IsAsaPhaseI ? EmawSendTypes.PhaseIVerlaengerung : EmawSendTypes.Verlaengerung;
				DialogResult = true;

				if (HasEmawSendPermission)
				{
					EmawWizardWindow? emaw = null;
					emaw = new EmawWizardWindow(editObject.AlteTNV, editObject.EmawType, null);
					if (emaw != null)
					{
						if (!emaw.ShowDialog(false) ?? false)
						{
							if (!string.IsNullOrWhiteSpace(emaw.Err))
							{
								Msg.Show("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist fehlerhaft: " + emaw.Err, MsgButtons.Ok, MsgIcons.Error);
							}
						}
						else
						{
							Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Success);
						}
					}
				}
				else
				{
					Msg.Show(Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
						MsgButtons.Ok, MsgIcons.EmawSendUnauthorized);
				}
			}
			else if (e.NewSelectedPage == finishPage && e.OldSelectedPage == StartPage)
			{
				// Finishing directly from StartPage is routed to the feedback page first.
				e.NewSelectedPage = RückmeldungPage;
			}
			else if (e.NewSelectedPage == finishPage && (e.OldSelectedPage == UmbuchenPage || e.OldSelectedPage == MultiUmbuchenPage))
			{
				// Rebooking straight to finish selects MaßnahmeUmbuchenOhneAustrittsdaten. Going
				// to AustrittPage from rebooking keeps the MaßnahmeUmbuchen mode set on entry.
				Modus = TnEditModus.MaßnahmeUmbuchenOhneAustrittsdaten;
			}
			else if (e.NewSelectedPage == AustrittPage && (e.OldSelectedPage == UmbuchenPage || e.OldSelectedPage == MultiUmbuchenPage)) { }
			else if (e.OldSelectedPage == AustrittPage)
			{
				if (!IsMultiTnWizardEditObject(editObject))
				{
					// A single registration writes the result page's values at once.
					MErgebnis.WriteCurrentErgebnisValues();
				}
				else if (MErgebnis.ErgebnisViewModel != null)
				{
					// The batch keeps the result page's changes; each registration takes them
					// into its own result when the wizard has finished.
					multiEditObject.ErgebnisChanges = MErgebnis;
				}

				// Billings that still cover the exit month block the exit. Example: an exit in
				// month 4 of year Y matches billings for Y with Monat 4 or later, and any billing
				// of a later year. Deleted billing rows and rows whose billing is deleted are
				// ignored.
				if (editObject.HasAghAbrechnung)
				{
					if (editObject.NeueWerte.Ausstiegsdatum.HasValue)
					{
						var austrittsdatum = editObject.NeueWerte.Ausstiegsdatum.Value;

						var hatAbrechnungen = false;

						if (IsMultiTnWizardEditObject(editObject))
						{
							hatAbrechnungen = db.AghAbrechnungenTn.Where(x =>
								multiEditObject.tvids.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht &&
								!x.Abrechnung.TechDaten.Geloescht
								&& (x.Abrechnung.Jahr > austrittsdatum.Year ||
								    x.Abrechnung.Jahr == austrittsdatum.Year && x.Abrechnung.Monat >= austrittsdatum.Month)).Any();
						}
						else
						{
							hatAbrechnungen = db.AghAbrechnungenTn.Where(x => x.TeilnahmeverlaufID == editObject.AlteTNV.ID && !x.TechDaten.Geloescht &&
							                                                  !x.Abrechnung.TechDaten.Geloescht
							                                                  && (x.Abrechnung.Jahr > austrittsdatum.Year ||
							                                                      x.Abrechnung.Jahr == austrittsdatum.Year && x.Abrechnung.Monat >= austrittsdatum.Month)).Any();
						}

						if (hatAbrechnungen)
						{
							// The default answer is No, which cancels; Yes continues despite the
							// error.
							if (Msg.Show("Teilnahmeassistent", "Austritt nicht möglich",
								    "Der Austritt ist zum angegebenen Datum nicht möglich, da sich der Tn noch in mindestens einer AGH-Abrechnung befindet.",
								    MsgButtons.YesNo, MsgIcons.Error, MsgResult.No) == MsgResult.No)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				}

				// In a batch, any selected exit or attendance sending goes through the EMAW page
				// as Austritt.
				if (IsMultiTnWizardEditObject(editObject) && (editObject.CreateAustritt ||
				                                              editObject.CreateCurrentAnwesenheit ||
				                                              editObject.CreatePreviousAnwesenheit))
				{
					editObject.EmawType = EmawSendTypes.Austritt;
					e.NewSelectedPage = MultiEmawPage;
				}
			}
			else if (e.OldSelectedPage == AussetzenPage)
			{
				// Interruption checks against billings use the first case that fits. First, a full
				// interruption period. Second, a single start date: the exit date when not
				// interrupting, otherwise the interruption start. Third, only an interruption end.
				if (editObject.HasAghAbrechnung)
				{
					if (editObject.NeueWerte.Unterbrechung &&
					    editObject.NeueWerte.Unterbrechungszeitraum.Von.HasValue &&
					    editObject.NeueWerte.Unterbrechungszeitraum.Bis.HasValue)
					{
						// A billing conflicts when it starts on or before the period end and
						// either ends on or after the period start, or is open-ended and started
						// no earlier than VorMonat. VorMonat is the day after the start, moved
						// back a month: a start on the 15th gives the 16th of the previous month.
						var VorMonat = editObject.NeueWerte.Unterbrechungszeitraum.Von.Value.AddDays(1).AddMonths(-1);

						if (db.AghAbrechnungenTn.Where(x => x.TeilnahmeverlaufID == editObject.AlteTNV.ID && !x.TechDaten.Geloescht
						                                    && x.Teilnahmezeitraum.Von != null
						                                    && x.Teilnahmezeitraum.Von.Value <= editObject.NeueWerte.Unterbrechungszeitraum.Bis.Value
						                                    && (x.Teilnahmezeitraum.Bis != null
						                                        && x.Teilnahmezeitraum.Bis.Value >= editObject.NeueWerte.Unterbrechungszeitraum.Von.Value
						                                        || x.Teilnahmezeitraum.Bis == null
						                                        && x.Teilnahmezeitraum.Von.Value >= VorMonat))
						    .Any())
						{
							if (Msg.Show("Aussetzen", "Falscher Unterbrechungszeitraum",
								    "Der Teilnehmer kann die Maßnahme im angegebenen Zeitraum nicht Unterbrechen da es noch AGH-Abrechnungen des Teilnehmers gibt, welche sich in diesem Zeitraum befinden.",
								    MsgButtons.YesNo, MsgIcons.Error, MsgResult.No) == MsgResult.No)
							{
								e.Cancel = true;
								return;
							}
						}
					}
					else if (editObject.NeueWerte.Unterbrechung == false && editObject.NeueWerte.Ausstiegsdatum.HasValue || editObject.NeueWerte.Unterbrechung &&
					         editObject.NeueWerte.Unterbrechungszeitraum.Von.HasValue)
					{
						// This is the same test at a single date. A billing conflicts when it
						// contains Austieg, or is open-ended and started between AustiegVorMonat
						// and Austieg.
						var Austieg = (editObject.NeueWerte.Unterbrechung == false
							           ? editObject.NeueWerte.Ausstiegsdatum.Value
							           : editObject.NeueWerte.Unterbrechungszeitraum.Von.Value);
						var AustiegVorMonat = Austieg.AddDays(1).AddMonths(-1);
						if (db.AghAbrechnungenTn.Where(x => x.TeilnahmeverlaufID == editObject.AlteTNV.ID && !x.TechDaten.Geloescht
						                                    && x.Teilnahmezeitraum.Von != null
						                                    && x.Teilnahmezeitraum.Von.Value <= Austieg
						                                    && (x.Teilnahmezeitraum.Bis != null
						                                        && x.Teilnahmezeitraum.Bis.Value >= Austieg
						                                        || x.Teilnahmezeitraum.Bis == null
						                                        && x.Teilnahmezeitraum.Von.Value >= AustiegVorMonat))
						    .Any())
						{
							if (Msg.Show("Aussetzen", "Falscher Unterbrechungsbeginn",
								    "Der Teilnehmer kann die Maßnahme zum angegebenen Datum nicht Unterbrechen da es noch AGH-Abrechnungen des Teilnehmers gibt, welche dieses Datum beinhalten.",
								    MsgButtons.YesNo, MsgIcons.Error, MsgResult.No) == MsgResult.No)
							{
								e.Cancel = true;
								return;
							}
						}
					}
					else if (editObject.NeueWerte.Unterbrechung && editObject.NeueWerte.Unterbrechungszeitraum.Bis.HasValue)
					{
						// The same single-date test, applied at the interruption end.
						var Austieg = editObject.NeueWerte.Unterbrechungszeitraum.Bis.Value;
						var AustiegVorMonat = editObject.NeueWerte.Unterbrechungszeitraum.Bis.Value.AddDays(1).AddMonths(-1);
						if (db.AghAbrechnungenTn.Where(x => x.TeilnahmeverlaufID == editObject.AlteTNV.ID && !x.TechDaten.Geloescht
						                                    && x.Teilnahmezeitraum.Von != null
						                                    && x.Teilnahmezeitraum.Von.Value <= Austieg
						                                    && (x.Teilnahmezeitraum.Bis != null
						                                        && x.Teilnahmezeitraum.Bis.Value >= Austieg
						                                        || x.Teilnahmezeitraum.Bis == null
						                                        && x.Teilnahmezeitraum.Von.Value >= AustiegVorMonat))
						    .Any())
						{
							if (Msg.Show("Aussetzen", "Falsches Unterbrechungsende",
								    "Der Teilnehmer kann sich zum angegebenen Datum nicht in einer Unterbrechung befinden da es noch AGH-Abrechnungen des Teilnehmers gibt, welche dieses Datum beinhalten.",
								    MsgButtons.YesNo, MsgIcons.Error, MsgResult.No) == MsgResult.No)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				}
			}
			else if (e.NewSelectedPage == UmbuchenPage || e.NewSelectedPage == MultiUmbuchenPage)
			{
				// Rebooking starts with all three Create flags cleared.
				Modus = TnEditModus.MaßnahmeUmbuchen;
				editObject.CreateAustritt = false;
				editObject.CreateCurrentAnwesenheit = false;
				editObject.CreatePreviousAnwesenheit = false;
			}
		}
		else if (e.OldSelectedPage == KorrekturPage)
		{
			// Going back from the correction page drops the grid and discards tracked edits to
			// AlteTNV, including any changed predecessor.
			AWKorrekturGrid.DataContext = null;
			db.RejectChanges(editObject.AlteTNV);
		}
		else if (e.OldSelectedPage == MultiEmawPage)
		{
			// Going back from the EMAW page resets every batch EMAW setting built on the way in,
			// so entering the page again rebuilds them. Clearing the dictionary keeps
			// per-registration entries from being added twice.
			multiEditObject.OnlyShowWaitingTnv = false;
			multiEditObject.OnlyShowActiveTnv = false;
			MultiEmawOnlyAnwesenheiten = false;
			MultiEmawObject = null;
			MultiEmawParameter = null;
			MultiEmawObjectDict.Clear();
			MultiEmawExtraAW.Clear();
		}
		else if (e.OldSelectedPage == MultiKorrekturPage)
		{
			// Going back from the batch correction page clears the grid and restores the pseudo
			// registration's saved state.
			AWKorrekturGrid.DataContext = null;
			((MultiTnEditModel)editObject).PseudoMultiTNV.RestoreState();
		}
		else if (e.OldSelectedPage == KorrekturAustrittPage)
		{
			editObject.NeueWerte.AustrittKorrigieren = false;
		}
		else if (e.OldSelectedPage == RückmeldungPage)
		{
			// Leaving the feedback page backwards drops a pending rejection and notifies bindings
			// of the change.
			editObject.SendAbsage = false;
			editObject.Changed(nameof(editObject.SendAbsage));
		}

		if (AWKorrekturGrid.DataContext != null)
		{
			var tt = (IEnumerable<AWKorekturObject>)AWKorrekturGrid.DataContext;
		}
	}
}
