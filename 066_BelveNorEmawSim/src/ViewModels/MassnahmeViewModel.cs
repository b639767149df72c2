/*
 * Wraps one measure with its provider and procedure branch, and builds caption, tooltip and number
 * text from them. It also keeps contact and AGH data plus an optional simulated current day.
 * Equality rests on the two CoSachIDs and Verfahrenszweig. OpenMassnahme navigates to this
 * measure's page.
 */
using System;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BelveNor.EmawSim.PageParameter;
using System.Collections.Generic;
using System.Windows;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services;
using Raldero.Infrastructure.Extensions;
using BelveNor.Mvvm;
using System.Threading.Tasks;
using Priletra.Resources;

namespace BelveNor.EmawSim.ViewModels;
/// <summary>
///     ViewModel für eine Maßnahme im Maßnahmenbestand
/// </summary>
public class MassnahmeViewModel : ViewModelBase
{
	#region Fields

	public static List<string> UsedSimNr;
	public static int NextSimNr;
	private static readonly Random Rnd = new Random();
	private string _AuftragName;

	#endregion


	#region public/internal Properties and Indexers

	/// <summary>
	/// Lines are tab-aligned; the Zusatz, Los, lfd. Nr and Vergabe lines appear only when those
	/// values are set.
	/// </summary>
	public string ToolTip =>
		$"Träger:\t\t{Träger.Bezeichnung.Name}" +
		(string.IsNullOrWhiteSpace(Träger.Bezeichnung.Zusatz) ? "" : $"\n\t\t{Träger.Bezeichnung.Zusatz}") +
		$"\nTRF:\t\t{Träger.Traegernummer}" +
		$"\nTn-COSACHID:\t{Träger.CoSachID}" +
		$"\nMRF:\t\t{Massnahme.Massnahmenummer.ToString(MrfFormat.Mit2stelligemJahr)}/{Verfahrenszweig}" +
		$"\nMn-COSACHID:\t{Massnahme.CoSachID}" +
		(Massnahme.LosNr == null
			? ""
			: $"\nLos-Nr.:\t\t{Massnahme.LosNr}" + (Massnahme.LosLfdNr == null ? "" : $"\tlfd. Nr:\t{Massnahme.LosLfdNr}")) +
		(string.IsNullOrWhiteSpace(Massnahme.VergabeNr) ? "" : "\nVergabe-Nr.:\t" + Massnahme.VergabeNr);

	public string Caption =>
		Massnahme.Bezeichnung + " " + Massnahme.Massnahmenummer.ToString(MrfFormat.Mit2stelligemJahr) + "/" +
		Verfahrenszweig;

	public Geschlecht? AghTtGeschlecht { get; set; }

	public bool IsSimulatorCreated { get; set; }

	public string AghTtNachname { get; set; }

	public string AghTtTelefon { get; set; }

	public string AghTtVorname { get; set; }

	public MassnahmeTyp Massnahme { get; }

	public string Verfahrenszweig { get; }

	public string AghTtMobil { get; set; }

	public string AghTtMail { get; set; }

	public string AghTtOrg { get; set; }

	public string AghTtFax { get; set; }

	public decimal AghMkp { get; set; }

	public DateTime? Von { get; set; }

	public DateTime? Bis { get; set; }

	public bool UseSimulatedCurrentDay
	{
		get => GetValue<bool>();
		set
		{
			SetValue(value);
			// CurrentDay depends on this flag, so bindings to it must refresh as well.
			RaisePropertyChanged("CurrentDay");
		}
	}

	public TraegerTyp Träger { get; }

	public string Typ { get; set; }

	public int SimNr { get; set; }

	public int Id { get; set; }

	public string AuftragName
	{
		// With no name set, falls back to the measure's Bezeichnung plus a fixed note.
		get => string.IsNullOrWhiteSpace(_AuftragName) ? Massnahme.Bezeichnung + " (keine Maßnahme im Bestand)" : _AuftragName;
		set => _AuftragName = value;
	}

	public DateTime CurrentDay
	{
		// Returns the stored day only while simulation is on and a day later than MinValue is
		// stored; otherwise it returns today. The setter ignores writes while simulation is off.
		get => UseSimulatedCurrentDay && GetValue<DateTime>() > DateTime.MinValue ? GetValue<DateTime>() : DateTime.Today;
		set
		{
			if (UseSimulatedCurrentDay) SetValue(value);
		}
	}
	#endregion
	#region public/internal Methods

	/// <summary>
	/// NextInt64(90) gives 0..89. Adding 30 gives 30..119, and times 30 over 10 gives 90..357 in
	/// steps of 3; for example 10 gives 40 * 3 = 120.
	/// </summary>
	public static decimal Random_AGHMkp() => 30M * ((decimal)Rnd.NextInt64(90L) + 30L) / 10M;

	#endregion
	#region Constructors

	public MassnahmeViewModel(TraegerTyp Träger, MassnahmeTyp Massnahme, string Verfahrenszweig)
	{
		this.Träger = Träger;
		this.Massnahme = Massnahme;
		this.Verfahrenszweig = Verfahrenszweig;
	}

	#endregion
	/// <summary>
	/// Example: AANr 12, LfdNr 345, Quelle null, Jahr 5 and Verfahrenszweig "A" give "012/345/1/05
	/// VZ: A". A null AANr or Jahr leaves its part empty.
	/// </summary>
	public string GetNummerWithVz() => $"{Massnahme.Massnahmenummer.AANr?.ToString("000")}" +
										$"/{Massnahme.Massnahmenummer.LfdNr}" +
										$"/{Massnahme.Massnahmenummer.Quelle ?? 1}" +
										$"/{Massnahme.Massnahmenummer.Jahr?.ToString("00")}" +
										$" VZ: {Verfahrenszweig}";

	/// <summary>
	/// Reads the stored value directly, without the fallback to today that CurrentDay applies.
	/// </summary>
	public DateTime GetCurrentDay() => GetValue<DateTime>("CurrentDay");

	public async Task OpenMassnahme()
	{
		using var _ = Log.Tracer();

		await EmawSimModule.Instance.NavigationService.NavigateTo(new MassnahmeParameter(this),
			NavigationKind.SingleInstance);
	}

	public void SetCurrentDay(DateTime NewDay)
	{
		// Only moves the stored day forward, and writes even while simulation is off, unlike the
		// CurrentDay setter.
		if (NewDay > GetCurrentDay()) SetValue(NewDay, "CurrentDay");
	}

	/// <summary>
	/// Uses the same three values as Equals, so equal instances hash alike.
	/// </summary>
	public override int GetHashCode() => Träger.CoSachID.GetHashCode() + Massnahme.CoSachID.GetHashCode() + Verfahrenszweig.GetHashCode();

	public override string ToString() => $"MassnahmeViewModel[{Massnahme.Bezeichnung} {GetNummerWithVz()}]";

	public override bool Equals(object Obj) =>
		Obj is MassnahmeViewModel VM &&
		VM.Träger.CoSachID.Equals(Träger.CoSachID) &&
		VM.Massnahme.CoSachID.Equals(Massnahme.CoSachID) &&
		VM.Verfahrenszweig.Equals(Verfahrenszweig);
}
