/*
 * Holds an account range for one WjID and scales four-digit bounds to SachKontoLänge. For example,
 * 4000 becomes 400000 at length 6 and 400 at length 3.
 */
using System;
using Raldero.Components.Dialogs;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Resources;

namespace Priletra.life;

internal class SimpleSkrType
{
    public int WjID;

    public int KontoVon;

    public int KontoBis;

    public SimpleSkrType(int WjID, int SachKontoLänge, int KontoVon, int KontoBis)
    {
        this.WjID = WjID;
        this.KontoVon = (int)Math.Round((double)KontoVon * Math.Pow(10.0, SachKontoLänge - 4));
        this.KontoBis = (int)Math.Round((double)KontoBis * Math.Pow(10.0, SachKontoLänge - 4));
    }
}
