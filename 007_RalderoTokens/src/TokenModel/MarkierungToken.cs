/*
 * Presents one EntryCategories record, a marker, to reports through text, enum, number and
 * technical-data tokens read from Entry. It can only be filled through its constructor:
 * SupportsLoadData is false and LoadData finishes at once without touching the key or Entry. A
 * marker that was never handed in therefore stays empty, and its properties wrap null.
 */
using Raldero.Types.Enums;
using Raldero.Types.Attributes;
using Raldero.Types.Helpers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;

namespace Raldero.Tokens.TokenModel;

[DataType("Markierung", "Markierungen")]
[Description("Hiermit können Daten zu Markierungen abgerufen werden.")]
public class MarkierungToken : EntityTokenBase<EntryCategories>
{
    public MarkierungToken()
    {
    }

    public MarkierungToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public MarkierungToken(Tokenizer tokenizer, EntryCategories? Data) : base(tokenizer, Data)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Mark";

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;


    [Description("Der Name der Markierung.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);


    [Description("Eine etwaige Beschreibung zur Markierung.")]
    public TextToken Beschreibung => new TextToken(Entry?.Beschreibung);


    [Description(
        "Die Farbe als Zeichenfolge. Diese kann in Auswertungsdefinitionen verwendet, muss aber konvertiert, werden. Verwenden Sie hierfür die Funktion ToColor() im Designer.")]
    public TextToken Farbe => new TextToken(Entry?.Farbe);

    
    [Description("Gibt an, wie die Nutzung vorgesehen ist.")]
    [DirectoryVisibility(true)]
    public EnumToken<CategoryNutzung> Nutzung => new EnumToken<CategoryNutzung>(Entry?.Nutzung);


    [Description("Die interne Identifikationsnummer des Eintrags.")]
    [DirectoryVisibility(true)]
    public override ZahlToken<int> Id => new ZahlToken<int>(Entry?.ID);


    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(true)]
    public override TechDatenToken DsInfo => new TechDatenToken(Entry?.TechDaten);

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    /// <summary>
    /// Unlike PlanungTnInhaltToken, this LoadData never throws, whatever the SuppressExceptions
    /// setting is.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
        => Task.CompletedTask;

    /// <summary>
    /// Used without a member, the token renders the marker's name, or null when no record is set.
    /// This differs from the entry tokens here, which throw in that case.
    /// </summary>
    public override string ToString()
        => Entry?.Bezeichnung;
}
