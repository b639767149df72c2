using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// One eM@w message in the mailbox tree, over the row it was loaded from (Data), with the replies
    /// that refer to it (SubEntrys) and the actions the user's rights deny; written from its callers.
    /// </summary>
    public class EmawEreignis : EmawObject
    {
        /// <summary>
        /// Whom the message is about: the client (provider), a measure, a participant, or nobody the mailbox knows.
        /// </summary>
        public enum EreignissType
        {
            Mandant,
            Massnahme,
            Teilnehmer,
            Unkown,
        }

        public EmawEreignis(emawPostfachPageBaseViewModel ViewModel, LoadEmawEreignis Data, EreignissType Type, bool GeloeschtTnOderAuftrag)
        {
            this.ViewModel = ViewModel;
            this.Data = Data;
            this.Type = Type;
            _GeloeschtTnOderAuftrag = GeloeschtTnOderAuftrag;
        }

        private readonly bool _GeloeschtTnOderAuftrag;

        public emawPostfachPageBaseViewModel ViewModel { get; }

        public LoadEmawEreignis Data { get; }

        public EreignissType Type { get; set; }

        #region the row's values
        public Guid EreignisCoSachId => Data.EreignisID;
        public Guid? BezugCoSachId => Data.BezugID;
        public Guid? MassnahmeCoSachId => Data.MassnahmeCosachID;
        public Guid? KundeCoSachId => Data.KundeCosachID;
        public string MassnahmeNrVZ => Data.MassnahmeNr;
        public string EreignisArt => Data.EreignisArt;
        public string FehlerBA => Data.FehlerBA;
        public bool Unsigned { get => Data.Unsigned; set => Data.Unsigned = value; }
        public bool HasKunde => Data.KundeCosachID != null;
        public bool IsGroup => false;

        /// <summary>
        /// The state stored with the message (its status code, Raldero.Types.Enums.EreignisStatus): received, read,
        /// processed, or on its way out (created and queued are still to send, unless their attachment is
        /// unsigned), sent, acknowledged or refused.
        /// </summary>
        public EreignisState EmawEreignisStatus => (Raldero.Types.Enums.EreignisStatus)Data.Status switch
        {
            Raldero.Types.Enums.EreignisStatus.Readed => EreignisState.Gelesen,
            Raldero.Types.Enums.EreignisStatus.Processed => EreignisState.Verarbeitet,
            Raldero.Types.Enums.EreignisStatus.Created or Raldero.Types.Enums.EreignisStatus.Send => Data.Unsigned ? EreignisState.Unsigniert : EreignisState.Senden,
            Raldero.Types.Enums.EreignisStatus.SENT => EreignisState.Gesendet,
            Raldero.Types.Enums.EreignisStatus.OK => EreignisState.Erfolgreichgesendet,
            Raldero.Types.Enums.EreignisStatus.NOK => EreignisState.Fehler,
            _ => EreignisState.Empfangen,
        };

        /// <summary>
        /// The state the mailbox shows: deleted and unsigned messages first, then a message it can tie to no
        /// participant or measure, else the stored state.
        /// </summary>
        public EreignisState EreignisStatus =>
            Data.TechDatenGeloescht ? EreignisState.Gelöscht
            : Data.Unsigned ? EreignisState.Unsigniert
            : NeedsTeilnehmer ? EreignisState.Teilnehmer
            : NeedsMassnahme ? EreignisState.Maßnahme
            : Type == EreignissType.Unkown ? EreignisState.Nichtzugeordnet
            : EmawEreignisStatus;

        /// <summary>
        /// A participant's message whose participant is in no registration here.
        /// </summary>
        public bool NeedsTeilnehmer => Type == EreignissType.Unkown && Data.KundeCosachID != null;

        /// <summary>
        /// A message about a measure that is in no order here.
        /// </summary>
        public bool NeedsMassnahme => Type == EreignissType.Unkown && Data.KundeCosachID == null && Data.MassnahmeCosachID != null;

        public bool IsArchiviert
        {
            get => Data.TechDatenArchiviert;
            set { Data.TechDatenArchiviert = value; Changed(nameof(IsArchiviert)); }
        }
        #endregion

        #region what may be done with it
        // received messages are processed (again), messages on their way out that are not yet sent may be deleted
        public bool CanProcess => EmawEreignisStatus == EreignisState.Empfangen || EmawEreignisStatus == EreignisState.Gelesen;
        public bool CanReProcess => EmawEreignisStatus == EreignisState.Verarbeitet;
        public bool CanDelete => EmawEreignisStatus is EreignisState.Senden or EreignisState.Unsigniert or EreignisState.Fehler;
        public bool CanArchive => !Data.TechDatenArchiviert;

        // denied by the user's rights on the participant (set when the mailbox loads)
        public bool DeniedProcess { get; set; }
        public bool DeniedSend { get; set; }
        public bool DeniedDelete { get; set; }
        public bool DeniedSign { get; set; }
        public bool DeniedAnswer { get; set; }
        public bool DeniedShow { get; set; }
        public bool DeniedArchive { get; set; }
        #endregion

        #region tree of replies
        private readonly List<EmawEreignis> _SubEntrys = [];

        public IEnumerable<EmawEreignis> SubEntrys => _SubEntrys;

        public double LeftMargin { get; set; }

        public void AddEntry(EmawEreignis Entry) => _SubEntrys.Add(Entry);

        /// <summary>
        /// The message this one answers, by its display name.
        /// </summary>
        public string Bezug => BezugCoSachId == null ? null : ViewModel?.GetEreignisById(BezugCoSachId.Value)?.EreignisArt ?? BezugCoSachId.ToString();

        public bool HasEreignissByID(Guid ID) => Data.EreignisID == ID || _SubEntrys.Any(e => e.HasEreignissByID(ID));

        public LoadEmawEreignis GetEreignissByID(Guid ID) => Data.EreignisID == ID ? Data : _SubEntrys.Where(e => e.HasEreignissByID(ID)).Select(e => e.GetEreignissByID(ID)).FirstOrDefault();

        public bool HasEreignissByBezugID(Guid ID) => Data.BezugID == ID || _SubEntrys.Any(e => e.HasEreignissByBezugID(ID));

        public LoadEmawEreignis GetEreignissByBezugID(Guid ID) => Data.BezugID == ID ? Data : _SubEntrys.Where(e => e.HasEreignissByBezugID(ID)).Select(e => e.GetEreignissByBezugID(ID)).FirstOrDefault();

        /// <summary>
        /// This message and all replies under it.
        /// </summary>
        public int GetMessageCount() => 1 + _SubEntrys.Sum(e => e.GetMessageCount());

        /// <summary>
        /// This message and the replies under it whose attachment is not signed.
        /// </summary>
        public IEnumerable<EmawEreignis> GetUnsigned() => (Unsigned ? [this] : Array.Empty<EmawEreignis>()).Concat(_SubEntrys.SelectMany(e => e.GetUnsigned()));

        public override IEnumerable<EmawEreignis> GetEreignisse() => new[] { this }.Concat(_SubEntrys.SelectMany(e => e.GetEreignisse()));
        #endregion

        #region document
        /// <summary>
        /// The message's XML document in the eM@w library.
        /// </summary>
        public OnlineDirectoryEntryFile XMLFile => Data.DokumentID == 0 ? null : ViewModel?.Library?.GetFileByID(Data.DokumentID);

        public MemoryStream XmlStream { get; set; }

        public IEnumerable<EmawAnlagen> Anlagen { get; set; }

        internal string _Html;

        /// <summary>
        /// The document rendered for the browser; empty until it is loaded (EmawMessageLocalLoader).
        /// </summary>
        public string Html => _Html;

        public void ShowInBrowser() => EmawMessageLocalLoader.LoadXmlAsync(this);
        #endregion

        #region EmawObject
        public override int Status => Data.Status;

        public override string Bezeichnung => $"{EmawUiArt(Data.EreignisArt)} {Data.KundeName}, {Data.KundeVorname}{(string.IsNullOrEmpty(Data.Namenszusatz) ? "" : " " + Data.Namenszusatz)}".Trim().TrimEnd(',');

        private static string EmawUiArt(string Art) => Art == null ? "" : emawUi.EmawData.ArtToText(Art);

        public override string EreignisDatum => Data.EreignisDatum.ToShortDateString();

        public string Auftrag { get; set; }

        public override string Massnahme => Auftrag ?? Data.MassnahmeBezeichnung;

        public override string TnCoSachID => Data.KundeCosachIDString;

        public override bool GeloeschtTnOderAuftrag => _GeloeschtTnOderAuftrag;

        public override DateTime NewestDate => _SubEntrys.Select(e => e.NewestDate).Append(Data.EreignisDatum).Max();

        public override DateTime OldestDate => Data.EreignisDatum;

        public override int ChildCount => GetMessageCount();
        #endregion

        #region print
        /// <summary>A remark printed with the message; set by the caller.</summary>
        public string Bemerkungen { get; set; }
        /// <summary>Measure number of the message this one refers to.</summary>
        public string BezugNr => BezugCoSachId == null ? null : ViewModel?.GetEreignisById(BezugCoSachId.Value)?.MassnahmeNr;
        public string KundenNr => Data.KundeBANr;
        public string TeilnehmerName => $"{Data.KundeName}, {Data.KundeVorname}".Trim().TrimEnd(',');
        public string MassnahmeName => Massnahme;
        public string EmawVersion => Data.EmawVersion;
        #endregion
    }
}
