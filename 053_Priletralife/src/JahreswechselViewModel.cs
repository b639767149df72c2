/*
 * Creates a new fiscal year record (Wirtschaftsjahr), either from a standard chart of accounts or
 * by copying the accounts, cost centres, BWA entries and sum/balance settings of a selected
 * earlier year. Setting Jahr or Wirtschaftsjahr clears CanSave and restarts a debounced call to
 * OnYearChanged, so rapid edits collapse into one call. That call moves the period to the chosen
 * year and sets CanSave again. IsValid needs Wirtschaftsjahr set, and also SelectedWirtschaftsjahr
 * when IsNeuesJahr is false. SaveData stores the year first, then attaches the child records to
 * its ID in a second save.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
#nullable enable
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Raldero.Types.Enums;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace Priletra.life;

public class JahreswechselViewModel : ViewModelBase
{
	// Fields
	private bool _IsNeuesJahr;                  // Gibt an ob es sich um ein neues Wirtschaftsjahr handelt.
	private IEnumerable<Wirtschaftsjahre>? _Wirtschaftsjahre;  // Liste of Wirtschaftsjahren zum auswählen
	private Wirtschaftsjahre? _SelectedWirtschaftsjahr; // Das ausgewählte Wirtschaftsjahr zum Kopieren.
	private Wirtschaftsjahre? _Wirtschaftsjahr;
	private int _Jahr;                          // Jahr des zu erstellenden Wirtschaftsjahres.
	/// <summary>
	/// Debounced process that hands the latest year to OnYearChanged.
	/// </summary>
	private readonly DelayedProcess<int> YearChanged;
	private bool _CanSave;                      // True = Daten sind konsistent und davon kann ausgegangen werden das die Werte für Jahr und Zeitraum auch zusammenpassen.
	private IEnumerable<Standardkontenrahmen>? _StandartKontenRahmen;


	protected override bool ChangeTrackingEnabled => false;

	public JahreswechselViewModel()
	{
		// Only the field is set here, so construction does not trigger OnYearChanged.
		var now = DateTime.Now.Date;
		_Jahr = now.Year;

		YearChanged = new DelayedProcess<int>(ProcessExecutionMode.Debounced, OnYearChanged, 500, int.MaxValue, false, DispatcherPriority.Normal);
	}

	#region Properties
	// Properties
	public bool IsNeuesJahr
	{
		get => _IsNeuesJahr;
		set
		{
			_IsNeuesJahr = value;
			Changed(nameof(IsNeuesJahr));
		}
	}

	public IEnumerable<Wirtschaftsjahre>? Wirtschaftsjahre
	{
		get => _Wirtschaftsjahre;
		set
		{
			_Wirtschaftsjahre = value;
			Changed(nameof(Wirtschaftsjahre));
		}
	}

	public Wirtschaftsjahre? SelectedWirtschaftsjahr
	{
		get => _SelectedWirtschaftsjahr;
		set
		{
			_SelectedWirtschaftsjahr = value;
			Changed(nameof(SelectedWirtschaftsjahr));
		}
	}

	public Wirtschaftsjahre? Wirtschaftsjahr
	{
		get => _Wirtschaftsjahr;
		set
		{
			_Wirtschaftsjahr = value;
			Changed(nameof(Wirtschaftsjahr));
			// Setting the year object recalculates its period for the current Jahr, and CanSave
			// stays false until that has run.
			_CanSave = false;
			YearChanged.StartWith(Jahr);
		}
	}

	public int Jahr
	{
		get => _Jahr;
		set
		{
			_Jahr = value;
			Changed(nameof(Jahr));
			_CanSave = false;
			YearChanged.StartWith(value);
		}
	}

	public bool CanSave { get => _CanSave; private set => _CanSave = value; }

	public IEnumerable<Standardkontenrahmen>? StandartKontenRahmen { get => _StandartKontenRahmen; set { _StandartKontenRahmen = value; Changed("StandartKontenRahmen"); } }
	#endregion

	#region Methods

	/// <summary>
	/// Returns false at the first failing check, filling the two ref texts with a heading and an
	/// explanation; they are only written on failure.
	/// </summary>
	public bool IsValid([Optional, DefaultParameterValue(null)] ref string? ErrorText, [Optional, DefaultParameterValue(null)] ref string? Details)
	{
		// The account length must lie between 4 and 7 inclusive, so 3 or 8 fails. The
		// non-short-circuit | evaluates both sides.
		if (Wirtschaftsjahr.LängeSachkonten < 4 | Wirtschaftsjahr.LängeSachkonten > 7)
		{
			ErrorText = "Ungültige Angabe der Sachkontenlänge";
			Details = "Die Sachkontenlänge muss mindestens 4 oder maximal 7 betragen. Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.";
			return false;
		}
		if (Jahr < 1900 | string.IsNullOrEmpty(Wirtschaftsjahr.WKZ))
		{
			ErrorText = "Angaben sind fehlerhaft oder unvollständig";
			Details = "Auf dieser Seite sind alle Felder Pflicht. Überprüfen Sie die Angaben, korrigieren Sie die Eingaben oder brechen Sie den Vorgang ab.";
			return false;
		}
		if (!IsNeuesJahr)
		{
			// When copying, the new year must start exactly one day after the selected one ends; a
			// year ending on 31 December requires a start on 1 January.
			if (SelectedWirtschaftsjahr.Zeitraum.Bis.Value.AddDays(1) != Wirtschaftsjahr.Zeitraum.Von.Value)
			{
				ErrorText = "Ungültiger Anfang für das Wirtschaftsjahr";
				Details = "Das ausgewählte Wirtschaftsjahr endete am " + SelectedWirtschaftsjahr.Zeitraum.Bis.Value.ToShortDateString() + " daher muss das folgende am " +
					SelectedWirtschaftsjahr.Zeitraum.Bis.Value.AddDays(1).ToShortDateString() + " beginnen. Alternativ können Sie ein neues Wirtschaftsjahr anlegen ohne die Daten vom vorherigen zu übernehmen.";
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false after showing a warning if the period overlaps an existing year, and returns
	/// true after both saves. Exceptions are rethrown unchanged.
	/// </summary>
	public bool SaveData()
	{
		try
		{
			// One context per call, disposed when the method returns.
			using var DB = ConnectionManager.NewDataContext();
			var konten = new List<Konten>();
			var kontenBWA = new List<KontenBWA>();
			var kostenstellen = new List<Kostenstellen>();
			// Prüfen ob ALLES gültig ist.
			{
				var withBlock = Wirtschaftsjahr;
				// Two periods overlap when each starts on or before the other's end. A new year
				// from July to June clashes with a stored January-to-December year. Only
				// non-deleted years of the current client count.
				if (DB.Wirtschaftsjahre.Where(Wjahr => Wjahr.Zeitraum.Bis >= withBlock.Zeitraum.Von & Wjahr.Zeitraum.Von <= withBlock.Zeitraum.Bis & Wjahr.MandantID == IdentityManager.ClientId & Wjahr.TechDaten.Geloescht == false).Any())
				{
					Msg.ShowThread("Neues Wirtschaftsjahr", "Wirtschaftsjahr kann nicht angelegt werden", "Der von Ihnen angegebene Zeitraum wurde schon in einem anderen Wirtschaftsjahr verwendet. Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.Ok, MsgIcons.Warning);
					return false;
				}
				withBlock.MandantID = IdentityManager.ClientId;
				if (IsNeuesJahr)
				{
					// Loads the chart chosen by KontenrahmenID with its balance items, their
					// entries and its accounts; Single throws if no chart matches or if more than
					// one does.
					var KRahmen = DB.Standardkontenrahmen.Include(nameof(Standardkontenrahmen.Bilanzposten)).Include($"{nameof(Standardkontenrahmen.Bilanzposten)}.{nameof(StandardkontenrahmenBWA.Eintraege)}").Include(nameof(Standardkontenrahmen.Konten)).Where(s => s.ID == Wirtschaftsjahr.KontenrahmenID).Single();
					foreach (var Ko in KRahmen.Konten)
					{
						// Skips template accounts without a label and those whose KontoVon already
						// appears as a Konto in the year's own collection.
						if (!string.IsNullOrEmpty(Ko.Beschriftung) && !withBlock.Konten.Where((k) => k.Konto == Ko.KontoVon).Any())
						{
							// The four-digit template number is scaled to the configured length.
							// KontoVon 1200 with length 6 becomes 1200 × 10² = 120000, and length
							// 4 leaves it unchanged.
							var tmpkonto = new Konten()
							{
								Beschriftung = Ko.Beschriftung,
								Konto = (int)Math.Round(Ko.KontoVon * Math.Pow(10, Wirtschaftsjahr.LängeSachkonten - 4)),
								Kontoart = 1,
								Funktion = Ko.Funktion,
								Zusatzfunktion = Ko.Zusatzfunktion,
								HFTyp = Ko.HFTyp,
								FE = Ko.FE,
								Kontenzweck = Ko.Kontenzweck,
								IndividuelleBeschriftung = false
							};

							// Only these FE codes get a tax type: 1 and 2 by tax function, the
							// others by a rate derived from FE.
							if (Ko.FE == 1 || Ko.FE == 2 || Ko.FE == 70 || Ko.FE == 150 || Ko.FE == 160 || Ko.FE == 190)
							{
								Steuerfunktionen? Funktion = null;
								var TempSatz = 0.0;
								if (Ko.FE == 1)
								{
									Funktion = Steuerfunktionen.Mehrwertsteuer;
								}
								else if (Ko.FE == 2)
								{
									Funktion = Steuerfunktionen.Vorsteuer;
								}
								else
								{
									// A null FE yields a rate of 0.
									TempSatz = Ko.FE / 1000 ?? 0;
								}
								// Loads all non-deleted tax types of the client, once for each
								// matching account.
								var tmpSteuerArten = DB.Steuerarten.Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false).ToArray();
								Steuerarten? st;
								if (Funktion is not null)
								{
									// Picks the first tax type with the function whose validity
									// covers the new year's start date.
									st = tmpSteuerArten.Where(st => st.Funktion == (int?)Funktion && st.Gueltigkeit.Contains(Wirtschaftsjahr.Zeitraum.Von.Value)).FirstOrDefault();
								}
								else
								{
									st = tmpSteuerArten.Where(st => st.Satz == TempSatz && st.Gueltigkeit.Contains(Wirtschaftsjahr.Zeitraum.Von.Value)).FirstOrDefault();
								}
								// If nothing matches, the account keeps no tax type.
								tmpkonto.SteuerartID = st?.ID;
							}
							konten.Add(tmpkonto);
						}
					}
					// BWA groups and their entries are rebuilt as new objects from the chart's
					// balance items.
					foreach (var b in KRahmen.Bilanzposten)
					{
						var tmpKontenBWA = new KontenBWA()
						{
							Bezeichnung = b.Bezeichnung
						};
						foreach (var e in b.Eintraege)
						{
							var tmpKontenBWAEintrag = new KontenBWAEintraege()
							{
								Beschriftung = e.Beschriftung,
								EintragVon = e.EintragVon,
								EintragBis = e.EintragBis,
								EintragNr = e.EintragNr,
								Funktion = e.Funktion,
								KontoBis = e.KontoBis,
								KontoVon = e.KontoVon,
								SH = e.SH
							};
							tmpKontenBWA.Eintraege.Add(tmpKontenBWAEintrag);
						}
						kontenBWA.Add(tmpKontenBWA);
					}
				}
				else
				{
					// The copy branch takes only non-deleted, non-archived accounts, cost centres
					// and BWA groups of the selected year. The sum/balance settings are read
					// without that filter.
					var bKonten = DB.Konten.Where(s => s.WirtschaftsjahrID == SelectedWirtschaftsjahr.ID && s.TechDaten.Geloescht == false && s.TechDaten.Archiviert == false).ToArray();
					var tmpkostenstellen = DB.Kostenstellen.Where(s => s.WirtschaftsjahrID == SelectedWirtschaftsjahr.ID && s.TechDaten.Geloescht == false && s.TechDaten.Archiviert == false).ToArray();
					var BKontenBWA = DB.KontenBWA.Include(nameof(KontenBWA.Eintraege)).Where(s => s.WirtschaftsjahreID == SelectedWirtschaftsjahr.ID && s.TechDaten.Geloescht == false && s.TechDaten.Archiviert == false).ToArray();
					var Sums = DB.SummenSaldenKonfig.Where(s => s.WirtschaftsjahrID == SelectedWirtschaftsjahr.ID).ToArray();
					// New objects are built instead of reusing the loaded ones, so the originals
					// stay untouched and the copies get their year ID later.
					foreach (var k in bKonten)
					{
						var tmpkonto = new Konten()
						{
							Beschriftung = k.Beschriftung,
							Konto = k.Konto,
							Kontoart = k.Kontoart,
							Funktion = k.Funktion,
							Zusatzfunktion = k.Zusatzfunktion,
							HFTyp = k.HFTyp,
							FE = k.FE,
							Kontenzweck = k.Kontenzweck,
							IndividuelleBeschriftung = k.IndividuelleBeschriftung,
							BUSchluessel = k.BUSchluessel,
							SteuerartID = k.SteuerartID
						};
						konten.Add(tmpkonto);
					}
					foreach (var me in tmpkostenstellen)
					{
						var tmpKostenstellen = new Kostenstellen()
						{
							Bezeichnung = me.Bezeichnung,
							KostNr = me.KostNr,
							Kurzbezeichnung = me.Kurzbezeichnung
						};
						kostenstellen.Add(tmpKostenstellen);
					}
					foreach (var k in BKontenBWA)
					{
						var tmpKontenBWA = new KontenBWA()
						{
							Bezeichnung = k.Bezeichnung
						};
						foreach (var e in k.Eintraege)
						{
							var tmpKontenBWAEintrag = new KontenBWAEintraege()
							{
								Beschriftung = e.Beschriftung,
								EintragVon = e.EintragVon,
								EintragBis = e.EintragBis,
								EintragNr = e.EintragNr,
								Funktion = e.Funktion,
								KontoBis = e.KontoBis,
								KontoVon = e.KontoVon,
								SH = e.SH
							};
							tmpKontenBWA.Eintraege.Add(tmpKontenBWAEintrag);
						}
						kontenBWA.Add(tmpKontenBWA);
					}
					foreach (var me in Sums)
					{
						var tmpSums = new SummenSaldenKonfig()
						{
							Beschreibung = me.Beschreibung,
							Bezeichnung = me.Bezeichnung,
							EA = me.EA,
							KontoVon = me.KontoVon,
							KontoBis = me.KontoBis
						};
						// Added through the year's navigation collection, so these rows are saved
						// together with the year in the first SaveChanges.
						withBlock.SummenSaldenKonfigs.Add(tmpSums);
					}
				}
				// The year is saved first so that its ID is available for the child records below.
				DB.Wirtschaftsjahre.Add(Wirtschaftsjahr);
				DB.SaveChanges();
				// The foreign keys can only be set after the first save has produced the year's
				// ID.
				foreach (var m in konten)
					m.WirtschaftsjahrID = Wirtschaftsjahr.ID;
				foreach (var m in kontenBWA)
					m.WirtschaftsjahreID = Wirtschaftsjahr.ID;
				foreach (var m in kostenstellen)
					m.WirtschaftsjahrID = Wirtschaftsjahr.ID;
				DB.AddRange(konten);
				DB.AddRange(kontenBWA);
				DB.AddRange(kostenstellen);
				// A separate second save. If it fails, the year stored by the first save remains.
				DB.SaveChanges();
			}
			return true;
		}
		catch (Exception)
		{
			// Rethrows with the original stack trace; the caller has to handle the error.
			throw;
		}
	}

	#endregion
	private void OnYearChanged(int jahr)
	{
		// Without a year object nothing happens and CanSave stays false.
		if (Wirtschaftsjahr != null)
		{
			Wirtschaftsjahr.Bezeichnung = jahr.ToString();
			// YearDiff keeps the span in years. A period from July to the following June has
			// YearDiff 1, so Bis lands in jahr + 1.
			var YearDiff = Wirtschaftsjahr.Zeitraum.Von != null && Wirtschaftsjahr.Zeitraum.Bis != null ? Wirtschaftsjahr.Zeitraum.Bis.Value.Year - Wirtschaftsjahr.Zeitraum.Von.Value.Year : 0;
			// Month and day of the old Von and Bis are kept and only the year is replaced; a Bis
			// on the last day of its month stays on the last day of that month, and a day that
			// does not exist in the new year is moved to the month's last day; a
			// missing Von becomes 1 January and a missing Bis becomes 31 December.
			var vonMonat = Wirtschaftsjahr.Zeitraum.Von is null ? 1 : Wirtschaftsjahr.Zeitraum.Von.Value.Month;
			// A Von of 29 February moved into a non-leap year becomes 28 February.
			var vonTag = Wirtschaftsjahr.Zeitraum.Von is null ? 1 : Math.Min(Wirtschaftsjahr.Zeitraum.Von.Value.Day, DateTime.DaysInMonth(jahr, vonMonat));
			var bisMonat = Wirtschaftsjahr.Zeitraum.Bis is null ? 12 : Wirtschaftsjahr.Zeitraum.Bis.Value.Month;
			// Adding one day and landing on day 1 marks a month end. A Bis of 28 February moved
			// into a leap year therefore becomes 29 February, while a Bis of 15 March keeps day
			// 15.
			var bisTag = Wirtschaftsjahr.Zeitraum.Bis is null || Wirtschaftsjahr.Zeitraum.Bis.Value.AddDays(1).Day == 1 ? DateTime.DaysInMonth(jahr + YearDiff, bisMonat) : Wirtschaftsjahr.Zeitraum.Bis.Value.Day;
			Wirtschaftsjahr.Zeitraum = new ZeitraumType()
			{
				Von = new DateTime(jahr, vonMonat, vonTag),
				Bis = new DateTime(jahr + YearDiff, bisMonat, bisTag)
			};
			// Set without a change notification, since the setter raises none.
			CanSave = true;
		}
	}
}
