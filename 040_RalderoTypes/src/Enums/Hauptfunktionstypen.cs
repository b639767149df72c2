using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums; 

/// <summary>
/// Kontofunktionstypen
/// </summary>
public enum Hauptfunktionstypen {
    ///<summary>
    /// <para>
    ///  <strong>kein Typ</strong><br/>
    ///</para>
    /// </summary>
    [Description("kein Typ"), Display(ShortName = "KT", Name = "kein Typ")]
    kein = 0,

    ///<summary>
    /// <para>
    /// <strong>Allgemeine Kontofunktion</strong><br/>
    /// </para>
    /// </summary>
    [Description("Allgemeine Kontofunktion"), Display(ShortName = "F", Name = "Allgemeine Kontofunktion")]
    F = 1,

    ///<summary>
    /// <para>
    /// <strong>Sammelkontofunktion</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sammelkontofunktion"), Display(ShortName = "S", Name = "Sammelkontofunktion")]
    S = 2,

    ///<summary>
    /// <para>
    /// <strong>Automatische Mehrwertsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Automatische Mehrwertsteuer"), Display(ShortName = "AM", Name = "Automatische Mehrwertsteuer")]
    AM = 3,

    ///<summary>
    /// <para>
    /// <strong>Automatische Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Automatische Vorsteuer"), Display(ShortName = "AV", Name = "Automatische Vorsteuer")]
    AV = 4,

    ///<summary>
    /// <para>
    /// <strong>Sammelkonto, automatische Mehrwertsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sammelkonto, automatische Mehrwertsteuer"), Display(ShortName = "SAM", Name = "Sammelkonto, automatische Mehrwertsteuer")]
    SAM = 5,

    ///<summary>
    /// <para>
    /// <strong>Sammelkonto, automatische Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sammelkonto, automatische Vorsteuer"), Display(ShortName = "SAV", Name = "Sammelkonto, automatische Vorsteuer")]
    SAV =
        6,
}
