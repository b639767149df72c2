/*
 * Provides tokens for billing items and for the voucher fields of each item. TnAbrItemToken<T>
 * holds a sequence of TnAvgsItemToken or TnBgsItemToken items. GetValue(Status) keeps the items
 * whose status matches and returns them as a ListToken. The parameterless GetValue picks the item
 * whose Id number equals the voucher ID of a Leistung loaded through LoadData, and otherwise the
 * first item. TnAbrItemTokenBase<T> wraps one AbrechnungItemBase and loads the issuing contact and
 * contact person tokens on demand, caching each by ID. The non-generic base marks items as not
 * loadable and supplies their list display text.
 */
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;

namespace Raldero.Tokens.TokenModel;

[DataType("Abrechnungselement", "Abrechnungselemente")]
[Category("Abrechnungen")]
public class TnAbrItemToken<T>(Tokenizer Tokenizer) : TokenBase(Tokenizer), IStringParameter1<ListToken<T>>
where T : TnAbrItemTokenBase
{
    /// <summary>
    /// The primary constructor leaves data null, so GetValueAsEntity returns null and GetValue
    /// returns an empty list.
    /// </summary>
    public TnAbrItemToken(Tokenizer Tokenizer, IEnumerable<T> Data) : this(Tokenizer) => this.data = Data;

    private IEnumerable<T> data;

    [DontShowInReport]
    public override string PrimaryTokenname => "AbrElemente";


    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Leistung;

    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Set by LoadData; while null, the parameterless GetValue falls back to the first item.
    /// </summary>
    private Leistungen contextLeistung; 

    public IEnumerable<T> GetValueAsEntity(string Status)
    {
        // Null or empty data gives null, not an empty sequence.
        if (data is null || !data.Any())
            return null;


        // The item kind is read from the first element only, and the status is parsed only into
        // that kind's enum.
        var isAvg = data.First() is TnAvgsItemToken;
        var isBgs = data.First() is TnBgsItemToken;
        // A null or empty Status leaves both parsed values null, so it is rejected below like an
        // unknown name.
        var statusAvgs = !string.IsNullOrEmpty(Status) && isAvg ? ParseStatus<AvgsItem.ItemState>(Status.Trim()) : null;
        var statusBgs = !string.IsNullOrEmpty(Status) && isBgs ? ParseStatus<BgsItem.ItemState>(Status.Trim()) : null;

        // Also reached when the first item is neither kind, since then neither status is parsed.
        if (statusAvgs is null && statusBgs is null)
        {
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentException($"Der Status \"{Status}\" ist fehlerhaft.");
        }

        var result = new List<T>();
        // Items matching neither case are skipped, so a valid status with no matching items gives
        // an empty list.
        foreach (var item in data)
        {
            switch (item)
            {
                case TnAvgsItemToken a when a.Status.Value == statusAvgs:
                    result.Add(item);
                    continue;
                case TnBgsItemToken a when a.Status.Value == statusBgs:
                    result.Add(item);
                    continue;
            }
        }
        return result;
    }

    /// <summary>
    /// Tries the full name first and then the short name; when both fail, null is returned.
    /// </summary>
    private TEnum? ParseStatus<TEnum>(string Status) where TEnum : struct, Enum
    {
        TEnum result;
        try
        {
            result = EnumHelper<TEnum>.GetFromName(Status);
        }
        catch
        {
            try
            {
                result = EnumHelper<TEnum>.GetFromShortName(Status);
            }
            catch
            {
                return null;
            }
        }

        return result;
    }

    /// <summary>
    /// With a loaded Leistung, data must be set. SingleOrDefault throws if more than one item has
    /// the voucher ID, and it returns null if none has it. Without a Leistung, a null data gives
    /// null.
    /// </summary>
    object IStringParameter0.GetValue()
    {
        if (contextLeistung is not null)
            return data.SingleOrDefault(x => x is TnAvgsItemToken t1 && contextLeistung.EnhancedProps.GutscheinId == t1.Id.Number
                                          || x is TnBgsItemToken t2 && contextLeistung.EnhancedProps.GutscheinId == t2.Id.Number
                                        );
        else
            return data?.FirstOrDefault();
    }

    /// <summary>
    /// Any null result, whether from missing data or from a rejected status under suppression,
    /// becomes an empty ListToken.
    /// </summary>
    public ListToken<T> GetValue(string Status)
    {
        var data = GetValueAsEntity(Status);

        if (data is not null)
        {
            return new(Tokenizer, data.ToArray());
        }
        else
            return new(Tokenizer);
    }

    /// <summary>
    /// Keys that are not an int, or that are zero, are ignored and keep any earlier Leistung.
    /// Single throws if no Leistung has the key. The entity is kept after its context is disposed.
    /// </summary>
    public override async Task LoadData(object PrimaryKey)
    {
        if (PrimaryKey is not int key || key == 0)
            return;

        await using var cdb = Raldero.Tokens.Tokenizer.NewDataContext();

        contextLeistung = (cdb.Leistungen.Single(x => x.ID == key));
    }

    /// <summary>
    /// This token has no text of its own; a status or list number must be given, so it throws
    /// unless exceptions are suppressed.
    /// </summary>
    public override string ToString()
    {
        if (Tokenizer?.SuppressExceptions == true)
            return null;
        throw new ArgumentException("Der beim Platzhalter für Abrechnungselemente müssen der Status oder die Listennummer angegeben werden.") ;
    }
}

[DataType("Abrechnungselement", "Abrechnungselemente")]
public abstract class TnAbrItemTokenBase<T>(Tokenizer Tokenizer) : TnAbrItemTokenBase(Tokenizer)
    where T : AbrechnungItemBase
{ 
    internal T data;
    /// <summary>
    /// These hold the last loaded contact tokens and are reused only while their key still equals
    /// the item's ID.
    /// </summary>
    private KontaktToken rm;
    private AnsprechpartnerToken rn;

    protected TnAbrItemTokenBase(Tokenizer Tokenizer, T item) : this(Tokenizer)
    {
        this.data = item;
    }

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Die interne Identifikationsnummer des Gutscheins.")]
    public GuidToken Id => new(data?.Id);

    [Description("Die Seriennummer des Gutscheins.")]
    public TextToken Seriennummer => new(data?.Seriennummer);

    [Description("Die Bezeichnung des Gutscheins.")]
    public TextToken Bezeichnung => new(data?.Bezeichnung);

    [Description("Die gesetzliche Grundlage des Gutscheins.")]
    public TextToken GesetzlGrundlage => new(data?.GesetzlicheGrundlage);

    [Description("Gibt an, ob der Gutschein genehmigungspflichtig ist oder nicht.")]
    public BoolToken Genehmigungspflichtig => new(data?.Genehmigungspflichtig);

    [Description("Das Ausstellungsdatum des Gutscheins.")]
    public DatumToken Datum => new(Tokenizer, data?.Ausstellungsdatum, "d");

    [Description("Die Durchführungsdauer der Gutscheininhalte.")]
    public RelativerZeitraumToken DfDauer => new(data?.DfDauer, "N2");

    [Description("Der Durchführungszeitraum für Gutscheininhalte.")]
    public ZeitraumToken DfZeitraum => new(data?.DfZeitraum, "d");

    [Description("Die Gültigkeitszeitraum des Gutscheins.")]
    public ZeitraumToken Gültigkeitszeitraum => new(data?.Gültigkeitszeitraum, "d");

    [Description("Die Gültigkeitsdauer des Gutscheins.")]
    public RelativerZeitraumToken Gültigkeitsdauer => new(data?.Gültigkeitsdauer, "N2");

    [Description("Das Institut, das den Gutschein ausgegeben hat.")]
    [LazyLoading]
    [IgnoreProperties(true)]
    public KontaktToken AusgKontakt
    {
        // Returns null when the item has no issuing contact. Otherwise it reuses the cached token,
        // or builds a new one and blocks until LoadData has finished.
        get
        {
            if (data?.AusgestelltKontaktId is null)
                return null;
            if (rm is not null && rm.PrimaryKeyInt == data.AusgestelltKontaktId)
                return rm;

            rm = new KontaktToken(Tokenizer);
            Task.Run(async () => await rm.LoadData(data.AusgestelltKontaktId.Value)).Wait();

            return rm;
        } 
    }

    [Description("Der Ansprechpartner beim Institut, das den Gutschein ausgegeben hat.")]
    [LazyLoading]
    public AnsprechpartnerToken AusgKontaktAp
    {
        // Works like AusgKontakt, but for the contact person ID and its cached token.
        get
        {
            if (data?.AusgestelltKontaktApId is null)
                return null;
            if (rn is not null && rn.PrimaryKeyInt == data.AusgestelltKontaktApId)
                return rn;

            rn = new AnsprechpartnerToken(Tokenizer);
            Task.Run(async () => await rn.LoadData(data.AusgestelltKontaktApId.Value)).Wait();

            return rn;
        }
    }
}

/// <summary>
/// Item tokens cannot be loaded by key, and their list entries use the subclass's ToString.
/// </summary>
public abstract class TnAbrItemTokenBase(Tokenizer Tokenizer) : TokenBase(Tokenizer), ISupportsListToken
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();
    public string GetListItemDisplayText() => ToString();
}
