/*
 * Print snapshot of a planning step, taking its values from a PlanungsschrittViewModel once at
 * construction, so later reassignments of the view model's properties are not reflected.
 */
using Raldero.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using MassnahmePlanungStatus = Raldero.Types.Enums.MassnahmePlanungStatus;
using Sichtbarkeit = Raldero.Types.Enums.Sichtbarkeit;

namespace Priletra.life.Content.Ziele;

public class PlanungsschrittPrintModel
{
	public PlanungsschrittPrintModel(PlanungsschrittViewModel item)
	{
		Sichtbarkeit = item.Sichtbarkeit;
		ErledigungProzent = item.ErledigungProzent;
		Zeitraum = item.Zeitraum;
		Status = item.Status;
		Thema = item.Thema;
		Inhalt = item.Inhalt;
		Methoden = item.Methoden;
		LuvSichtbar = item.LuvSichtbar;
		Bemerkungen = item.Bemerkungen;
	}

	public Sichtbarkeit Sichtbarkeit { get; set; }

	public decimal ErledigungProzent { get; set; }

	public ZeitraumType Zeitraum { get; set; }

	public MassnahmePlanungStatus Status { get; set; }

	/// <summary>
	/// Computed on every read from Status via its display name, so setting Status here also changes
	/// the printed text.
	/// </summary>
	public string StatusAnzeige => EnumHelper<MassnahmePlanungStatus>.GetDisplayName(Status);

	public string? Thema { get; set; }

	public string? Inhalt { get; set; }

	public string? Methoden { get; set; }

	public bool LuvSichtbar { get; set; }

	public string? Bemerkungen { get; set; }
}
