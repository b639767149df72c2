/*
 * Data holder for one Abschnitt entry: Id, Bezeichnung, two pairs of nullable DateTime bounds
 * (Zeitraum and RealZeitraum) and a Status string, all set only through object initializers.
 */
using System;
using Priletra.life.Extensions;
using Priletra.life.Framework;
using Priletra.life.Integration.UI.Properties;

namespace Priletra.life.Managers.Data.Models;

public class AbschnittEintrag
{
    public int Id { get; init; }
    public string Bezeichnung { get; init; }
    public DateTime? AbschnittZeitraumVon { get; init; }
    public DateTime? AbschnittZeitraumBis { get; init; }
    public DateTime? AbschnittRealZeitraumVon { get; init; }
    public DateTime? AbschnittRealZeitraumBis { get; init; }
    public string Status { get; init; }
}
