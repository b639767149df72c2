/*
 * Marks the shared absence view model as the excused absence kind.
 */
using Priletra.life.Enumerations;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitEntschuldigtViewModel : FehlzeitViewModelBase
{
    public const Fehlzeitenarten Art = Fehlzeitenarten.Entschuldigt;
}
