/*
 * Exposes one MassnahmeplanungTnSchritte record, a single step of a plan, as a token.
 * PlanungTnToken builds these tokens for its Inhalte list. The token cannot load by key, so its
 * content comes only from the record passed to the constructor.
 */
using Raldero.Tokens.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helpers;

namespace Raldero.Tokens.TokenModel;

[DataType("Inhalt zum Planungsschritt")]
[Description("Hiermit können Daten zu einzelnen Inhalten innerhalb eines methodisch-didaktischen Planungsschritts abrufen.")]
public class PlanungTnInhaltToken : EntryTokenBase<MassnahmeplanungTnSchritte>
{
    public PlanungTnInhaltToken()
    {
    }

    public PlanungTnInhaltToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public PlanungTnInhaltToken(Tokenizer tokenizer, MassnahmeplanungTnSchritte? Data) : base(tokenizer, Data)
    {
    }

    /// <summary>
    /// Unlike the other entry tokens here, the key type starts as Praktikum rather than the enum's
    /// default value.
    /// </summary>
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Praktikum;

    [DontShowInReport]
    public override string PrimaryTokenname => "PlanungTnS";

    /// <summary>
    /// The key is the owning MassnahmeplanungID, so all steps of one plan report the same key.
    /// </summary>
    public override long RequestPrimaryKey(MassnahmeplanungTnSchritte Entry)
        => Entry.MassnahmeplanungID;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;


    [Description("Beinhaltet das Thema.")]
    public TextToken Thema => new TextToken(Entry?.Thema);


    [Description("Beinhaltet eine Beschreibung des Abschnitts.")]
    public TextToken Inhalt => new TextToken(Entry?.Inhalt);


    [Description("Beinhaltet eine Beschreibung des Abschnitts.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");

    [Description("Gibt den aktuellen Status des Abschnitts an.")]
    public EnumToken<MassnahmePlanungStatus> Status => new EnumToken<MassnahmePlanungStatus>(Entry?.Status);


    /// <summary>
    /// Loading by key throws NotSupportedException unless the tokenizer suppresses exceptions. In
    /// that case it completes without changing Entry.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
        => Tokenizer.SuppressExceptions
            ? Task.CompletedTask
            : throw new NotSupportedException();

    /// <summary>
    /// Used without a member, the token renders the step's topic, or null when no record is set.
    /// </summary>
    public override string ToString()
        => Entry?.Thema;
}
