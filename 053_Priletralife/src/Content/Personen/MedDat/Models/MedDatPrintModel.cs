/*
 * Gathers one MedDat entity's scalar fields and ready-made arrays of examination, vaccination and
 * diagnosis models into a single object. The constructor copies the scalars and stores the three
 * arrays as passed, so the caller builds the child models first and the arrays are shared with the
 * caller, not copied.
 */
namespace Priletra.life.Content.Personen.MedDat.Models;

internal class MedDatPrintModel
{
	public MedDatPrintModel(Priletra.life.data.EntityClasses.MedDat DbMedDat, UntersuchungPrintModel[] Untersuchungen, ImpfungPrintModel[] Impfungen, DiagnosePrintModel[] Diagnosen)
	{
		Gewicht = DbMedDat.Gewicht;
		Größe = DbMedDat.Größe;
		Blutgruppe = DbMedDat.Blutgruppe;
		Belastbarkeit = DbMedDat.Belastbarkeit;
		Bemerkungen = DbMedDat.Bemerkungen;
		Besonderheiten = DbMedDat.Besonderheiten;
		this.Untersuchungen = Untersuchungen;
		this.Impfungen = Impfungen;
		this.Diagnosen = Diagnosen;
	}

	public double? Gewicht { get; set; }

	public double? Größe { get; set; }

	public string? Blutgruppe { get; set; }

	public string? Belastbarkeit { get; set; }

	public string? Bemerkungen { get; set; }

	public string? Besonderheiten { get; set; }

	public UntersuchungPrintModel[] Untersuchungen { get; set; }

	public ImpfungPrintModel[] Impfungen { get; set; }

	public DiagnosePrintModel[] Diagnosen { get; set; }
}
