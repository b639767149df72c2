/*
 * Runs one simulator processing step for the current measure. It loads the measure's open events
 * (status 11 or 12) from the database and checks them against the outgoing entries on the page. It
 * then acknowledges and redates those events and creates the new ones. Acknowledgement sets status
 * 13 or 14. When the simulated day is used with message moving, it also rewrites the date element
 * in the stored XML file. Every outgoing entry without a document is saved as a new file and event
 * row, all rows are written by one SaveChanges call, CurrentDay may advance up to twice, and the
 * page reloads at the end.
 */
using Raldero.emaw.dyn;
using Raldero.emaw.dyn.EditViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Data;
using System.IO;
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Wizards;
using System.Threading;
using BelveNor.EmawSim.HelperClasses;
using Microsoft.Extensions.Logging;
using BelveNor.Services;
using System.Text;
using BelveNor.Services.NorsaZaSimpleDataService;
using BelveNor.EmawSim.Enumerationen;
using System.ComponentModel.DataAnnotations;

namespace BelveNor.EmawSim.ViewModels
{
    partial class MassnahmePageViewModel
    {
        /// <summary>
        /// Needs a logged-in user and a loaded measure in PageParameter; the data client and
        /// database context opened here are shared by every step below, including the final save.
        /// </summary>
        async Task DoProcessAsync()
        {
            using var tracer = Log.Tracer();
            // Returns silently when there is no login service or the user is not logged in.
            if (!(EmawSimModule.LoginService?.IsLoggedIn() ?? false))
                return;

            Guid mCoSachId = PageParameter.Massnahme.Massnahme.CoSachID.Value;
            Erg[] Ereignisse;
            using var ql = EmawSimModule.LoginService.GetNewDataClient("DoProcessExecute");
            using var ctx = EmawSimModule.LoginService.GetNewDatabaseContext("DoProcessExecute");
            {
                // Only events not marked deleted with status 11 or 12 count as open; these are the
                // ones that can still be acknowledged below.
                var s = await (
                    from e in ctx.Ereignisse.OfType<Ereignisse>()
                    where e.Maßnahme.CoSachID != null && e.Maßnahme.CoSachID == mCoSachId && e.TechDaten.Geloescht == false && (e.Status == 11 || e.Status == 12)
                    select e
                    ).ToArrayAsync();

                // Later steps change status, error text, date and transfer time on these Erg
                // objects.
                Ereignisse = s.Select(e => new Erg(e)).ToArray();
            }

            // An unsaved outgoing entry (DokumentId 0) whose event ID already belongs to an open
            // database event means the event was written elsewhere, as the warning says;
            // processing stops so it is not created twice.
            if (PostausgangEreignisse.Any(
                o =>
                    o.DokumentId == 0
                    && Ereignisse.Any(s => s.EreignisID == o.EreignisCoSachId.Value))
                )
            {
                EmawSimModule.Msg.Show(
                    "Simulator", 
                    "Unerwarteter Vorgang", 
                    "Mindestens ein Ereignis aus Priletra.life hat einen unerwarteten Status (z.B. quittiert oder gelöscht).\n\n" +
                        "Benutzen Sie nur eine Simulator-Instanz pro Maßnahme, da der Prozessablauf ansonsten nicht gesichert eingehalten werden kann.",
                    MsgService.MsgButtons.Ok, MsgService.MsgIcon.Warning);
                return;
            }

            // Fallback acknowledgement for events with no SetQuittung of their own; it stays null
            // unless the user picks OK in the dialog below.
            string? qlDefaultQuittung = null;
            // An open event counts as new when no saved outgoing entry (DokumentId above 0)
            // carries its ID.
            if (Ereignisse.Any(
                    s => 
                        !PostausgangEreignisse.Any(
                            o => 
                                o.DokumentId > 0
                                && o.EreignisCoSachId == s.EreignisID)))
            {
                switch (EmawSimModule.Msg.Show(
                    "Simulator",
                    "neue Nachrichten gefunden",
                        "Es wurde mindestens ein neues Ereignis in Priletra.life erstellt. " +
                            "Wie soll damit verfahren werden?\n\n" +
                            "Tipp: Um diese Frage zu vermeiden, klicken Sie immer auf die \"Neu laden\"-Schaltfläche (F5), " +
                            "wenn Sie in Priletra.life EMAW-Aktionen durchgeführt haben, bevor Sie Aktionen im Simulator starten.",
                    new MsgService.MsgButtons(
                        "Mit OK quittieren", MsgService.MsgResult.Ok,
                        "Nicht quittieren", MsgService.MsgResult.Yes,
                        "Abbrechen", MsgService.MsgResult.Cancel), MsgService.MsgIcon.Question))
                {
                    case MsgService.MsgResult.Yes:
                        //ok: das ist erlaubt aber nicht zu empfehlen: der herkömmliche Aktenarbeiter wird oft Quittung in QlWeb absenden, obwohl der Emaw-Satz fehlerhaft
                        break;
                    case MsgService.MsgResult.Ok:
                        qlDefaultQuittung = "OK";
                        break;
                    case MsgService.MsgResult.Cancel:
                        // Cancel ends processing before anything is written.
                        return;
                }
            }

            var cancellationToken = new CancellationTokenSource().Token;
            var norsaZa = GetElement<INorsaZaSimpleDataService>();

            // With SendQuittung off, no event gets makeQuittung, so the loop below changes nothing
            // even when message moving is on.
            if (SendQuittung || (UseSimulatedCurrentDay && MoveMessages))
            {
                // neues Datum muss gesetzt werden -> XML öffnen und Datumselement setzen (analog Quittung)

                bool wasQuittungMade = false;
                foreach (var e in Ereignisse)
                {
                    // Finds the page entry whose reference event is this event; it may be absent.
                    var pvm = PostausgangEreignisse.FirstOrDefault(o => e.EreignisID == o.BezugEreignis.EreignisCoSachId);

                    // The entry's own SetQuittung wins; otherwise the dialog fallback applies,
                    // which is null unless OK was chosen.
                    var quittung = pvm?.SetQuittung ?? qlDefaultQuittung;
                    // A NOK without its own error text gets the text Fehler.
                    var quittungsText = pvm?.ErrorText ?? (quittung == "NOK" ? "Fehler" : null);
                    var makeQuittung = SendQuittung && !String.IsNullOrWhiteSpace(quittung);
                    if (makeQuittung)
                    {
                        // OK maps to status 13; any other non-blank value, such as NOK, maps to
                        // 14.
                        e.Status = quittung == "OK" ? 13 : 14;
                        e.ErrorText = quittungsText;
                    }

                    if (UseSimulatedCurrentDay && MoveMessages && makeQuittung)
                    {
                        // Only events dated on or after the simulated day are moved back to it and
                        // have their XML rewritten; older events keep their date.
                        if (e.EreignisDatum >= CurrentDay)
                        {
                            // Records whether this event has a matching page entry; each later
                            // event reaching this branch overwrites the value.
                            wasQuittungMade = pvm != null;
                            e.EreignisDatum = CurrentDay;

                            // The cache is tried first; on a miss the file is fetched and parsed
                            // with the schema for its EMAW version.
                            var xml = EreignisDatenCache.TryXmlStructure(e.DokumentID);
                            if (xml == null)
                            {
                                //xml noch nicht im Cache
                                IReadOnlySimpleFile? readOnlyEmawFile;

                                readOnlyEmawFile = await EmawSimModule.NorsaZa.GetReadonlyFileAsync(cancellationToken, ql, e.DokumentID);

                                var data = readOnlyEmawFile.Data;

                                try
                                {
                                    if (data != null && !cancellationToken.IsCancellationRequested)
                                    {
                                        var xmlText = await EreignisDatenCache.ReadString(data);
                                        var emaw = await EmawEreignisViewModel.GetVersion(xmlText, cancellationToken);
                                        if (EmawViewModel.Schemas.ContainsKey(emaw))
                                            xml = await EmawViewModel.Schemas[emaw].ParseXml(xmlText, cancellationToken);
                                        else //maximale feldanzahlen ist beim EmawSatz einzustellen: damit hier eine Ausnahme und eine neue version vorgeschlagen wird
                                        {
                                            // Unknown versions fall back to the wizard schema; a
                                            // parse failure there is swallowed and leaves xml
                                            // null, so the file is not rewritten.
                                            try
                                            {
                                                xml = await EmawSim.Wizards.CreateEmawWizard.Schema.ParseXml(xmlText, cancellationToken);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The file's data stream is disposed even when reading or
                                    // parsing throws.
                                    if (data != null)
                                        await data.DisposeAsync();
                                }
                            }

                            if (xml != null)
                            {
                                // Only the ereignis/datum element changes; the whole text is then
                                // re-encoded and uploaded over the same document ID.
                                xml.Root["ereignis"]["datum"]!.SetDateTime(CurrentDay);

                                await using var strm = new MemoryStream(Encoder.GetBytes(xml.GetXmlText()));
                                await EmawSimModule.NorsaZa.UpdateEmawFileAsync(cancellationToken, ql, e.DokumentID, EmawSimModule.LoginUser!.Acronym, strm);

                                // Both the cached copy and the entry's XmlData are dropped so
                                // later reads load the rewritten file.
                                await EreignisDatenCache.RemoveAsync(e.DokumentID);

                                if (pvm != null)
                                    pvm.XmlData = null;
                            }
                        }

                        // Sets the transfer time to 21 hours after the event date, so an event
                        // dated midnight gets 21:00 the same day; this also applies to events
                        // whose date was left unchanged.
                        e.Uebertragungszeit = e.EreignisDatum.AddHours(21);
                    }
                    else if (makeQuittung) //quittierte nachricht
                    {
                        // Acknowledgements outside simulated-day moving are stamped with the real
                        // current time.
                        e.Uebertragungszeit = DateTime.Now;
                    }

                    if (makeQuittung && pvm != null)
                    {
                        // Marks the page entry as transferred, using the same transfer time as the
                        // event.
                        pvm.Transfer = true;
                        pvm.TransferDatum = e.Uebertragungszeit;
                    }

                    pvm = null;
                }

                // The day advances only when the last redated event had a matching page entry; the
                // final step below advances it once more.
                if (wasQuittungMade && UseSimulatedCurrentDay)
                    CurrentDay = CurrentDay.AddDays(1);
            }

            // Built from CurrentDay after any advance above, so every event created in this run
            // shares one zip name.
            var zipFileName = $"emaw-sim-{CurrentDay:yyyyMMdd-HHmmss-ff}.zip";
            foreach (var pvm in PostausgangEreignisse)
            {
                //ereignis erstellen
                if (pvm.DokumentId == 0)
                {
                    var mandantId = EmawSimModule.LoginUser!.ClientId;
                    pvm.EreignisDatum = CurrentDay;
                    // For a CurrentDay at midnight, waiting outgoing messages get 03:00 of the
                    // next day. Messages whose reference event was transferred get 21:00 of the
                    // previous day, and all others get 21:00 of CurrentDay.
                    pvm.TransferDatum =
                        pvm.SendStatus == SendStatus.AusgehendWartend         //post-ausgangsnachrichten
                            ? CurrentDay.AddDays(1).AddHours(3)
                            : pvm.BezugEreignis.Transfer
                                ? CurrentDay.AddDays(-1).AddHours(21)         //quittungsnachrichten
                                : CurrentDay.AddHours(21);                  // datum erster gültigkeitstag

                    // Waiting outgoing messages start at status 0; all others are stored with
                    // status 13, the same value an OK acknowledgement sets.
                    pvm.Status = pvm.SendStatus == SendStatus.AusgehendWartend ? 0 : 13;
                    // XmlData must be loaded for every unsaved entry; the date is written before
                    // saving so the file matches the event row.
                    pvm.XmlData!.Root["ereignis"]["datum"]!.SetDateTime(pvm.EreignisDatum);

                    IReadOnlySimpleFile res;
                    using (var strm = new MemoryStream(Encoder.GetBytes(pvm.XmlData.GetXmlText())))
                    {
                        // The returned Id becomes both the row's DokumentID and the entry's
                        // DokumentId.
                        res = await norsaZa.SaveNewEmawFileAsync(cancellationToken, ql, mandantId, pvm.Dateiname!, EmawSimModule.LoginUser!.Acronym, strm);
                    }

                    // Without participation data, the customer falls back to a generic placeholder
                    // keyed by the measure's AANr; a blank Namenszusatz is read from the XML
                    // instead.
                    var eint = new Ereignisse{
                        EreignisID = pvm.EreignisCoSachId!.Value,
                        EmawVersion = pvm.GetXmlData()!.Schema.EmawVersion,
                        EreignisArt = pvm.EreignisArt,
                        EreignisDatum = pvm.EreignisDatum, //entscheidend für vierteljahressätze etc. und statistiken
                        MassnahmeNr = PageParameter.Massnahme.Massnahme.Massnahmenummer.ToString(MrfFormat.VollStellen),
                        Maßnahme = PageParameter.Massnahme.Massnahme,
                        TraegerBezeichnung = $"{PageParameter.Massnahme.Träger.Bezeichnung.Name} {PageParameter.Massnahme.Träger.Bezeichnung.Zusatz}".Trim(),
                        TraegerNr = $"{PageParameter.Massnahme.Träger.Traegernummer}/{PageParameter.Massnahme.Verfahrenszweig}",
                        DateinameXml = pvm.Dateiname,
                        DateinameZip = zipFileName,
                        DokumentID = res.Id,
                        MandantID = mandantId,
                        Namenszusatz = String.IsNullOrWhiteSpace(pvm.Namenszusatz)
                            ? CreateEmawWizardHelper.FillDataTable.GetNameZusatz(pvm.GetXmlData()!.Root["ereignis"])
                            : pvm.Namenszusatz,
                        Benutzer = EmawSimModule.LoginUser!.Acronym,
                        BezugID = pvm.BezugsCoSachId,
                        Status = pvm.Status,
                        Kunde = pvm.Teilnahme?.Daten?.Kundendaten ?? new KundeTyp
                        {
                            Name = "Nachricht",
                            Vorname = "allgemein",
                            Arbeitsamtsnummer = GetMassnahme().Massnahme.Massnahmenummer.AANr.ToString(),
                            Kundennummer = GetMassnahme().Massnahme.Massnahmenummer.AANr.ToString()
                        },
                        KundeCosachID = pvm.Teilnahme?.Daten?.Kundendaten?.CoSachID?.ToString(),
                        Uebertragungszeit = pvm.TransferDatum,
                        TechDaten = new TechDatenType{ ErstelltUser = EmawSimModule.LoginUser.Acronym, ErstelltDatum = DateTime.Now }
                    };

                    // Rows are only added here and are written together by SaveChanges after the
                    // loop.
                    ctx!.Ereignisse.Add(eint);

                    // A DokumentId above 0 keeps this entry from being created again and from
                    // triggering the new-event or duplicate checks in the next run.
                    pvm.DokumentId = res.Id;
                    pvm.Transfer = true;
                }
            }

            // Writes every row added in the loop in one call; it runs even when no row was added.
            ctx!.SaveChanges();

            // A second one-day advance, so together with the one above CurrentDay can move by two
            // days in one run.
            if (UseSimulatedCurrentDay)
                CurrentDay = CurrentDay.AddDays(1);

            // Reloads the page so its lists show the stored events and documents.
            ForceReload();
        }
    }
}
