/*
 * Loads the recorded services for either one participation (Teilnehmer mode, looked up by the
 * primary key) or a training group (TnList). It goes through LeistungenPageViewModel, limited to
 * the tokenizer's reference period. LoadData must run first: it sets the billing mode and the item
 * sequence that the lazily built list properties read. Each list property wraps every loaded item
 * for one billing mode and caches the result. ToString reports the entry count for the current
 * mode. The file also declares a group token and the standard-mode service token used by those
 * lists.
 */
using static Priletra.common.MainClass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.Infrastructure;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Raldero.Tokens.TokenModel;

[DataType("Erfasste Leistungen", "Leistungen", "Leistung")]
[Description("Ermöglicht den Zugriff auf die Daten aus der Leistungserfassung. Der Platzhalter ist kontextbezogen.")]
public class LeistungenRootToken : TokenBase, IExternalLeistungToken
{
    /// <summary>
    /// Set by LoadData from the mode the view model resolves; ToString switches on it.
    /// </summary>
    private TnAbrechnungModus                              abrechnungsmodus;
    /// <summary>
    /// Items of the current view model; null until LoadData has run, or when no current view model
    /// exists.
    /// </summary>
    private IEnumerable<LeistungBaseViewModel>?    data;
    /// <summary>
    /// The list caches below are built on first access and never reset, so they keep whatever data
    /// held at that moment.
    /// </summary>
    private ListToken<StdLeistungToken>?            _Standard;
    private ListToken<AvgsLeistungToken>?           _AVGS;
    private ListToken<BgsLeistungToken>?            _BGS;
    private ListToken<LbrLeistungToken>?            _LBR;
    private ListToken<AsaFlexLeistungToken>? _AsA;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

    public LeistungenRootToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Lst";

    [DontShowInReport] public override bool SupportsLoadData => true;

    [DontShowInReport] public override bool IsRootToken => false;

    /// <summary>
    /// Must be set before LoadData; Trainingsgruppe mode also requires TnList.
    /// </summary>
    public LeistungenPageMode LeistungPageMode { get; set; }
    public Teilnahmeverlauf[]? TnList { get; set; }

    [Description("Gibt den verwendeten Abrechnungsmodus für Leistungen an, wie z.B. AsA, AGH, LBR, AVGS, BGS oder Standard.")]
    public EnumToken<TnAbrechnungModus> Abrechnungsmodus => new(abrechnungsmodus);


    /// <summary>
    /// Every item is cast with "as" to the mode's view model type, so items of another type are
    /// passed in as null. Each token also receives the full typed set of entries, so it can look up
    /// related entries such as groups.
    /// </summary>
    [Description("Beinhaltet die erfassten Leistungen, wenn es sich um die Standard-Abrechnungsart handelt.")]
    public ListToken<StdLeistungToken> Standard => _Standard ??= new ListToken<StdLeistungToken>(Tokenizer, data
        .Select(x => new StdLeistungToken(Tokenizer, data.OfType<StdLeistungPersonViewModel>(), x as StdLeistungPersonViewModel)).ToArray());


    [Description("Beinhaltet die erfassten Leistungen, wenn es sich um die Abrechnungsart AVGS, also um AV-Gutscheine, handelt.")]
    public ListToken<AvgsLeistungToken> AVGS => _AVGS ??= new ListToken<AvgsLeistungToken>(Tokenizer, data
        .Select(x => new AvgsLeistungToken(Tokenizer, data.OfType<GsLeistungPersonViewModel>(), x as GsLeistungPersonViewModel)).ToArray());


    [Description("Beinhaltet die erfassten Leistungen, wenn es sich um die Abrechnungsart BGS, also um Bildungsgutscheine, handelt.")]
    public ListToken<BgsLeistungToken> BGS => _BGS ??= new ListToken<BgsLeistungToken>(Tokenizer, data
        .Select(x => new BgsLeistungToken(Tokenizer, data.OfType<GsLeistungPersonViewModel>(), x as GsLeistungPersonViewModel)).ToArray());


    [Description("Beinhaltet die erfassten Leistungen, wenn es sich um die Abrechnungsart LBR (Reha) handelt.")]
    public ListToken<LbrLeistungToken> LBR => _LBR ??= new ListToken<LbrLeistungToken>(Tokenizer, data
        .Select(x => new LbrLeistungToken(Tokenizer, data.OfType<LbrLeistungPersonViewModel>(), x as LbrLeistungPersonViewModel)).ToArray());


    [Description("Beinhaltet die erfassten Leistungen, wenn es sich um Asa flex - Leistungen handelt.")]
    public ListToken<AsaFlexLeistungToken> AsA => _AsA ??= new ListToken<AsaFlexLeistungToken>(Tokenizer, data
        .Select(x => new AsaFlexLeistungToken(Tokenizer, data.OfType<AsaFlexLeistungPersonViewModel>(), x as AsaFlexLeistungPersonViewModel)).ToArray());

    public override async Task LoadData(object PrimaryKey)
    {
        // Fails early, because the Trainingsgruppe branch below reads TnList.
        if(LeistungPageMode == LeistungenPageMode.Trainingsgruppe && TnList == null)
            throw new ArgumentNullException(nameof(TnList));

        
        this.PrimaryKey = PrimaryKey;

        // The two LeistungenPageMode enums are mapped by member name; a name missing from the
        // target enum makes Enum.Parse throw.
        var LeistungenVm = new LeistungenPageViewModel(Enum.Parse<Priletra.life.Content.Doku.LeistungenPageMode>(LeistungPageMode.ToString()));

        await using var db = ConnectionManager.NewDataContext(nameof(LoadData));

        Teilnahmeverlauf? tn = null;
        int[]?            tnIds = null;
        // Trainingsgruppe passes only participation IDs. Teilnehmer loads the participation with
        // Auftrag and its Typ, and SingleAsync throws unless exactly one row matches. Any other
        // mode leaves both null.
        if(LeistungPageMode == LeistungenPageMode.Trainingsgruppe)
        {
            tnIds = TnList.Select(x => x.ID).ToArray();
        }
        else if(LeistungPageMode == LeistungenPageMode.Teilnehmer)
        {
            tn = await db.Teilnahmeverlauf.Include(x => x.Auftrag).ThenInclude(x => x.Typ).SingleAsync(x => x.ID == PrimaryKeyInt);
        }

        await LeistungenVm.ResolveTnAbrechnungModus(tn, tnIds);

        abrechnungsmodus                                 = LeistungenVm.CurrentTnAbrechnungModus;
        // The period override must be set before LoadDataAsync so that the load uses the
        // tokenizer's reference period.
        LeistungenVm.LoadParameters.OverrideZeitraum     = new ZeitraumType(Tokenizer.ReferencePeriodBegin, Tokenizer.ReferencePeriodEnd);
        await LeistungenVm.LoadDataAsync();

        data = LeistungenVm.CurrentViewModel?.GetItems();
    }

    public override string ToString()
    {
        // The count becomes text via SelectCase, with separate forms for none, one and many
        // entries. Standard has no prefix, and AsAFlex reads the same AsA list as AsA. An unlisted
        // mode throws.
        return abrechnungsmodus switch
        {
            TnAbrechnungModus.Deaktiviert => "deaktiviert",
            TnAbrechnungModus.AVGS        => "AVGS: " + (AVGS?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"),
            TnAbrechnungModus.BGS         => "BGS: " + (BGS?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"),
            TnAbrechnungModus.Standard    => Standard?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge" ?? "",
            TnAbrechnungModus.LBR         => "LBR: " + (LBR?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"),
            TnAbrechnungModus.AsA         => "AsA: " + (AsA?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"),
            TnAbrechnungModus.AsAFlex     => "AsA: " + (AsA?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"),
            _                             => throw new ArgumentOutOfRangeException()
        };
    }

    #region IExternalToken

    /// <summary>
    /// Exposes the base PrimaryKey through the external-token interface.
    /// </summary>
    object? IExternalToken.PrimaryKey => PrimaryKey;

    #endregion
}

/// <summary>
/// A token for a service group or quota entry, generic over the entry and group view model types.
/// </summary>
[DataType("Leistungsgruppe", "Leistungsgruppen")]
[Description("Hiermit können Daten zu erfassten Leistungsgruppen bzw. Kontingenten abrufen.")]
public class LeistungGruppeToken<TLeistungViewModel, TLeistungGruppeViewModel>
    : LeistungBaseToken<TLeistungViewModel, TLeistungGruppeViewModel>
    where TLeistungViewModel : LeistungBaseViewModel
    where TLeistungGruppeViewModel : LeistungBaseViewModel, ILeistungsgruppe
{
    [DontShowInReport] public override string PrimaryTokenname => "LeistungGruppeTn";

    public LeistungGruppeToken()
    {
    }

    public LeistungGruppeToken(Tokenizer? tokenizer) : base(tokenizer!)
    {
    }

    public LeistungGruppeToken(Tokenizer? tokenizer, LeistungBaseViewModel Data) : this(tokenizer)
    {
    }

    /// <summary>
    /// When the entry has a GruppeId, builds a group token for the entry in allEntries with that
    /// Id. Single throws if none or several match. The result is null when there is no entry or no
    /// GruppeId.
    /// </summary>
    [Description("Gibt den übergeordneten Leistungseintrag aus, wobei es sich um eine Leistungsgruppe oder ein Kontingent handeln kann.")]
    [IgnoreProperties]
    [DirectoryVisibility(false)]
    public override LeistungGruppeToken<TLeistungViewModel, TLeistungGruppeViewModel>? Gruppe
        => Entry?.GruppeId.HasValue ?? false ? new LeistungGruppeToken<TLeistungViewModel, TLeistungGruppeViewModel>(Tokenizer, allEntries.Single(x=>x.Id == Entry!.GruppeId!.Value)) : null;
}





/// <summary>
/// Standard-mode service entry, used as the element type of LeistungenRootToken.Standard.
/// </summary>
[DataType("Standard-Leistung", "Standard-Leistungen")]
[Description("Hiermit können Sie die Angaben von erfassten Leistungen im Standard-Abrechnungsmodus abrufen.")]
public class StdLeistungToken : LeistungBaseToken<StdLeistungPersonViewModel, StdLeistungGroupViewModel>, ISupportsListToken
{
    [DontShowInReport]
    public override string PrimaryTokenname => "LeistungTnStd";

    public StdLeistungToken(Tokenizer? tokenizer) : base(tokenizer!)
    {
    }
    
    public StdLeistungToken(Tokenizer? tokenizer, IEnumerable<StdLeistungPersonViewModel>? AllEntries, StdLeistungPersonViewModel? Data) : base(tokenizer!, AllEntries!, Data!)
    {
    }

    /// <summary>
    /// For example, Bezeichnung "Beratung" and ZeitraumAnzeige "Q1" give "Beratung (Q1)".
    /// </summary>
    public string GetListItemDisplayText()
    {
        return Entry.Bezeichnung + " (" + Entry.ZeitraumAnzeige + ")";
    }   
}
