using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim.ViewModels;

/// <summary>
/// One eM@w event (Ereignis) of a measure or of a participation, as the measure page lists it and the
/// event wizard creates it: its ids, kind and dates, its transfer state and its XML (loaded from the
/// document store through <see cref="EreignisDatenCache"/> where not created here). Written from its callers.
/// </summary>
public class EmawEreignisViewModel : ViewModelBase
{
    /// <summary>The participant of an event as the event names it (customer number, CoSach id, name).</summary>
    public struct TnGroupObj
    {
        public string BaNr { get; set; }
        public Guid? CoSachId { get; set; }
        public string Nachname { get; set; }
        public string Vorname { get; set; }
    }

    /// <summary>The BA events by their eM@w kind without dashes, with their display names.</summary>
    public static IReadOnlyDictionary<string, (string Bez, BAEreignisse Ereignis)> BaEreignisartTypen { get; } =
        Enum.GetValues<BAEreignisse>()
            .GroupBy(e => EmawTypAttribute.GetEmawArt(e).Replace("-", ""))
            .ToDictionary(g => g.Key, g => (EmawTypAttribute.GetEmawBezeichnung(g.First()), g.First()));

    public EmawTeilnahmeViewModel Teilnahme { get; set; }
    public MassnahmePageViewModel MassnahmeVm { get; set; }
    public string Dateiname { get; set; }
    public int DokumentId { get; set; }
    public Guid? EreignisCoSachId { get; set; }
    public Guid? BezugsCoSachId { get; set; }
    public EmawEreignisViewModel BezugEreignis { get; set; }
    public string EreignisArt { get; set; }
    public string Namenszusatz { get; set; }
    public DateTime TransferDatum { get; set; }
    public DateTime EreignisDatum { get; set; }
    public bool Transfer { get; set; }
    public Guid? MassnahmeCoSachId { get; set; }
    public string Auftrag { get; set; }
    public bool Unsigned { get; set; }
    public IEnumerable<EmawAnlagenViewModel> Anlagen { get; set; } = Array.Empty<EmawAnlagenViewModel>();
    public int Status { get; set; }
    public string MassnahmeNr { get; set; }
    public string Verfahrenszweig { get; set; }
    public TnGroupObj? TnGroup { get; set; }

    /// <summary>The file the event is shown from (its HTML rendering), while it is selected.</summary>
    public string Url { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>The acknowledgement to send for the event on the next processing, and its error text.</summary>
    public string SetQuittung { get => GetValue<string>(); set => SetValue(value); }
    public string ErrorText { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>Orders events of the same time: the later created one is higher.</summary>
    public int EreignisOrder { get; set; }

    /// <summary>An answer to the event was sent; its answer slots are then empty.</summary>
    public bool AnswerSend { get => GetValue<bool>(); set => SetValue(value, UpdateAnswerPossibilities); }

    /// <summary>The answers offered for the event (up to five, see <see cref="GetAnswers"/>): the event to send and its caption.</summary>
    public BAEreignisse? Answer1Parameter => Answer(0)?.Ereignis;
    public string Answer1Caption => Answer(0)?.Caption;
    public BAEreignisse? Answer2Parameter => Answer(1)?.Ereignis;
    public string Answer2Caption => Answer(1)?.Caption;
    public BAEreignisse? Answer3Parameter => Answer(2)?.Ereignis;
    public string Answer3Caption => Answer(2)?.Caption;
    public BAEreignisse? Answer4Parameter => Answer(3)?.Ereignis;
    public string Answer4Caption => Answer(3)?.Caption;
    public BAEreignisse? Answer5Parameter => Answer(4)?.Ereignis;
    public string Answer5Caption => Answer(4)?.Caption;

    private (BAEreignisse Ereignis, string Caption)[] Answers;

    private (BAEreignisse Ereignis, string Caption)? Answer(int Index)
    {
        Answers ??= AnswerSend ? Array.Empty<(BAEreignisse, string)>() : GetAnswers().Take(5).Select(a => (a, EmawTypAttribute.GetEmawBezeichnung(a))).ToArray();
        return Index < Answers.Length ? Answers[Index] : null;
    }

    /// <summary>Works the answer slots out again (after an answer was sent or deleted).</summary>
    public void UpdateAnswerPossibilities()
    {
        Answers = null;
        RaisePropertiesChanged(nameof(Answer1Parameter), nameof(Answer1Caption), nameof(Answer2Parameter), nameof(Answer2Caption), nameof(Answer3Parameter),
            nameof(Answer3Caption), nameof(Answer4Parameter), nameof(Answer4Caption), nameof(Answer5Parameter), nameof(Answer5Caption));
    }

    /// <summary>The event's XML, where it was created here or loaded already.</summary>
    public XmlDocument XmlData { get; set; }

    /// <summary>Status 10 is an outgoing event still waiting, status 11/12 one not yet transferred.</summary>
    public SendStatus SendStatus => Status == 10 ? SendStatus.AusgehendWartend : Transfer ? SendStatus.Eingehend : SendStatus.Ausgehend;

    public string TnCoSachId => (TnGroup?.CoSachId ?? Teilnahme?.Daten?.Kundendaten?.CoSachID)?.ToString();

    /// <summary>Only events that are not transferred yet can be deleted.</summary>
    public bool CanDelete => !Transfer;

    /// <summary>An event still to be transferred starts without an acknowledgement; a transferred one keeps none.</summary>
    public void InitQuittung()
    {
        SetQuittung = null;
        ErrorText = null;
    }

    /// <summary>The BA events that answer this event: those referring to an earlier message, for an event of the provider.</summary>
    public IEnumerable<BAEreignisse> GetAnswers()
    {
        if (BaEreignisartTypen.ContainsKey(EreignisArt ?? string.Empty))
            return Array.Empty<BAEreignisse>();
        return Enum.GetValues<BAEreignisse>().Where(e => BezugEreignisAttribute.IsBezugEreignis(e));
    }

    /// <summary>
    /// The participant entries (teilnehmer) of a billing event that name the participant with this reference
    /// (its CoSachID in lower case), with the reference asked for.
    /// </summary>
    public (XmlElement[] XmlWerte, string Refernr) GetApAa(string refernr)
    {
        var teilnehmer = GetXmlData()?.Root["ereignis"]["teilnehmer"] ?? XmlElement.XmlEmpty;
        var entries = teilnehmer is XmlList list ? list.ToArray() : teilnehmer.IsNull() ? new XmlElement[0] : new[] { teilnehmer };
        return (entries.Where(e => e.GetReference(null) == refernr).ToArray(), refernr);
    }

    /// <summary>The participant the event names (its CoSachID in lower case), as the event view looks it up.</summary>
    public string ReferenceId => TnGroup?.CoSachId?.ToString().ToLower();

    /// <summary>Time of the event and of its transfer (the event view's file name holds both).</summary>
    public DateTime Zeitstempel => EreignisDatum;
    public DateTime Quedate => TransferDatum;

    public XmlDocument GetXmlData() => XmlData ??= EreignisDatenCache.TryXmlStructure(DokumentId);

    public async Task<XmlDocument> GetXmlDataAsync(CancellationToken CancellationToken)
        => XmlData ??= await EreignisDatenCache.GetXmlStructureAsync(DokumentId, CancellationToken);

    /// <summary>Undoes an event that was not transferred: it is dropped from its participation. False if it was transferred.</summary>
    public bool RevertEreignis()
    {
        if (!CanDelete)
            return false;
        Teilnahme?.Ereignisse.Remove(this);
        return true;
    }

    /// <summary>The event is no longer shown: its rendering is given up.</summary>
    public void UnSelected() => Url = null;

    /// <summary>The eM@w schema version an event's XML names (its element "version").</summary>
    public static async Task<string> GetVersion(string XmlText, CancellationToken CancellationToken)
    {
        var document = await XDocument.LoadAsync(new StringReader(XmlText), LoadOptions.None, CancellationToken);
        return document.Root?.Descendants().FirstOrDefault(e => e.Name.LocalName == "version")?.Value;
    }
}
