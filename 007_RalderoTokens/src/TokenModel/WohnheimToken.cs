/*
 * Presents the workshop-provider fields of a TeilnehmerInfos record as report tokens: an office
 * contact, file reference, period and clerk. Every value comes from the record passed to the
 * constructor; LoadData does nothing, so a token built with the Tokenizer-only constructor yields
 * null or empty values. The contact is loaded each time Institut is read, and ToString goes
 * through that same path.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Info zu unserem Wohnheimträger.
/// </summary>
[DataType("Wohnheim", "Wohnheime")]
[Description("Beinhaltet Angaben zum Wohnheim.")]
public class WohnheimToken : TokenBase
{
    private Priletra.life.data.EntityClasses.TeilnehmerInfos? Zusatzinfos;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

    public WohnheimToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public WohnheimToken(
        Tokenizer Tokenizer,
        Priletra.life.data.EntityClasses.TeilnehmerInfos Infos) : this(Tokenizer)
    {
        Zusatzinfos = Infos;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Wohnheim";

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Das Institut/Büro des Wohnheimbetreibers.
    /// </summary>
    [Description("Beinhaltet Adressangaben zum Wohnheimbetreiber.")]
    [LazyLoading]
    [IgnoreProperties]
    public KontaktToken? Institut {
        get {
            // If either the record or its provider ID is null, no contact is built and callers get
            // null.
            if (Zusatzinfos?.KostenträgerWohnheimID == null)
                return null;

            var x = new KontaktToken(Tokenizer);
            // Waits synchronously for the load; because nothing is cached, every read repeats the
            // lookup with a new KontaktToken.
            Task.Run(async () => await x.LoadData(Zusatzinfos.KostenträgerWohnheimID.Value)).Wait();
            return x;
        }
    }

    /// <summary>
    /// Das Aktenzeichen des Wohnheimbetreibers.
    /// </summary>
    [Description("Beinhaltet das Aktenzeichen.")]
    public TextToken Az => new(Zusatzinfos?.KostenträgerWohnheimAz);

    /// <summary>
    /// Gibt den Zeitraum der Wohnform an.
    /// </summary>
    [Description("Gibt den Zeitraum an.")]
    public ZeitraumToken Zeitraum => new(Zusatzinfos?.KostenträgerWohnheimZeitraum);

    /// <summary>
    /// Gibt den Bearbeiter des Wohnheimbetreibers an.
    /// </summary>
    [Description("Beinhaltet den Sachbearbeiter.")]
    public TextToken Sachbearbeiter => new(Zusatzinfos?.KostenträgerWohnheimSachbearbeiter);

    public override Task LoadData(object PrimaryKey)
    {
        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Reads Institut, so each call performs a contact load and returns null when no provider ID is
    /// set.
    /// </summary>
    public override string? ToString()
    {
        return Institut?.ToString();
    }
}
