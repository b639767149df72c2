/*
 * Print data for one task: its kind, an optional competence ID, a label and the task text.
 */
namespace Priletra.life.Ziele;

using Raldero.Types.Enums;

public class AufgabePrintModel(AufgabenArten Art, int? KompetenzId)
{
    public AufgabenArten Art { get; set; } = Art;

    public string Bezeichnung { get; set; }

    public string Aufgaben { get; set; }

    public int? KompetenzId { get; set; } = KompetenzId;
}
