/*
 * Provides event helpers for the page view model: two inline HTML placeholder pages encoded as
 * base64 data URIs, a wrapper that reads and writes the id and date of either of two event record
 * types, and logic that derives participant state and related event chains from lists of event
 * view models. TnOhneBeanstandung folds events, in order, into a map from participant id to a
 * flag, and the two Hat checks rebuild that map on each call. CollectEreignisse chooses, per send
 * or correction type, which event types count as reference and which as follow-up data, then
 * filters and orders the given events and cuts the result after the first reference. Apart from
 * RaisePossibleEreignisseChange, IsBlowUpKundendatensatz is the only helper here that reads
 * instance state, the PostausgangEreignisse collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.HelperClasses;
using Prism.Commands;
using BelveNor.EmawSim.Enumerationen;
using DevExpress.Mvvm;
using BelveNor.EmawSim.Wizards;
using System.Xml.Linq;
using System.Collections;

namespace BelveNor.EmawSim.ViewModels
{
  public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
  {
    #region static data
    /// <summary>
    /// Self-contained data URI page showing a centered heading that asks the user to pick an event;
    /// it switches heading and background colours under a dark colour scheme, so no stylesheet or
    /// network access is needed.
    /// </summary>
    private static string EmptySelectionHtml = string.Concat("data:text/html;base64,",
      Convert.ToBase64String(Encoding.UTF8.GetBytes(
        "<!DOCTYPE html><html><head>" +
        " <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\"><style>" +
        " html, body {" +
        " height: 100%;" +
        " padding: 0;" +
        " margin: 0;" +
        " font-family: \"Segoe UI\", tahoma, arial;" +
        " }" +
        " .container {" +
        " height: 100%;" +
        " display: flex;" +
        " }" +
        " .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; }" +
        " h1 {" +
        " font-size: 1.4em;" +
        "font-weight: normal;" +
        " color: #295370;" +
        "margin: 0 0 5px 0;" +
        " }" +
        " :root{ color-scheme: light; }" +
        " @media (prefers-color-scheme: dark) {" +
        " html { background: #262626; }" +
        " :root{ color-scheme: dark; }" +
        " h1 { color: #558fcb; }" +
        " }" +
        " </style></head><body><div class=\"container\"> <div class=\"inner\"><h1>Ereignis ausw&auml;hlen...</h1></div></div></body></html>"
        ))
    );
    /// <summary>
    /// Same page layout and dark-mode rules as EmptySelectionHtml; only the heading text differs,
    /// telling the user that an event is loading.
    /// </summary>
    private static string LoadingHtml = string.Concat("data:text/html;base64,",
      Convert.ToBase64String(Encoding.UTF8.GetBytes(
        "<!DOCTYPE html><html><head>" +
        " <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\"><style>" +
        " html, body {" +
        " height: 100%;" +
        " padding: 0;" +
        " margin: 0;" +
        " font-family: \"Segoe UI\", tahoma, arial;" +
        " }" +
        " .container {" +
        " height: 100%;" +
        " display: flex;" +
        " }" +
        " .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; }" +
        " h1 {" +
        " font-size: 1.4em;" +
        "font-weight: normal;" +
        " color: #295370;" +
        "margin: 0 0 5px 0;" +
        " }" +
        " :root{ color-scheme: light; }" +
        " @media (prefers-color-scheme: dark) {" +
        " html { background: #262626; }" +
        " :root{ color-scheme: dark; }" +
        " h1 { color: #558fcb; }" +
        " }" +
        " </style></head><body><div class=\"container\"> <div class=\"inner\"><h1>Lade Ereignis...</h1></div></div></body></html>"
        ))
    );
    /// <summary>
    /// The five participant registration types, in enum order; AnmeldungKontakt is not among them.
    /// </summary>
    private static readonly BAEreignisse[] Anmeldungen = new[] {
      BAEreignisse.AnmeldungABH,
      BAEreignisse.AnmeldungAMP,
      BAEreignisse.AnmeldungBAE,
      BAEreignisse.AnmeldungBVB,
      BAEreignisse.AnmeldungREHA
    };

    /// <summary>
    /// UTF-8 encoder built with false, so it writes no byte order mark in front of the encoded
    /// text.
    /// </summary>
    private static readonly System.Text.UTF8Encoding Encoder = new System.Text.UTF8Encoding(false);

    #endregion
    #region TnSource
    private partial class Erg
    {
      /// <summary>
      /// Exactly one of these two is set by the chosen constructor; every property below checks
      /// DbEreignis first and only falls back to DcEreignis when it is null.
      /// </summary>
      private Priletra.life.data.EntityClasses.Ereignisse DbEreignis = null;
      private Raldero.connect.core.Clients.Ereignisse DcEreignis = null;
      public Erg(Priletra.life.data.EntityClasses.Ereignisse Ereignis)
      {
        this.DbEreignis = Ereignis;
      }
      public Erg(Raldero.connect.core.Clients.Ereignisse Ereignis)
      {
        this.DcEreignis = Ereignis;
      }
      /// <summary>
      /// Reads the id from the database entity when present, otherwise from the client record; if
      /// both are null this throws.
      /// </summary>
      public Guid EreignisID => this.DbEreignis?.EreignisID ?? this.DcEreignis.EreignisID;
      public DateTime EreignisDatum
      {
        // The client record's date is read through its DateTime part, so both sources yield a
        // DateTime.
        get => this.DbEreignis?.EreignisDatum ?? this.DcEreignis.EreignisDatum.DateTime;
        set
        {
          // Writes only to the record that is present; if neither is set the assignment is
          // silently dropped.
          if (this.DbEreignis != null)
            this.DbEreignis.EreignisDatum = value;
          else
          if (this.DcEreignis != null)
            this.DcEreignis.EreignisDatum = value;
        }
      }
    }
    #endregion

    /// <summary>
    /// True when no outgoing event with a document (DokumentId above zero) points back to this
    /// event's id through EreignisCoSachId, including when PostausgangEreignisse is empty.
    /// </summary>
    private bool IsBlowUpKundendatensatz(Erg s) => !PostausgangEreignisse.Any(o => o.DokumentId > 0 && s.EreignisID == o.EreignisCoSachId);

    #region TnOhneBeanstandung
    /// <summary>
    /// Replays events in the given order and returns, per participant cosachid, whether the latest
    /// event touching that participant was a monthly settlement or its correction (true) or
    /// something else (false). Example: settlement for A and B gives A=true, B=true; a later other
    /// event for B sets B=false; a following settlement-without-objection removes A, leaving only
    /// B=false. Event types are compared against the enum member names, not against EmawArt
    /// strings.
    /// </summary>
    public static Dictionary<string, bool> TnOhneBeanstandung(EmawEreignisViewModel[] Ereignisse)
    {
      var Erg = new Dictionary<string, bool>();
      foreach (var e in Ereignisse)
      {
        // A settlement without objection clears every participant whose flag is currently true;
        // participants flagged false stay in the map.
        if (e.EreignisArt == Enumerationen.BAEreignisse.AGHNeuMonatsabrechnungOhneBeanstandung.ToString())
        {
          // ToArray takes a snapshot, so removing keys while iterating does not modify the
          // collection being enumerated.
          foreach (var Current in Erg.Where(x => x.Value).ToArray())
            Erg.Remove(Current.Key);
        }
        else
        {
          // Every other event must carry an ereignis/teilnehmer list in its XML data; each listed
          // participant gets this flag.
          var Erledigt = (e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuMonatsabrechnung.ToString() || e.EreignisArt == Enumerationen.TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString());
          foreach (Raldero.emaw.dyn.xmlDocument.XmlElement t in (e.GetXmlData().Root["ereignis"]["teilnehmer"] as Raldero.emaw.dyn.xmlDocument.XmlList))
          {
            var CoSachId = t["cosachid"].GetString();
            // A later event overwrites an earlier flag for the same participant, so the last event
            // in the array decides.
            if (!Erg.ContainsKey(CoSachId))
              Erg.Add(CoSachId, Erledigt);
            else
              Erg[CoSachId] = Erledigt;
          }
        }
      }
      return Erg;
    }
    #endregion
    #region RaisePossibleEreignisseChange
    /// <summary>
    /// Raises a change notice for PossibleEreignisse so bindings re-read it.
    /// </summary>
    public void RaisePossibleEreignisseChange() => this.RaisePropertyChanged(nameof(PossibleEreignisse));
    #endregion
    #region HatTnOhneBeanstandung
    /// <summary>
    /// Rebuilds the participant map on every call; true if at least one participant is flagged
    /// true, false for an empty map.
    /// </summary>
    private bool HatTnOhneBeanstandung(EmawEreignisViewModel[] Ereignisse) => TnOhneBeanstandung(Ereignisse).Values.Any(x => x);
    #endregion
    #region HatTnMitBeanstandung
    /// <summary>
    /// Rebuilds the participant map on every call; true if at least one participant is flagged
    /// false, false for an empty map.
    /// </summary>
    private bool HatTnMitBeanstandung(EmawEreignisViewModel[] Ereignisse) => TnOhneBeanstandung(Ereignisse).Values.Any(x => !x);
    #endregion
    #region CollectEreignisse
    /// <summary>
    /// Returns the events relevant to sending or correcting a given type, newest first, up to and
    /// including the first reference event; returns null when Ereignisse is null. The correction
    /// type, when given, takes precedence over SendTyp in choosing the lists.
    /// </summary>
    private static EmawEreignisViewModel[] CollectEreignisse(Enumerationen.BAEreignisse SendTyp, Enumerationen.BAEreignisse? KorrekturTyp, IEnumerable<EmawEreignisViewModel> Ereignisse, DateTime CurrentDay)
    {
      if (Ereignisse != null)
      {
        // Corrections all share this EmawArt and are told apart by their Namenszusatz, which is
        // matched against type labels below.
        string KorrekturArt = EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur);
        Enumerationen.BAEreignisse[] PartXmlReference = new Enumerationen.BAEreignisse[] { };
        Enumerationen.TraegerEreignisse[] PartTraegerReference = new Enumerationen.TraegerEreignisse[] { };
        Enumerationen.BAEreignisse[] PartTnData = new Enumerationen.BAEreignisse[] { };
        Enumerationen.TraegerEreignisse[] PartTraegerData = new Enumerationen.TraegerEreignisse[] { };
        // Each branch fills up to four lists: reference types (BA and provider) that end the
        // chain, and data types (BA and provider) that may precede it; types with no branch leave
        // all lists empty, so an empty array results.
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)
        {
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.AnmeldungKontakt,
            Enumerationen.BAEreignisse.AnmeldungABH,
            Enumerationen.BAEreignisse.AnmeldungAMP,
            Enumerationen.BAEreignisse.AnmeldungBAE,
            Enumerationen.BAEreignisse.AnmeldungBVB,
            Enumerationen.BAEreignisse.AnmeldungREHA,
            Enumerationen.BAEreignisse.AenderungTeilnehmerdaten,
            Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA
          };
          PartTnData = new Enumerationen.BAEreignisse[] { };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AenderungTeilnehmerdaten)
        {
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.AnmeldungKontakt,
            Enumerationen.BAEreignisse.AnmeldungABH,
            Enumerationen.BAEreignisse.AnmeldungAMP,
            Enumerationen.BAEreignisse.AnmeldungBAE,
            Enumerationen.BAEreignisse.AnmeldungBVB,
            Enumerationen.BAEreignisse.AnmeldungREHA,
            Enumerationen.BAEreignisse.AenderungTeilnehmerdaten
          };
          PartTnData = new[] { Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AnmeldungKontakt)
        {
          PartXmlReference = new[] { Enumerationen.BAEreignisse.AnmeldungKontakt };
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AnmeldungABH,
            Enumerationen.BAEreignisse.AnmeldungAMP,
            Enumerationen.BAEreignisse.AnmeldungBAE,
            Enumerationen.BAEreignisse.AnmeldungBVB,
            Enumerationen.BAEreignisse.AnmeldungREHA,
            Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA,
            Enumerationen.BAEreignisse.AenderungTeilnehmerdaten
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp).ToString().StartsWith("Anmeldung"))
        {
          // Reached only by Anmeldung types not caught earlier, since AnmeldungKontakt has its own
          // branch above; the registration type itself is the reference and contact or data
          // changes may precede it.
          PartXmlReference = new Enumerationen.BAEreignisse[] { KorrekturTyp ?? SendTyp };
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AnmeldungKontakt,
            Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA,
            Enumerationen.BAEreignisse.AenderungTeilnehmerdaten
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.SVAnmeldung)
        {
          PartTraegerReference = new[] { Enumerationen.TraegerEreignisse.Eintritt };
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.SVAnmeldung,
            Enumerationen.BAEreignisse.AnmeldungKontakt,
            Enumerationen.BAEreignisse.AnmeldungABH,
            Enumerationen.BAEreignisse.AnmeldungAMP,
            Enumerationen.BAEreignisse.AnmeldungBAE,
            Enumerationen.BAEreignisse.AnmeldungBVB,
            Enumerationen.BAEreignisse.AnmeldungREHA
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHZusageAA)
        {
          PartXmlReference = new[] { Enumerationen.BAEreignisse.AGHAnmeldung };
          PartTraegerData = new[] { Enumerationen.TraegerEreignisse.AGHZusageTraeger };
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam,
            Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam,
            Enumerationen.BAEreignisse.AGHAenderungTeilnehmerdaten
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHAbsageAA)
        {
          PartXmlReference = new[] { Enumerationen.BAEreignisse.AGHAnmeldung };
          PartTraegerData = new[] { Enumerationen.TraegerEreignisse.AGHZusageTraeger };
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam,
            Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam,
            Enumerationen.BAEreignisse.AGHAenderungTeilnehmerdaten
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHAenderungTeilnehmerdaten)
        {
          PartXmlReference = new[] { Enumerationen.BAEreignisse.AGHAenderungTeilnehmerdaten };
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AGHVerlaengerungTeilnahme,
            Enumerationen.BAEreignisse.AGHAnmeldung,
            Enumerationen.BAEreignisse.AGHZusageAA
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHVerlaengerungTeilnahme)
        {
          PartTraegerData = new[] { Enumerationen.TraegerEreignisse.AGHZusageTraeger };
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.AGHVerlaengerungTeilnahme,
            Enumerationen.BAEreignisse.AGHAnmeldung,
            Enumerationen.BAEreignisse.AGHZusageAA
          };
          PartTnData = new[] { Enumerationen.BAEreignisse.AGHAenderungTeilnehmerdaten };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam)
        {
          PartXmlReference = new[] { Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam)
        {
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam,
            Enumerationen.BAEreignisse.AGHAnmeldung,
            Enumerationen.BAEreignisse.AGHZusageAA
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AsAMitteilungAenderungStundenanzahl)
        {
          PartTnData = new Enumerationen.BAEreignisse[1];
          PartTraegerReference = new[] {
            Enumerationen.TraegerEreignisse.AsAZustimmungAenderungStundenanzahl
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden)
        {
          PartTnData = new[] {
            Enumerationen.BAEreignisse.AsAMeldungBegleitungsstunden,
            Enumerationen.BAEreignisse.Zustimmung
          };
          PartTraegerData = new[] {
            Enumerationen.TraegerEreignisse.AsAZustimmungAenderungStundenanzahl
          };
        }
        else
        if ((KorrekturTyp ?? SendTyp) == Enumerationen.BAEreignisse.AsAAufforderungBegleitungsstunden)
        {
          PartTnData = new Enumerationen.BAEreignisse[1];
          PartTraegerData = new[] {
            Enumerationen.TraegerEreignisse.AsAZustimmungAenderungStundenanzahl
          };
          PartXmlReference = new[] {
            Enumerationen.BAEreignisse.AsAAufforderungBegleitungsstunden
          };
        }
        // Lists are mapped to EmawArt strings, so matching against EreignisArt uses those strings
        // rather than enum names.
        var PartXmlReferenceName = PartXmlReference.Select(e => EmawTypAttribute.GetEmawArt((Enum)e)).Concat(
                                  PartTraegerReference.Select(e => EmawTypAttribute.GetEmawArt((Enum)e))).ToArray();
        var PartTnDataArt = PartTnData.Select(e => EmawTypAttribute.GetEmawArt((Enum)e)).Concat(
                                  PartTraegerData.Select(e => EmawTypAttribute.GetEmawArt((Enum)e))).ToArray();
        // Only correctable types contribute labels, so a correction whose Namenszusatz starts with
        // the label of a non-correctable type is not matched.
        var PartXmlReferenceData = PartXmlReference.Where(e => KorrekturMöglichAttribute.IstKorrigierbar(e)).Select(e => EmawTypAttribute.GetEmawBezeichnung((Enum)e)).Concat(
                                  PartTraegerReference.Where(e => KorrekturMöglichAttribute.IstKorrigierbar(e)).Select(e => EmawTypAttribute.GetEmawBezeichnung((Enum)e))).ToArray();
        var PartTnDataBez = PartTnData.Where(e => KorrekturMöglichAttribute.IstKorrigierbar(e)).Select(e => EmawTypAttribute.GetEmawBezeichnung((Enum)e)).Concat(
                                  PartTraegerData.Where(e => KorrekturMöglichAttribute.IstKorrigierbar(e)).Select(e => EmawTypAttribute.GetEmawBezeichnung((Enum)e))).ToArray();
        // Reference and data types together decide which events are kept at all; the split between
        // them matters only for the cut-off below.
        var AllTnDataArt = PartXmlReferenceName.Concat(PartTnDataArt).ToArray();
        var AllTnDataBez = PartXmlReferenceData.Concat(PartTnDataBez).ToArray();

        // Events that are transferred or have no document sort by TransferDatum; all others are
        // treated as dated CurrentDay. Ties put non-incoming events before incoming ones, then the
        // higher EreignisOrder first.
        var ezs = Ereignisse.Where(e => AllTnDataArt.Contains(e.EreignisArt) || (e.EreignisArt == KorrekturArt && AllTnDataBez.Any(bez => e.Namenszusatz.StartsWith(bez)))).
                            OrderByDescending(d => (d.Transfer || d.DokumentId == 0) ? d.TransferDatum : CurrentDay).ThenBy(d => d.SendStatus == SendStatus.Eingehend).ThenByDescending(d => d.EreignisOrder).ToArray();
        // Counts the leading run of data events, stopping at the first event that matches only as
        // a reference; if every kept event is a data type, the run covers the whole list.
        var TnPathCount = ezs.TakeWhile(e => PartTnDataArt.Contains(e.EreignisArt) || (e.EreignisArt == KorrekturArt && PartTnDataBez.Any(bez => e.Namenszusatz.StartsWith(bez)))).Count();
        // Keeps the data run plus one more entry. Example: sorted [AenderungTeilnehmerdaten,
        // AenderungAnsprechpartnerBA, AnmeldungABH, older AnmeldungABH] for AnmeldungABH gives a
        // run of 2 and returns the first three; Take stops early if fewer exist.
        return ezs.Take(TnPathCount + 1).ToArray();
      }
      // The null-input case yields null, not an empty array.
      return default;
    }
    #endregion
  }
}
