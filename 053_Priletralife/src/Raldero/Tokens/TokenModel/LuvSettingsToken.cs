/*
 * Exposes the settings of one performance and conduct appraisal as report placeholders. Data can't
 * be loaded here, so the settings object comes in through the two-argument constructor. Each
 * property wraps one field of that object in a new text, date, bool or enum token on every read.
 * Without settings, every token is built from null.
 */
using System;
using System.Threading.Tasks;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Raldero.Types.Enums;
using Raldero.Tokens;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Beschreibt die Konfiguration einer Leistungs- und Verhaltensbeurteilung.
/// </summary>
[Description("Hiermit können die Einstellungen zu einer Beurteilung aus Ziele und Kompetenzen abgerufen werden.")]
[Category("Dokumentation")]
[DataType("ZV-Einstellungen")]
public class LuvSettingsToken(
    Tokenizer tokenizer
) : TokenBase(tokenizer)
{
    /// <summary>
    /// Set only by the two-argument constructor. If only the primary constructor is used, it stays
    /// null and every property below yields a token built from null.
    /// </summary>
    private readonly Priletra.life.LuvSettings? LuvSettings;

    public LuvSettingsToken(
        Tokenizer tokenizer,
        Priletra.life.LuvSettings? settings
    ) : this(tokenizer)
    {
        LuvSettings = settings;
    }

    public override string PrimaryTokenname => "ZvLuvSettings";

    public override ReferenceType PrimaryKeyType { get; set; }

    public override bool SupportsLoadData => false;
    public override bool IsRootToken => false;

    /// <summary>
    /// Loading is not supported, in line with SupportsLoadData being false; values come only from
    /// the constructor argument.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
    {
        throw new NotSupportedException();
    }

    public override string ToString()
        => "Dieser Platzhalter muss erweitert werden.";

    [Description("Gibt die Bezeichnung der Zielvereinbarung an.")]
    public TextToken Bezeichnung
        => new(LuvSettings?.Bezeichnung);

    /// <summary>
    /// If the stored reason equals "Sonstiger Anlass" under ordinal comparison, the free-text
    /// SonstigerAnlass is shown instead. Any other value, null included, is passed through
    /// unchanged.
    /// </summary>
    [Description("Gibt den Anlasse für die Erstellung der Beurteilung an.")]
    public TextToken Anlass
        => new(string.CompareOrdinal(LuvSettings?.Anlass, "Sonstiger Anlass") == 0 ? LuvSettings?.SonstigerAnlass : LuvSettings?.Anlass);

    [Description("Gibt die Entscheidungsvorschlag an.")]
    public TextToken Vorschlag
        => new(LuvSettings?.Entscheidungsvorschlag);

    [Description("Gibt das Datum der Ausstellung der Beurteilung an.")]
    public DatumToken Ausstellungsdatum
        => new(LuvSettings?.Ausstellungsdatum, "d");

    [Description("Gibt das Datum der vorangegangenen Beurteilung an.")]
    public DatumToken VorgängerDatum
        => new(LuvSettings?.LuVDatum, "d");

    /// <summary>
    /// The date is shown only when the issued flag is exactly true. A false or null flag, or
    /// missing settings, gives a null date even if TnDatum holds a value.
    /// </summary>
    [Description("Gibt an, wann diese Dokument der Tn ausgehändigt wurde.")]
    public DatumToken DatumAusgehändigt
        => new(LuvSettings?.IsIssuedToTn != true ? (DateTime?)null : LuvSettings?.TnDatum, "d");

    /// <summary>
    /// Same rule as above: the discussion date is dropped unless IsDiscussedWithTn is true.
    /// </summary>
    [Description("Gibt an, wann diese Dokument mit der Tn besprochen wurde.")]
    public DatumToken DatumBesprochen
        => new(LuvSettings?.IsDiscussedWithTn != true ? (DateTime?)null : LuvSettings?.IsDiscussedWithTnDate, "d");

    /// <summary>
    /// Same rule: the signature date is dropped unless IsSignedFromTn is true.
    /// </summary>
    [Description("Gibt an, wann diese Dokument von der Tn unterschrieben wurde.")]
    public DatumToken DatumUnterschrift
        => new(LuvSettings?.IsSignedFromTn != true ? (DateTime?)null : LuvSettings?.IsSignedFromTnDate, "d");

    [Description("Gibt an, ob diese Dokument der Tn ausgehändigt wurde.")]
    public BoolToken TnAusgehändigt
        => new(LuvSettings?.IsIssuedToTn);

    [Description("Gibt an, ob diese Dokument mit der Tn besprochen wurde.")]
    public BoolToken TnBesprochen
        => new(LuvSettings?.IsDiscussedWithTn);

    [Description("Gibt an, ob diese Dokument von der Tn unterschrieben wurde.")]
    public BoolToken TnUnterschrieben
        => new(LuvSettings?.IsSignedFromTn);

    /// <summary>
    /// The stored value is cast to the nullable enum, so missing settings give a null enum value.
    /// </summary>
    [Description("Gibt an, wie diese Dokument übermittelt wird/wurde.")]
    public EnumToken<LuvVersandarten> Versandart
        => new((LuvVersandarten?)LuvSettings?.Versandart);

    [Description("Gibt an, inwiefern Einschätzung bzw. Förderbedarf ausgegeben werden.")]
    public EnumToken<EinschätzungFörderbedarfShowMode> ModusEF
        => new(LuvSettings?.EinschätzungFörderbedarfShowMode);
}
