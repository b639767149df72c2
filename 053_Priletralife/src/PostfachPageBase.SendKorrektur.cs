/*
 * Builds the correction wizard window for a received EMAW message, choosing a constructor by the
 * message's Ereignisart. Monthly attendance, whether sent directly or nested in a correction,
 * reopens the wizard for a month parsed from NamenZusatz. Cooperation-company messages load the
 * participant's internships and training records from a short-lived data context. Any other kind
 * reopens the stored event with its reference ID. Every returned window has IsKorrektur set, and
 * all paths except attendance also pass the original event as KorrekturEreignis.
 */
using DevExpress.Data.Helpers.FindSearch;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Drawing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Priletra.ai.UI.WPF;
using Priletra.ai.Desktop;
using Priletra.connect.core.core;
using Priletra.emaw.Core.emaw218;
using System.ServiceModel;
using Priletra.emaw.Core;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using DevExpress.Xpf.Printing;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using DevExpress.Xpf.Spreadsheet;
using Priletra.life.ActiveLineControllers;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Settings;
using Priletra.life.emawUi;
using DevExpress.Utils.Behaviors.Common;
using System.Management;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Win32;
using Microsoft.Extensions.Configuration;
using DevExpress.CodeParser;
using DevExpress.Pdf;
using System.Runtime.ExceptionServices;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;
using DevExpress.XtraExport.Helpers;
using DevExpress.Xpf.Spreadsheet.API.Native.Implementation;
using Priletra.life.UiControl;
using Priletra.life.UIModels;
using Priletra.life.PageFactory;
using DevExpress.Xpf.Charts;
using Microsoft.EntityFrameworkCore;
using System.Windows.Forms;
using DevExpress.Xpf.Core.ServerMode;
using System.Globalization;
using DevExpress.Spreadsheet.Export.Xlsx;
using Priletra.ai.Desktop.Messaging;
using DevExpress.Xpf.Scheduling;
using System.Security;
using DevExpress.Xpo.DB.Helpers;
using System.Text.Json.Nodes;
using System.Text.Json;

namespace Priletra.life
{
    public abstract partial class PostfachPageBase : BasePage
    {
        /// <summary>
        /// Returns an unshown wizard window, already flagged as a correction, for the participation
        /// tv and the message EmawData.
        /// </summary>
        private EmawWizardWindow SendKorrektur(Teilnahmeverlauf tv, IEmawData EmawData)
        {
            // Only Ereignisart values not matched by any case reach the generic handling after the
            // switch, because every case returns.
            switch (EmawData.Ereignisart)
            {
                case "AnwesenheitMonat":
                    // The regex takes the first non-space token followed by a space and digits,
                    // and parses it as "MMMM yyyy" using the current culture's month names. A
                    // suffix in another language, or one with no match, makes ParseExact throw
                    // FormatException.
                    var monat = DateTime.ParseExact(Regex.Match(EmawData.NamenZusatz, "[^ ]+ [0-9]+").Value, "MMMM yyyy", System.Globalization.CultureInfo.CurrentCulture);
                    return new EmawWizardWindow(tv, monat) { IsKorrektur = true };
                case "Korrektur":
                    // The true and false reads are kept apart: ereignisneu from the true read is
                    // the event being edited, while the false read becomes KorrekturEreignis.
                    EreignisTyp ereignis = EmawData.Ereignis<KorrekturTyp>(true).ereignisneu;
                    switch (ereignis)
                    {
                        // A correction of monthly attendance is handled exactly like a direct
                        // attendance message, by month.
                        case AnwesenheitMonatTyp _:
                            var m = DateTime.ParseExact(Regex.Match(EmawData.NamenZusatz, "[^ ]+ [0-9]+").Value, "MMMM yyyy", System.Globalization.CultureInfo.CurrentCulture);
                            return new EmawWizardWindow(tv, m) { IsKorrektur = true };
                    }
                    return new EmawWizardWindow(tv, ereignis, GetBezugID(ereignis)) { IsKorrektur = true, KorrekturEreignis = EmawData.Ereignis<KorrekturTyp>(false) };
                case "KooperationBetrieb":
                    // Only reference numbers whose type EnumID equals BNr become BetriebNr, taking
                    // the first match or null.
                    uint BNr = 17;
                    // Both queries are materialized with ToList and ToArray before the context is
                    // disposed, so the window receives in-memory rows.
                    using (var app = ConnectionManager.NewDataContext("SendKorrektur"))
                    {
                        // Selects non-deleted internships of this participation, but only if the
                        // participation has EMAW data with Verfahrenszweig "08".
                        var Betriebe = app.Praktika.Where(a => !a.TechDaten.Geloescht && a.TeilnahmeverlaufID == tv.ID && a.Teilnahmeverlauf.EmawDaten.Any(x => x.VerfahrenszweigNummer == "08"))
                            .Select(x => new KoopBetriebData
                            {
                                Anzeigename = x.Bezeichnung,
                                ApName = x.BetriebAnsprechpartner.Name,
                                ApKommunikation = x.BetriebAnsprechpartner.Adressen.Where(a => a.IstKorrespondenzanschrift).Select(a => a.Kommunikation).ToArray().FirstOrDefault(),
                                Betrieb = x.Betrieb.Anzeigename,
                                BetriebNr = x.Betrieb.Referenznummern.Where(nr => nr.Art.EnumID == BNr).Select(nr => nr.Wert).FirstOrDefault(),
                                BetriebAdresse = x.Betrieb.Adressen.Where(a => a.IstHauptanschrift).Select(a => a.Anschrift).ToArray().FirstOrDefault(),
                                Zeitraum = x.Zeitraum,
                                KoopBetriebEreignis = x.KooperationBetriebEreignis
                            }).ToList();
                        // Training records carry a nullable participation ID and need an extra
                        // match: the "08" EMAW data's RegistrierungID must equal that ID. Only
                        // these rows fill WechselAusbEreignis.
                        Betriebe.AddRange(app.BerufsdatenAusbildungen.Where(a => !a.TechDaten.Geloescht && a.TeilnahmeverlaufID.HasValue && a.TeilnahmeverlaufID.Value == tv.ID && a.Teilnahmeverlauf.EmawDaten.Any(x => x.VerfahrenszweigNummer == "08" && a.TeilnahmeverlaufID.Value == x.RegistrierungID))
                            .Select(x => new KoopBetriebData
                            {
                                Anzeigename = "Ausbildung: " + x.Ausbildungsberuf,
                                ApName = x.AnsprechpartnerBetrieb.Name,
                                ApKommunikation = x.AnsprechpartnerBetrieb.Adressen.Where(a => a.IstKorrespondenzanschrift).Select(a => a.Kommunikation).ToArray().FirstOrDefault(),
                                Betrieb = x.Ausbildungsbetrieb.Anzeigename,
                                BetriebNr = x.Ausbildungsbetrieb.Referenznummern.Where(nr => nr.Art.EnumID == BNr).Select(nr => nr.Wert).FirstOrDefault(),
                                BetriebAdresse = x.Ausbildungsbetrieb.Adressen.Where(a => a.IstHauptanschrift).Select(a => a.Anschrift).ToArray().FirstOrDefault(),
                                Zeitraum = x.Zeitraum,
                                KoopBetriebEreignis = x.KooperationBetriebEreignis,
                                WechselAusbEreignis = x.WechselAusbildungsformEreignis
                            }).ToArray());
                        // After this loop, none of these six members is null on any row;
                        // internship rows always end up with an empty WechselAusbEreignis.
                        foreach (var row in Betriebe)
                        {
                            row.ApKommunikation ??= new KommunikationType();
                            row.ApName ??= new NameType();
                            row.BetriebAdresse ??= new AdressenType();
                            row.KoopBetriebEreignis ??= new Ereignis();
                            row.WechselAusbEreignis ??= new Ereignis();
                            row.Zeitraum ??= new ZeitraumType();
                        }
                        // The whole list is passed as the single element of the argument array,
                        // and KorrekturEreignis is read as a plain EreignisTyp rather than a
                        // KorrekturTyp.
                        return new EmawWizardWindow(tv, EmawSendTypes.KooperationBetrieb, new object[] { Betriebe }) { IsKorrektur = true, KorrekturEreignis = EmawData.Ereignis<EreignisTyp>(false) };
                    }
            }
            // The generic path reopens the stored event itself and looks up its reference ID
            // through GetBezugID.
            EreignisTyp sonstiges = EmawData.Ereignis<EreignisTyp>(true);
            return new EmawWizardWindow(tv, sonstiges, GetBezugID(sonstiges)) { IsKorrektur = true, KorrekturEreignis = EmawData.Ereignis<EreignisTyp>(false) };
        }
    }
}
