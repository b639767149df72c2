/*
 * Wraps an AwSummen record passed in at construction as a report token, exposing its day and hour
 * figures, each as a Month value and a matching All value, as number tokens. The token cannot
 * fetch data itself: SupportsLoadData is false and LoadData throws, so the record has to come in
 * through a constructor. ToString refuses to render, so a template has to name one of the
 * properties.
 */
using QL.Way.Client.Apps.LifeWay.ReportParser.Micro.Logic;
using Priletra.life.data.Persistence;
using Raldero.Types.Attributes;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

public class AwSumEntrySpecialToken : TokenBase
{
    /// <summary>
    /// Set only by the constructors that take an AwSummen; every property below reads it anew on
    /// each access.
    /// </summary>
    AwSummen Data;

    [DontShowInReport]
    public override string PrimaryTokenname => "SummeEintragAw";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }
    [DontShowInReport]
    public override bool SupportsLoadData => false;
    [DontShowInReport]
    public override bool IsRootToken => false;

    public AwSumEntrySpecialToken(Tokenizer? Tokenizer) : base(Tokenizer)
    {
    }

    public AwSumEntrySpecialToken(Tokenizer Tokenizer, AwSummen awSummen) : this(Tokenizer)
    {
        Data = awSummen;
    }

    public AwSumEntrySpecialToken(AwSummen awSummen)
    {
        Data = awSummen;
    }

    /// <summary>
    /// Each read builds a fresh ZahlToken from the current field value, so nothing is cached
    /// between reads.
    /// </summary>
    public ZahlToken<double> Tage => new ZahlToken<double>(Data.daysMonth);

    public ZahlToken<double> TageKum => new ZahlToken<double>(Data.daysAll);

    public ZahlToken<double> TageKumEnde => new ZahlToken<double>(Data.daysAllToEndMonth);

    public ZahlToken<double> AwStunden => new ZahlToken<double>(Data.anwesendStundenMonth);

    public ZahlToken<double> AwStundenKum => new ZahlToken<double>(Data.anwesendStundenAll);

    public ZahlToken<double> FehlStunden => new ZahlToken<double>(Data.fehlStundenMonth);

    public ZahlToken<double> FehlStundenKum => new ZahlToken<double>(Data.fehlStundenAll);

    public ZahlToken<double> PlanTage => new ZahlToken<double>(Data.planDaysMonth);

    public ZahlToken<double> PlanTageKum => new ZahlToken<double>(Data.PlanDaysAll);

    public ZahlToken<double> PlanTageKumEnde => new ZahlToken<double>(Data.PlanDaysAllToEndMonth);

    public ZahlToken<double> PlanStunden => new ZahlToken<double>(Data.planStundenMonth);

    public ZahlToken<double> PlanStundenKum => new ZahlToken<double>(Data.planStundenAll);

    public override Task LoadData(object PrimaryKey)
    {
        throw new NotSupportedException();
    }

    public override string? ToString()
    {
        // Returns null when suppression is switched on and throws otherwise; a null Tokenizer also
        // throws, because null == true is false.
        if (Tokenizer?.SuppressExceptions == true)
            return null;
        else
            throw new ArgumentException("Der Platzhalter Summe muss erweitert werden.");
    }
}
