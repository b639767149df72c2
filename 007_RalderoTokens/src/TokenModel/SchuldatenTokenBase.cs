/*
 * Supplies the fields shared by the general and vocational school tokens, all read from the Data
 * property that subclasses set after loading. When Data is null, each wrapper token gets a null
 * value instead of the getter failing. List display shows a record by its Bezeichnung.
 */
#region

using System.Threading.Tasks;

using Raldero.Tokens.Attributes;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

#endregion

namespace Raldero.Tokens.TokenModel;

[DataType("Akademischer Werdegang")]
[Category("Schule und Beruf")]
public abstract class SchuldatenTokenBase : TokenBase, ISupportsListToken
{
    [DontShowInReport] public override bool SupportsLoadData => true;

    [DontShowInReport] public override bool IsRootToken => false;

    /// <summary>
    /// Virtual and settable so subclasses can assign their concrete record. Subclasses also keep
    /// their own typed field alongside it.
    /// </summary>
    internal virtual Priletra.life.data.EntityClasses.SchuldatenBase Data { get; set; }

    [Description("Gibt das Abschlussdatum an.")]
    public DatumToken Abschlussdatum => new DatumToken(Tokenizer, Data?.Abschlussdatum);

    [Description("Beinhaltet Bemerkungen.")]
    public TextToken Bemerkungen => new TextToken(Data?.Bemerkungen);

    [Description("Beinhaltet den Namen.", new[] {"Bezeichnung"})]
    public TextToken Name => new TextToken(Data?.Bezeichnung);

    [Description("Gibt die ID an.")]
    public ZahlToken<int> Id => new ZahlToken<int>(Data?.ID);

    /// <summary>
    /// Stays empty when the record was loaded without its Schulabschluss navigation.
    /// </summary>
    [Description("Beinhaltet den Abschluss.")]
    public TextToken Abschluss => new TextToken(Data?.Schulabschluss?.Bezeichnung);

    [Description("Gibt den Status an.")]
    public EnumToken<AusbildungenStatus> Status => new EnumToken<AusbildungenStatus>(Data?.Status);

    [Description("Gibt den Zeitraum an.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Data?.Zeitraum);

    [Description("Beinhaltet das Institut.")]
    [IgnoreProperties]
    public KontaktToken Institut
    {
        get
        {
            // No institute ID means no contact token. Otherwise a new KontaktToken is created and
            // loaded on every access, with no caching, blocking until the load completes.
            if (Data?.InstitutID is null)
            {
                return null;
            }

            var prop = new KontaktToken(Tokenizer);

            Task.Run(async () => { await prop.LoadData(Data.InstitutID.Value).ConfigureAwait(false); }).Wait();

            return prop;
        }
    }

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new TechDatenToken(Data?.TechDaten);

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    protected SchuldatenTokenBase(Tokenizer Tokenizer) : base(Tokenizer) { }

    #region ISupportsListToken

    /// <summary>
    /// Same text as the Name field.
    /// </summary>
    public string GetListItemDisplayText() => Data?.Bezeichnung;

    #endregion
}
