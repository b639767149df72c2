/*
 * Holds one simulated participant: personal and address data plus participations, one of them
 * selected. Selecting a participation clears a participant-bound event on the owning page and
 * tells the page its data changed. It then loads that participation, or picks the first one when
 * the selection is not in Daten. NewEmawDaten adds a participation that carries values over from
 * the last one, and static helpers draw random AGH values.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.Mvvm;
using BelveNor.Services;
using System.Windows.Threading;
#pragma warning disable CS8618

namespace BelveNor.EmawSim.ViewModels;
/// <summary>
///     ViewModel für einen Teilnehmenden
/// </summary>
public class TeilnehmerViewModel : ViewModelBase
{
	#region Fields

	private static readonly Random Rnd = new();
	internal MassnahmePageViewModel MassnahmePageViewModel;
	public int Id;

	#endregion


	#region public/internal Properties and Indexers

	/// <summary>
	/// Shows the post box number instead of the street when Postfach is set.
	/// </summary>
	public string StrassePostfachNr => Postfach ? PostfachNr : Strasse;

	public Geschlecht? Geschlecht { get; set; }

	public ObservableCollection<EmawTeilnahmeViewModel> Daten
	{
		get => this.GetValue<ObservableCollection<EmawTeilnahmeViewModel>>();
		set => this.SetValue(value);
	}

	public bool? AllgemeinerTeilnehmer { get; set; }

	public string Name => $"{Nachname}, {Vorname}";

	public Rechtskreis? Rechtskreis { get; set; }

	public DateTime? Geburtsdatum { get; set; }

	/// <summary>The participant as the events name it (CoSachID of the selected participation, lower case).</summary>
	public string ReferenceId => SelectedData?.Refernr;

	/// <summary>The participant as the event view shows it: the XML of its latest event, or null.</summary>
	public string XmlStr => SelectedData?.Ereignisse.OrderByDescending(e => e.EreignisDatum).Select(e => e.GetXmlData()?.Element).FirstOrDefault(x => x is not null)?.ToString();

	public EmawTeilnahmeViewModel SelectedData
	{
		get => this.GetValue<EmawTeilnahmeViewModel>();
		set => this.SetValue(value, TeilnahmeChanged);
	}

	public string Geburtsname { get; set; }

	public string Hausnummer { get; set; }

	public string PostfachNr { get; set; }

	public string KundenNr { get; set; }

	public string SvNummer { get; set; }

	public string Nachname { get; set; }

	public string Vorname { get; set; }

	public string Strasse { get; set; }

	public string Telefon { get; set; }

	public bool Postfach { get; set; }

	public string Zusatz { get; set; }

	public string Mobil { get; set; }

	public string Email { get; set; }

	public string Fax { get; set; }

	public string Ort { get; set; }

	public string Plz { get; set; }

	#endregion
	#region public/internal Methods

	/// <summary>
	/// The chain of remainders yields 0..24; adding 10 and dividing by 10 gives 1.0..3.4. For
	/// example, a draw of 57 becomes 12 after % 45, stays 12, and gives (12 + 10) / 10 = 2.2.
	/// </summary>
	public static decimal Random_AGHMae() => Math.Round((decimal)(Rnd.NextInt64(80L) % 60L % 45L % 35L % 30L % 25L + 10L) / 10M * 4M, 1) / 4M;

	public static decimal Random_AGHStunden()
	{
		// Draws 14..30 in even steps; 14 becomes 15, and 22 becomes 22.5.
		var erg = Math.Max(15M, (7 + Rnd.Next(9)) * 2M);
		if (erg == 22M) erg += 0.5M;
		return erg;
	}

	public static decimal Random_AGHFahrkosten()
	{
		// Nine calls in ten return a second draw divided by 10, giving 0.0..99.9; the rest return
		// 0.
		if (Rnd.Next(1000) >= 100M) return Rnd.Next(1000) / 10M;
		return 0M;
	}

	#endregion
	#region Constructors

	public TeilnehmerViewModel(MassnahmePageViewModel massnahmePageViewModel)
	{
		using var _ = Log.Tracer(massnahmePageViewModel);
		MassnahmePageViewModel = massnahmePageViewModel;
	}

	#endregion
	internal EmawTeilnahmeViewModel NewEmawDaten(string auftrag) {
		using var _ = Log.Tracer(auftrag);
		// Each call gets a new CoSachID. Arbeitsamtsnummer takes the first three characters of
		// KundenNr, so a shorter or null number throws.
		return new EmawTeilnahmeViewModel(this, auftrag, MassnahmePageViewModel.Massnahme, Daten?.LastOrDefault()?.Ziel, new TeilnehmerEmawDaten {
			Kundendaten = new Priletra.life.data.ValueTypeClasses.KundeTyp
			{
				Name = Nachname,
				Vorname = Vorname,
				Geschlecht = (int?)Geschlecht,
				CoSachID = Guid.NewGuid(),
				Kundennummer = KundenNr,
				Arbeitsamtsnummer = KundenNr.Substring(0, 3)
			}
		}) {
			// Values of the last participation are carried over; for the three numbers, a random
			// value fills in when there is none.
			AghProgramm = Daten?.LastOrDefault()?.AghProgramm,
			AghWochenstunden = Daten?.LastOrDefault()?.AghWochenstunden ?? Random_AGHStunden(),
			AghMae = Daten?.LastOrDefault()?.AghMae ?? Random_AGHMae(),
			AghFahrkosten = Daten?.LastOrDefault()?.AghFahrkosten ?? Random_AGHFahrkosten()
		};
	}

	private void TeilnahmeChanged()
	{
		using var _ = Log.Tracer();
		// This is queued on the UI dispatcher, so it runs after the rest of this method.
		Application.Current.Dispatcher.BeginInvoke(() =>
		{
			if (!string.IsNullOrWhiteSpace(MassnahmePageViewModel.SelectedEreignis?.TnCoSachId))
			{
				MassnahmePageViewModel.SelectedEreignis = null;
			}

			MassnahmePageViewModel.TnDataChanged();
		});
		// Setting SelectedData here goes through the setter, which hands TeilnahmeChanged to
		// SetValue for the new entry.
		if (SelectedData == null || !Daten.Contains(SelectedData))
		{
			if (Daten.Any())
				SelectedData = Daten.FirstOrDefault();
		}
		else
			SelectedData.StartLoad();

	}
}
