/*
 * Presents the residential-home provider fields of a TeilnehmerInfos record as report tokens: an
 * office contact, file reference, period and clerk. Every value comes from the record passed to
 * the constructor; LoadData does nothing, so a token built with the Tokenizer-only constructor
 * yields null or empty values. The contact is loaded each time Institut is read, and ToString goes
 * through that same path.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Info zu unserer Werkstatt.
/// </summary>
[DataType("Werkstatt", "Werkstätten")]
[Description("Beinhaltet Angaben zur Werkstatt.")]
public class WerkstattToken : TokenBase
{
    private Priletra.life.data.EntityClasses.TeilnehmerInfos? Zusatzinfos;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

    public WerkstattToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public WerkstattToken(
        Tokenizer Tokenizer,
        Priletra.life.data.EntityClasses.TeilnehmerInfos Infos) : this(Tokenizer)
    {
        Zusatzinfos = Infos;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Werkstatt";

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    public override bool IsRootToken => false;

    /// <summary>
    /// Das Institut/Büro des Werkstattbetreibers.
    /// </summary>
    [Description("Beinhaltet Adressangaben zum Werkstattbetreiber.")]
    [LazyLoading]
    [IgnoreProperties]
    public KontaktToken? Institut {
        get {
            // A missing record or a missing provider ID gives null rather than an empty contact,
            // and ToString then also returns null.
            if (Zusatzinfos?.KostenträgerWerkstattID == null)
                return null;

            var x = new KontaktToken(Tokenizer);
            // Blocks until the contact has loaded; each read builds and loads a fresh
            // KontaktToken, since nothing is cached.
            Task.Run(async () => await x.LoadData(Zusatzinfos.KostenträgerWerkstattID.Value)).Wait();
            return x;
        }
    }

    /// <summary>
    /// Das Aktenzeichen des Werkstattbetreibers.
    /// </summary>
    [Description("Beinhaltet das Aktenzeichen.")]
    public TextToken Az => new(Zusatzinfos?.KostenträgerWerkstattAz);

    /// <summary>
    /// Zeitraum der Werkstattnutzung
    /// </summary>
    [Description("Gibt den Zeitraum der Werkstattnutzung.")]
    public ZeitraumToken Zeitraum => new(Zusatzinfos?.KostenträgerWerkstattZeitraum);

    /// <summary>
    /// Der Sachbearbeiter des Werkstattbetreibers.
    /// </summary>
    [Description("Beinhaltet den zuständigen Sachbearbeiter.")]
    public TextToken Sachbearbeiter => new(Zusatzinfos?.KostenträgerWerkstattSachbearbeiter);

    /// <summary>
    /// Nothing to load, because all values are read from the record given to the constructor.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
    {
        return Task.CompletedTask;
    }
    
    public override string? ToString()
    {
        return Institut?.ToString();
    }
}
