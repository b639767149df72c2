/*
 * Exposes one teaching-material line of an order as report placeholders, over an
 * AuftraegeLehrmittel entity supplied by a constructor. When the line is linked to a Lehrmittel
 * record, name and manufacturer come from that record, falling back to the line's own fields.
 * Ausgabe, BamfZugelassen, Schlüssel and Kategorie read only the linked record, so without a link
 * they yield null-backed tokens. Loading by key is not supported.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;

using AuftraegeLehrmittel = Priletra.life.data.EntityClasses.AuftraegeLehrmittel;

[DataType("Lehrmittel", "Lehrmittel", "Lehrmittel")]
[Description("Bietet Zugriff auf ein auftragsbezogenes Lehrmittel, wie z.B. ein Buch oder Software.")]
public class AuftragLehrmittelToken : TokenBase, ISupportsListToken
{
    #region GLOBALE VARIABLEN
    public AuftragLehrmittelToken(Tokenizer Tokenizer) : base(Tokenizer) { }
    /// <summary>
    /// With the Tokenizer-only constructor Data stays null; Art then throws, while the other
    /// placeholders receive null.
    /// </summary>
    public AuftragLehrmittelToken(Tokenizer Tokenizer, AuftraegeLehrmittel Data) : this(Tokenizer) => this.Data = Data;

    [DontShowInReport]
    public override string PrimaryTokenname => "AuftragLehrmittel";
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;
    [DontShowInReport]
    public override bool SupportsLoadData => false;
    [DontShowInReport]
    public override bool IsRootToken => false;

    AuftraegeLehrmittel? Data;
    #endregion

    #region Platzhalter
    [Description("Gibt an, wie viele Einheiten von diesem Lehrmittel benötigt werden.")]
    public ZahlToken<decimal> Anzahl => new(this.Data?.Anzahl);

    [Description("Gibt die Art des Lehrmittels an, z.B. Lernplattform.")]
    public EnumToken<Lehrmittelarten> Art => new(this.Tokenizer, (Lehrmittelarten)(this.Data?.Lehrmittel is null ? (this.Data?.Art)!.Value : 99));

    [Description("Gibt die Bemerkungen zum Lehrmittel aus.")]
    public TextToken Bemerkungen => new(this.Data?.Bemerkungen);

    [Description("Gibt den Namen des Lehrmittel aus.")]
    public TextToken Bezeichnung => new(this.Data?.Lehrmittel?.Bezeichnung ?? Data?.Bezeichnung);

    [Description("Gibt an, wie viel eine Einheit des Lehrmittels kostet.")]
    public ZahlToken<decimal> Einzelpreis => new(this.Data?.Einzelpreis);

    [Description("Gibt den Hersteller- bzw. Verlagsnamen aus.")]
    public TextToken Hersteller => new(this.Data?.Lehrmittel?.Hersteller ?? Data?.Hersteller);

    [Description("Gibt Notizen zum Lehrmittel aus.")]
    public TextToken Notiz => new(this.Data?.Notiz);

    [Description("Gibt die Ausgabe aus. Nur verfügbar bei BAMF-zugelassenen Lehrwerken (Codeliste 804).")]
    public TextToken Ausgabe => new(this.Data?.Lehrmittel?.Ausgabe);

    [Description("Gibt an, ob es sich bei diesem Lehrmittel um ein vom BAMF zugelassenes Lehrwerk handelt (Codeliste 804).")]
    public BoolToken BamfZugelassen => new(this.Data?.Lehrmittel?.InGe);

    [Description("Gibt den InGe-Schlüssel aus. Nur verfügbar bei BAMF-zugelassenen Lehrwerken (Codeliste 804).")]
    public ZahlToken<int> Schlüssel => new(this.Data?.Lehrmittel?.InGeSchlüssel);

    [Description("Gibt die Kategorie aus. Nur verfügbar bei BAMF-zugelassenen Lehrwerken (Codeliste 804).")]
    public TextToken Kategorie => new(this.Data?.Lehrmittel?.Kategorie);

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new(this.Tokenizer, this.Data?.TechDaten);
    #endregion

    #region STANDARDMETHODEN
    public override Task LoadData(object? PrimaryKey) => throw new NotSupportedException();
    /// <summary>
    /// Uses the line's own Anzahl and Bezeichnung, not the linked name that the Bezeichnung
    /// placeholder prefers; Anzahl 2 gives '2x ' followed by the name.
    /// </summary>
    public override string ToString() => $"{this.Data?.Anzahl}x {this.Data?.Bezeichnung}";
    #endregion

    #region ISupportsListToken
    public string GetListItemDisplayText() => this.ToString();
    #endregion
}
