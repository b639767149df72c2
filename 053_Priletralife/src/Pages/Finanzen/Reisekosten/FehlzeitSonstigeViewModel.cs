/*
 * Marks the shared absence view model as the other absence kind.
 */
using Priletra.life.Enumerations;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitSonstigeViewModel : FehlzeitViewModelBase
{
    public const Fehlzeitenarten Art = Fehlzeitenarten.Sonstige;
}
