/*
 * Loads all goal agreements of one participation and exposes them as report placeholders grouped
 * by appraisal type. LoadData must run first. It stores the participation ID as primary key and
 * reads the participation with its contract type and the participant's legal domain. It then fills
 * a goals-and-competences view model and wraps each agreement, with its entry links, in a start,
 * interim or final token. The other properties only read what that load stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;


/// <summary>
/// Herstellung der Struktur:
/// -Zielvereinbarungen
/// 
/// -MnTyp,
/// -Rechtskreis,
/// -AktuellLuV [ZvDatum, Einschätzung, Bemerkung],
/// -VerlaufLuV[[ZvDatum, Einschätzung, Bemerkung]], -StartLuV[[ZvDatum, Einschätzung, Bemerkung]],
/// -AbschlussLuV[[ZvDatum, Einschätzung, Bemerkung]]
/// </summary>
[Description("Hiermit können Daten aus Ziele und Kompetenzen geholt und damit Zielvereinbarungen bzw. Beurteilungen ausgelesen werden.")]
[Category("Dokumentation")]
[DataType("Zielvereinbarung", "Zielvereinbarungen")]
public class ZielvereinbarungenToken(
    Raldero.Tokens.Tokenizer tokenizer
) : TokenBase(tokenizer), IStringParameter0, IExternalZvToken
{
    #region Variablen

    /// <summary>
    /// Filled by LoadData in the order the view model returns the agreements. Until then it is
    /// null: the list properties receive null, and Aktuell without a context ID returns null.
    /// </summary>
    private ZielvereinbarungTokenBase[]? Data;
    private Priletra.life.Ziele.ZieleKompetenzenPageViewModel? ZkViewModel;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

    private AuftraegeTypen InternalAuftragstyp;
    private string? InternalRechtskreis;

    #endregion Variablen

    #region Overrides

    [DontShowInReport]
    public override string PrimaryTokenname => "ZieleKompetenzen";

    [DontShowInReport]
    public override bool SupportsLoadData => true;
    [DontShowInReport]
    public override bool IsRootToken => false;

    public override async Task LoadData(object PrimaryKey)
    {
        // A repeat call with the same key is skipped once a view model exists. The key is stored
        // before any loading starts.
        if (base.PrimaryKey == PrimaryKey && ZkViewModel is not null)
        {
            return;
        }
        base.PrimaryKey = PrimaryKey;

        Data = (await LoadZvDataAsync(PrimaryKeyInt)).ToArray();
    }

    private async Task<List<ZielvereinbarungTokenBase>> LoadZvDataAsync(int tnId)
    {
        await using Priletra.life.data.QlDataContext db = Priletra.life.ConnectionManager.NewDataContext();
        // SingleAsync throws unless exactly one matching participation passes the not-deleted
        // filter. Auftrag and its Typ are included because InternalAuftragstyp is read from them
        // below.
        Teilnahmeverlauf currentTn = await db.Teilnahmeverlauf
            .AsNoTracking()
            .Include(x => x.Auftrag)
                .ThenInclude(x => x.Typ)
            .WhereNotDeleted()
            .SingleAsync(x => x.ID == tnId);

        System.Nullable<int> personId = currentTn.TeilnehmerID;

        // Exactly one non-deleted info row must exist for the participant. Otherwise SingleAsync
        // throws, and neither the contract type nor the view model below is set.
        var rechtskreis = await db.TeilnehmerInfos
            .AsNoTracking()
            .WhereNotDeleted()
            .Where(x => x.TeilnehmerID == personId)
            .Select(x => x.Rechtskreis)
            .SingleAsync();

        InternalAuftragstyp = currentTn.Auftrag.Typ;
        InternalRechtskreis = rechtskreis;

        // A fresh view model is built on each load and is initialised with the participation
        // before its agreements are loaded and configured.
        ZkViewModel = new();
        ZkViewModel.InitTeilnahmeverlauf(currentTn);

        await ZkViewModel.LoadZielvereinbarungenAsync();
        List<ZielvereinbarungTokenBase> result = new(ZkViewModel.Zielvereinbarungen.Count);

        // Only links whose child is a goals-and-competences entry of this participation are read
        // once here; each entry below receives the subset whose ChildEntryId matches its ID.
        var dbItems = db.EntryLinksData
            .AsNoTracking()
            .Where(x => x.ChildEntryType == Raldero.Enums.EntryType.ZieleKompetenzen && x.TeilnahmeverlaufId == PrimaryKeyInt)
            .ToList();

        foreach (Priletra.life.Ziele.Zielvereinbarung? item in ZkViewModel.Zielvereinbarungen)
        {
            // The override is set on each agreement before it is configured and wrapped in a
            // token.
            item.OverrideShowKompetenzÜbergreifend = true;
            await ZkViewModel.ConfigureZvAsync(item);

            // Agreements whose LuvTyp matches none of the three cases are dropped, so result can
            // hold fewer tokens than the capacity reserved above.
            switch (item.LuvTyp)
            {
                // Als StartToken.Add
                case Raldero.Types.Enums.LuvTypen.Start:
                    {
                        // Each token gets its own list, filtered from the links read above by
                        // ChildEntryId equal to the agreement's ID. An agreement without links
                        // gets an empty list.
                        result.Add(new ZielvereinbarungStartToken(Tokenizer, item, dbItems.Where(c => c.ChildEntryId == item.ID).ToList()));
                        break;
                    }
                // Verlaufliste.Add
                case Raldero.Types.Enums.LuvTypen.Verlauf:
                    {
                        result.Add(new ZielvereinbarungVerlaufToken(Tokenizer, item, dbItems.Where(c => c.ChildEntryId == item.ID).ToList()));
                        break;
                    }
                // AbschlussList.Add
                case Raldero.Types.Enums.LuvTypen.Abschluss:
                    {
                        result.Add(new ZielvereinbarungAbschlussToken(Tokenizer, item, dbItems.Where(c => c.ChildEntryId == item.ID).ToList()));
                        break;
                    }
            }
        }

        return result;
    }

    #endregion Overrides

    #region Felder



    [Description("Der Maßnahmetyp (Auftragstyp) der Teilnahme. Von diesem ist abhängig, welche Felder in den Zielvereinbarungen zur Verfügung stehen.")]
    public AuftragTypToken MnTyp
    {
        get
        {
            return new AuftragTypToken(Tokenizer, InternalAuftragstyp);
        }
    }

    [Description("Der Rechtskreis aufgrund dessen die Teilnahme erfolgt.")]
    public TextToken Rechtskreis
    {
        get
        {
            return new TextToken(InternalRechtskreis);
        }
    }

    #endregion Felder


    #region Zaubereigeschichten

    /// <summary>
    /// Liefert alle StartTokens. 
    /// </summary>
    [Description("Eine oder mehrere Leistungs- und Verhaltensbeurteilungen zum Beginn der Teilnahme bzw. eines neuen Teilnahmeabschnitts.")]
    public ListToken<ZielvereinbarungStartToken> StartLuV
    {
        get
        {
            // Keeps loaded entries of the start type that are instances of the start token class.
            // Before LoadData, the array passed on is null.
            return new ListToken<ZielvereinbarungStartToken>(Tokenizer, Data?.Where(x => x.InternalLuvTyp == Raldero.Types.Enums.LuvTypen.Start).OfType<ZielvereinbarungStartToken>().ToArray());
        }
    }

    /// <summary>
    /// Liefert alle VerlaufTokens.
    /// </summary>
    [Description("Eine oder mehrere Leistungs- und Verhaltensbeurteilungen im Verlauf der Teilnahme.")]
    public ListToken<ZielvereinbarungVerlaufToken> VerlaufLuV
    {
        get
        {
            return new ListToken<ZielvereinbarungVerlaufToken>(Tokenizer, Data?.Where(x => x.InternalLuvTyp == Raldero.Types.Enums.LuvTypen.Verlauf).OfType<ZielvereinbarungVerlaufToken>().ToArray());
        }
    }

    /// <summary>
    /// Liefert alle AbschlussTokens.
    /// </summary>
    [Description("Eine oder mehrere Leistungs- und Verhaltensbeurteilungen zum Ende der Teilnahme bzw. eines Teilnahmeabschnitts.")]
    public ListToken<ZielvereinbarungAbschlussToken> AbschlussLuV
    {
        get
        {
            return new ListToken<ZielvereinbarungAbschlussToken>(Tokenizer, Data?.Where(x => x.InternalLuvTyp == Raldero.Types.Enums.LuvTypen.Abschluss).OfType<ZielvereinbarungAbschlussToken>().ToArray());
        }
    }
    /// <summary>
    /// Without a Zielvereinbarung context ID, the last loaded entry whose period contains the
    /// reference date is chosen; if two periods both contain it, the later one in load order wins.
    /// If none does, the last entry overall is used. With a context ID, exactly one entry must have
    /// that primary key, otherwise Single throws.
    /// </summary>
    [Description("Die nach dem Referenzdatum aktuell gültige Leistungs- und Verhaltensbeurteilung.")]
    public ZielvereinbarungTokenBase? Aktuell
        => !Tokenizer.ContextIds.Contains(ReferenceType.Zielvereinbarung) ?
            Data?.LastOrDefault(x => x.InternZeitraum.Contains(Tokenizer.ReferenceDate))
            ?? Data?.LastOrDefault() :
            Data!.Single(x => x.PrimaryKeyLong == Tokenizer.ContextIds.GetLongValue(ReferenceType.Zielvereinbarung));

    /// <summary>
    /// Returns the same selection as Aktuell, so this string parameter resolves to the chosen
    /// appraisal.
    /// </summary>
    object? IStringParameter0.GetValue()
        => Aktuell;

    #endregion Zaubereigeschichten

    #region ToString()

    /// <summary>
    /// The token has no text of its own. With exceptions suppressed it yields null; otherwise it
    /// throws, so templates must reference one of its sub-fields.
    /// </summary>
    public override string ToString()
    {
        if (Tokenizer?.SuppressExceptions == true)
        {
            return null;
        }
        else
        {
            throw new ArgumentException("Der ZK-Platzhalter muss erweitert versehen werden.");
        }
    }

    #endregion ToString()

    #region IExternalToken

    /// <summary>
    /// Passes the primary key stored by LoadData through the external-token interface.
    /// </summary>
    object IExternalToken.PrimaryKey => PrimaryKey;

    #endregion IExternalToken
}
