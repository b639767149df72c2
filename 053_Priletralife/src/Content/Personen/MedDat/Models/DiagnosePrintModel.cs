/*
 * Copies Bezeichnung, Bemerkungen and Erkrankungsart from a MedDatDiagnosen entity into a
 * standalone object, keeping Erkrankungsart as an int.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.MedDat.Models;

class DiagnosePrintModel
{
	public DiagnosePrintModel(MedDatDiagnosen DbDiagnose)
	{
		Bezeichnung = DbDiagnose.Bezeichnung;
		Bemerkungen = DbDiagnose.Bemerkungen;
		Erkrankungsart = DbDiagnose.Erkrankungsart;
	}

	public string Bezeichnung { get; set; }

	public string? Bemerkungen { get; set; }

	public int Erkrankungsart { get; set; }
}
