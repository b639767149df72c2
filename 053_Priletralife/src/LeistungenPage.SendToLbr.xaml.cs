/*
 * Checks a participant's actual services and master data, then fills SendViewModel and opens
 * LeistungSendWindow so the services can be sent by LBR transfer. SendToLbr wraps one local async
 * function that runs the checks one after another and ends at the first failure with a message
 * box. The checks cover a resend warning, the choice of services, the Institutionskennzeichen, the
 * responsible contact person and their phone, fax and e-mail, and the participant's RV number and
 * further LBR fields. Only when every check passes are the services copied into SendViewModel and
 * grouped by CombineLBRCode into combined entries capped at an LbrAnzahl of 999.
 */
using seltania.controlsWPF;
using Priletra.bamf.Controller;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Images;
using Microsoft.Win32;
using Raldero.Components.Dialogs;
using Raldero.Components.Interfaces;
using Raldero.Infrastructure.DataAcess;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Logging;
using Ql.Priletra.Core.Interfaces;
using Ql.Priletra.Core.Logging.Notification;
using Ql.Priletra.Core.Tools;
using Ql.Priletra.Core.Tools.Response;
using Ql.Priletra.Core.Tools.Security;
using Ql.Priletra.Core.Entities.Identity;
using Ql.Priletra.Core.ViewModels.Foren;
using Ql.Priletra.Core.ViewModels.Personen;
using Ql.Priletra.Core.ViewModels.Taetigkeiten;
using Ql.Priletra.Core;
using Ql.Priletra.Core.ViewModels.Andere;
using Ql.Priletra.Core.ViewModels.Taetigkeiten.Kurse;
using Ql.Priletra.Core.Entities.Sonstiges;
using Ql.Priletra.Core.ViewModels;
using Ql.Priletra.Core.Entities;
using Ql.Priletra.Core.Entities.Netz;
using Ql.Priletra.Core.Entities.Foren;
using Ql.Priletra.Core.ViewModels.Taetigkeiten.Pruefungen;
using Ql.Priletra.Core.Entities.Andere;
using Ql.Priletra.Core.Entities.Eingabe;
using Ql.Priletra.Core.Entities.Kosten;
using Ql.Priletra.Core.Entities.Sys;
using Ql.Priletra.Core.Entities.Taetigkeiten.Kurse;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure;
using System.Security;
using Ql.Priletra.Core.Factories;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Raldero.Components.Model;
using Ql.Priletra.INet.Core.ApiResults;
using System.Net.Http;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows.Markup;
using DevExpress.Xpf.Printing;
using Raldero.Infrastructure.Model;
using Raldero.Infrastructure.Utility;
using System.Windows.Controls;
using Raldero.Infrastructure.Signal;
using System.Security.Cryptography;
using System.Security.Claims;
using Raldero.Types.Enums;
using System.Text.Encodings.Web;
using Ql.Priletra.Core.ViewModels.FOVM;
using Ql.Priletra.Core.ViewModels.Aufnahme;
using DevExpress.Xpf.Grid.ConditionalFormatting;
using Ql.Priletra.Core.ViewModels.Pruefungen;
using Ql.Priletra.Core.Visitor;
using DevExpress.Data.XtraReports.Wizard.Views;
using Ql.Priletra.Core.ViewModels.Kosten;
using Priletra.Communication;
using Ql.Priletra.INet.Core.ApiArgument;
using Newtonsoft.Json;
using Ql.Priletra.Core.ViewModels.Abfrage;
using DevExpress.Xpf.Scheduling;
using Priletra.Communication.Sos;
using Ql.Priletra.INet.Core.Pia.Model;
using Priletra.Communication.Sdm;
using Newtonsoft.Json.Linq;
using Ql.Priletra.Core.Arguments.DMISearch;
using Ql.Priletra.Core.Arguments;
using Ql.Priletra.Core.Results;
using Ql.Priletra.Core.Comm.Zveig;
using Ql.Priletra.Core.ViewModels.Selektionsabfragen;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraSpellChecker.Native;
using System.IO.Compression;
using DevExpress.Xpf.Editors;

namespace Priletra.life
{
    /// <summary>Logik für LeistungenPage.xaml</summary>
    public partial class LeistungenPage : BasePage
    {
        /// <summary>
        /// Reads ViewModel.Leistungen, TnData and db, writes into the SendViewModel member, and
        /// shows LeistungSendWindow. Nothing is sent here; the window is only opened once
        /// SendViewModel is complete.
        /// </summary>
        private async void SendToLbr()
        {
            // Every failed check shows a message and ends the run. Fields already written to
            // SendViewModel stay set, so on abort it can be partly filled.
            async Task SendToLbrInternal()
            {
                // The warning only appears if at least one actual service (IstSoll false) has
                // already been sent. No is the default, and only Yes continues.
                if (ViewModel.Leistungen.OfType<LeistungViewModel>().Any(x => x.LbrÜbermittlungStatus == LbrStatus.Gesendet && x.IstSoll == false))
                {
                    // Any result other than Yes ends the run before any data are loaded or
                    // SendViewModel is touched.
                    if (Msg.Show("DRV-Schnittstelle", "LBR-Datenübertragung",
                            "Es wurde bereits einmal Leistungen für diesen Tn übermittelt.<br />Dieser Vorgang soll laut dem Handbuch zur LBR-Datenübermittlung nur einmal zum Ende der Maßnahme durchgeführt werden. Eine erneute elektronische Übermittlung ist, auch für Korrekturen, <u>nicht</u> vorgesehen.<br/><br/>Möchten Sie die Leistungen dennoch senden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                        return;
                }

                // Only actual services of Art Leistung that have a FullLBRCode are considered for
                // sending.
                var osendeleistungen = ViewModel.Leistungen.OfType<LeistungViewModel>().Where(x =>
                    x.Art == Leistungsart.Leistung && x.IstSoll == false
                                                   && x.FullLBRCode != null).ToArray();

                // From here osendeleistungen holds only actual services of Art Leistung with a
                // FullLBRCode. Its first entry later supplies the Teilnahmeverlauf, and the whole
                // array is the send list.
                osendeleistungen = osendeleistungen.Where(x => x.FullLBRCode != null).ToArray();

                // With nothing selected, only a notice is shown and no data are checked.
                if (!osendeleistungen.Any())
                {
                    // Only the notice is shown. No lookup runs and SendViewModel keeps whatever it
                    // held before.
                    Msg.Show("DRV-Schnittstelle", "LBR-Übermittlung",
                        "Es gibt keine Leistungen, die nicht bereits gesendet worden sind.<br/><br/>Der Vorgang wird abgebrochen.");
                }
                else
                {

                    {
                        // This is the only await in the checks, so everything after it runs as a
                        // continuation once the code has been determined.
                        var iinstid = await DetermineInstitutionskennzeichenAsync();

                        // Up to 9 characters that parse as an int are accepted. Anything longer,
                        // empty or non-numeric ends the run with a message.
                        if (string.IsNullOrWhiteSpace(iinstid) || iinstid.Length > 9 || !int.TryParse(iinstid, out int iiii))
                        {
                            // No SendViewModel field has been written yet, so an abort here leaves
                            // it unchanged from any earlier run.
                            Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                "Es wurde keine gültiges Institutionskennzeichen hinterlegt." +
                                "<br/><br/>Speichern Sie das Institutionskennzeichen (9-Ziffern) in den Stammdaten des aktuellen Mandanten, wenn Sie ein Institutionskennzeichen haben. Wenn Sie mehrere Institutionskennzeichen haben, dann hinterlegen Sie das Kennzeichen im zugrundeliegenden Auftrag oder im Standort des zugrundeliegenden Auftrags." +
                                "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.None);
                        }
                        else
                        {
                            // The code is padded to 9 digits, for example "12345" becomes
                            // "000012345".
                            iinstid = iiii.ToString("D9");

                            // The participant's LBR data are loaded once, using the
                            // Teilnahmeverlauf of the first selected service, and reused by every
                            // later check. Today and tomorrow are fixed here, so the contact query
                            // compares against one pair of dates. "Von < Tomorow" means the
                            // responsibility starts today or earlier.
                            var teilneh = new
                            {
                                TnDaten = LoadLBRDatenClass.LoadSafe(db, osendeleistungen.First().DbEntry.TeilnahmeverlaufID.Value),
                                Tomorow = DateTime.Now.Date.AddDays(1),
                                TodayDate = DateTime.Now.Date
                            };

                            {
                                // The contact person is an employee linked to the participant's
                                // order through a responsibility with InternArt 104. That
                                // responsibility must not be deleted, must not have Status 1, and
                                // its period must cover today. If several match, FirstOrDefault
                                // without ordering returns any one of them.
                                var pak = db.PersonenBase.OfType<Mitarbeiter>()
                                    .Join(db.ZustaendigkeitenBase.OfType<AuftraegeZustaendigkeiten>(), m => (int?)m.ID,
                                        a => a.MitarbeiterID, (m, a) => new { m, a })
                                    .Where(x => x.a.AuftragID == teilneh.TnDaten.AuftragID.Value
                                                && x.a.Zustaendigkeit.InternArt == 104 &&
                                                x.a.TechDaten.Geloescht == false
                                                && x.a.Status != 1 &&
                                                (x.a.Zeitraum.Von == null ||
                                                 x.a.Zeitraum.Von < teilneh.Tomorow) &&
                                                (x.a.Zeitraum.Bis == null ||
                                                 x.a.Zeitraum.Bis.Value >= teilneh.TodayDate)).Select(x =>
                                        new { m = x.m, Adressen = x.m.Adressen.Where(x => x.TechDaten.Geloescht == false) })
                                    .FirstOrDefault()?.m;

                                // Only m is kept from the query's projection, so the address
                                // filter in it does not carry over. The phone, fax and e-mail
                                // lookups below filter pak.Adressen again themselves.
                                if (pak == null)
                                {
                                    // Every LBR request needs a contact person, so without one the
                                    // run ends before any contact field is filled.
                                    Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                        "Es wurde kein gültiger Ansprechpartner hinterlegt." +
                                        "<br/><br/>Stellen sie den bei der Anmeldung zum LBR-Verfahren angegebenen Administrator als zuständigen Ansprechpartner beim Auftrag bzw. der Maßnahme ein." +
                                        "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.None);
                                }
                                else
                                {
                                    // Addresses are ranked main address (1), then correspondence
                                    // address (2), then the rest (3). OrderBy is stable, so equal
                                    // ranks keep their stored order. The first address with any
                                    // number wins, and within it Telefon1 comes before Telefon2,
                                    // then Mobil1, then Mobil2. The block-bodied lambda runs in
                                    // memory.
                                    var apTel = pak.Adressen.Where(x => x.TechDaten.Geloescht == false).OrderBy(x =>
                                    {
                                        // An address marked both main and correspondence address
                                        // gets rank 1, because the main-address test comes first.
                                        if (x.IstHauptanschrift)
                                            return 1;
                                        // This rank is reached only by addresses that are not main
                                        // addresses.
                                        if (x.IstKorrespondenzanschrift)
                                            return 2;
                                        // Addresses with neither flag share rank 3 and keep their
                                        // stored order among themselves.
                                        return 3;
                                    })
                                        .Where(x =>
                                            x.Kommunikation.Telefon1 != null || x.Kommunikation.Telefon2 != null ||
                                            x.Kommunikation.Mobil1 != null || x.Kommunikation.Mobil2 != null)
                                        .Select(x => x.Kommunikation.Telefon1 ?? x.Kommunikation.Telefon2 ??
                                            x.Kommunikation.Mobil1 ?? x.Kommunikation.Mobil2).FirstOrDefault();

                                    // The fax lookup uses the same address ranking, but it reads
                                    // only Telefax and has no fallback to a phone field.
                                    var apFax = pak.Adressen.Where(x => x.TechDaten.Geloescht == false).OrderBy(x =>
                                    {
                                        // Main addresses come first here as well, so their fax
                                        // number wins over the same field on any other address.
                                        if (x.IstHauptanschrift)
                                            return 1;
                                        // A correspondence address is used for the fax only when
                                        // no main address has one.
                                        if (x.IstKorrespondenzanschrift)
                                            return 2;
                                        // Unflagged addresses are looked at last for a fax number.
                                        return 3;
                                    })
                                        .Where(x => x.Kommunikation.Telefax != null)
                                        .Select(x => x.Kommunikation.Telefax).FirstOrDefault();

                                    // Only the regex match is taken, not the whole field, and it
                                    // may be at most 320 characters. EMail1 is preferred. An
                                    // EMail1 that gives no usable match falls back to EMail2.
                                    // Addresses are ranked as for the phone number.
                                    var apEMail = pak.Adressen.Where(x => x.TechDaten.Geloescht == false).OrderBy(x =>
                                    {
                                        // With the same ranking, an address lower in the order is
                                        // used only if no better-ranked address has a usable
                                        // e-mail.
                                        if (x.IstHauptanschrift)
                                            return 1;
                                        // A correspondence address comes before any unflagged
                                        // address when the e-mail is chosen.
                                        if (x.IstKorrespondenzanschrift)
                                            return 2;
                                        // An address that passes the filter always yields a
                                        // non-null value from the projection below, because at
                                        // least one of its two fields matched within 320
                                        // characters.
                                        return 3;
                                    })
                                        .Where(x => (x.Kommunikation.EMail1 != null &&
                                                     LBREMailREgEx.IsMatch(x.Kommunikation.EMail1) &&
                                                     LBREMailREgEx.Match(x.Kommunikation.EMail1).Value.Length <=
                                                     320) ||
                                                    (x.Kommunikation.EMail2 != null &&
                                                     LBREMailREgEx.IsMatch(x.Kommunikation.EMail2) &&
                                                     LBREMailREgEx.Match(x.Kommunikation.EMail2).Value.Length <=
                                                     320))
                                        .Select(x => new
                                        {
                                            x1 = x.Kommunikation.EMail1 != null &&
                                                 LBREMailREgEx.Match(x.Kommunikation.EMail1).Value.Length <=
                                                 320
                                                ? LBREMailREgEx.Match(x.Kommunikation.EMail1).Value
                                                : null,
                                            x2 = x.Kommunikation.EMail2 != null &&
                                                 LBREMailREgEx.Match(x.Kommunikation.EMail2).Value.Length <=
                                                 320
                                                ? LBREMailREgEx.Match(x.Kommunikation.EMail2).Value
                                                : null,
                                        }).Select(x => string.IsNullOrWhiteSpace(x.x1) ? x.x2 : x.x1)
                                        .FirstOrDefault();

                                    // The contact fields are written only after a contact was
                                    // found. The Institution gets the 9-digit form built above.
                                    SendViewModel.Institution = iinstid;
                                    // The contact's ID is stored next to the trimmed name and the
                                    // normalized numbers, so the send step can refer to the person
                                    // record.
                                    SendViewModel.APID = pak.ID;
                                    // The contact's surname may be null here, and it is passed to
                                    // TrimString with 50.
                                    SendViewModel.APName = pak.Name.Nachname?.TrimString(50);
                                    // All non-digits are stripped before the country prefix is
                                    // rewritten. For example, "+49 30 12345" becomes "493012345",
                                    // which then becomes "03012345". "0049" is replaced by
                                    // dropping 4 digits, and "49" by dropping 2.
                                    SendViewModel.APTelefon = string.IsNullOrWhiteSpace(apTel) ? null : Regex.Replace(apTel, "[^0-9]", "");
                                  

                                    // A number with no digits at all, such as "n/a", becomes an
                                    // empty string after stripping and skips the prefix handling.
                                    if (!string.IsNullOrWhiteSpace(SendViewModel.APTelefon))
                                    {
                                        // For example, "0049 30 12345" is first reduced to
                                        // "00493012345" and then becomes "03012345".
                                        if (SendViewModel.APTelefon.StartsWith("0049"))
                                        {
                                            // Four digits are dropped and a single leading zero is
                                            // put in their place.
                                            SendViewModel.APTelefon = "0"+SendViewModel.APTelefon.Substring(4);
                                        }
                                        else if (SendViewModel.APTelefon.StartsWith("49"))
                                        {
                                            // Two digits are dropped in this case, so "4930..."
                                            // becomes "030...".
                                            SendViewModel.APTelefon = "0" + SendViewModel.APTelefon.Substring(2);

                                        }
                                    }
                                    // The length limit is applied after normalization, so it
                                    // limits the final digit string.
                                    SendViewModel.APTelefon = SendViewModel.APTelefon?.TrimString(40);
                                    // The stripping makes "+49 (30) 999-1" into "49309991" before
                                    // the prefix rules below.
                                    SendViewModel.APFax = string.IsNullOrWhiteSpace(apFax) ? null : Regex.Replace(apFax, "[^0-9]", "");


                                    // An empty or null fax number is left out of the prefix
                                    // rewriting.
                                    if (!string.IsNullOrWhiteSpace(SendViewModel.APFax))
                                    {
                                        // "0049" is tested first; a fax number beginning with it
                                        // does not begin with "49".
                                        if (SendViewModel.APFax.StartsWith("0049"))
                                        {
                                            // The rewritten fax number keeps all digits after the
                                            // four-digit prefix.
                                            SendViewModel.APFax = "0" + SendViewModel.APFax.Substring(4);
                                        }
                                        else if (SendViewModel.APFax.StartsWith("49"))
                                        {
                                            // The same two-digit rule as for the phone number
                                            // applies to the fax number.
                                            SendViewModel.APFax = "0" + SendViewModel.APFax.Substring(2);

                                        }
                                    }
                                    // The fax number gets the same digit-only and prefix handling
                                    // as the phone number.
                                    SendViewModel.APFax = SendViewModel.APFax?.TrimString(40);

                                    // The e-mail address is mandatory and the run stops without
                                    // it. Phone and fax may stay null.
                                    if (!string.IsNullOrWhiteSpace(apEMail))
                                        SendViewModel.APEMail = apEMail;
                                    else
                                    {
                                        // The contact's name is shown as surname and first name,
                                        // so the user can find the person whose address needs an
                                        // e-mail.
                                        Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                            $"Die E-Mail-Adresse für den Ansprechpartner \"{pak.Name.ToString(NameType.NameFormat.NachnameVorname)}\" fehlt oder ist ungültig." +
                                            "<br/><br/>Tragen Sie beim zuständigen Ansprechpartner unter \"Allgemeine Stammdaten\" > \"Adressen\" eine gültige E-Mail-Adresse ein." +
                                            "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                        // The later steps are not nested in an else here, so this
                                        // explicit return is what ends the run. The other checks
                                        // stop by skipping their else branch.
                                        return;
                                    }
                                    // Any Geschlecht other than 0 yields "Frau".
                                    SendViewModel.APAnrede = pak.Geschlecht == 0 ? "Herr" : "Frau";


                                    // Phone, fax and e-mail are already in SendViewModel at this
                                    // point, so an abort from here on leaves those fields filled.
                                    if (string.IsNullOrWhiteSpace(teilneh.TnDaten.Rentenversicherungsnummer))
                                    {
                                        // The RV number belongs to the participant, not to the
                                        // contact. It is read from the LBR data loaded at the
                                        // start.
                                        Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                            "Die Rentenversicherungsnummer (RV-Nr.) für den Tn fehlt." +
                                            "<br/><br/>Tragen Sie diese beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\" ein." +
                                            "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                    }
                                    else
                                    {
                                        // The RV number must match RVNummerRegEx. Its named groups
                                        // are reused below to build TnVersNr.
                                        var v = LbrSendViewModel.RVNummerRegEx.Match(teilneh.TnDaten
                                            .Rentenversicherungsnummer);

                                        // A failed match leaves TnVersNr and RVTräger as they
                                        // were, and nothing below it runs.
                                        if (!v.Success)
                                        {
                                            // The message says the number failed the check
                                            // procedure, which here means RVNummerRegEx did not
                                            // match.
                                            Msg.Show("DRV-Schnittstelle", "Ungültige Angaben",
                                                "Die hinterlegte Rentenversicherungsnummer ist gemäß dem Prüfverfahren ungültig." +
                                                "<br/><br/>Geben Sie eine gültige Rentenversicherungsnummer beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\" ein." +
                                                "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                        }
                                        else
                                        {
                                            // The birth-name letter is upper-cased, and the other
                                            // parts are joined unchanged in group order.
                                            SendViewModel.TnVersNr =
                                                $"{v.Groups["BRNRAD"].Value}{v.Groups["Geburtsdatum"].Value}{v.Groups["AnfangGeburtsname"].Value?.ToUpper()}{v.Groups["Seriennummer"].Value}{v.Groups["Pruefziffer"].Value}";

                                            // If no Bereichsnummer is stored, the BRNRAD group of
                                            // the validated RV number is used, and it is written
                                            // into the loaded TnDaten object.
                                            if (string.IsNullOrWhiteSpace(teilneh.TnDaten.RvBereichsnummer))
                                            {
                                                // Only the in-memory object is changed here; this
                                                // code does not save it to the database.
                                                teilneh.TnDaten.RvBereichsnummer = v.Groups["BRNRAD"].Value;
                                            }
                                            // A stored Bereichsnummer takes precedence over the
                                            // one in the RV number. The text is parsed as an int
                                            // and cast to RV_Träger.
                                            SendViewModel.RVTräger =
                                                 (LbrSendViewModel.RV_Träger)int.Parse(teilneh.TnDaten.RvBereichsnummer);
                                            // Casting any int to an enum always succeeds, so the
                                            // value is checked explicitly against the defined
                                            // RV_Träger values. A Bereichsnummer outside that set
                                            // is rejected here.
                                            if (SendViewModel.RVTräger == null ||
                                                 typeof(LbrSendViewModel.RV_Träger).GetEnumValues().OfType<LbrSendViewModel.RV_Träger>()
                                                    .Contains(SendViewModel.RVTräger.Value) == false)
                                            {
                                                // This message covers a Bereichsnummer that parses
                                                // but is not a defined RV_Träger value.
                                                Msg.Show("DRV-Schnittstelle", "Ungültige Angaben",
                                                    "Die hinterlegte Rentenversicherungsnummer besitzt eine nicht registrierte Bereichsnummer." +
                                                    "<br/><br/>Geben Sie eine gültige Rentenversicherungsnummer beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\" ein." +
                                                    "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                            }
                                            else
                                            {
                                                // The Durchführungsart is checked only after the RV
                                                // number and carrier pass, so the user sees one
                                                // missing item at a time.
                                                if (string.IsNullOrWhiteSpace(teilneh.TnDaten.RvDF))
                                                {
                                                    // The message points to where the Durchführungsart
                                                    // is entered.
                                                    Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                        "Die Angabe zur Durchführungsart der Leistung fehlt." +
                                                        "<br/><br/>Geben Sie diese beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\" ein." +
                                                        "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                }
                                                else
                                                {
                                                    // The stored text is parsed as an int and cast to
                                                    // Leistungsdurchführung.
                                                    SendViewModel.DF =
                                                        (LbrSendViewModel.Leistungsdurchführung)int.Parse(teilneh
                                                            .TnDaten.RvDF);

                                                    // The result of the service is required next. A
                                                    // participant with no recorded result stops here
                                                    // even if every other field is filled.
                                                    if (string.IsNullOrWhiteSpace(teilneh.TnDaten.RvEW))
                                                    {
                                                        // The message points to the results area rather than
                                                        // the social insurance data.
                                                        Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                            "Das Ergebnis der Leistung fehlt." +
                                                            "<br/><br/>Erfassen Sie dieses beim Tn unter \"Qualifizierung\" > \"Ergebnisse\"." +
                                                            "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                    }
                                                    else
                                                    {
                                                        // The result is converted in the same way as DF, by
                                                        // int.Parse and a cast to ErgebnisLeistung.
                                                        SendViewModel.EW =
                                                            (LbrSendViewModel.ErgebnisLeistung)int.Parse(teilneh
                                                                .TnDaten.RvEW);

                                                        // A missing ATAD and a malformed ATAD get separate
                                                        // messages. This branch handles null, empty or blank
                                                        // input.
                                                        if (string.IsNullOrWhiteSpace(teilneh.TnDaten.RvATAD))
                                                        {
                                                            // The message tells the user to record the ATAD as a
                                                            // marker on the participant.
                                                            Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                                "Die Arbeitsgruppe(ATAD) fehlt." +
                                                                "<br/><br/>Erfassen Sie diese als Kennzeichen beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\"." +
                                                                "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                        }
                                                        else if (teilneh.TnDaten.RvATAD.Length > 4 ||
                                                                 !int.TryParse(teilneh.TnDaten.RvATAD, out int iii))
                                                        {
                                                            // Text longer than 4 characters or text that does
                                                            // not parse as an int ends up here. For example,
                                                            // "12345" or "12a" is rejected.
                                                            Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                                "Die Arbeitsgruppe(ATAD) ist nicht im richtigen Format (4-Ziffern)." +
                                                                "<br/><br/>Erfassen Sie diese beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\"." +
                                                                "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                        }
                                                        else
                                                        {
                                                            // It is padded to 4 digits, for example "12" becomes
                                                            // "0012".
                                                            SendViewModel.ATAD = iii.ToString("D4");

                                                            // MSAT/NR is required but is taken as stored, with
                                                            // no format check or trimming.
                                                            if (string.IsNullOrWhiteSpace(teilneh.TnDaten.RvMSATNR))
                                                            {
                                                                // This is the last check on the participant's social
                                                                // insurance data.
                                                                Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                                    "Die Maßnahmeart/-nummer (MSAT/NR) fehlt." +
                                                                    "<br/><br/>Erfassen Sie diese beim Tn unter \"Weitere Informationen\" > \"Sozialversicherung\"." +
                                                                    "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                            }
                                                            else
                                                            {
                                                                // The stored MSAT/NR text is copied into MSNR
                                                                // without any change.
                                                                SendViewModel.MSNR = teilneh.TnDaten.RvMSATNR;
                                                                // MSSC is always "00", and Datum is today's date
                                                                // without time.
                                                                SendViewModel.MSSC = "00";
                                                                // Datum uses the clock at the time this line runs,
                                                                // not the dates fixed when the LBR data were loaded.
                                                                SendViewModel.Datum = DateTime.Now.Date;

                                                                // TnID comes from TnData, while the names come from
                                                                // the LBR data loaded above.
                                                                SendViewModel.TnID = TnData.ID;
                                                                // The surname and first name are copied from the LBR
                                                                // data without trimming or length limits, unlike the
                                                                // contact name.
                                                                SendViewModel.TnName = teilneh.TnDaten.Nachname;
                                                                // The first name also comes from the LBR data, not
                                                                // from TnData.
                                                                SendViewModel.TnVorname = teilneh.TnDaten.Vorname;

                                                                // The query on the shared db context runs under a
                                                                // lock on db.
                                                                lock (db)
                                                                {
                                                                    SendViewModel.Tätigkeit = db.Berufsdaten.OfType<Berufsdaten>()
                                                                                             .Where(x => x.TeilnehmerID == TnData.ID)
                                                                                             .Select(x => x.AktTätigkeit).FirstOrDefaultSafe()
                                                                                        ?? new TätigkeitType();
                                                                }

                                                                // Tätigkeit falls back to an empty TätigkeitType, so
                                                                // a participant without Berufsdaten reaches this
                                                                // message and does not hit a null.
                                                                if (string.IsNullOrWhiteSpace(SendViewModel.Tätigkeit?.Schlüssel))
                                                                {
                                                                    // This check stops the run for a participant without
                                                                    // a Tätigkeit key, whether or not Berufsdaten exist.
                                                                    Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                                        "Der aktuelle Tätigkeitsschlüssel fehlt." +
                                                                        "<br/><br/>Erfassen Sie diesen beim Tn unter \"Schule und Beruf\" > \"Allgemeine Angaben\"." +
                                                                        "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                                }
                                                                else
                                                                {
                                                                    // The same match groups are joined again, so
                                                                    // TnVersNr has the same value as after the RV-number
                                                                    // check.
                                                                    SendViewModel.TnVersNr =
                                                                        $"{v.Groups["BRNRAD"].Value}{v.Groups["Geburtsdatum"].Value}{v.Groups["AnfangGeburtsname"].Value?.ToUpper()}{v.Groups["Seriennummer"].Value}{v.Groups["Pruefziffer"].Value}";


                                                                    // Eintritt and Austritt are passed as loaded,
                                                                    // including null, and checked only after
                                                                    // ZeitraumType has been created.
                                                                    SendViewModel.Zeitraum =
                                                                        new ZeitraumType(teilneh.TnDaten.Eintritt,
                                                                            teilneh.TnDaten.Austritt);

                                                                    // Both Eintritt and Austritt are required. Zeitraum
                                                                    // is assigned before this check, so it may hold an
                                                                    // open end when the run stops.
                                                                    if (teilneh.TnDaten.Eintritt == null ||
                                                                        teilneh.TnDaten.Austritt == null)
                                                                    {
                                                                        // Either date missing ends the run here, before the
                                                                        // question about participants who are still active.
                                                                        Msg.Show("DRV-Schnittstelle", "Fehlende Angaben",
                                                                            "Der Teilnahmezeitraum ist nicht vollständig." +
                                                                            "<br/><br/>Öffnen gehen Sie in die Maßnahmedaten des Tn, und kontrollieren Sie die Zeitraumangaben." +
                                                                            "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Question, MsgResult.None);
                                                                    }
                                                                    else if (teilneh.TnDaten.Austritt?.Date >
                                                                             DateTime.Now.Date &&
                                                                             Msg.Show("DRV-Schnittstelle",
                                                                                 "LBR-Datenübermittlung",
                                                                                 "Der Tn ist laut Teilnahmezeitraum noch in der Maßnahme aktiv. Die Leistungen dürfen erst am Ende einer Maßnahme vollständig an die DRV übertragen werden. Sie können diese Meldung ignorieren. Ggfs. können dann aber keine weiteren Leistungen an die DRV gesendet werden.",
                                                                                 MsgButtons.OKCancel, MsgIcons.Question,
                                                                                 MsgResult.Cancel) == MsgResult.Cancel)
                                                                    {
                                                                        // Cancel is the default. Only OK continues, and then
                                                                        // the services are sent even though the participant
                                                                        // is still active. For example, an Austritt of
                                                                        // tomorrow asks the question, while an Austritt of
                                                                        // today does not, because the comparison is strictly
                                                                        // later than today.
                                                                        return;
                                                                    }
                                                                    else
                                                                    {
                                                                        // SendViewModel is a member and is not created here,
                                                                        // so both lists are emptied first. Otherwise
                                                                        // services from an earlier run would be sent again.
                                                                        SendViewModel.CombinedLeistungen.Clear();
                                                                        // The individual list is cleared too, so it holds
                                                                        // exactly the services of this run.
                                                                        SendViewModel.Leistungen.Clear();


                                                                        // Each key holds the group that is still being
                                                                        // filled. Finished groups have already moved to
                                                                        // CombinedLeistungen.
                                                                        var dict =
                                                                            new Dictionary<string,
                                                                                CombinedLeistungViewModel>();

                                                                        // Services are handled in the order of
                                                                        // osendeleistungen, which follows
                                                                        // ViewModel.Leistungen. This order decides which
                                                                        // services end up together in a capped group.
                                                                        foreach (var l in osendeleistungen)
                                                                        {
                                                                            // Every selected service appears once in Leistungen,
                                                                            // however it is grouped.
                                                                            SendViewModel.Leistungen.Add(l);


                                                                            // Each service is always added to
                                                                            // SendViewModel.Leistungen on its own, and it also
                                                                            // goes into a combined group by CombineLBRCode. The
                                                                            // key must not be null, because Dictionary throws on
                                                                            // a null key.
                                                                            if (!dict.ContainsKey(l.CombineLBRCode))
                                                                            {
                                                                                // The first service of a code starts an empty group
                                                                                // with an LbrAnzahl of 0, before its own count is
                                                                                // added.
                                                                                dict.Add(l.CombineLBRCode,
                                                                                    new CombinedLeistungViewModel());
                                                                            }

                                                                            // The running total of the open group is computed
                                                                            // before the service is added, so the cap check sees
                                                                            // the total after the addition.
                                                                            var anz = dict[l.CombineLBRCode].LbrAnzahl +
                                                                                    l.LbrAnzahl;
                                                                            // Services with the same CombineLBRCode are summed,
                                                                            // and no combined entry may exceed an LbrAnzahl of
                                                                            // 999. If adding the current service would push the
                                                                            // running total above 999, the current group is
                                                                            // moved to the send list and a new group is started
                                                                            // under the same key. For example, totals of 600 and
                                                                            // then 500 give 1100, so the 600-group is emitted
                                                                            // and the 500 begins a new group.
                                                                            double? z = 999;
                                                                            // Exactly 999 is still allowed. Only a total above
                                                                            // 999 splits the group.
                                                                            if (anz > z)
                                                                            {
                                                                                // The full group goes to the send list at once,
                                                                                // ahead of any groups still open for other codes.
                                                                                SendViewModel.CombinedLeistungen.Add(
                                                                                    dict[l.CombineLBRCode]);
                                                                                // The new group replaces the full one under the same
                                                                                // key, so later services with this code add to it.
                                                                                dict[l.CombineLBRCode] =
                                                                                    new CombinedLeistungViewModel();
                                                                            }

                                                                            // The current service always joins the open group,
                                                                            // whether that group was just created or not.
                                                                            dict[l.CombineLBRCode].Add(l);
                                                                        }

                                                                        // Groups still open after the loop are appended
                                                                        // after any groups that were split off at the 999
                                                                        // limit during the loop.
                                                                        foreach (var k in dict.Values)
                                                                        {
                                                                            // Groups are appended in the dictionary's
                                                                            // enumeration order, each one once.
                                                                            SendViewModel.CombinedLeistungen.Add(k);
                                                                        }

                                                                        // Clearing only empties the local dictionary. The
                                                                        // groups stay referenced by
                                                                        // SendViewModel.CombinedLeistungen.
                                                                        dict.Clear();


                                                                        {
                                                                            // The send window opens only after every check above
                                                                            // has passed and the lists are filled.
                                                                            LeistungSendWindow.Show();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // The task is awaited in this async void method, so SendToLbr returns at the first
            // await and an exception reaches the application's unhandled-exception handler.
            await SendToLbrInternal();
        }
    }
}
