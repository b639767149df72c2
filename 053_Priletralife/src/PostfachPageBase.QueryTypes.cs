/*
 * Nested helper classes for PostfachPageBase, plus two standalone types. Each helper holds state
 * in public fields that the caller fills before use. It exposes predicate, key and classification
 * methods over EMAW event and participant data. Several classify an event (LoadEmawEreignis) as
 * Mandant, Massnahme or Teilnehmer level from sets of Massnahme ids and "Massnahme:Teilnehmer"
 * string keys. Some reach shared state through another object: EreignisLoadFilter reads the page's
 * private caches, UnassignedCoSachFilter reaches the page through LoadFilter, and CoSachTypeFilter
 * reaches the visible-Massnahme set through AllowedTvs.Visible. AuftragRanking scores candidate
 * orders against an event's EMAW numbers.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.Spreadsheet;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraSpreadsheet.Utils;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.Win32;
using Priletra.ai.Desktop.Communication;
using Priletra.ai.Desktop.Documents;
using Priletra.ai.Desktop.Images;
using Priletra.ai.Desktop.Types;
using Priletra.bamf.inge;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Mails;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Options;
using Priletra.life.Reporting;
using Priletra.life.Types;
using Priletra.Navigator;
using Priletra.Resources;
using Priletra.WPF.Controls;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.Caching;
using System.Text.Json;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Schema;
using System.Xml.Serialization;
using Document = DevExpress.Xpf.RichEdit.Document;
using Forms = System.Windows.Forms;
using IRichEditDocumentServer = DevExpress.XtraRichEdit.IRichEditDocumentServer;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;

namespace Priletra.life;


public abstract partial class PostfachPageBase : BasePage
{
    // Rows of two projections below: a registration's "Massnahme:Teilnehmer" key with the
    // responsibility flag, and an order offered for linking a message (LinkAuftragCommandExecuted).
    private sealed class KeyValueRow<T1, T2>(T1 Key, T2 Value) { public T1 Key { get; } = Key; public T2 Value { get; } = Value; }
    /// <summary>
    /// AuftragRanking.Score takes this with the types int, string, DateTime, string, bool, string,
    /// string, string, so Auftragsdatum is a DateTime and Los, LfdLos and VergabeNr are compared as
    /// strings.
    /// </summary>
    private sealed class AuftragKandidat<T1, T2, T3, T4, T5, T6, T7, T8> { public T1 ID { get; set; } public T2 Anzeigename { get; set; } public T3 Auftragsdatum { get; set; } public T4 Verfahrenszweig { get; set; } public T5 HasEmawNr { get; set; } public T6 Los { get; set; } public T7 LfdLos { get; set; } public T8 VergabeNr { get; set; } }

    private sealed partial class EmawCommandFilter
    {
        /// <summary>
        /// The event whose Massnahme and Kunde ids IsTnOfEmaw matches participants against.
        /// </summary>
        public EmawEreignis emaw;
        /// <summary>
        /// Maps each command to the Teilnahmeverlauf ids for which it is blocked; null means no
        /// command is blocked.
        /// </summary>
        public Dictionary<RoutedCommand, IEnumerable<int>> dict;
        public IEnumerable<int> tvids;

        /// <summary>
        /// Returns true only when the event has both a Massnahme and a Kunde id and they equal the
        /// participant's Massnahme and Teilnehmer ids; a missing id on the event always gives
        /// false.
        /// </summary>
        internal bool IsTnOfEmaw(LoadTnEmawData tn)
        {
            Guid a = tn.MassnahmeCoSachId;
            Guid? b = this.emaw.MassnahmeCoSachId;
            if (b.HasValue ? a == b.GetValueOrDefault() : false)
            {
                a = tn.TeilnehmerCoSachId;
                b = this.emaw.KundeCoSachId;
                if (!b.HasValue)
                {
                    return false;
                }
                return a == b.GetValueOrDefault();
            }
            return false;
        }

        /// <summary>
        /// A null dict allows every command. Otherwise the command is blocked if any id in tvids is
        /// listed for it. With a non-null dict, a command that is not a key throws
        /// KeyNotFoundException, and tvids must not be null.
        /// </summary>
        internal bool IsCommandAllowed(RoutedCommand Command)
        {
            return dict == null || !tvids.Any(TvID => dict[Command].Contains(TvID));
        }
    }

    /// <summary>
    /// Reads the page's private caches _visibleTn, _McoSachIDs, _emawTnData and _emawMnData, so
    /// Page must be set before any method runs.
    /// </summary>
    private sealed class EreignisLoadFilter
    {
        public PostfachPageBase Page;
        public int? tvid;
        public List<EmawEreignis> NeueEreignisse;

        /// <summary>
        /// Visible entries without a TnvId are skipped, so a participant counts as hidden unless
        /// some entry's TnvId equals its TvID.
        /// </summary>
        internal bool IsTnNotVisible(LoadTnEmawData x)
        {
            return !Page._visibleTn.Any(y => y.TnvId.HasValue && x.TvID == y.TnvId.Value);
        }

        /// <summary>
        /// Three levels. An event without a Massnahme id, or whose Massnahme is not in _McoSachIDs,
        /// is Mandant. A known Massnahme with no loaded participant data is Massnahme, and
        /// otherwise the event is Teilnehmer. The event's Kunde id is not checked here.
        /// </summary>
        internal EmawEreignis.EreignissType GetTypeWithMassnahmeLevel(LoadEmawEreignis x)
        {
            if (!x.MassnahmeCosachID.HasValue || !Page._McoSachIDs.Contains(x.MassnahmeCosachID.Value))
            {
                return EmawEreignis.EreignissType.Mandant;
            }
            if (!Page._emawTnData.Any(y => y.MassnahmeCoSachId == x.MassnahmeCosachID.Value))
            {
                return EmawEreignis.EreignissType.Massnahme;
            }
            return EmawEreignis.EreignissType.Teilnehmer;
        }

        /// <summary>
        /// Same first test as GetTypeWithMassnahmeLevel but without the middle level: a known
        /// Massnahme always yields Teilnehmer.
        /// </summary>
        internal EmawEreignis.EreignissType GetTypeWithoutMassnahmeLevel(LoadEmawEreignis x)
        {
            if (!x.MassnahmeCosachID.HasValue || !Page._McoSachIDs.Contains(x.MassnahmeCosachID.Value))
            {
                return EmawEreignis.EreignissType.Mandant;
            }
            return EmawEreignis.EreignissType.Teilnehmer;
        }

        /// <summary>
        /// tvid must have a value; tvid.Value throws InvalidOperationException when it is null.
        /// </summary>
        internal bool IsOfTv(LoadTnEmawData x)
        {
            return x.TvID == tvid.Value;
        }

        /// <summary>
        /// Both x.TnvId and tvid must have values, or Value throws.
        /// </summary>
        internal bool IsZuständigkeitOfTv(global::Priletra.life.Managers.Permissions.TnZuständigkeitModel x)
        {
            return x.TnvId.Value == tvid.Value;
        }

        /// <summary>
        /// Never returns Mandant. Teilnehmer needs both ids and a loaded participant with that
        /// exact Massnahme/Teilnehmer pair; anything else is Massnahme.
        /// </summary>
        internal EmawEreignis.EreignissType GetTypeByTnPair(LoadEmawEreignis x)
        {
            if (x.KundeCosachID.HasValue)
            {
                Guid? massnahmeCosachID = x.MassnahmeCosachID;
                if (massnahmeCosachID.HasValue && Page._emawTnData.Any(tn => tn.MassnahmeCoSachId == x.MassnahmeCosachID.Value && tn.TeilnehmerCoSachId == x.KundeCosachID.Value))
                {
                    return EmawEreignis.EreignissType.Teilnehmer;
                }
            }
            return EmawEreignis.EreignissType.Massnahme;
        }

        /// <summary>
        /// True when no loaded Massnahme entry shares the id.
        /// </summary>
        internal bool IsMassnahmeNotLoaded(LoadEreignisCoSachIDs x)
        {
            return !Page._emawMnData.Any(y => x.MassnahmeCoSachId == y.MassnahmeCoSachId);
        }

        /// <summary>
        /// Deduplicates by EreignisID with a linear scan of NeueEreignisse, so the cost grows with
        /// the list on each call.
        /// </summary>
        internal bool IsNotYetAdded(EmawEreignis x)
        {
            return !NeueEreignisse.Any(y => y.Data.EreignisID == x.Data.EreignisID);
        }
    }

    private sealed class AllowedTvZuständigkeitFilter
    {
        public IEnumerable<int> AllowedTvIds;

        /// <summary>
        /// TnvId.Value throws for a responsibility without a TnvId.
        /// </summary>
        internal bool IsAllowed(global::Priletra.life.Managers.Permissions.TnZuständigkeitModel x)
        {
            return AllowedTvIds.Contains(x.TnvId.Value);
        }
    }

    private sealed class UnassignedCoSachFilter
    {
        public Guid[] NichtzugewieseneAufträgeCoSachIDs;
        public string[] NichtzugewieseneTeilnehmerCoSachIds;
        public EreignisLoadFilter LoadFilter;

        /// <summary>
        /// True only for an event whose Massnahme is not unassigned, that carries a Teilnehmer id,
        /// and whose Massnahme/Teilnehmer pair is missing from the page's loaded participant data.
        /// </summary>
        internal bool IsTnNotLoaded(LoadEreignisCoSachIDs x)
        {
            if (!NichtzugewieseneAufträgeCoSachIDs.Contains(x.MassnahmeCoSachId))
            {
                Guid? teilnehmerCoSachId = x.TeilnehmerCoSachId;
                if (teilnehmerCoSachId.HasValue)
                {
                    return !LoadFilter.Page._emawTnData.Any(y => x.MassnahmeCoSachId == y.MassnahmeCoSachId && x.TeilnehmerCoSachId.Value == y.TeilnehmerCoSachId);
                }
            }
            return false;
        }

        /// <summary>
        /// Example: no Massnahme id, or an unassigned Massnahme, gives Mandant. With Massnahme M
        /// and no Kunde id, or with the key "M:K" listed as unassigned, the result is Massnahme.
        /// Otherwise it is Teilnehmer. The key uses Guid.ToString(), so listed keys must use the
        /// same lowercase hyphenated form.
        /// </summary>
        internal EmawEreignis.EreignissType GetEreignisType(LoadEmawEreignis x)
        {
            Guid? massnahmeCosachID = x.MassnahmeCosachID;
            if (!massnahmeCosachID.HasValue || NichtzugewieseneAufträgeCoSachIDs.Contains(x.MassnahmeCosachID.Value))
            {
                return EmawEreignis.EreignissType.Mandant;
            }
            Guid? kundeCosachID = x.KundeCosachID;
            if (!kundeCosachID.HasValue || NichtzugewieseneTeilnehmerCoSachIds.Contains($"{x.MassnahmeCosachID.Value}:{x.KundeCosachID.Value}"))
            {
                return EmawEreignis.EreignissType.Massnahme;
            }
            return EmawEreignis.EreignissType.Teilnehmer;
        }
    }

    private sealed class VisibleCoSachFilter
    {
        public HashSet<Guid> MassnahmenCoSachIds;
        public HashSet<Guid> NichtzugewieseneAufträgeCoSachIDs;
        public HashSet<Guid> NichtSichtbareMassnahmenCoSachIds;
        public global::Priletra.life.Managers.Permissions.TnZuständigkeitModel[] RightTns;
        public HashSet<Guid> SichtbareMassnahmenCoSachIds;
        public HashSet<string> RightCoSachIDs;

        /// <summary>
        /// True when the event's Massnahme is not among the known Massnahmen.
        /// </summary>
        internal bool IsMassnahmeUnknown(LoadEreignisCoSachIDs x)
        {
            return !MassnahmenCoSachIds.Contains(x.MassnahmeCoSachId);
        }

        /// <summary>
        /// True only for an event with a Teilnehmer id whose Massnahme is neither unassigned nor in
        /// the not-visible set.
        /// </summary>
        internal bool IsTnOfVisibleMassnahme(LoadEreignisCoSachIDs x)
        {
            if (!NichtzugewieseneAufträgeCoSachIDs.Contains(x.MassnahmeCoSachId))
            {
                Guid? teilnehmerCoSachId = x.TeilnehmerCoSachId;
                if (teilnehmerCoSachId.HasValue)
                {
                    return !NichtSichtbareMassnahmenCoSachIds.Contains(x.MassnahmeCoSachId);
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the "Massnahme:Teilnehmer" key and pairs it with whether any responsibility in
        /// RightTns has this participant's TvID; RightTns entries need a TnvId.
        /// </summary>
        internal KeyValueRow<string, bool> ToRightKey(LoadTnEmawData x)
        {
            return new KeyValueRow<string, bool>($"{x.MassnahmeCoSachId}:{x.TeilnehmerCoSachId}", RightTns.Any(y => y.TnvId.Value == x.TvID));
        }

        /// <summary>
        /// A null RightCoSachIDs makes every key count as not-right.
        /// </summary>
        internal bool IsNotRightCoSachID(string x)
        {
            return RightCoSachIDs == null || !RightCoSachIDs.Contains(x);
        }
    }

    private sealed class AllowedTvVisibleFilter
    {
        public IEnumerable<int> AllowedTvIds;
        public VisibleCoSachFilter Visible;

        internal bool IsAllowed(global::Priletra.life.Managers.Permissions.TnZuständigkeitModel x)
        {
            return AllowedTvIds.Contains(x.TnvId.Value);
        }
    }

    private sealed class CoSachTypeFilter
    {
        public HashSet<string> AllCoSachIds;
        public AllowedTvVisibleFilter AllowedTvs;

        /// <summary>
        /// Checked in order: a matching participant key gives Teilnehmer, then a visible Massnahme
        /// gives Massnahme, else Mandant. AllowedTvs and its Visible must both be set. The key is
        /// built from the nullable id and KundeCosachIDString, so AllCoSachIds must hold keys in
        /// that same text form.
        /// </summary>
        internal EmawEreignis.EreignissType GetEreignisType(LoadEmawEreignis x)
        {
            Guid? kundeCosachID = x.KundeCosachID;
            if (kundeCosachID.HasValue)
            {
                Guid? massnahmeCosachID = x.MassnahmeCosachID;
                if (massnahmeCosachID.HasValue && AllCoSachIds.Contains($"{x.MassnahmeCosachID}:{x.KundeCosachIDString}"))
                {
                    return EmawEreignis.EreignissType.Teilnehmer;
                }
            }
            Guid? massnahmeCosachID2 = x.MassnahmeCosachID;
            if (massnahmeCosachID2.HasValue && AllowedTvs.Visible.SichtbareMassnahmenCoSachIds.Contains(x.MassnahmeCosachID.Value))
            {
                return EmawEreignis.EreignissType.Massnahme;
            }
            return EmawEreignis.EreignissType.Mandant;
        }
    }

    private sealed class AllowedTvCoSachFilter
    {
        public IEnumerable<int> AllowedTvIds;
        public IEnumerable<string> CoSachIds;

        internal bool IsAllowed(global::Priletra.life.Managers.Permissions.TnZuständigkeitModel x)
        {
            return AllowedTvIds.Contains(x.TnvId.Value);
        }

        /// <summary>
        /// True for any key not in CoSachIds; Contains on an IEnumerable may scan the whole
        /// sequence each call.
        /// </summary>
        internal bool IsNotCoSachId(string x)
        {
            return !CoSachIds.Contains(x);
        }
    }

    private sealed class RightTnvFilter
    {
        public int[] RightTnvs;

        internal bool IsRightTnv(LoadTnEmawData x)
        {
            return RightTnvs.Contains(x.TvID);
        }
    }

    private sealed class RightTnFilter
    {
        public IEnumerable<LoadTnEmawData> AllemawTnData;
        public global::Priletra.life.Managers.Permissions.TnZuständigkeitModel[] RightTns;
        public IEnumerable<string> CoSachIDs;

        /// <summary>
        /// Matches on the Teilnehmer id alone, ignoring the Massnahme, so a participant loaded
        /// under any Massnahme counts as known.
        /// </summary>
        internal bool IsTnUnknown(LoadEreignisCoSachIDs x)
        {
            return !AllemawTnData.Any(y => y.TeilnehmerCoSachId == x.TeilnehmerCoSachId.GetValueOrDefault());
        }

        /// <summary>
        /// IsNotRightTn is the exact negation of this.
        /// </summary>
        internal bool IsRightTn(LoadTnEmawData x)
        {
            return RightTns.Any(y => y.TnvId.Value == x.TvID);
        }

        internal bool IsNotRightTn(LoadTnEmawData x)
        {
            return !RightTns.Any(y => y.TnvId.Value == x.TvID);
        }

        internal bool IsNotCoSachId(string x)
        {
            return !CoSachIDs.Contains(x);
        }
    }

    private sealed class AllowedTvRightsFilter
    {
        public IEnumerable<int> AllowedTvIds;

        internal bool IsAllowed(global::Priletra.life.Managers.Permissions.TnZuständigkeitModel x)
        {
            return AllowedTvIds.Contains(x.TnvId.Value);
        }
    }

    private sealed class SameKundeFilter
    {
        public PostfachPageBase Page;
        public TeilnehmerEmawDaten emawD;

        /// <summary>
        /// False when the event has no Data or no Kunde id. Otherwise the Kunde ids of this event
        /// and the page's selected event must be equal, and a selected event without a Kunde id
        /// gives false. ViewModel.SelectedEreignis and its Data must not be null once the first
        /// test passes.
        /// </summary>
        internal bool HasSelectedKunde(EmawEreignis x)
        {
            LoadEmawEreignis c = x.Data;
            Guid? a;
            bool hasKunde;
            if (c == null)
            {
                hasKunde = false;
            }
            else
            {
                a = c.KundeCosachID;
                hasKunde = a.HasValue;
            }
            if (hasKunde)
            {
                a = x.Data.KundeCosachID;
                Guid? b = Page.ViewModel.SelectedEreignis.Data.KundeCosachID;
                if (a.HasValue != b.HasValue)
                {
                    return false;
                }
                if (!a.HasValue)
                {
                    return true;
                }
                return a.GetValueOrDefault() == b.GetValueOrDefault();
            }
            return false;
        }
    }

    private sealed class AuftragRanking
    {
        public PostfachPageBase Page;
        public int LosID;
        public int LfdLosID;
        public int VergabeID;
        public AuftraegeEmawNummern emawN;

        /// <summary>
        /// The base is Auftragsdatum.Ticks divided by long.MaxValue, a fraction well below 1 that
        /// rises with later dates. It only breaks ties and never outweighs the smallest 0.5 bonus.
        /// Example: matching Verfahrenszweig, VergabeNr and LfdLos but not Los, on an order that
        /// already has an EMAW number, scores base + 2 + 1.5 + 0.5 − 1 = base + 3.0.
        /// </summary>
        internal double Score(AuftragKandidat<int, string, DateTime, string, bool, string, string, string> x)
        {
            double a = (double)x.Auftragsdatum.Ticks / 9.223372036854776e+18;
            if (!string.IsNullOrEmpty(x.Verfahrenszweig) && x.Verfahrenszweig == emawN.VerfahrenszweigNummer)
            {
                a += 2.0;
            }
            if (!string.IsNullOrEmpty(emawN.Massnahme.VergabeNr) && x.VergabeNr == emawN.Massnahme.VergabeNr)
            {
                a += 1.5;
            }
            // LosNr is an int?, so it is compared as its decimal string with the candidate's Los
            // text.
            if (emawN.Massnahme.LosNr.HasValue && x.Los == emawN.Massnahme.LosNr.ToString())
            {
                a += 1.0;
            }
            if (emawN.Massnahme.LosLfdNr.HasValue && x.LfdLos == emawN.Massnahme.LosLfdNr.ToString())
            {
                a += 0.5;
            }
            if (x.HasEmawNr)
            {
                a -= 1.0;
            }
            return a;
        }
    }

    private sealed class AnlageFilter
    {
        public EreignisseAnlagen Anlage;
        public Func<EmawEreignis, bool> Filter;

        /// <summary>
        /// Matches an event to the attachment by EreignisID; DataItem.Data must not be null.
        /// </summary>
        internal bool IsOfAnlage(EmawEreignis DataItem)
        {
            return DataItem.Data.EreignisID == Anlage.EreignisID;
        }
    }

    private sealed class TvScope
    {
        /// <summary>
        /// Holds one Teilnahmeverlauf as shared state.
        /// </summary>
        public Teilnahmeverlauf tv;
    }

    private sealed class BNrScope
    {
        /// <summary>
        /// Holds one number as shared state.
        /// </summary>
        public int BNr;
    }
}

/// <summary>
/// Event arguments that carry an HTML string for an XML view.
/// </summary>
public class XmlViewEventArgs : EventArgs
{
    public string Html { get; set; }
    public XmlViewEventArgs(string Html)
    {
        this.Html = Html;
    }
}

#nullable enable
/// <summary>
/// The transaction log replaces the runtime call stack: StackTrace returns TransactionTrace, so
/// anything that prints or logs the exception's StackTrace shows the log. The fixed message says
/// so.
/// </summary>
[Serializable]
public class BankingTransactionException : Exception
{
    public string TransactionTrace { get; set; }
    public override string? StackTrace { get { return TransactionTrace; } }

    /// <summary>
    /// Chains to the two-argument constructor with no inner exception.
    /// </summary>
    public BankingTransactionException(string TransactionTrace) : this(TransactionTrace, null) { }
    public BankingTransactionException(string TransactionTrace, Exception? InnerException) : base("Diese Ausnahme enthält im Feld StackTrace das Transaktionslogbuch.", InnerException)
    {
        this.TransactionTrace = TransactionTrace;
    }
}
