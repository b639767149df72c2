/*
 * Exposes an order type record as report placeholders. The record comes either with the
 * constructor, which also sets PrimaryKey from its ID, or from LoadData through a fresh data
 * context. Each placeholder reads the record through null propagation, so a missing record yields
 * null-backed tokens.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

using AuftraegeTypen = Priletra.life.data.EntityClasses.AuftraegeTypen;

[DataType("Auftragstyp", "Auftragstypen")]
[Description("Hiermit können Sie Daten zum Typ des Auftrags abrufen.")]
public class AuftragTypToken : TokenBase
{
    #region GLOBALE VARIABLEN
    public AuftragTypToken(Tokenizer Tokenizer) : base(Tokenizer) { }
    public AuftragTypToken(Tokenizer Tokenizer, AuftraegeTypen AuftragTyp) : this(Tokenizer)
    {
        // Keeps PrimaryKey consistent with the wrapped record, as LoadData does.
        this.PrimaryKey = AuftragTyp.ID;
        this.Data = AuftragTyp;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Auftragtyp";
    [DontShowInReport]
    public override bool IsRootToken => false;
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }
    [DontShowInReport]
    public override bool SupportsLoadData => true;

    AuftraegeTypen? Data;
    #endregion

    #region Platzhalter
    [Description("Gibt den vollständigen Namen des Auftragstypen aus.")]
    public TextToken Bezeichnung => new(this.Data?.Bezeichnung);

    [Description("Gibt die gesetzliche Grundlage des Auftragstypen aus.")]
    public TextToken GesetzlicheGrundlage => new(this.Data?.GesetzlicheGrundlage);

    [Description("Gibt die Kurzform des Auftragstypen aus.")]
    public TextToken Kürzel => new(this.Data?.KürzelAnzeige);

    [Description("Gibt den Namen der Start-LuV bei diesem Auftragstypen aus.")]
    public TextToken KurznameStartLuV => new(this.Data?.KurznameStartLuV);

    [Description("Gibt den Namen der Verlauf-LuV bei diesem Auftragstypen aus.")]
    public TextToken KurznameVerlaufLuV => new(this.Data?.KurznameVerlaufLuV);

    [Description("Gibt den Namen der Abschluss-LuV bei diesem Auftragstypen aus.")]
    public TextToken KurznameAbschlussLuV => new(this.Data?.KurznameAbschlussLuV);

    [Description("Gibt das Teilverfahren (BA; ehemals Verfahrenszweig) an.")]
    public TextToken Tv => new(this.Data?.Verfahrenszweig);

    [Description("Gibt an, ob dieser Maßnahmetyp standardmäßig EMAW unterstützt. Dies bedeutet nicht zwangsläufig, dass beim Auftrag auch EMAW aktiviert ist.")]
    public BoolToken EMAW => new(this.Data?.EmawUnterstuetzung);

    [Description("Gibt an, ob dieser Kurstyp standardmäßig Die InGe-Schnittstelle (BAMF) unterstützt.")]
    public BoolToken InGe => new(this.Data?.InGeUnterstuetzung);
    #endregion

    #region STANDARDMETHODEN
    public override async Task LoadData(object? PrimaryKey)
    {
        // PrimaryKey is set before the query, so it keeps the requested key even when no row is
        // found.
        this.PrimaryKey = PrimaryKey;
        // The context is disposed when the method returns; AsNoTracking keeps the loaded entity
        // from being tracked by it.
        await using var db = Tokenizer.NewDataContext();
        // The key must be a boxed int, because unboxing other types to int fails; no match leaves
        // Data null, and more than one match throws.
        this.Data = await db.AuftraegeTypen.AsNoTracking().SingleOrDefaultAsync(x => x.ID == (int)PrimaryKey!);
    }

    /// <summary>
    /// Returns the same short form as Kürzel, or null without a record.
    /// </summary>
    public override string? ToString() => this.Data?.KürzelAnzeige;
    #endregion
}
