/*
 * Shared base of the vocational print models: the constructor splits the Zeitraum into nullable
 * Von and Bis dates and keeps Bemerkungen, all read-only afterwards.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class BerufsdatenPrintModelBase
{
    #region Zeitraum
    public BerufsdatenPrintModelBase(ZeitraumType zeitraum, String bemerkungen)
    {
        Zeitraum_Von = zeitraum.Von;

        Zeitraum_Bis = zeitraum.Bis;

        Bemerkungen = bemerkungen;

    }

    public string Bemerkungen { get; }

    public DateTime? Zeitraum_Von { get; }

    public DateTime? Zeitraum_Bis { get; }

    #endregion Zeitraum
}
