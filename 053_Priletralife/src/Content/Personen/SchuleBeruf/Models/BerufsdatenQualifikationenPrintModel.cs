/*
 * Print model for one BerufsdatenQualifikationen entity, built like the Praktika model: Zeitraum
 * and Bemerkungen go to the base, and Bezeichnung is copied once in the constructor.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class BerufsdatenQualifikationenPrintModel : BerufsdatenPrintModelBase
{
    #region BerufsdatenQualifikationen

    public BerufsdatenQualifikationenPrintModel(BerufsdatenQualifikationen DbQualifikation)
        : base(DbQualifikation.Zeitraum, DbQualifikation.Bemerkungen)
    {
        Bezeichnung = DbQualifikation.Bezeichnung;
    }

    public string Bezeichnung { get; }
    #endregion
}
