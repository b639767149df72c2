/*
 * Presents a person's health insurance data, read from the PersonenInfos given to the constructor,
 * as placeholders for the insurance card, care claims, care level and co-payment exemptions. The
 * token loads nothing itself: LoadData is a no-op, and every flag and period property wraps the
 * matching Kk field, or null when Infos is absent. Only Institut reaches further, loading a
 * KontaktToken for KrankenkasseID on first read and keeping it in institutToken.
 */
using Priletra.life.data.EntityClasses;
using Priletra.Resources.Library21042015;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
///     Token-Klasse für Eigenschaften der Krankenkasse
/// </summary>
[DataType("Krankenkasse", "Krankenkassen")]
[Description("Die zuständige Krankenkasse (KK).")]
public class KrankenkasseToken : TokenBase
{
    private readonly PersonenInfos Infos;
    /// <summary>
    /// Cache for Institut, replaced when its key no longer matches KrankenkasseID.
    /// </summary>
    private KontaktToken institutToken;

    public KrankenkasseToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public KrankenkasseToken(Tokenizer Tokenizer, PersonenInfos Infos) : this(Tokenizer)
    {
        this.Infos = Infos;
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

    [DontShowInReport]
    public override string PrimaryTokenname => "KK";

    [DontShowInReport] public override bool SupportsLoadData => false;
    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Die Adressdaten der Krankenkasse.", "KK")]
    [LazyLoading]
    [IgnoreProperties(true)]
    public KontaktToken Institut
    {
        get
        {
            if (Infos?.KrankenkasseID == null)
                return null;

            // Reuses the cached token only while its key equals the current id. For example,
            // KrankenkasseID 42 is loaded once, and later reads return that same token until the
            // id changes.
            if (institutToken != null)
                if (institutToken.PrimaryKeyInt == Infos.KrankenkasseID.Value)
                    return institutToken;

            institutToken = new KontaktToken(Tokenizer);
            // Blocks the calling thread until the contact is loaded, because the getter is
            // synchronous. A failure inside LoadData surfaces from Wait as an AggregateException.
            Task.Run(async () => { await institutToken.LoadData(Infos.KrankenkasseID.Value); }).Wait();

            return institutToken;
        }
    }

    [Description("Gibt an, ob die Person Anspruch auf Leistungen der Pflegekasse hat.")]
    public BoolToken AnspruchLeistungPflegekasse
        => new(Infos?.KkAnspruchLeistungPflegekasse);

    [Description("Gibt den Zeitraum für die Leistungen der Pflegekasse an.")]
    public ZeitraumToken AnspruchLeistungPflegekasseZeitraum
        => new(Infos?.KkAnspruchLeistungPflegekasseZeitraum);

    [Description("Gibt an, bis wann die Versichertenkarte gültig ist.")]
    public DatumToken GueltigBis
        => new(Tokenizer, Infos?.KkGueltigBis);

    [Description("Beinhaltet die Mitgliedsnummer der Krankenkasse der Person.")]
    public TextToken MitgliedsNr
        => new(Infos?.KkMitgliedsNr);

    [Description("Gibt den Pflegegrad der Person an.")]
    public EnumToken<Pflegegrad> Pflegegrad
        => new(Infos?.KkPflegestufe);

    [Description("Gibt den Krankversicherungsstatus der Person an.")]
    public EnumToken<KrankenkasseStatus> Status
        => new(Infos?.KkStatus);

    [Description("Gibt an, ob eine Zuzahlungsbefreiung (Zb) vorliegt.")]
    public BoolToken Zuzahlungsbefreiung
        => new(Infos?.KkZuzahlungsbefreiung);

    [Description("Gibt an, ob die Zuzahlungsbefreiung für Medikamente gilt.")]
    public BoolToken ZbMedikamente
        => new(Infos?.KkZuzahlungsbefreiungMedikamente);

    [Description("Gibt an, ob die Zuzahlungsbefreiung für den Krankentransport gilt.")]
    public BoolToken ZbTransport
        => new(Infos?.KkZuzahlungsbefreiungTransport);

    [Description("Gibt an, wie lange die Zuzahlungsbefreiung gültig ist.")]
    public ZeitraumToken ZbZeitraum
        => new(Infos?.KkZuzahlungsbefreiungZeitraum);

    public override Task LoadData(object PrimaryKey)
    {
        return Task.CompletedTask;
    }

    public override string ToString()
    {
        // Reading Institut here can trigger the contact load. Without a KrankenkasseID the text is
        // null.
        return Institut?.ToString();
    }
}
