using Raldero.Types.Enums;
using Raldero.Types.Tokens;

namespace Raldero.Types;

/// <summary>
/// Fixed lookup data read by the token engine (Raldero.Tokens).
/// </summary>
public static class StaticData
{
    /// <summary>
    /// Fallback token renames, used by the Tokenizer when the server sends no dictionary.
    /// </summary>
    public static TokenCompatibilityDictionary TokenDictionary { get; } = new TokenCompatibilityDictionary();

    /// <summary>
    /// Exam code (as in PrüfungTypAttribute.PrüfungRegEx, without the p/w prefix) to its primary kind and its repeat kind.
    /// </summary>
    public static Dictionary<string, PrüfungsArtPaar> PrüfungsartenMapping { get; } = new Dictionary<string, PrüfungsArtPaar>
    {
        ["HSA"] = new PrüfungsArtPaar(Prüfungsarten.HSAPrüfung, Prüfungsarten.HSAPrüfungWdh),
        ["Probe"] = new PrüfungsArtPaar(Prüfungsarten.Probezeit),
        ["gAP1"] = new PrüfungsArtPaar(Prüfungsarten.AbschlussTeil1, Prüfungsarten.AbschlussTeil1Wdh),
        ["gAP2"] = new PrüfungsArtPaar(Prüfungsarten.AbschlussTeil2, Prüfungsarten.AbschlussTeil2Wdh),
        ["ZP"] = new PrüfungsArtPaar(Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungWdh),
        ["AP"] = new PrüfungsArtPaar(Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungWdh),
        ["GP"] = new PrüfungsArtPaar(Prüfungsarten.Gesellenprüfung, Prüfungsarten.GesellenprüfungWdh),
        ["DTZ"] = new PrüfungsArtPaar(Prüfungsarten.IntkDTZ),
        ["LiD"] = new PrüfungsArtPaar(Prüfungsarten.IntkLiD),
        ["sSP"] = new PrüfungsArtPaar(Prüfungsarten.SonstigeSchriftlich),
        ["mSP"] = new PrüfungsArtPaar(Prüfungsarten.SonstigeMündlich),
        ["SP"] = new PrüfungsArtPaar(Prüfungsarten.Sonstige),
    };
}
