/*
 * Copies a MedDatImpfungen entity's name, dates and remarks into a standalone object.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.MedDat.Models;

class ImpfungPrintModel
{
	public ImpfungPrintModel(MedDatImpfungen DbImpfung)
	{
		Bezeichnung = DbImpfung.Bezeichnung;
		// A missing VerabreichtAm becomes default(DateTime), while SchutzBis stays nullable and
		// can remain null.
		VerabreichtAm = DbImpfung.VerabreichtAm.GetValueOrDefault();
		SchutzBis = DbImpfung.SchutzBis;
		Bemerkungen = DbImpfung.Bemerkungen;
	}

	public string Bezeichnung { get; set; }

	public DateTime VerabreichtAm { get; set; }

	public DateTime? SchutzBis { get; set; }

	public string? Bemerkungen { get; set; }
}
