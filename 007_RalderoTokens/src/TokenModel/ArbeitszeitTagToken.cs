/*
 * Wraps one working-time day record as a report token and exposes its fields as sub-tokens. The
 * constructor stores the record and copies its weekday into the inherited Tag. Each property
 * builds a fresh token from the stored record on every read, and a missing record gives empty
 * tokens rather than an error. The token cannot load itself by key, so it has to be built around a
 * record that already exists.
 */
using Raldero.Types.Enums;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Arbeitszeittoken für einen einzelnen Tag.
/// </summary>
[DataType("Arbeitstag","Arbeitstage")]
public sealed class ArbeitszeitTagToken : WochentagToken
{
    #region members

    public ArbeitszeitTagToken() { }
    public ArbeitszeitTagToken(ArbeitszeitenTage Day) : this()
    {
        this.Day = Day;
        // A null record or a record without a weekday leaves Tag at the enum's default value.
        Tag = ((WochentagEnum?)Day?.Wochentag).GetValueOrDefault();
    }

    ArbeitszeitenTage Day;
        
    #endregion

    #region interface members

    [DontShowInReport]
    public override string PrimaryTokenname => "AzTag";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    #endregion
        
    [Description("Der Zeitraum.")]
    public ZeitraumToken Zeit => new(Day?.IstAusnahme == true ?Day?.AusnahmeZeit : Day?.Zeit, "t");

    [Description("")]
    public ZahlToken<int> Minuten => new (Day?.ZeitMin);

    [Description("Die Dauer der Pause.")]
    public ZahlToken<double> PauseDauer => new (Day?.PauseDauer);

    [Description("")]
    public EnumToken<ZeiterfassungPauseBuchungsarten> PauseBuchungsart => new (Day?.PauseBuchungsart);

    [Description("Der Wochentag der regelmäßigen Arbeitszeit.")]
    public EnumToken<WochentagEnum> Wochentag => new (this.Tag);

    [Description("Der Tag der Ausnahme.")]
    public DatumToken Datum => new (Tokenizer, Day?.Ausnahmedatum, "d");

    [Description("Der Tag der Ausnahme.")]
    public TextToken Bemerkung => new (Day?.Bemerkung);

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false,false)]
    public TechDatenToken DsInfo => new (Day?.TechDaten);

    /// <summary>
    /// This throws, which matches SupportsLoadData returning false.
    /// </summary>
    public override Task LoadData(object PrimaryKey) => throw new System.NotSupportedException();

    public override string ToString()
    {
        if (Day == null) return null;
        // Exception days start with the date and regular days with the weekday in its "Kurz" form,
        // then the from-to times.
        return Day?.IstAusnahme == true 
                   ? $"{Datum} {Zeit?.Von?.GetValue("t")}-{Zeit?.Bis?.GetValue("t")} Uhr" 
                   : $"{Wochentag.GetValue("Kurz")} {Zeit?.Von?.GetValue("t")}-{Zeit?.Bis?.GetValue("t")} Uhr";
    }
}
