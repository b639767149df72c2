/*
 * Turns parsed EMAW messages into participant, course-history and event records, and drives a
 * two-stage background worker that first extracts and then imports them. A change to the
 * dependency property routed through OnZipFileChanged resets the progress list, remembers the
 * chosen path, creates a fresh temp folder and starts Worker with the Extract action.
 * ExtractingCompleted restarts Worker with the Import action, passing the extracted collections
 * and the same db context. ImportingCompleted publishes the results and the summary text. The
 * static helpers look up or create the import participant and its event record, and the Integrate
 * methods, which take that event as a parameter, then update status and registration data.
 */
using DevExpress.Wpf.Core.Native;

using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;

using Ql;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Ql.Controls;
using Ql.Converters;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

using Priletra.connect.core.Connect;
using Priletra.emaw.Core.emaw216;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Effects;


namespace Priletra.life
{
	public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
	{

		/// <summary>
		/// Overwrites the participant's first and last name unconditionally, so an empty name in
		/// the message also replaces the stored one. A residence address is added when either the
		/// address or the communication block is present; the fifth CreateAdresse argument is true
		/// only when the message carries no carer data.
		/// </summary>
		private static void IntegrateTeilnehmerdatenTyp216(Teilnehmer Tn, TeilnehmerdatenTyp Teilnehmerdaten, DateTime EreignisDatum)
		{
			Tn.Name.Vorname = Teilnehmerdaten.vorname;
			Tn.Name.Nachname = Teilnehmerdaten.name;
			if (Teilnehmerdaten.adresse != null || Teilnehmerdaten.kommunikation != null)
			{
				AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.adresse!, Teilnehmerdaten.kommunikation, EreignisDatum, true, Teilnehmerdaten.betreuerdaten == null, "Wohnort (Änderung)"));
				if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
				{
					// Relies on AddAdresse having placed the address just created at the end of
					// Tn.Adressen, so the delivery note lands on that new entry.
					var a = Tn.Adressen.Last();
					if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
					{
						a.Anschrift.Zustellzusatz = Teilnehmerdaten.adressezusatz;
					}
				}
			}
			if (Teilnehmerdaten.betreuerdaten != null)
			{
				// The carer address takes its communication data from the carer contact, and
				// passes null when no contact is given.
				AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.betreuerdaten.adresse!, Teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", Teilnehmerdaten.betreuerdaten.betreuerkontakt));
			}
			// The number is copied into both SVNr and Rentenversicherungsnummer, and only when
			// non-empty, so an empty field in the message keeps the numbers already stored.
			if (!string.IsNullOrEmpty(Teilnehmerdaten.sozialversicherungsnummer))
			{
				Tn.Infos.SVNr = Teilnehmerdaten.sozialversicherungsnummer;
				Tn.Infos.Rentenversicherungsnummer = Teilnehmerdaten.sozialversicherungsnummer;
			}
		}

		/// <summary>
		/// Writes the contact person into the first EmawDaten entry, so the course history must
		/// already hold at least one. Any salutation other than Frau or Herr becomes an empty
		/// string. Phone and e-mail are only replaced when a communication block exists. The name
		/// is trimmed, so a null first name with the last name "Meier" gives " Meier" and ends as
		/// "Meier".
		/// </summary>
		private static void IntegrateKontaktTyp216(Teilnahmeverlauf Tn, KontaktTyp Kontakt)
		{
			var EmawDaten = Tn.EmawDaten[0];
			EmawDaten.ApAnrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "";
			if (Kontakt.kommunikation != null)
			{
				EmawDaten.ApTelefon = Kontakt.kommunikation.telefon;
				EmawDaten.ApEMail = Kontakt.kommunikation.email;
			}
			EmawDaten.ApName = (Kontakt.vorname + " " + Kontakt.name).Trim();
		}



		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both fields are set to null after disposal, so a second Dispose call skips them.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Worker != null)
				{
					Worker.Dispose();
					Worker = null;
				}
				if (db != null)
				{
					db.Dispose();
					db = null;
				}
			}
		}

		/// <summary>
		/// Second worker stage: hands the extracted participant data, additional data and orders to
		/// Worker with the Import action, reusing the same db context and temp folder.
		/// </summary>
		public void ExtractingCompleted(DirectoryInfo MemFolder, ObservableCollection<ImportTnClass> TnDaten, ObservableCollection<ImportRestClass> RestDaten, List<Auftraege> Aufträge)
		{
			var opt = new WorkerOptions
			{
				TnDaten = TnDaten,
				RestDaten = RestDaten,
				Aufträge = Aufträge,
				dbContext = db,
				TargetFolder = MemFolder,
				WorkerAction = WorkerOptions.WorkerActions.Import
			};
			Worker.RunWorkerAsync(opt);
		}

		/// <summary>
		/// Final stage: stores the three result collections and raises PropertyChanged for each so
		/// bindings refresh. Import is allowed when either collection has entries. The error dialog
		/// is shown only in that case, one block per file, using the innermost exception message.
		/// The event count sums the events of all participants, so two participants with 3 and 1
		/// events report 4.
		/// </summary>
		public void ImportingCompleted(ObservableCollection<ImportTnClass> TnDaten, ObservableCollection<ImportRestClass> RestDaten, List<Auftraege> Aufträge, List<ImportError> ImportErrors)
		{
			this.TnDaten = TnDaten;
			this.RestDaten = RestDaten;
			this.Aufträge = Aufträge;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TnDaten)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RestDaten)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Aufträge)));
			IsWorking = false;
			IsImportable = TnDaten.Count > 0 || RestDaten.Count > 0;
			if (!IsImportable)
			{
				ImportDescriptionText = "Es wurden keine importierbaren Daten gefunden.";
			}
			else
			{
				if (ImportErrors.Count > 0)
				{
					var msg = "Bei der Datenanalyse traten folgende Fehler auf:<br />";
					foreach (var i in ImportErrors)
					{
						msg += $"<b>{i.Filename}:</b><br />{i.Error.GetLastInnerException()?.Message}<br />";
					}
					msg += "<br />Sie können die Fehler ignorieren und fortfahren oder den Vorgang abbrechen.";
					Msg.Show("Importfehler", "Importfehler", msg, MsgButtons.OK, MsgIcons.Error);
				}

				ImportDescriptionText = $"Es wurden {TnDaten.Count} Tn und {RestDaten.Count} Zusatzdaten in {TnDaten.SelectMany(x => x.Ereignisse).Count()} Ereignissen gefunden, die importiert werden können. Klicken Sie auf Weiter, um die Tn-Liste einzusehen.";
			}
		}


		/// <summary>
		/// Static dependency-property callback that forwards old and new values to the instance
		/// handler when the sender is a WizardData.
		/// </summary>
		private static void OnZipFileChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var c = o as WizardData;
			c?.OnZipFileChanged((FileSystemInfo)e.OldValue, (FileSystemInfo)e.NewValue);
		}

		protected virtual void OnZipFileChanged(FileSystemInfo oldValue, FileSystemInfo newValue)
		{
			try
			{
				foreach (var i in ToDoList)
				{
					i.Reset();
				}
				ToDoList.First().ProgressValue = 100;
				ToDoList[1].InProcess = true;
				IsWorking = true;

				// Remembers the folder or file path in the settings and works on a new
				// FileSystemInfo built from its full name; any other subtype is rejected.
				FileSystemInfo fsi;
				switch (newValue)
				{
					case DirectoryInfo:
						App.Settings.LastOpenFolderPath = newValue.FullName;
						fsi = new DirectoryInfo(newValue.FullName);
						break;
					case FileInfo:
						App.Settings.LastOpenFilePath = newValue.FullName;
						fsi = new FileInfo(newValue.FullName);
						break;
					default:
						throw new ArgumentException("Value must be fileinfo or directoryinfo");
				}
				// A GUID-named subfolder under the system temp path gives each run its own
				// extraction target.
				var tFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Priletra.life.tmp", Guid.NewGuid().ToString()));
				var opt = new WorkerOptions
				{
					ImportFileSystemInfo = fsi,
					TargetFolder = tFolder,
					dbContext = db,
					WorkerAction = WorkerOptions.WorkerActions.Extract
				};
				HasZipFileError = false;
				ZipFileErrorDescription = null;
				Worker.RunWorkerAsync(opt);
			}
			catch (Exception e)
			{
				IsWorking = false;
				IsImportable = false;
				ImportDescriptionText = "Fehler beim Importvorgang: " + e.Message;
				throw;
			}
		}


		/// <summary>
		/// Actual attendance is written with the planning flag false, while IntegrateEmawPlanung
		/// writes the same days with true; both set the event status to 13.
		/// </summary>
		private static void IntegrateEmawAnwesenheiten(IEmawData emaw, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge, IEnumerable<Day> tage)
		{
			// Attendance and planning messages pass NeedAwSchlüssel: true to GetRegistrierung, unlike the
			// start, no-show and phase-end handlers.
			NeuesEreignis.Status = 13;
			var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, NeedAwSchlüssel: true);
			foreach (var i in tage)
			{
				Anwesenheiten.SetAnwesenheitImport(tn, i.typ, new DateTime(i.jahr, i.monat, i.tag), false);
			}
		}

		private static void IntegrateEmawPlanung(IEmawData emaw, IEnumerable<Day> planung, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
		{
			NeuesEreignis.Status = 13;
			var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, NeedAwSchlüssel: true);
			foreach (var i in planung)
			{
				Anwesenheiten.SetAnwesenheitImport(tn, i.typ, new DateTime(i.jahr, i.monat, i.tag), true);
			}
		}

		/// <summary>
		/// Marks the participant as entered, sets the registration to Aktiv from Begin, stores the
		/// message as the Eintritt event and sets the start of the first qualification stage to
		/// Begin, which throws when the registration has no stage.
		/// </summary>
		private static void IntegrateEmawEintritt(IEmawData emaw, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge, DateTime Begin)
		{
			NeuesEreignis.Status = 13;
			var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
			customer.Eintritt = true;
			customer.Eintrittsmeldung = true;
			customer.EintrittsmeldungAm = emaw.EreignisDatum;
			tn.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
			tn.StatusSeit = Begin;
			tn.EmawDaten[0].Eintritt = new Ereignis
			{
				Datum = NeuesEreignis.EreignisDatum,
				ID = NeuesEreignis.EreignisID,
				Erledigt = true
			};
			tn.Qualifizierungsstufen.First().RealerZeitraum.Von = Begin;
		}

		/// <summary>
		/// Records a no-show: Eintrittsmeldung is true while Eintritt is false, and the
		/// registration becomes Inaktiv from the event date; the message is still stored in the
		/// Eintritt event slot.
		/// </summary>
		private static void IntegrateEmawNichtantritt(IEmawData emaw, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
		{
			NeuesEreignis.Status = 13;
			var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
			customer.Eintritt = false;
			customer.Eintrittsmeldung = true;
			customer.EintrittsmeldungAm = emaw.EreignisDatum;
			tn.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv;
			tn.StatusSeit = emaw.EreignisDatum;
			tn.EmawDaten[0].Eintritt = new Ereignis
			{
				Datum = NeuesEreignis.EreignisDatum,
				ID = NeuesEreignis.EreignisID,
				Erledigt = true
			};
		}

		private static void IntegrateEmawPhaseIEnde(IEmawData emaw, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
		{
			NeuesEreignis.Status = 13;
			customer.PhaseIEnde = true;
			customer.PhaseIEndeAm = NeuesEreignis.EreignisDatum;
			var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
			tn.EmawDaten[0].AsaPhase1Ende = new Ereignis
			{
				Datum = NeuesEreignis.EreignisDatum,
				ID = NeuesEreignis.EreignisID,
				Erledigt = true
			};
		}

		/// <summary>
		/// Unlike the other handlers, this one sets status 2, does not touch any registration and
		/// only flags the participant as a rehabilitation case.
		/// </summary>
		private static void IntegrateEmawSVAnmeldung(ImportTnClass customer, Ereignisse NeuesEreignis)
		{
			NeuesEreignis.Status = 2;
			customer.Teilnehmer.Zusatzinfos.RehaFall = true;
		}

		/// <summary>
		/// Returns the import entry for the message's CoSachID and creates it on first use.
		/// SingleOrDefault throws when TnDaten holds the ID twice, and the ! on CoSachID throws
		/// when the message has none.
		/// </summary>
		private static ImportTnClass CreateCustomer(ObservableCollection<ImportTnClass> TnDaten, IEmawData emaw)
		{
			var customer = TnDaten.Where(a => a.ID == emaw.Kunde.CoSachID).SingleOrDefault();
			if (customer == null)
			{
				customer = new ImportTnClass(db);
				customer.ID = emaw.Kunde.CoSachID!.Value;
				PersonenBase? ExistedTn = null;
				try
				{
					// Looks for a participant that is not deleted and has a course history
					// carrying this CoSachID in its Emaw data. If the query fails, for example
					// because several participants match, the exception is passed on to the
					// caller and no new participant is created.
					ExistedTn =
						db.Teilnahmeverlauf.Where(t => t.EmawDaten.Any(e => e.Kundendaten.CoSachID == emaw.Kunde.CoSachID) && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false)
								.Select(t => t.Teilnehmer).Distinct().SingleOrDefault();
				}
				catch (Exception)
				{
					throw;
				}
				// For an existing participant, related data is loaded explicitly and missing parts
				// are replaced by empty objects, so later integration code can write into them
				// without null checks.
				if (ExistedTn != null)
				{
					Log.Debug("Tn " + ExistedTn.Name + " existiert");
					customer.Teilnehmer = (Teilnehmer)ExistedTn;
					customer.TeilnehmerExists = true;

					db.LoadProperty(customer.Teilnehmer, "Referenznummern");
					db.LoadProperty(customer.Teilnehmer, "Zusatzinfos");
					customer.Teilnehmer.Zusatzinfos ??= new TeilnehmerInfos();
					db.LoadProperty(customer.Teilnehmer, "Infos");
					customer.Teilnehmer.Infos ??= new PersonenInfos();
					db.LoadProperty(customer.Teilnehmer, "Berufsdaten");
					customer.Teilnehmer.Berufsdaten ??= new Berufsdaten();
					db.LoadProperty(customer.Teilnehmer, "Schuldaten");
					customer.Teilnehmer.Schuldaten ??= new Schuldaten();
					// Loads the navigation data of every course history of the participant, and of
					// its order when one exists; EmawDaten and EmawNummern are only loaded when
					// not already loaded.
					foreach (var i in db.Teilnahmeverlauf.Where(t => t.TeilnehmerID == ExistedTn.ID).ToList())
					{
						var tved = db.Entry(i);
						db.LoadProperty(i, "Massnahmeziele");
						db.LoadProperty(i, "Massnahmeergebnisse");
						i.Massnahmeziele ??= new Massnahmeziele { HSAvorgesehen = false };
						db.LoadProperty(i, "Qualifizierungsstufen");
						db.LoadProperty(i, "Berichte");
						if (!tved.Collection(a => a.EmawDaten).IsLoaded)
						{
							db.LoadProperty(i, "EmawDaten");
						}
						db.LoadProperty(i, "Anwesenheit");
						db.LoadProperty(i, "Auftrag");
						if (i.Auftrag != null)
						{
							var aufed = db.Entry(i.Auftrag);
							if (!aufed.Reference(a => a.EmawDaten).IsLoaded)
							{
								db.LoadProperty(i.Auftrag, "EmawDaten");
							}
							if (!aufed.Collection(a => a.EmawNummern).IsLoaded)
							{
								db.LoadProperty(i.Auftrag, "EmawNummern");
							}
							db.LoadProperty(i.Auftrag, "Anwesenheitsschluessel");
							db.LoadProperty(i.Auftrag, "Stufen");
						}
					}
					var altadressen = db.PersonenAdressen.Where(t => t.PersonID == ExistedTn.ID).ToList();
				}
				else
				{
					customer.Teilnehmer.MandantenID = Identity.IdentityManager.ClientId;
					customer.Teilnehmer.Name = new();
					// Gender 0 gives "Herr", any other value "Frau", and a missing value an empty
					// salutation.
					customer.Teilnehmer.Name.Anrede = emaw.Kunde.Geschlecht.HasValue ? (emaw.Kunde.Geschlecht.Value == 0 ? "Herr" : "Frau") : string.Empty;
					customer.Teilnehmer.Geschlecht = emaw.Kunde.Geschlecht;
					customer.Teilnehmer.Geschlecht = emaw.Kunde.Geschlecht;
					customer.Teilnehmer.Name.Nachname = emaw.Kunde.Name;
					customer.Teilnehmer.Name.Vorname = emaw.Kunde.Vorname;
					MainModule.SetReferenzNr(RefNrArten.Kunde, customer.Teilnehmer, emaw.Kunde.Kundennummer!);
					customer.Teilnehmer.Bemerkungen = "Import über EMAW";
					customer.Teilnehmer.Infos = new PersonenInfos();
					customer.Teilnehmer.Zusatzinfos = new TeilnehmerInfos { RehaFall = false };
					customer.Teilnehmer.Berufsdaten = new Berufsdaten();
					customer.Teilnehmer.Schuldaten = new Schuldaten();
				}
				// Set in both branches; adding the entry to TnDaten lets later messages with the
				// same CoSachID reuse it.
				customer.MRF = emaw.Maßnahme.Massnahmenummer.ToString();
				customer.TRF = emaw.Träger.Traegernummer.ToString();
				customer.VZ = emaw.Verfahrenszweig;
				TnDaten.Add(customer);
			}
			return customer;
		}

		/// <summary>
		/// Builds the event record with status 0, which the Integrate handlers later overwrite.
		/// TraegerNr joins carrier number and process branch, so carrier 123 with branch "X" gives
		/// "123/X".
		/// </summary>
		private static Ereignisse CreateNeuesEreignis(ImportTnClass Customer, IEmawData emaw,
			FileInfo File, OnlineDokumentenBibliothek emawLib, ref int? LibExtensionID, TreeNode LibTreeNode)
		{
			Ereignisse NeuesEreignis = new()
			{
				Benutzer = MainModule.ActUser.Acronym,
				DateinameXml = File.Name,
				EmawVersion = emaw.Version,
#pragma warning disable CS0618 // Typ oder Element ist veraltet.
				EreignisArt = emaw.Ereignisart,
#pragma warning restore CS0618 // Typ oder Element ist veraltet.
				FehlerBA = "IMPORT",
				EreignisDatum = emaw.EreignisDatum,
				EreignisID = emaw.EreignisID,
				Kunde = { Kundennummer = emaw.Kunde.Kundennummer, CoSachID = emaw.Kunde.CoSachID, Name = emaw.Kunde.Name, Vorname = emaw.Kunde.Vorname, Geschlecht = emaw.Kunde.Geschlecht },
				KundeCosachID = emaw.Kunde.CoSachID?.ToString(),
				MandantID = Identity.IdentityManager.ClientId,

				Maßnahme =
				{
					Bezeichnung = emaw.Maßnahme.Bezeichnung,
					CoSachID = emaw.Maßnahme.CoSachID,
					LosLfdNr = emaw.Maßnahme.LosLfdNr,
					LosNr = emaw.Maßnahme.LosNr,
					VergabeNr = emaw.Maßnahme.VergabeNr
				},

				MassnahmeNr = emaw.Maßnahme.Massnahmenummer.ToStringExtended(),
				Status = 0,
				TraegerBezeichnung = emaw.Träger.Bezeichnung.Name,
				TraegerNr = emaw.Träger.Traegernummer.ToString() + "/" + emaw.Verfahrenszweig,
				Uebertragungszeit =emaw.EreignisDatum,
				BezugID = emaw.BezugsID,
				Namenszusatz = emaw.NamenZusatz
			};
			// The measure number is rebuilt from its extended string form rather than copied from
			// the message.
			NeuesEreignis.Maßnahme.Massnahmenummer = new(NeuesEreignis.MassnahmeNr);
			Priletra.life.emawUi.EmawManager.SetEnhancedProperties(NeuesEreignis, new EreignisseEnhancedProperties("Priletra.life", App.Info.Version));
			// Stores the message in the document library. The first call fills LibExtensionID with
			// the file type ID, and because it is passed by ref, later calls reuse it.
			var f = emawLib.CreateFile(emaw.ToStream(), LibTreeNode, File.Name, null, LibExtensionID, null, false, null);
			if (!LibExtensionID.HasValue)
			{
				LibExtensionID = f.TypId;
			}
			NeuesEreignis.Dokument = f.File;

			// The event is appended to the participant's list before it is returned, so the
			// caller's later changes affect the listed instance.
			Customer.Ereignisse.Add(NeuesEreignis);
			return NeuesEreignis;
		}
	}
}
