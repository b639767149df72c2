/*
 * Copies a MedDatUntersuchungen entity's type, date, fitness, finding and recommendation into a
 * standalone object. The doctor's display name does not come from the entity; the caller passes it
 * in as a separate argument.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.MedDat.Models;

class UntersuchungPrintModel
{
	public UntersuchungPrintModel(MedDatUntersuchungen DbUntersuchung, string ArztAnzeigename)
	{
		Art = DbUntersuchung.Art;
		Datum = DbUntersuchung.Datum;
		Tauglichkeit = DbUntersuchung.Tauglichkeit;
		Befund = DbUntersuchung.Befund;
		Empfehlung = DbUntersuchung.Empfehlung;
		Arzt_Anzeigename = ArztAnzeigename;
	}

	public int Art { get; set; }

	public DateTime Datum { get; set; }

	public int? Tauglichkeit { get; set; }

	public string? Befund { get; set; }

	public string? Empfehlung { get; set; }

	public string? Arzt_Anzeigename { get; set; }
}
