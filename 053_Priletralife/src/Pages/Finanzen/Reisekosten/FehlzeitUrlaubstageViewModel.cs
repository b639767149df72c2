/*
 * Marks the shared absence view model as the holiday absence kind.
 */
using Priletra.life.Enumerations;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitUrlaubstageViewModel : FehlzeitViewModelBase
{
    public const Fehlzeitenarten Art = Fehlzeitenarten.UrlaubFerien;
}
