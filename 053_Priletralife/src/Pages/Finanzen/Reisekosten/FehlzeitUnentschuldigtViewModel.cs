/*
 * Marks the shared absence view model as the unexcused absence kind.
 */
using Priletra.life.Enumerations;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitUnentschuldigtViewModel : FehlzeitViewModelBase
{
    public const Fehlzeitenarten Art = Fehlzeitenarten.Unentschuldigt;
}
