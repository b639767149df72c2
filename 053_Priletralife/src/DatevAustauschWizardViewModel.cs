/*
 * Drives a wizard that moves accounting data between the application and an external interchange
 * file format chosen by Provider. The mode picked on the first page decides the path. Export modes
 * turn invoices, account labels or debtor/creditor entries, which other code places in
 * ExportRechnungen, ExportKonten or ExportDebitorenKreditoren, into a Schnittstelle, store the
 * file in a document library and record an Export row that SaveCommand later copies to disk.
 * Import modes load files into ImportData through OpenCommand, then ImportDo writes accounts,
 * bookings or debtor/creditor accounts into the fiscal year each file header names. Slow work runs
 * on a background thread with a dispatcher callback that clears IsCalculating and advances
 * ParentWizard, which must be set before any command runs.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.DATEV;
using Priletra.life.Content;
using Priletra.life.Content.Faktura;
using Priletra.life.Context.OData;
using Priletra.life.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Interfaces.Model;
using Priletra.life.Managers.FileSystem;
using Priletra.Navigator;
using Priletra.Resources;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.ExceptionHandling;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Components.Wizard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Raldero.Types.Enums;
using Priletra.life.Verbindungssteuerung;
using Priletra.life.Content.Finanzen;
using Priletra.Connect.Core.Proxy;
using Priletra.Connect.Core.ServiceKatalog;
using Priletra.life.Managers;
using Priletra.life.Infrastructure;

namespace Priletra.life
{
	public partial class DatevAustauschWizardViewModel : ViewModelBase
	{
		/// <summary>
		/// Set by the second constructor or by SetParentWizard. Every command handler navigates
		/// through it, so it must be non-null before any command executes.
		/// </summary>
		private Wizard ParentWizard;
		private DatevAustauschWizardModi _Modus;
		/// <summary>
		/// SaveCommand is enabled only while this is non-null, and SaveDo reads its DokumentID to
		/// fetch the stored file.
		/// </summary>
		private Export _LastExport;
		private bool _ToDoAlleNichtExportierten;
		private bool _ToDoAlle;
		private bool _ToDoAlleImRechnungszeitraum;
		/// <summary>
		/// The invoice-date and service-date flags are kept mutually exclusive by their setters.
		/// </summary>
		private bool _ToDoAlleImLeistungszeitraum;
		private bool _ToDoAusgangsrechnungen;
		private bool _ToDoEingangsrechnungen;
		private bool _ToDoGutschriften;
		private bool _ToDoStornorechnungen;
		private bool _ToDoDebitoren;
		private bool _ToDoKreditoren;
		private bool _ToDoTn;
		private bool _ToDoMgl;
		private bool _ToDoFälle;
		private bool _ToDoMa;
		private bool _ToDoKontakte;
		private int? _KontoVon;
		private int? _KontoBis;
		private bool _ToDoAlleDebKred;
		private bool _ToDoAlleKonten;
		private bool _ToDoAdressen;
		private bool _ToDoBankkonten;
		/// <summary>
		/// Only Bis is filled at construction; FillExport treats a null Von as the start of the
		/// current fiscal year.
		/// </summary>
		private ZeitraumType _Exportzeitraum;
		private bool _IsCalculating;
		/// <summary>
		/// Readonly so bindings always see one collection; OpenDo clears and refills it instead of
		/// replacing it.
		/// </summary>
		private readonly ObservableCollection<Schnittstelle> _ImportData;
		private IEnumerable<Rechnungen> _ExportRechnungen;
		private int _ExportReCount;
		private int _ExportBuchungssätzeCount;
		private IEnumerable<Konten> _ExportKonten;
		/// <summary>
		/// Keys are account numbers as text, which FillExport parses with int.Parse. Values are
		/// cast to Rechnungen there, so each must be an invoice.
		/// </summary>
		private Dictionary<string, CommonEntityBase> _ExportDebitorenKreditoren;

		public DatevAustauschWizardViewModel()
		{
			// Defaults: not-yet-exported invoices selected by invoice date, with all recipient
			// kinds, addresses and bank accounts switched on.
			_ToDoAlleNichtExportierten = true;

			_ToDoAlleImRechnungszeitraum = true;

			_ToDoAusgangsrechnungen = true;
			_ToDoGutschriften = true;
			_ToDoStornorechnungen = true;

			_ToDoDebitoren = true;
			_ToDoKreditoren = true;

			_ToDoTn = true;
			_ToDoMgl = true;
			_ToDoFälle = true;
			_ToDoMa = true;
			_ToDoKontakte = true;

			_ToDoAlleDebKred = true;
			_ToDoAlleKonten = true;

			_ToDoAdressen = true;
			_ToDoBankkonten = true;

			// Bis is the last day of the previous month. Year and month are both read from the
			// same shifted value, so a January run gives December of the prior year. DaysInMonth
			// supplies the day, for example 29 for a leap-year February or 30 for a 30-day month.
			_Exportzeitraum = new ZeitraumType(null, new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, DateTime.DaysInMonth(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month)));

			_ImportData = new ObservableCollection<Schnittstelle>();

			#region Commands
			#region WelcomePage
			// The command parameter is cast straight to DatevAustauschWizardModi. The mode is set
			// before navigating so the next page already sees it.
			this.SelectModeCommand = new RelayCommand("SelectModeCommand",
				delegate (object parameter)
				{
					this.Modus = (DatevAustauschWizardModi)parameter;
					this.ParentWizard.NavigationController.NavigateForward();
				},
				delegate (object parameter) { return true; });
			#endregion
			#region ExportPage
			// ExportDo runs off the UI thread with ExportRechnungen as its argument. The callback
			// either rethrows a returned exception on the UI thread or stores the Export and moves
			// on.
			this.ExportDoCommand = new RelayCommand("ExportDoCommand",
				delegate (object parameter)
				{
					this.IsCalculating = true;
					ThreadHelper.BeginAsyncThenDispatcher(ExportDo,
						delegate (object Result)
						{
							this.IsCalculating = false;

							// The worker hands back either an Export or an exception object in
							// Result; only the Export case reaches LastExport.
							if (Result is Exception)
								throw (Exception)Result;
							else
								this.LastExport = (Export)Result;

							this.ParentWizard.ActivePage.NextButtonEnabled = true;
							this.ParentWizard.NavigationController.NavigateForward();
							// Asks WPF to re-evaluate command states, so SaveCommand's check on
							// LastExport is picked up without further user input.
							CommandManager.InvalidateRequerySuggested();
						}, this.ExportRechnungen);
				},
				delegate (object parameter)
				{
					// Enabled only when the current mode's own source is non-null and has at least
					// one item. This covers three export modes; any other mode keeps the command
					// disabled.
					return
						(
							this.Modus == DatevAustauschWizardModi.ExportRechnungen
							&&
							this.ExportRechnungen != null
							&&
							this.ExportRechnungen.Any()
						)
						||
						(
							this.Modus == DatevAustauschWizardModi.ExportKontobeschriftungen
							&&
							this.ExportKonten != null
							&&
							this.ExportKonten.Any()
						)
						||
						(
							this.Modus == DatevAustauschWizardModi.ExportDebitorenKreditoren
							&&
							this.ExportDebitorenKreditoren != null
							&&
							this.ExportDebitorenKreditoren.Any()
						);
				});
			#endregion
			#region ImportPage
			this.ImportDoCommand = new RelayCommand("ImportDoCommand",
				delegate (object parameter)
				{
					this.IsCalculating = true;
					// ImportData is copied with ToArray so the worker iterates a fixed array while
					// the UI-bound collection stays free to change.
					ThreadHelper.BeginAsyncThenDispatcher(ImportDo,
						delegate (object Result)
						{
							this.IsCalculating = false;

							if (Result is Exception)
								throw (Exception)Result;

							this.ParentWizard.ActivePage.NextButtonEnabled = true;
							this.ParentWizard.NavigationController.NavigateForward();
						}, this.ImportData.ToArray());
				},
				delegate (object parameter)
				{
					// ImportData is assigned once in the constructor and never replaced, so this
					// blocks the command only while a load or import is running.
					return this.ImportData != null && !this.IsCalculating;
				});
			#endregion
			#region LoadPage
			// OpenDo accepts only the parameter "FILE"; any other value throws.
			this.OpenCommand = new RelayCommand(OpenDo,
				delegate (object parameter)
				{
					return true;
				});
			#endregion
			#region SavePage
			this.SaveCommand = new RelayCommand(SaveDo,
				delegate (object parameter)
				{
					return this.LastExport != null;
				});
			#endregion
			#endregion

		}

		/// <summary>
		/// The parameterless constructor leaves ParentWizard null; this overload or SetParentWizard
		/// must supply it.
		/// </summary>
		public DatevAustauschWizardViewModel(Wizard Wizard)
			: this()
		{
			this.ParentWizard = Wizard;
		}

		public void SetParentWizard(Wizard Wizard)
		{
			this.ParentWizard = Wizard;
		}

		public DatevAustauschWizardModi Modus
		{
			get { return _Modus; }
			set { _Modus = value; Changed("Modus"); }
		}

		public RelayCommand SelectModeCommand { get; set; }

		public RelayCommand ExportDoCommand { get; set; }

		public Export LastExport
		{
			get { return _LastExport; }
			set { _LastExport = value; Changed("LastExport"); }
		}

		/// <summary>
		/// Writes the loaded data of the mode through 026's Schnittstelle into the export library,
		/// records the export and marks exported invoices with the provider.
		/// </summary>
		private object ExportDo(object p)
		{
			// The Schnittstelle is created with the current user's full name and acronym.
			var Sn = new Schnittstelle(MainModule.ActUser.FullName, MainModule.ActUser.Acronym);
			// FillExport returns only the invoices that were actually written; they are flagged
			// below.
			var Exportiert = FillExport(Sn, (IEnumerable<Rechnungen>)p);
			var H = Sn.Header;
			var S = new MemoryStream();
			Sn.Save(S, Provider);
			// The stream is rewound after Save so CreateFile reads the file from its first byte.
			S.Position = 0;
			// The header name becomes part of the file name, with each slash replaced because it
			// would act as a path separator. For example, "Debitoren/Kreditoren" gives
			// EXTF_Debitoren_Kreditoren_ plus a yyyyMMdd_HHmmss timestamp and the provider's
			// extension.
			string Dateiname = $"EXTF_{H.Bezeichnung.Replace('/', '_')}_{DateTime.Now:yyyyMMdd_HHmmss}.{FileExtension}";
			var Bibliothek = new OnlineDokumentenBibliothek("libDatevExport", MainModule.DbConnectionString, @"[intern] export_(Datenexporte)", InterneBibliotheksarten.Datenexporte_EXPORTS_1);
			var Datei = Bibliothek.CreateFile(S, Bibliothek.DirectoryRootTreeNode, Dateiname);
			// The library file is created before this context opens. The Export row and all
			// invoice flags are then saved together by the single SaveChanges.
			using (var Dc = ConnectionManager.NewDataContext("ExportDo"))
			{
				var Ex = new Export { Bezeichnung = Dateiname, Format = (int)Provider, Art = (int)Modus, DokumentID = Datei.ID, MandantID = Priletra.life.Identity.IdentityManager.ClientId, TechDaten = new TechDatenType() };
				Dc.Export.Add(Ex);
				// The ids are copied into an array first, so the query filters against a fixed
				// list. Empty for non-invoice modes, which flags nothing.
				var Ids = Exportiert.Select(y => y.ID).ToArray();
				foreach (var Re in Dc.Rechnungen.Where(y => Ids.Contains(y.ID)))
					Re.Export = (int)Provider;
				Dc.SaveChanges();
				return Ex;
			}
		}

		/// <summary>
		/// Fills the header and the data of the mode: account labels; the debtors/creditors of the
		/// chosen kinds (participants, members, cases, employees, contacts), with address and bank
		/// accounts where chosen; or the booking lines of the numbered invoices (drafts have no
		/// number yet) at the gross their own calculation gives. Returns the invoices written.
		/// </summary>
		private Rechnungen[] FillExport(Schnittstelle Sn, IEnumerable<Rechnungen> p)
		{
			var H = Sn.Header;
			// WjBeginn always comes from the booking manager's current fiscal year, independent of
			// the export period.
			H.WjBeginn = BookingManager.GetInstance().CurrentFiscalYear.Zeitraum.Von;
			// With the constructor default (Von null), the exported period runs from the fiscal
			// year start up to Bis.
			H.DatumVon = Exportzeitraum.Von ?? H.WjBeginn;
			H.DatumBis = Exportzeitraum.Bis;
			H.Sachkontennummernlänge = BookingManager.GetInstance().AccountLength;
			switch (Modus)
			{
				case DatevAustauschWizardModi.ExportKontobeschriftungen:
					(H.Datenkategorie, H.Formatname, H.Bezeichnung) = (Datenkategorien.Sachkontenbeschriftungen, Formatnamen.Kontenbeschriftungen, "Kontenbeschriftungen");
					// Reads ExportKonten without a null check; ExportDoCommand's CanExecute only
					// allows this mode when it holds items.
					Sn.Daten.AddRange(ExportKonten.Select(y => new SchnittstellenKontenbeschriftungen { Konto = y.Konto, Kontenbeschriftung = y.Beschriftung }));
					// Returns an empty array so ExportDo flags no invoices.
					return [];
				case DatevAustauschWizardModi.ExportDebitorenKreditoren:
					(H.Datenkategorie, H.Formatname, H.Bezeichnung) = (Datenkategorien.DebitorenKreditoren, Formatnamen.DebitorenKreditoren, "Debitoren/Kreditoren");
					// the kind of a debtor/creditor follows its latest invoice's recipient
					bool Gewählt(Rechnungen Re) => Re.KontextArt == (int)RechnungKontext.Mitgliedschaft || Re.Person is Mitglieder ? ToDoMgl
						: Re.Person switch { Teilnehmer => ToDoTn, Fälle => ToDoFälle, data.EntityClasses.Mitarbeiter => ToDoMa, _ => ToDoKontakte };
					var DebKred = ExportDebitorenKreditoren.Select(y => (Nr: y.Key, Re: (Rechnungen)y.Value)).Where(y => Gewählt(y.Re)).ToArray();
					var Konten = new List<Bankverbindungen>();
					if (ToDoBankkonten)
					{
						// Persons are matched by PersonID. Companies are matched only for entries
						// without a person, mirroring how bank accounts are assigned to each entry
						// below.
						var PersonIDs = DebKred.Select(y => y.Re.PersonID).OfType<int>().ToArray();
						var FirmaIDs = DebKred.Where(y => y.Re.PersonID == null).Select(y => y.Re.FirmaID).OfType<int>().ToArray();
						// The using declaration disposes the context when the if block ends; the
						// accounts are materialised with ToList before that.
						using var Dc = ConnectionManager.NewDataContext("ExportDebitorenKreditoren");
						// Deleted bank connections are left out.
						Konten = Dc.Bankverbindungen.Where(y => !y.TechDaten.Geloescht && ((y.PersonID != null && PersonIDs.Contains(y.PersonID.Value)) || (y.FirmaID != null && FirmaIDs.Contains(y.FirmaID.Value)))).ToList();
					}
					foreach (var (Nr, Re) in DebKred)
					{
						// An entry counts as a company when the first company-name line is
						// non-empty; otherwise the person's surname and first name are written.
						bool Firma = !string.IsNullOrEmpty(Re.Firmenname?.Name1);
						// int.Parse throws on a non-numeric key. Every invoice kind except the two
						// incoming kinds is marked as a debtor.
						var Daten = new SchnittstellenDebitorenKreditoren
						{
							Konto = int.Parse(Nr),
							IsDebitor = Re.Art != (int)RechnungArten.Rechnungseingang && Re.Art != (int)RechnungArten.Eingangsrechnung,
							Adressattyp = Firma ? Adressattypen.Firma : Adressattypen.Person,
							Firmenname = Firma ? Re.Firmenname.Name1 : null,
							Nachname = Firma ? null : Re.Personname?.Nachname,
							Vorname = Firma ? null : Re.Personname?.Vorname,
							Straße = ToDoAdressen ? Re.Anschrift?.Straße : null,
							Postleitzahl = ToDoAdressen ? Re.Anschrift?.Plz : null,
							Ort = ToDoAdressen ? Re.Anschrift?.Ort : null,
						};
						// Each entry receives the bank accounts of its own person, or of its
						// company when it has no person.
						Daten.Bankkonten.AddRange(Konten.Where(y => Re.PersonID != null ? y.PersonID == Re.PersonID : y.FirmaID == Re.FirmaID)
							.Select(y => new BankkontoTyp { IBAN = y.Konto?.IBAN, SWIFTCode = y.Konto?.SWIFT, Bankbezeichnung = y.Konto?.Institut }));
						Sn.Daten.Add(Daten);
					}
					return [];
				default:
					(H.Datenkategorie, H.Formatname, H.Bezeichnung) = (Datenkategorien.Buchungsstapel, Formatnamen.Buchungsstapel, "Rechnungen");
					// Invoices without ReNr are neither written nor returned, so they stay
					// unflagged.
					var Rechnungen = p.Where(y => y.ReNr != null).ToArray();
					foreach (var Re in Rechnungen)
					{
						// Invoices are booked on the debtor (incoming ones on the creditor side, credit
						// notes and cancellations reversed) against each account/cost centre/key group.
						bool Haben = Re.Art is (int)RechnungArten.Rechnungseingang or (int)RechnungArten.Eingangsrechnung or (int)RechnungArten.Gutschrift or (int)RechnungArten.Storno or (int)RechnungArten.Stornorechnung;
						// Deleted positions are excluded. One booking line is written per group
						// with the same account, cost centre and booking key.
						foreach (var G in Re.Positionen.Where(y => !y.TechDaten.Geloescht).GroupBy(y => new { y.Konto, y.Kostenstelle, y.Buchungsschlüssel }))
						{
							decimal Umsatz = 0, Netto = 0, MwSt = 0;
							// The invoice's calculation mode decides how the group's gross
							// (Umsatz) is computed; only the gross is written.
							Managers.InvoiceManager.Instance.CalculatePositions((Kalkulationsmodi)Re.Kalkulationsmodus, G.ToArray(), new List<Managers.SimpleVAT>(), ref Umsatz, ref Netto, ref MwSt);
							// text lines book nothing
							if (Umsatz == 0) continue;
							// The side is Haben XOR negative amount. An outgoing invoice group of
							// +100 books S 100; a credit note group of +100 books H 100; an
							// outgoing group of −20 books H 20. A missing debtor or account number
							// is written as 0.
							Sn.Daten.Add(new SchnittstellenBuchungsdaten
							{
								Umsatz = Math.Abs(Umsatz),
								SHKennzeichen = Haben ^ Umsatz < 0 ? SollHaben.H : SollHaben.S,
								Konto = Re.DebitorNr ?? 0,
								Gegenkonto = G.Key.Konto ?? 0,
								BuSchlüssel = G.Key.Buchungsschlüssel?.ToString(),
								Belegdatum = Re.DatumRe ?? DateTime.Today,
								Belegfeld1 = Re.ReNr?.ToString(),
								Buchungstext = Re.Bezeichnung ?? Re.Titel,
								KOST1 = G.Key.Kostenstelle,
								WKZ = "EUR",
							});
						}
					}
					// Includes numbered invoices whose groups all summed to zero, so they are
					// flagged as exported too.
					return Rechnungen;
			}
		}

		public RelayCommand ImportDoCommand { get; set; }

		private object ImportDo(object p)
		{
			// p is the array snapshot of ImportData taken by ImportDoCommand.
			var Schnittstellen = (IEnumerable<Schnittstelle>)p;
			int ActmandantId = Priletra.life.Identity.IdentityManager.ClientId;
			foreach (Schnittstelle Sn in Schnittstellen)
			{
				// A header without WjBeginn falls back to the current fiscal year's start; .Value
				// throws if that year has no start.
				DateTime WjBegin = Sn.Header.WjBeginn ?? BookingManager.GetInstance().CurrentFiscalYear.Zeitraum.Von.Value;
				using (var Dc = ConnectionManager.NewDataContext("ImportDo"))
				{
					// SingleOrDefault throws when more than one undeleted year of this client
					// starts on that day. When none does, the message below is raised. Each file
					// uses its own context, so files handled earlier stay saved.
					var Wj = Dc.Wirtschaftsjahre.Where(y => y.MandantID == ActmandantId && y.TechDaten.Geloescht == false && y.Zeitraum.Von.Value == WjBegin).SingleOrDefault();
					if (Wj == null)
						throw new Exception("Ein Wirtschaftsjahr mit dem Beginn am " + WjBegin.ToShortDateString() + " ist nicht vorhanden.");

					// The file's format name chooses the import path; the trailing comments name
					// the data each format carries.
					switch (Sn.Header.Formatname)
					{
						case Formatnamen.EXTF_125: //Konten
							{
								// All undeleted accounts of the year are loaded once and searched
								// in memory.
								var AlleKonten = Dc.Konten.OfType<Konten>().Where(y => y.WirtschaftsjahrID == Wj.ID && y.TechDaten.Geloescht == false).ToArray();
								foreach (SchnittstellenKontenbeschriftungen Record in Sn.Daten)
								{
									int Kontonummer = Record.Konto;
									var ExistingKonten = AlleKonten.Where(y => y.Konto == Kontonummer).ToArray();
									// A duplicate aborts this file before SaveChanges, so none of
									// its account changes are stored.
									if (ExistingKonten.Length > 1) throw new Exception($"Das Konto {Kontonummer} existiert {ExistingKonten.Length} Mal, es darf jedoch nur einmal vorhanden sein.");

									var ExistingKonto = ExistingKonten.SingleOrDefault();

									if (ExistingKonto == null)
									{
										// A new account copies its settings from the nearest lower
										// existing number. For example, importing 4410 when 4400
										// and 4500 exist copies from 4400. Accounts added earlier
										// from the same file are not in AlleKonten, so they never
										// serve as that source.
										var LastKonto = AlleKonten.Where(y => y.Konto < Kontonummer).OrderByDescending(y => y.Konto).FirstOrDefault();

										ExistingKonto = new Konten();
										ExistingKonto.WirtschaftsjahrID = Wj.ID;
										ExistingKonto.Konto = Kontonummer;
										ExistingKonto.Beschriftung = Record.Kontenbeschriftung;
										// Flagged as individual only when the record brings its
										// own label; a label inherited from the lower account
										// leaves it false.
										ExistingKonto.IndividuelleBeschriftung = !string.IsNullOrEmpty(ExistingKonto.Beschriftung);

										if (LastKonto != null)
										{
											if (string.IsNullOrEmpty(ExistingKonto.Beschriftung))
												ExistingKonto.Beschriftung = LastKonto.Beschriftung;

											ExistingKonto.BUSchluessel = LastKonto.BUSchluessel;
											ExistingKonto.FE = LastKonto.FE;
											ExistingKonto.Funktion = LastKonto.Funktion;
											ExistingKonto.HFTyp = LastKonto.HFTyp;
											ExistingKonto.Kontenzweck = LastKonto.Kontenzweck;
											ExistingKonto.Kontoart = LastKonto.Kontoart;
											ExistingKonto.SteuerartID = LastKonto.SteuerartID;
											ExistingKonto.Zusatzfunktion = LastKonto.Zusatzfunktion;
										}

										Dc.Konten.Add(ExistingKonto);
									}

									// An existing account keeps its current label when the
									// record's label is empty.
									if (string.IsNullOrEmpty(Record.Kontenbeschriftung) == false)
									{
										ExistingKonto.Beschriftung = Record.Kontenbeschriftung;
										ExistingKonto.IndividuelleBeschriftung = !string.IsNullOrEmpty(ExistingKonto.Beschriftung);
									}
								}

								Dc.SaveChanges();
								break;
							}
						case Formatnamen.EXTF_0: //Buchungsstapel
							{
								var BMI = BookingManager.GetInstance();
								// Requires WjBeginn, DatumVon and DatumBis in the header; each
								// .Value throws when one is missing.
								BMI.ActivateFiscalYear(Sn.Header.WjBeginn.Value);
								var Batch = BMI.CreateBatch(Sn.Header.Bezeichnung, Sn.Header.DatumVon.Value, Sn.Header.DatumBis.Value);
								foreach (SchnittstellenBuchungsdaten Record in Sn.Daten)
								{
									var Booking = new BookingViewModel();
									Booking.Batch = Batch;
									Booking.BuchungsstapelID = Batch.DbEntry.ID;
									Booking.Herkunft = (int)BuchungsherkunftArts.Exportdatei;
									Booking.Belegfeld1 = Record.Belegfeld1;
									Booking.Belegfeld2 = Record.Belegfeld2;
									if (string.IsNullOrEmpty(Record.BuSchlüssel) == false)
										Booking.Buchungsschlüssel = int.Parse(Record.BuSchlüssel);
									Booking.Buchungstext = Record.Buchungstext;
									Booking.Datum = Record.Belegdatum;
									Booking.Gegenkonto = Record.Gegenkonto;
									Booking.Konto = Record.Konto;
									Booking.Kostenstelle = Record.KOST1;
									Booking.Kostenträger = Record.KOST2;
									// Every indicator other than Soll becomes "H".
									Booking.SH = (Record.SHKennzeichen == SollHaben.Soll) ? "S" : "H";
									Booking.Umsatz = (double)Record.Umsatz;
									Booking.WirtschaftsjahrID = BMI.CurrentFiscalYear.ID;
									Booking.WKZ = Record.WKZ;
									BMI.CreateBooking(Batch, Booking, true);
								}
								break;
							}
						case Formatnamen.EXTF_92: //Deb.-/Kred.-Konten
							{
								var BMI = BookingManager.GetInstance();
								// Only missing account numbers are created, with the record's
								// short name. Existing accounts and all other record fields stay
								// untouched.
								BMI.ActivateFiscalYear(Sn.Header.WjBeginn ?? (BookingManager.GetInstance().CurrentFiscalYear.Zeitraum.Von.Value));
								foreach (SchnittstellenDebitorenKreditoren Record in Sn.Daten)
								{
									if (BMI.IsAccountValid(Record.Konto) == false)
									{
										BMI.CreateAccount(Record.Konto, Record.Kurzname);
									}
								}
								break;
							}
						// Any other format throws. Files processed before it in the loop have
						// already been saved.
						default: throw new NotImplementedException("Importformat noch nicht implementiert.");
					}
				}
			}
			// The dispatcher callback only checks for an exception, so this value carries no
			// meaning.
			return false;
		}

		public RelayCommand OpenCommand { get; set; }

		private void OpenDo(object parameter)
		{
			// Only "FILE" is accepted; null or any other value throws ArgumentException.
			switch (parameter?.ToString())
			{
				case "FILE":
					{
						using (var dlg = new CommonOpenFileDialog()
						{
							Title = "Importdatei(en) auswählen",
							EnsureFileExists = true,
							EnsurePathExists = true,
							Multiselect = true,
							InitialDirectory = App.Settings.DatevImportDirectory
						})
						{
							// The filter string for the current mode is split into dialog filters
							// by AddCommonDialogFilters.
							AddCommonDialogFilters(dlg, GetFileFilter(this.Modus));

							// Points the dialog at the remembered folder or the Documents folder;
							// any failure is ignored and the initializer's value stays.
							try { dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.DatevImportDirectory, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)); } catch (Exception) { }
							if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
							{
								// Previously loaded files are dropped before the new selection
								// loads.
								this.ImportData.Clear();
								try
								{
									// Navigation happens before loading, so the next page fills as
									// each file arrives.
									this.ParentWizard.ActivePage.NextButtonEnabled = true;
									this.ParentWizard.NavigationController.NavigateForward();

									this.IsCalculating = true;
									// Each file loads on its own background operation. Pending is
									// decremented on the dispatcher before the result is
									// inspected, so a failed file also counts and IsCalculating
									// clears once the last one returns.
									int Pending = dlg.FileNames.Count();
									foreach (string FileName in dlg.FileNames)
									{
										ThreadHelper.BeginAsyncThenDispatcher(delegate (object p)
										{
											string _FileName = p.ToString();
											var Sn = new Schnittstelle(MainModule.ActUser.FullName, MainModule.ActUser.Acronym);
											// FileShare.ReadWrite lets a file open even while
											// another program holds it open for writing.
											using (var S = new FileStream(_FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
											{
												Sn.Load(S, this.Provider);
												S.Close();
												return Sn;
											}
										}, delegate (object Result)
										{
											if (--Pending == 0)
												this.IsCalculating = false;

											Exception ex = Result as Exception;
											if (ex != null)
												throw ex;
											else
												this.ImportData.Add((Schnittstelle)Result);
										},
										FileName);
									}
									// The folder of the first selected file is
									// remembered for the next import.
									App.Settings.DatevImportDirectory = new FileInfo(dlg.FileNames.First()).DirectoryName;
								}
								catch (Exception ex)
								{
									Raldero.Components.Dialogs.Msg.Show(
													this.WindowTitleBaseText,
													"Fehler beim Speichern",
													"Beim Laden der Importdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.",
													MsgButtons.OK,
													MsgIcons.Warning,
													MsgResult.OK,
													ex);
								}
							}
						}
						break;
					}
				default:
					throw new ArgumentException("Parameter is not allowed", "CommandParameter");
			}
		}

		/// <summary>
		/// Turns a "name|pattern|name|pattern" string into dialog filters. For example,
		/// "A|*.a|B|*.b" gives two filters; a trailing unpaired part is ignored, and an empty or
		/// blank string adds none.
		/// </summary>
		private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string filter)
		{
			if (string.IsNullOrWhiteSpace(filter)) return;

			var parts = filter.Split('|');

			// i + 1 < parts.Length guarantees each name has its pattern; i steps by 2 over the
			// pairs.
			for (int i = 0; i + 1 < parts.Length; i += 2)
			{
				dlg.Filters.Add(
					new CommonFileDialogFilter(parts[i], parts[i + 1])
				);
			}
		}

		public RelayCommand SaveCommand { get; set; }

		/// <summary>
		/// Reads LastExport.DokumentID.Value, so it needs a completed export with a stored
		/// document. SaveCommand's CanExecute only guarantees LastExport itself.
		/// </summary>
		public void SaveDo(object parameter)
		{
			switch (parameter?.ToString())
			{
				case "FILE":
					{
						var Bibliothek = new OnlineDokumentenBibliothek("libDatevExport", MainModule.DbConnectionString, @"[intern] export_(Datenexporte)", InterneBibliotheksarten.Datenexporte_EXPORTS_1);
						var ExportFile = Bibliothek.GetFileByID(this.LastExport.DokumentID.Value, IncludeProperties: false);
						// The suggested file name is the stored export's name, and the filter
						// string is passed unchanged in its pipe-separated form.
						var dlg = new Microsoft.Win32.SaveFileDialog()
						{
							AddExtension = true,
							CheckPathExists = true,
							FileName = ExportFile.File.Bezeichnung,
							OverwritePrompt = true,
							DefaultExt = "." + FileExtension,
							Filter = GetFileFilter(this.Modus)
						};
						// Same folder fallback as the open dialog, using the export folder
						// setting.
						try { dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.DatevExportDirectory, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)); } catch (Exception) { }
						dlg.Title = "Exportdatei auswählen";
						if (dlg.ShowDialog().GetValueOrDefault())
						{
							try
							{
								using (var S = new FileStream(dlg.FileName, FileMode.Create))
								{
									// Navigation and remembering the folder happen only after the
									// copy succeeded; any failure in this block shows the warning
									// instead.
									ExportFile.ToStream(true, true, true).CopyTo(S); S.Flush(); S.Close();
									this.ParentWizard.ActivePage.NextButtonEnabled = true;
									this.ParentWizard.NavigationController.NavigateForward();
									App.Settings.DatevExportDirectory = new FileInfo(dlg.FileName).DirectoryName;
								}
							}
							catch (Exception ex)
							{
								Raldero.Components.Dialogs.Msg.Show(
								   this.WindowTitleBaseText,
								   "Fehler beim Speichern",
								   "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.",
								   MsgButtons.OK,
								   MsgIcons.Warning,
								   MsgResult.OK,
								   ex);
							}
						}
						break;
					}
				default:
					throw new ArgumentException("Parameter is not allowed", "CommandParameter");
			}
		}

		public bool ToDoAlleNichtExportierten
		{
			get { return _ToDoAlleNichtExportierten; }
			set { _ToDoAlleNichtExportierten = value; Changed("ToDoAlleNichtExportierten"); }
		}

		public bool ToDoAlle
		{
			get { return _ToDoAlle; }
			set { _ToDoAlle = value; Changed("ToDoAlle"); }
		}

		public bool ToDoAlleImRechnungszeitraum
		{
			get { return _ToDoAlleImRechnungszeitraum; }
			set
			{
				_ToDoAlleImRechnungszeitraum = value; Changed("ToDoAlleImRechnungszeitraum");
				if (value && this.ToDoAlleImLeistungszeitraum)
					this.ToDoAlleImLeistungszeitraum = false;
			}
		}

		public bool ToDoAlleImLeistungszeitraum
		{
			get { return _ToDoAlleImLeistungszeitraum; }
			set
			{
				_ToDoAlleImLeistungszeitraum = value;
				Changed("ToDoAlleImLeistungszeitraum");

				if (value && this.ToDoAlleImRechnungszeitraum)
					this.ToDoAlleImRechnungszeitraum = false;
			}
		}

		public bool ToDoAusgangsrechnungen
		{
			get { return _ToDoAusgangsrechnungen; }
			set { _ToDoAusgangsrechnungen = value; Changed("ToDoAusgangsrechnungen"); }
		}

		public bool ToDoEingangsrechnungen
		{
			get { return _ToDoEingangsrechnungen; }
			set { _ToDoEingangsrechnungen = value; Changed("ToDoEingangsrechnungen"); }
		}

		public bool ToDoGutschriften
		{
			get { return _ToDoGutschriften; }
			set { _ToDoGutschriften = value; Changed("ToDoGutschriften"); }
		}

		public bool ToDoStornorechnungen
		{
			get { return _ToDoStornorechnungen; }
			set { _ToDoStornorechnungen = value; Changed("ToDoStornorechnungen"); }
		}

		public bool ToDoDebitoren
		{
			get { return _ToDoDebitoren; }
			set { _ToDoDebitoren = value; Changed("ToDoDebitoren"); }
		}

		public bool ToDoKreditoren
		{
			get { return _ToDoKreditoren; }
			set { _ToDoKreditoren = value; Changed("ToDoKreditoren"); }
		}

		public bool ToDoTn
		{
			get { return _ToDoTn; }
			set { _ToDoTn = value; Changed("ToDoTn"); }
		}

		public bool ToDoMgl
		{
			get { return _ToDoMgl; }
			set { _ToDoMgl = value; Changed("ToDoMgl"); }
		}

		public bool ToDoFälle
		{
			get { return _ToDoFälle; }
			set { _ToDoFälle = value; Changed("ToDoFälle"); }
		}

		public bool ToDoMa
		{
			get { return _ToDoMa; }
			set { _ToDoMa = value; Changed("ToDoMa"); }
		}

		public bool ToDoKontakte
		{
			get { return _ToDoKontakte; }
			set { _ToDoKontakte = value; Changed("ToDoKontakte"); }
		}

		public int? KontoVon
		{
			get { return _KontoVon; }
			set { _KontoVon = value; Changed("KontoVon"); }
		}

		public int? KontoBis
		{
			get { return _KontoBis; }
			set { _KontoBis = value; Changed("KontoBis"); }
		}

		public bool ToDoAlleDebKred
		{
			get { return _ToDoAlleDebKred; }
			set { _ToDoAlleDebKred = value; Changed("ToDoAlleDebKred"); }
		}

		public bool ToDoAlleKonten
		{
			get { return _ToDoAlleKonten; }
			set { _ToDoAlleKonten = value; Changed("ToDoAlleKonten"); }
		}

		public bool ToDoAdressen
		{
			get { return _ToDoAdressen; }
			set { _ToDoAdressen = value; Changed("ToDoAdressen"); }
		}

		public bool ToDoBankkonten
		{
			get { return _ToDoBankkonten; }
			set { _ToDoBankkonten = value; Changed("ToDoBankkonten"); }
		}

		public ZeitraumType Exportzeitraum
		{
			get { return _Exportzeitraum; }
			set { _Exportzeitraum = value; Changed("Exportzeitraum"); }
		}

		public bool IsCalculating
		{
			get { return _IsCalculating; }
			set { _IsCalculating = value; Changed("IsCalculating"); }
		}

		/// <summary>
		/// Read-only; the collection instance is fixed and only its contents change.
		/// </summary>
		public ObservableCollection<Schnittstelle> ImportData
		{
			get { return _ImportData; }
		}

		public IEnumerable<Rechnungen> ExportRechnungen
		{
			get { return _ExportRechnungen; }
			set { _ExportRechnungen = value; Changed("ExportRechnungen"); }
		}

		public int ExportReCount
		{
			get { return _ExportReCount; }
			set { _ExportReCount = value; Changed("ExportReCount"); }
		}

		public int ExportBuchungssätzeCount
		{
			get { return _ExportBuchungssätzeCount; }
			set { _ExportBuchungssätzeCount = value; Changed("ExportBuchungssätzeCount"); }
		}

		public Wirtschaftsjahre Wirtschaftsjahr { get; set; }

		public IEnumerable<Konten> ExportKonten
		{
			get { return _ExportKonten; }
			set { _ExportKonten = value; Changed("ExportKonten"); }
		}

		public Dictionary<string, CommonEntityBase> ExportDebitorenKreditoren
		{
			get { return _ExportDebitorenKreditoren; }
			set { _ExportDebitorenKreditoren = value; Changed("ExportDebitorenKreditoren"); }
		}

		/// <summary>
		/// Selects file extension, dialog texts and filters, is passed to Schnittstelle Save and
		/// Load, and is stored in Export.Format. The provider-specific properties below throw for
		/// any value other than the two handled ones.
		/// </summary>
		public Provider Provider { get; set; }

		public string WindowTitleBaseText
		{
			get
			{
				switch (this.Provider)
				{
					case Provider.DATEV: return "DATEV-Assistent";
					case Provider.HS: return "HS-Assistent";
					default: throw new NotImplementedException("Provider is not implemented.");
				}
			}
		}
		public string WelcomePageCaption
		{
			get
			{
				switch (this.Provider)
				{
					case Provider.DATEV: return "Assistent für den Datenaustausch (DATEV)";
					case Provider.HS: return "Assistent für den Datenaustausch (HS)";
					default: throw new NotImplementedException("Provider is not implemented.");
				}
			}
		}
		public string ExportHelpText
		{
			get
			{
				switch (this.Provider)
				{
					case Provider.DATEV: return "Hiermit können Sie Daten so speichern, dass sie in Programmen, die das DATEV-Format unterstützen, eingespielt werden können.";
					case Provider.HS: return "Hiermit können Sie Daten so speichern, dass sie in Programmen, die das HS-Format unterstützen, eingespielt werden können.";
					default: throw new NotImplementedException("Provider is not implemented.");
				}
			}
		}
		public string ImportHelpText
		{
			get
			{
				switch (this.Provider)
				{
					case Provider.DATEV: return "Diese Aktion bietet die Möglichkeit Daten zu importieren, die aus einem Programm exportiert wurden, das das DATEV-Format unterstützt.";
					case Provider.HS: return "Diese Aktion bietet die Möglichkeit Daten zu importieren, die aus einem Programm exportiert wurden, das das HS-Format unterstützt.";
					default: throw new NotImplementedException("Provider is not implemented.");
				}
			}
		}
		/// <summary>
		/// Used both in the export file name and as the save dialog's default extension.
		/// </summary>
		public string FileExtension
		{
			get
			{
				switch (this.Provider)
				{
					case Provider.DATEV: return "csv";
					case Provider.HS: return "df2";
					default: throw new NotImplementedException("Provider is not implemented.");
				}
			}
		}

		/// <summary>
		/// Returns a pipe-separated filter string. The save dialog takes it directly; the open
		/// dialog goes through AddCommonDialogFilters. Import modes get a specific pattern first,
		/// export modes share one pattern, and an unhandled mode or provider throws.
		/// </summary>
		public string GetFileFilter(DatevAustauschWizardModi Modus)
		{
			switch (this.Provider)
			{
				case Provider.DATEV:
					{
						switch (Modus)
						{
							case DatevAustauschWizardModi.ImportBuchungsstapel:
								return "DATEV Buchungsstapel|DTVF_Buchungsstapel_*.csv" +
									  "|DATEV-Format Dateien|DTVF_*.csv;EXTF_*.csv" +
									  "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ImportDebitorenKreditoren:
								return "DATEV Stammdaten|DTVF_*_Stamm_*.csv" +
									   "|DATEV-Format Dateien|DTVF_*.csv;EXTF_*.csv" +
									   "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ImportKontobeschriftungen:
								return "DATEV Sachkontenbeschriftungen|DTVF_SKBeschrift_*.csv" +
									   "|DATEV-Format Dateien|DTVF_*.csv;EXTF_*.csv" +
									   "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ExportRechnungen:
							case DatevAustauschWizardModi.ExportBuchungsstapel:
							case DatevAustauschWizardModi.ExportKontobeschriftungen:
							case DatevAustauschWizardModi.ExportDebitorenKreditoren:
								return "DATEV-Format Exportdateien|EXTF_*.csv" +
									   "|Alle Dateien|*.*";
							default:
								throw new NotImplementedException();
						}
					}
				case Provider.HS:
					{
						switch (Modus)
						{
							case DatevAustauschWizardModi.ImportBuchungsstapel:
								return "HS Buchungen|*.df2*" +
									  "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ImportDebitorenKreditoren:
								return "HS Stammdaten|*.df2*" +
									   "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ImportKontobeschriftungen:
								return "HS Sachkonten|*.df2*" +
									   "|Alle Dateien|*.*";
							case DatevAustauschWizardModi.ExportRechnungen:
							case DatevAustauschWizardModi.ExportBuchungsstapel:
							case DatevAustauschWizardModi.ExportKontobeschriftungen:
							case DatevAustauschWizardModi.ExportDebitorenKreditoren:
								return "HS-Format Exportdateien|*.df2*" +
									   "|Alle Dateien|*.*";
							default:
								throw new NotImplementedException();
						}
					}
				default:
					throw new NotImplementedException("Provider is not implemented.");
			}
		}

		protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}
	}
}
