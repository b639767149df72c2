/*
 * Wraps one stored EMAW event and its message file as a WPF view model, so the user can view,
 * edit, save and process the message. The file is fetched from a document library and parsed
 * either on the calling thread through ParseSyncron or on a background worker that the private
 * emawDaten getter starts on first access. The parsed data, Content and Details are cached in
 * fields, and change notifications tell bound views to read them again. After parsing, empty key
 * fields of the stored event record are filled from the message, and values already stored are
 * never overwritten. Process sends plain notice kinds through a message dialog and every other
 * kind through a selectable chain of actions that ends by marking the event processed and saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Setup;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Teilnahme.Views;
using System.Data.SqlTypes;
using System.Windows;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using NLog;
using Priletra.emaw.Core.emaw218;
using Priletra.life.utils;

namespace Priletra.life.emawUi
{
    public class emawMessageData : ViewModelBase
    {
        /// <summary>
        /// Upper bounds on attachments per event kind, keyed by the lower-cased kind; canAddAnlage
        /// allows adding only for kinds listed here. Example: the kind "Beurteilung" becomes
        /// "beurteilung", which maps to 1, so one attachment already present blocks a second one.
        /// Kinds missing from this map never allow adding.
        /// </summary>
        private static readonly Dictionary<string, int> maxCount = new Dictionary<string, int>(new[]
        {
            new object[] { "beurteilung", 1 }
        }.ToDictionary(x => (string)x[0], x => (int)x[1]));
        
        /// <summary>
        /// Context created lazily by Anlagen and kept for this object's whole life; it also serves
        /// as the lock object for the attachment query.
        /// </summary>
        public QlDataContext db;
        /// <summary>
        /// Parsed event elements; this stays null until ParseSyncron, the worker completion handler
        /// or the emawDaten getter fills it.
        /// </summary>
        private List<emawMessageDataElement> _Content;
        /// <summary>
        /// When set, Process writes this value into the message's typed payload before processing,
        /// replacing the value read from the file.
        /// </summary>
        public AnforderungsArtTyp? OverrideAghAnforderungsart;
        private List<emawMessageDataElement> _Details;
        public DirectoryEntryFile emawFile
        {
            get
            {
                // The file is fetched only once by the event's document id and then reused; while
                // the library returns null, each access asks it again.
                if (_emawFile == null)
                    _emawFile = library.GetFileByID(emawEreignis.DokumentID, false);
                return _emawFile;
            }
        }

        public List<emawMessageDataElement> Content
        {
            get
            {
                // Reading emawDaten is done only for its side effect of starting the background
                // parse or parsing data already present. During a background parse this still
                // returns null, and the later "Content" notification makes views read it again.
                if (_Content == null) { var dummy = emawDaten; }
                return _Content;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Only events in the editing status count as editable; every other status, new and
                // processed included, is read-only.
                return emawEreignis.Status != (int)EreignisStatus.InBearbeitung;
            }
        }

        public void ParseSyncron()
        {
            if (emawFile != null)
            {
                // Parses on the calling thread and blocks it until done. The fields are set before
                // emawDaten is read below, so that getter sees loaded data and neither starts the
                // worker nor parses a second time.
                _emawData = EmawData.CreateEmawData(emawFile.ToStream(true, false, true));
                _Content = _emawData.ParseEreignis();
                _Details = _emawData.ParseData();
                // Each block below copies one value from the message into the stored event only
                // when the event's own value is empty. A null value in the message leaves the
                // event field empty.
                if (!emawEreignis.BezugID.HasValue)
                {
                    if (emawDaten.BezugsID.HasValue)
                        emawEreignis.BezugID = emawDaten.BezugsID;
                }
                if (!emawEreignis.KundeCosachID.HasValue)
                {
                    if (emawDaten.Kunde?.CoSachID != null)
                        emawEreignis.KundeCosachID = emawDaten.Kunde.CoSachID;
                }
                if (!emawEreignis.KundeGeschlecht.HasValue)
                {
                    if (emawDaten.Kunde?.Geschlecht != null)
                        emawEreignis.KundeGeschlecht = emawDaten.Kunde.Geschlecht;
                }

                if (!emawEreignis.MassnahmeCosachID.HasValue)
                {
                    if (emawDaten.Maßnahme.CoSachID != null)
                        emawEreignis.MassnahmeCosachID = emawDaten.Maßnahme.CoSachID;
                }

                if (!emawEreignis.MaßnahmeMassnahmenummerAANr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.AANr != null)
                        emawEreignis.MaßnahmeMassnahmenummerAANr = emawDaten.Maßnahme.Massnahmenummer.AANr;
                }

                if (!emawEreignis.MaßnahmeLfdNr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.LfdNr != null)
                        emawEreignis.MaßnahmeLfdNr = emawDaten.Maßnahme.Massnahmenummer.LfdNr;
                }

                if (!emawEreignis.MaßnahmeQuelle.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.Quelle != null)
                        emawEreignis.MaßnahmeQuelle = emawDaten.Maßnahme.Massnahmenummer.Quelle;
                }

                if (!emawEreignis.MaßnahmeMassnahmenummerJahr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.Jahr != null)
                        emawEreignis.MaßnahmeMassnahmenummerJahr = emawDaten.Maßnahme.Massnahmenummer.Jahr;
                }

                if (!emawEreignis.MaßnahmeLosNr.HasValue)
                {
                    if (emawDaten.Maßnahme.LosNr != null)
                        emawEreignis.MaßnahmeLosNr = emawDaten.Maßnahme.LosNr;
                }

                if (!emawEreignis.MaßnahmeLosLfdNr.HasValue)
                {
                    if (emawDaten.Maßnahme.LosLfdNr != null)
                        emawEreignis.MaßnahmeLosLfdNr = emawDaten.Maßnahme.LosLfdNr;
                }

                // This block tests the string for null only, so an empty string that is already
                // stored is kept.
                if (emawEreignis.MassnahmeNr == null)
                {
                    emawEreignis.MassnahmeNr =
                        emawDaten.Maßnahme.Massnahmenummer.ToStringExtended();
                }
            }
            // These notifications are raised even when no file exists, so bound views still read
            // whatever is cached.
            Changed("Content");
            Changed("Details");
            Changed("BezugsID");
            Changed("canAddAnlage");
        }

        /// <summary>
        /// Worker for the asynchronous parse; its handlers are attached in the emawDaten getter
        /// right before it is started.
        /// </summary>
        private readonly BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// Runs on the worker thread and hands back an array of data, content and details, or the
        /// caught exception, through e.Result. When there is no file, Result stays null, and the
        /// completion handler then only clears the busy state.
        /// </summary>
        private void ParseEmaw(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (emawFile != null)
                {
                    IEmawData emawData = EmawData.CreateEmawData(emawFile.ToStream(true, false, true));
                    List<emawMessageDataElement> content = emawData.ParseEreignis();
                    List<emawMessageDataElement> details = emawData.ParseData();
                    e.Result = new object[] { emawData, content, details };
                }
            }
            catch (Exception exception)
            {
                e.Result = exception;
            }
        }

        /// <summary>
        /// Completion handler of the worker. BackgroundWorker raises it on the synchronization
        /// context of the thread that started the worker, so the fields are set and notifications
        /// raised there.
        /// </summary>
        private void SaveEmaw(object sender, RunWorkerCompletedEventArgs e)
        {
            // On the error path, ClearBusy is called before the error dialog is shown.
            if (e.Result is Exception)
            {
                ClearBusy();
                Msg.Show(Resources.Strings.EmawSchnittstelle, "Fehler beim Abrufen der Nachricht",
                    @"Es trat ein Fehler beim Abrufen der EMAW-Nachricht auf. Dies kann darauf hindeuten, dass die Nachricht nicht verfügbar ist oder einen Fehler enthält. Aufschluss über die Ursache kann die Fehleranalyse ergeben. Wenden Sie sich ggfs. an den Support.",
                    MsgButtons.OK, MsgIcons.Error, MsgResult.NONE, (Exception)e.Result);
            }
            else if (e.Result != null)
            {
                // The three fields are set before emawDaten is read below, because that getter
                // returns only what is cached in _emawData.
                _emawData = (IEmawData)((object[])e.Result)[0];
                _Content = (List<emawMessageDataElement>)((object[])e.Result)[1];
                _Details = (List<emawMessageDataElement>)((object[])e.Result)[2];
                ClearBusy();
                // Same fill-in of empty event fields as in ParseSyncron, run once the background
                // parse has delivered its result.
                if (!emawEreignis.BezugID.HasValue)
                {
                    if (emawDaten.BezugsID.HasValue)
                        emawEreignis.BezugID = emawDaten.BezugsID;
                }
                if (!emawEreignis.KundeCosachID.HasValue)
                {
                    if (emawDaten.Kunde?.CoSachID != null)
                        emawEreignis.KundeCosachID = emawDaten.Kunde.CoSachID;
                }
                if (!emawEreignis.KundeGeschlecht.HasValue)
                {
                    if (emawDaten.Kunde?.Geschlecht != null)
                        emawEreignis.KundeGeschlecht = emawDaten.Kunde.Geschlecht;
                }

                if (!emawEreignis.MassnahmeCosachID.HasValue)
                {
                    if (emawDaten.Maßnahme.CoSachID != null)
                        emawEreignis.MassnahmeCosachID = emawDaten.Maßnahme.CoSachID;
                }

                if (!emawEreignis.MaßnahmeMassnahmenummerAANr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.AANr != null)
                        emawEreignis.MaßnahmeMassnahmenummerAANr = emawDaten.Maßnahme.Massnahmenummer.AANr;
                }

                if (!emawEreignis.MaßnahmeLfdNr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.LfdNr != null)
                        emawEreignis.MaßnahmeLfdNr = emawDaten.Maßnahme.Massnahmenummer.LfdNr;
                }

                if (!emawEreignis.MaßnahmeQuelle.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.Quelle != null)
                        emawEreignis.MaßnahmeQuelle = emawDaten.Maßnahme.Massnahmenummer.Quelle;
                }

                if (!emawEreignis.MaßnahmeMassnahmenummerJahr.HasValue)
                {
                    if (emawDaten.Maßnahme.Massnahmenummer.Jahr != null)
                        emawEreignis.MaßnahmeMassnahmenummerJahr = emawDaten.Maßnahme.Massnahmenummer.Jahr;
                }

                if (!emawEreignis.MaßnahmeLosNr.HasValue)
                {
                    if (emawDaten.Maßnahme.LosNr != null)
                        emawEreignis.MaßnahmeLosNr = emawDaten.Maßnahme.LosNr;
                }
                if (!emawEreignis.MaßnahmeLosLfdNr.HasValue)
                {
                    if (emawDaten.Maßnahme.LosLfdNr != null)
                        emawEreignis.MaßnahmeLosLfdNr = emawDaten.Maßnahme.LosLfdNr;
                }

                if (emawEreignis.MassnahmeNr == null)
                {
                    emawEreignis.MassnahmeNr =
                        emawDaten.Maßnahme.Massnahmenummer.ToStringExtended();
                }

                // These notifications make views re-read Content, Details, BezugsID and
                // canAddAnlage, which returned null or false while the worker ran.
                Changed("Content");
                Changed("Details");
                Changed("BezugsID");
                Changed("canAddAnlage");
            }
            else
                ClearBusy();
        }

        public List<emawMessageDataElement> Details
        {
            get
            {
                // Like Content: reading this starts or finishes parsing through emawDaten and
                // returns null while the background parse runs.
                if (_Details == null) { var dummy = emawDaten; }
                return _Details;
            }
        }

        /// <summary>
        /// The emawDaten getter tests this field, not the emawFile property, so its check never
        /// fetches the file itself.
        /// </summary>
        private DirectoryEntryFile _emawFile;
        private IEmawData _emawData;
        /// <summary>
        /// Not set by the constructor that takes parsed data; Save then writes nothing.
        /// </summary>
        private readonly OnlineDokumentenBibliothek library;
        private readonly LoadEmawEreignis emawEreignis;
        /// <summary>
        /// Every public constructor chains here, so OpenXMLCommand always exists. The command opens
        /// the file for "OPEN" and edits it for "EDIT"; any other parameter, null included, does
        /// nothing.
        /// </summary>
        private emawMessageData()
        {
            OpenXMLCommand = new ConditionCommand(Param =>
            {
                switch (Param?.ToString())
                {
                    case "OPEN":
                        emawFile.Open();
                        break;
                    case "EDIT":
                        emawFile.Edit();
                        break;
                }
            });
        }

        /// <summary>
        /// Has three cases. When neither data nor file is cached, it starts the worker unless the
        /// worker is already busy and returns null at once. When data was given but not parsed, as
        /// after the constructor that takes IEmawData, it parses Content and Details synchronously
        /// under the busy indicator. Otherwise it returns the cached value, which is null while the
        /// file is fetched but not yet parsed.
        /// </summary>
        private IEmawData emawDaten
        {
            get
            {
                if (_emawData == null && _emawFile == null)
                {
                    if (!bw.IsBusy)
                    {
                        bw.DoWork += ParseEmaw;
                        bw.RunWorkerCompleted += SaveEmaw;
                        SetBusy("Die Ereignisdaten werden abgerufen...");
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    if (_emawData != null && _Content == null)
                    {
                        SetBusy("Die Ereignisdaten werden abgerufen...");
                        _Content = _emawData.ParseEreignis();
                        _Details = _emawData.ParseData();
                        ClearBusy();
                    }
                }
                return _emawData;
            }
        }

        /// <summary>
        /// With data already loaded, this returns the cached instance. Otherwise it parses a new
        /// instance from the file on each call without caching it, or returns null when there is no
        /// file.
        /// </summary>
        public IEmawData getEmawData()
        {
            if (_emawData != null)
            {
                if (Ereignis != null)
                {
                    if (!Ereignis.BezugID.HasValue)
                    {
                        if (BezugsID.HasValue)
                            Ereignis.BezugID = BezugsID;
                    }
                }
                return _emawData;
            }
            if (emawFile == null) return null;
            return EmawData.CreateEmawData(emawFile.ToStream(true, false, true));
        }

        public emawMessageData(Ereignisse emaw, OnlineDokumentenBibliothek library) : this()
        {
            // The event record is loaded by the given event's id through a short-lived context
            // that is disposed right after the query; only the loaded record is kept.
            using (QlDataContext dc = ConnectionManager.NewDataContext())
            {
                emawEreignis = LoadEmawEreignisByEreignisID.FirstOrDefault(dc, emaw.EreignisID);
            }

            this.library = library;
        }

        /// <summary>
        /// Keeps the given record and library without loading anything; parsing waits for the first
        /// data access.
        /// </summary>
        public emawMessageData(LoadEmawEreignis emaw, OnlineDokumentenBibliothek library) : this()
        {
            emawEreignis = emaw;
            this.library = library;
        }

        /// <summary>
        /// Takes data that is already parsed, so emawDaten parses Content and Details from it on
        /// first access instead of reading a file. No library is set, so Save does nothing for this
        /// instance.
        /// </summary>
        public emawMessageData(LoadEmawEreignis emaw, IEmawData emawdata) : this()
        {
            emawEreignis = emaw;
            _emawData = emawdata;
            if (!emaw.BezugID.HasValue)
            {
                if (emawdata.BezugsID.HasValue)
                    emaw.BezugID = emawdata.BezugsID;
            }
        }

        /// <summary>
        /// Attachment cache filled by Anlagen; delAnlage changes only this list.
        /// </summary>
        private List<EreignisseAnlagen> emawAnlagen = null;

        public List<EreignisseAnlagen> Anlagen
        {
            get
            {
                if (emawAnlagen != null)
                    return emawAnlagen;
                // The query returns this event's attachments whose document is not deleted. The
                // anonymous projection reads each attachment with its document and one non-deleted
                // metadata row, the one with the lowest Version, in a single query. After
                // materialising, only the attachment is kept. The list is cached, so database
                // changes made later are not seen here.
                if(db == null)
                    db = ConnectionManager.NewDataContext();
                lock (db)
                {
                    emawAnlagen = (from Anlage in db.EreignisseAnlagen
                            where Anlage.Ereignis.EreignisID == Ereignis.EreignisID &&
                                  Anlage.Dokument.TechDaten.Geloescht == false
                            let lastMeta = db.DokumenteMeta.Where(meta => meta.DokumentID == Anlage.DokumentID && meta.TechDaten.Geloescht == false).OrderBy(meta => meta.Version).FirstOrDefault()
                            select new { Anlage, lastMeta, Dokument = Anlage.Dokument })
                        .ToArray()
                        .Select(A => A.Anlage)
                        .ToList();
                }
                return emawAnlagen;
            }
        }

        /// <summary>
        /// True only when data is loaded, the event is editable, its lower-cased kind is in
        /// maxCount and fewer attachments exist than that limit. Reading it may start the
        /// background parse through emawDaten, so it stays false until the parse completes and the
        /// "canAddAnlage" notification prompts views to ask again.
        /// </summary>
        public bool canAddAnlage => (emawDaten != null) && !IsReadOnly &&
                                    maxCount.ContainsKey(emawDaten.Ereignisart.ToLower()) &&
                                    Anlagen.Count < maxCount[emawDaten.Ereignisart.ToLower()];

        public void delAnlage(EreignisseAnlagen anlage)
        {
            // Removes the attachment from the cached list only, not from the database, then
            // notifies views to update the list and the add permission.
            Anlagen.Remove(anlage);
            Changed("Anlagen");
            Changed("canAddAnlage");
        }

        public LoadEmawEreignis Ereignis => emawEreignis;
        public string Bezeichnung => emawEreignis.EreignisArt;

        public string UebertragungsRichtungString
        {
            get
            {
                // Received statuses yield the inbound direction string, and every other status
                // yields the outbound one.
                if (RecievedMessage)
                    return "BA->Träger";
                else return "BA<-Träger";
            }
        }

        public string Teilnehmer
        {
            get
            {
                // Builds "Name, Vorname" from the event's customer fields. For example, name "A"
                // with first name "B" gives "A, B"; name "A" with no first name gives "A,"; no
                // name with first name "B" gives ", B". No name and no first name gives null, and
                // so does the name "Nachricht".
                if (string.IsNullOrWhiteSpace(emawEreignis.KundeName))
                    return string.IsNullOrWhiteSpace(emawEreignis.KundeVorname)
                        ? null
                        : ", " + emawEreignis.KundeVorname;
                else if (emawEreignis.KundeName == "Nachricht")
                    return null;
                else
                    return string.IsNullOrWhiteSpace(emawEreignis.KundeVorname)
                        ? emawEreignis.KundeName + ","
                        : emawEreignis.KundeName + ", " + emawEreignis.KundeVorname;
            }
        }

        public bool RecievedMessage
        {
            // Neu, Gelesen and Verarbeitet count as received; all other statuses count as sent.
            get { return emawEreignis.Status == (int)EreignisStatus.Neu || emawEreignis.Status == (int)EreignisStatus.Gelesen || emawEreignis.Status == (int)EreignisStatus.Verarbeitet; }
        }

        public Guid? BezugsID => emawEreignis.BezugID;
        public Guid EreignisID => emawEreignis.EreignisID;
        public ConditionCommand OpenXMLCommand { get; }

        public string VersionText
        {
            get
            {
                // Maps the stored version string to a display text. The texts for every version
                // older than 2.11 say the version can no longer be processed, but this property
                // only reports that and blocks nothing. Any unlisted version, null included, falls
                // to the default text, which repeats the raw value.
                switch (emawEreignis.EmawVersion)
                {
                    case "2.12":
                        return "Version 2.12, gültig ab dem 18.07.2022";
                    case "2.11":
                        return "Version 2.11, Gültigkeit: 24.07.2017-15.07.2022";
                    case "2.10":
                        return "Version 2.10, Gültigkeit: 25.07.2016-21.07.2017. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.09":
                        return "Version 2.09, Gültigkeit: 17.08.2015-22.07.2016. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.08":
                        return "Version 2.08, Gültigkeit: 18.08.2014-13.08.2015. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.07":
                        return "Version 2.07, Gültigkeit: 07.12.2013-14.08.2014. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.06":
                        return "Version 2.06, Gültigkeit: 17.08.2013-06.12.2013. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.05":
                        return "Version 2.05, Gültigkeit: 09.12.2011-16.08.2013. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.04":
                        return "Version 2.04, Gültigkeit: 19.08.2011-08.12.2011. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.03":
                        return "Version 2.03, Gültigkeit: 13.08.2010-18.08.2011. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.02":
                        return "Version 2.02, Gültigkeit: 14.08.2009-12.08.2010. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.01":
                        return "Version 2.01, Gültigkeit: 10.02.2008-13.08.2009. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "2.00":
                        return "Version 2.00, Gültigkeit: 13.05.2008-09.02.2008. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    case "1.11":
                        return "Version 1.11, Gültigkeit: 28.08.2007-12.05.2008. Diese Version kann in Priletra.life nicht mehr verarbeitet werden.";
                    default:
                        return "Unbekannte EMAW-Version: " + emawEreignis.EmawVersion + ". Aktualisieren Sie Priletra.life oder wenden Sie sich an den Support.";
                }
            }
        }

        /// <summary>
        ///     Führt die Verarbeitung der Nachricht durch.
        /// </summary>
        /// <param name="AutoDo">
        ///     Bestimmt, ob die Aktionen ohne Auswahldialog ausgeführt werden. <code>false</code> zeigt einen Dialog zur 
        ///     Auswahl der Aktionen an. <code>true</code> fragt nur eine Bestätigung ab; bei der Ereignisart 
        ///     <code>Korrektur</code> wird immer der Auswahldialog angezeigt.
        /// </param>
        /// <param name="ShowMessage">Bestimmt, ob Erfolgs-/ Fehlermeldungen angezeigt werden sollen, oder nicht.</param>
        public bool Process(bool AutoDo, bool ShowMessage = true)
        {
            // Uses the cached data, or otherwise a fresh parse from the file; the override below
            // is applied to this instance before anything runs.
            IEmawData EreignisData = _emawData ?? getEmawData();
            if (OverrideAghAnforderungsart != null)
                EreignisData.Ereignis<AGHNeuAnforderungMonatsabrechnungTyp>().anforderungsart = OverrideAghAnforderungsart.Value;
            Log.Info($"PROCESS(EMAW): {EreignisData.EreignisID}");

            EmawProcess proc;

            // Notice kinds listed in DisplayMessageEreignisse take this dialog path and return
            // from inside it; every other kind continues with the action chain further down. The
            // match is exact and case-sensitive.
            if (DisplayMessageEreignisse.Contains(EreignisData.Ereignisart))
            {
                // The wait cursor and splash screen are cleared so the modal dialog can be used,
                // and the previous cursor is restored after it closes.
                var oldCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = null;
                MainModule.DeactivateSplashScreen();
                EmawMessagePage.DataClass Data = Dialog.ShowSelectDialog<EmawMessagePage.DataClass>(typeof(EmawMessagePage), $"EMAW-Nachricht vom {EreignisData.EreignisDatum:d}", EreignisData);
                Mouse.OverrideCursor = oldCursor;
                // A null result means the dialog was cancelled; the method then returns false with
                // nothing saved.
                if (Data != null)
                {
                    // Without Process set, no actions run, but the event and the dialog's context
                    // are still saved below and true is returned.
                    if (Data.Process)
                    {
                        MainModule.ActivateSplashScreen("Verarbeitung...");
                        // A failed run returns false before anything on this path is saved.
                        if (!EreignisData.Process(Data.db, Data).Run())
                        {
                            if (ShowMessage)
                            {
                                MainModule.DeactivateSplashScreen();
                                Msg.Show("EMAW-Schnittstelle", "Verarbeitung abgebrochen",
                                    "Die Verarbeitung der Nachricht wurde abgebrochen.<br/><br/>Es wurden keine Änderungen gespeichert, sofern keine anderslautende Meldungen zuvor angezeigt wurden.");
                            }
                            return false;
                        }
                        MainModule.ActivateSplashScreen("Datenänderungen ermitteln...");
                        // DetectChanges makes the state manager list every entity added during the
                        // run. For each newly added Schulabschluesse, its SchuldatenAllgemein
                        // entries without Schuldaten are removed. An Abschluss left with no
                        // entries is removed as well, while one that keeps entries triggers a
                        // reset of the school-degree list cache. The ToArray calls copy the sets
                        // so they can be changed inside the loops.
                        Data.db.DetectChanges();
                        bool invalidate = false;
                        foreach (Schulabschluesse schul in Data.db.ObjectStateManager
                                     .GetObjectStateEntries(EntityState.Added).Select(a => a.Entity).OfType<Schulabschluesse>().ToArray())
                        {
                            // Gelöschte Schuldaten
                            foreach (SchuldatenAllgemein schuld in schul.SchuldatenBase.OfType<SchuldatenAllgemein>().Where(x => x.Schuldaten == null).ToArray())
                            {
                                schul.SchuldatenBase.Remove(schuld);
                                Data.db.SchuldatenBase.Remove(schuld);
                            }
                            if (!schul.SchuldatenBase.Any())
                                Data.db.Schulabschluesse.Remove(schul);
                            else
                                invalidate = true;
                        }
                        if (invalidate)
                            Listings.ClearCache(CachedListToClear.Schulabschlüsse);
                        // Setze Status
                        Ereignis.Status = (int)EreignisStatus.Verarbeitet;
                        // The participation wizard starts only for a confirmed exit that changes
                        // status, and only when the user asked for it in the dialog.
                        if (Data.IsChangingStatus && EreignisData.Ereignisart == "AGHBestaetigungAustritt" && Data.MaßnahmeAssistent)
                        {
                            TeilnahmeManager.EmawAGHStartWizard(Data.db, Data.Data.GetTn(Data.db), false);
                        }
                    }
                    Log.Info($"EMAW: Verarbeite Ereignis \"{EreignisData.Ereignisart}\" ({EreignisID}) {(Data.SaveVerlaufErfolg ? " Speichere in VerlaufErfolg" : "")}{(Data.SaveSozpädBet ? " Speichere in SozpädBetr" : "")}{(Data.SaveNotizen ? " Speichere in Notizen" : "")}");
                    MainModule.ActivateSplashScreen("Datenänderungen speichern...");
                    // Ereignis.Save is given the dialog's context first, and SaveChanges then
                    // commits through that same context.
                    Ereignis.Save(Data.db);
                    Data.db.SaveChanges();
                    MainModule.DeactivateSplashScreen();
                    // Without "Verarbeiten" no action ran, so none is reported as done.
                    if (ShowMessage && Data.Process)
                    {
                        Msg.Show("EMAW-Schnittstelle", "Nachricht erfolgreich verarbeitet", "Die Nachricht wurde erfolgreich verarbeitet, alle ausgewählten Aktionen wurden ausgeführt.",
                            icon: MsgIcons.Check);
                    }
                    return true;
                }

                return false;
            }

            // Korrektur events always get the selection dialog, whatever AutoDo says.
            AutoDo = AutoDo && EreignisData.Ereignisart != "Korrektur";

            // This context is shared by the process and by both actions appended below, which
            // capture it.
            QlDataContext db = ConnectionManager.NewDataContext();
            // Building the process is retried for as long as the user picks Retry. A
            // NotSupportedException only shows its message and returns false, and Abort or Ignore
            // on any other error also returns false.
            while (true)
            {
                try
                {
                    proc = EreignisData.Process(db);
                    break;
                }
                catch (NotSupportedException ex)
                {
                    MainModule.DeactivateSplashScreen();
                    Msg.Show(Resources.Strings.EmawSchnittstelle, "Verarbeitung nicht möglich",
                        ex.Message);
                    return false;
                }
                catch (Exception ex)
                {
                    MainModule.DeactivateSplashScreen();
                    if (Msg.Show(Resources.Strings.EmawSchnittstelle, "Fehler bei der Verarbeitung", "Bei der Prozessausführung wurde ein Fehler ausgelöst. Prüfen Sie den Fehlertext. Er gibt normalerweise Aufschluss über die Fehlerursache:<br/><br/><b>" + ex.Message + "</b>",
                        MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Ignore, ex) == MsgResult.Retry)
                        continue;
                    return false;
                }
            }

            // Only the automatic path asks for confirmation. Cancelling still marks the start,
            // participant and order pages for reload and returns true.
            if (AutoDo)
            {
                if (Msg.Show("EMAW-Schnittstelle", "Nachricht verarbeiten",
                        $"Die Nachricht {EmawData.ArtToText(EreignisData.Ereignisart)} vom {EreignisData.EreignisDatum.ToShortDateString()} wird verarbeitet und entsprechende Aktionen durchgeführt.",
                        MsgButtons.OKCancel, MsgIcons.NONE, MsgResult.OK) != MsgResult.OK)
                {
                    BasePage.MustReload<StartPage>();
                    BasePage.MustReload<TnPage>();
                    BasePage.MustReload<AuftraegeBearbeitenPage>();
                    MainModule.DeactivateSplashScreen();
                    return true;
                }
            }

            // Both operands are plain bools, so & gives the same result as &&; the wait cursor
            // shows only in automatic mode with messages turned on.
            if (AutoDo & ShowMessage)
                Mouse.OverrideCursor = Cursors.Wait;

            MainModule.ActivateSplashScreen("Nachricht wird verarbeitet...");
            // First appended action. It sets the event's status to processed and, for a fixed set
            // of kinds, records the event id, the done flag and the event date in the matching
            // slot of the participant's EMAW data. Every branch returns true, so this action never
            // reports failure, not even when no participant record matches.
            proc.AddAction(new EmawProcessFunc<(LoadEmawEreignis, EreignisStatus)>((Ereignis,
                EreignisStatus.Verarbeitet))
            {
                Beschreibung = "Metadaten erfassen und Statusänderung der Nachricht zu \"verarbeitet\"",
                Func = param =>
                {
                    var (emaw, status) = param;
                    emaw.Status = (int)status;
                    // Set Metadata in LC
                    if (emaw.EreignisArt == "AnmeldungKontakt")
                    {
                        // A missing CoSachID becomes the type's default value, which is then
                        // matched like any other id.
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        // A record whose registration and participant are not deleted is
                        // preferred. Only when none exists is any record with the same CoSachID
                        // taken. Without any record, no metadata is recorded.
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }


                        // Without any matching record nothing is recorded, and the action still
                        // succeeds.
                        if (emawDaten == null) return true;
                        emawDaten.AnmeldungKontakt.ID = emaw.EreignisID;
                        emawDaten.AnmeldungKontakt.Erledigt = true;
                        emawDaten.AnmeldungKontakt.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt.StartsWith("Anmeldung") ||
                             emaw.EreignisArt == "AGHAnmeldung")
                    {
                        // Same two-step lookup as in the branch above: first a record whose
                        // registration and participant are not deleted, then any record with the
                        // same CoSachID.
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();

                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }

                        if (emawDaten == null) return true;
                        emawDaten.Anmeldung.ID = emaw.EreignisID;
                        emawDaten.Anmeldung.Erledigt = true;
                        emawDaten.Anmeldung.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHZusageAA")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }
                        if (emawDaten == null) return true;
                        emawDaten.ZusageAA.ID = emaw.EreignisID;
                        emawDaten.ZusageAA.Erledigt = true;
                        emawDaten.ZusageAA.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHAbsageAA")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }
                        if (emawDaten == null) return true;
                        emawDaten.AbsageAA.ID = emaw.EreignisID;
                        emawDaten.AbsageAA.Erledigt = true;
                        emawDaten.AbsageAA.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHAustrittVorzeitigVonJC")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }

                        if (emawDaten == null) return true;
                        emawDaten.AustrittVorzeitigAA.ID = emaw.EreignisID;
                        emawDaten.AustrittVorzeitigAA.Erledigt = true;
                        emawDaten.AustrittVorzeitigAA.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHBestaetigungAustritt")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }

                        if (emawDaten == null) return true;
                        emawDaten.AustrittBestätigung.ID = emaw.EreignisID;
                        emawDaten.AustrittBestätigung.Erledigt = true;
                        emawDaten.AustrittBestätigung.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHAblehnungAustritt")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();
                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }

                        if (emawDaten == null) return true;
                        emawDaten.AustrittAblehnung.ID = emaw.EreignisID;
                        emawDaten.AustrittAblehnung.Erledigt = true;
                        emawDaten.AustrittAblehnung.Datum = emaw.EreignisDatum;
                    }
                    else if (emaw.EreignisArt == "AGHMitteilungLoeschungTeilnehmer")
                    {
                        var TnCoSachId = EreignisData.Kunde.CoSachID.GetValueOrDefault();
                        var emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                            .Where(emd => emd.Registrierung.TechDaten.Geloescht == false &&
                                          emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false &&
                                          emd.Kundendaten.CoSachID == TnCoSachId)
                            .FirstOrDefault();

                        if (emawDaten == null)
                        {
                            emawDaten = db.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                                .Where(emd => emd.Kundendaten.CoSachID == TnCoSachId)
                                .FirstOrDefault();
                        }

                        if (emawDaten == null) return true;
                        emawDaten.LöschungAusEmaw.ID = emaw.EreignisID;
                        emawDaten.LöschungAusEmaw.Erledigt = true;
                        emawDaten.LöschungAusEmaw.Datum = emaw.EreignisDatum;
                    }

                    return true;
                }
            });
            // This flag is set only inside the save action, so the success message after the run
            // appears only when that action actually ran.
            bool success = false;
            // Second appended action, added after the status action so the status change is among
            // what it saves. It repeats the school-degree cleanup without the cache reset, then
            // commits with SaveChanges before calling Ereignis.Save, the reverse of the dialog
            // path's order.
            proc.AddAction(new EmawProcessFunc<(QlDataContext db, LoadEmawEreignis Ereignis)>((db, Ereignis))
            {
                Beschreibung = "Änderungen speichern",
                Func = param =>
                {
                    MainModule.ActivateSplashScreen("Änderungen werden gespeichert...");
                    var (db, Ereignis) = param;
                    db.DetectChanges();
                    foreach (Schulabschluesse schul in db.ObjectStateManager
                                 .GetObjectStateEntries(EntityState.Added).Select(a => a.Entity).OfType<Schulabschluesse>().ToArray())
                    {
                        // Gelöschte Schuldaten
                        foreach (SchuldatenAllgemein schuld in schul.SchuldatenBase.OfType<SchuldatenAllgemein>().Where(x => x.Schuldaten == null).ToArray())
                        {
                            schul.SchuldatenBase.Remove(schuld);
                            db.SchuldatenBase.Remove(schuld);
                        }
                        if (!schul.SchuldatenBase.Any())
                            db.Schulabschluesse.Remove(schul);
                    }
                    db.SaveChanges();
                    Ereignis.Save(db);
                    success = true;
                    return true;
                }
            });

            // In manual mode the action list is shown for selection; the last argument is true
            // only for events in status Neu. Closing the dialog without a selection returns false
            // before anything runs.
            if (!AutoDo)
            {
                var oldCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = null;
                MainModule.DeactivateSplashScreen();
                bool selected = Dialog.ShowSelectDialog(typeof(emawProcessPage),
                        EmawData.ArtToText(Ereignis.EreignisArt) + " (" + EreignisDatum.ToShortDateString() +
                        ") - Aktionen", false, proc, Ereignis.Status == (int)EreignisStatus.Neu);
                Mouse.OverrideCursor = oldCursor;
                if (!selected)
                    return false;
                MainModule.ReactivateSplashScreen();
            }

            // A false result from Run shows the abort notice when messages are on and returns
            // false. An exception offers Abort, Retry or Ignore: Retry runs the whole process
            // again, while Abort and Ignore leave the loop and end in the reload below, which
            // returns true.
            while (true)
            {
                try
                {
                    Log.Info($"EMAW: Verarbeite Ereignis \"{EreignisData.Ereignisart}\" ({EreignisID}) {(AutoDo ? "automatisch" : $"mit manueller Auswahl: {proc}")}");
                    if (!proc.Run())
                    {
                        if (ShowMessage)
                        {
                            MainModule.DeactivateSplashScreen();
                            Msg.Show("EMAW-Schnittstelle", "Verarbeitung abgebrochen",
                                "Die Verarbeitung der Nachricht wurde abgebrochen.<br/><br/>Es wurden keine Änderungen gespeichert, sofern keine anderslautende Meldungen zuvor angezeigt wurden.");
                        }

                        return false;
                    }

                    MainModule.DeactivateSplashScreen();

                    if (ShowMessage)
                    {
                        if (AutoDo)
                            Mouse.OverrideCursor = null;
                        if(success)
                        {
                            Msg.Show("EMAW-Schnittstelle", "Nachricht erfolgreich verarbeitet", "Die Nachricht wurde erfolgreich verarbeitet, alle ausgewählten Aktionen wurden ausgeführt.",
                            icon: MsgIcons.Check);
                        }
                        
                    }

                    break;
                }
                catch (Exception ex)
                {
                    MainModule.DeactivateSplashScreen();
                    if (Msg.Show("EMAW-Schnittstelle", "Fehler beim Verarbeiten der Nachricht",
                            "Bei der Ausführung mindestens einer der Aktionen trat ein Fehler auf. Weitere Informationen finden Sie in der Fehleranzeige dieser Meldung. Kontaktieren Sie ggfs. den Support.",
                            MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Ignore, ex) != MsgResult.Retry)
                        break;
                }
            }

            // Marks the start, participant and order pages for reload so they show the new state.
            BasePage.MustReload<StartPage>();
            BasePage.MustReload<TnPage>();
            BasePage.MustReload<AuftraegeBearbeitenPage>();
            MainModule.DeactivateSplashScreen();
            return true;
        }

        /// <summary>
        /// Kinds that Process hands to the message dialog instead of the action chain; they are
        /// compared exactly, case included.
        /// </summary>
        private static readonly string[] DisplayMessageEreignisse = new[] {
            "Mitteilung",
            "Zustimmung",
            "Ablehnung",
            "PhaseIZustimmung",
            "PhaseIAblehnung",
            "AGHErledigungMassnahmebericht",
            "AGHAblehnungAustritt",
            "AGHBestaetigungAustritt"
        };

        /// <summary>
        /// Strips an optional leading number with a colon and spaces from a degree text and
        /// captures the rest as "Abschluss". Example: "3: Realschule" gives "Realschule", and plain
        /// "Realschule" gives the same. Because .+ is greedy and Singleline lets it span lines,
        /// trailing whitespace stays in the capture.
        /// </summary>
        public static Regex AbschlussRegEx = new Regex(@"^\s*(?:[0-9]+:\s*)?(?<Abschluss>.+)\s*$", RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// Reading emawDaten may start the background parse, so this is false until parsing
        /// finishes; after that, the statuses Neu, Verarbeitet and InBearbeitung allow processing.
        /// </summary>
        public bool CanBeProcessed => emawDaten != null && (Ereignis.Status == (int)EreignisStatus.Neu || Ereignis.Status == (int)EreignisStatus.Verarbeitet || Ereignis.Status == (int)EreignisStatus.InBearbeitung);

        public DateTime EreignisDatum => emawEreignis.EreignisDatum;
        public DateTime SendDatum => emawEreignis.Uebertragungszeit;
        public string FehlerBA => emawEreignis.FehlerBA;

        /// <summary>
        /// Writes the possibly edited message back into its file. This happens only for editable
        /// events whose data is already loaded and that have a document library. The stream is rewound because ToStream leaves its
        /// position at the end.
        /// </summary>
        public void Save()
        {
            if (!IsReadOnly && _emawData != null && library != null)
            {
                // With _emawData set, emawDaten returns it and at most parses Content first; it
                // never starts the worker here.
                MemoryStream stream = emawDaten.ToStream();
                stream.Position = 0;
                emawFile.FillWithStream(stream, null, null);
            }
        }

        /// <summary>
        /// Always reports false to the base class.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
