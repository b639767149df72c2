/*
 * Marks the shared absence view model as the sick absence kind.
 */
using Priletra.life.Enumerations;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitKrankViewModel : FehlzeitViewModelBase
{
    public const Fehlzeitenarten Art = Fehlzeitenarten.Krank;
}
