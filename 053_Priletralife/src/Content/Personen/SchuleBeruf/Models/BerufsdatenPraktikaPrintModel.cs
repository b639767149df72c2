/*
 * Print model for one BerufsdatenPraktika entity: the base takes Zeitraum and Bemerkungen, and
 * only Bezeichnung is copied here, once, in the constructor.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class BerufsdatenPraktikaPrintModel : BerufsdatenPrintModelBase
{
    #region BerufsdatenPraktika

    public BerufsdatenPraktikaPrintModel(BerufsdatenPraktika DbPraktikum)
        : base(DbPraktikum.Zeitraum, DbPraktikum.Bemerkungen)
    {
        Bezeichnung = DbPraktikum.Bezeichnung;
    }

    public string Bezeichnung { get; }
    #endregion
}
