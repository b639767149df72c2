/*
 * Holds a flat copy of one test result's name, category, date, value and verdict, taken from its
 * view model when built, for handing to the print output.
 */
using Priletra.life.Content.Doku.Testergebnisse.ViewModels;

namespace Priletra.life.Content.Doku.Testergebnisse.Models;

public class TestergebnisPrintModel {

	public TestergebnisPrintModel(ViewModels.TestergebnisViewModel item) {

		Bezeichnung = item.Bezeichnung;
		Kategorie = item.Kategorie;
			
		Datum = item.Datum;
		Testwert = item.Testwert;
		Testurteil = item.Testurteil;
	}

	public string? Bezeichnung { get; set; }

	public string? Kategorie { get; set; }

	public DateTime? Datum { get; set; }

	public double? Testwert { get; set; }

	public string? Testurteil { get; set; }
}
