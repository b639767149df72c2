/*
 * Recalculates the time periods of every non-deleted participation belonging to the current client
 * and saves the result. One command delegate does all the work inside a single data context: it
 * loads the participations and their sections, calls TeilnahmeManager.GenerateTnZeitraum for each
 * participation, and commits everything with one SaveChanges. For support users, it also fills in
 * missing Maßnahmedaten. It then offers to create a default section for each participation that
 * has none, and finally logs and shows the IDs and statuses of those participations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Dialogs.Views;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Briefe;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Heimatliteratur;
using Priletra.life.Identity;
using Priletra.life.Images;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Reporting.ReportView;
using Priletra.life.Tools;
using Priletra.life.Types;
using Priletra.NavigationSupport.Navigation;

namespace Priletra.life
{
    public static partial class MainCommands
    {
        #region CalculateTimespansCore 

        private static Func<object, object> CalculateTimespansCore()
        {
            // The parameter is ignored; the command works on the whole current client's data.
            return parameter =>
            {
                // Everything below shares this one context, so the entities that
                // GenerateTnZeitraum and the correction change are tracked here and saved
                // together.
                using (var db = ConnectionManager.NewDataContext("CalculateTimespansCore"))
                {
                    var tns = db.Teilnahmeverlauf.Include(x => x.Teilnehmer).Include(x => x.Maßnahmedaten)
                        .Where(y => y.TechDaten.Geloescht == false && y.Teilnehmer.TechDaten.Geloescht == false).ToArray();

                    // The client filter runs in memory on the loaded array, keeping only rows
                    // whose Teilnehmer is a Teilnehmer with the current MandantenID.
                    tns = tns.Where(tn =>
                            tn.Teilnehmer is Teilnehmer && (((Teilnehmer)tn.Teilnehmer).MandantenID == IdentityManager.ClientId))
                        .ToArray();

                    var tnvIds = tns.Select(x => x.ID);

                    // The sections of all kept participations are loaded in one query, so the
                    // later check for missing sections needs no further database round trips.
                    data.EntityClasses.TeilnahmeverlaufsStufen[] abschnitte = db.TeilnahmeverlaufsStufen
                        .Where(m => tnvIds.Contains(m.TeilnahmeverlaufID) && m.TechDaten.Geloescht == false)
                        .OrderBy(x => x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von)
                        .ToArray();

                    foreach (var db_tn in tns)
                    {
                        // The false flag is passed unchanged for every participation; whatever
                        // this call changes on tracked entities is written by the SaveChanges
                        // further down.
                        TeilnahmeManager.GenerateTnZeitraum(db_tn, db, false);
                    }

                    #region Korrektur

                    // This stays null for non-support users, which the final log and message block
                    // relies on to skip itself.
                    data.EntityClasses.Teilnahmeverlauf[]? badtns = null;

                    if (IdentityManager.User.IsSeltaniaSupport)
                    {
                        // Participations without Maßnahmedaten receive an empty instance, which
                        // the same SaveChanges then stores.
                        var c = tns.Where(x => x.Maßnahmedaten == null).ToArray();
                        if (c.Any())
                        {
                            foreach (var cp in c)
                            {
                                cp.Maßnahmedaten = new TeilnehmerMaßnahmedaten();
                            }
                        }

                        // A participation is bad when no loaded section carries its ID.
                        badtns = tns.Where(x => abschnitte.Any(y => y.TeilnahmeverlaufID == x.ID) == false)
                            .ToArray();
                        if (badtns.Any())
                        {
                            IEnumerable<IGrouping<Teilnahmestatus, Teilnahmeverlauf>>
                                g = badtns.GroupBy(x => (Teilnahmestatus)x.Status);
                            // Summary with one line per status, for example "Offen:
                            // 3<br/>Wartet: 1".
                            string s = string.Join("<br/>", g.Select(x => $"{x.Key}: {x.ToArray().Length}"));
                            MsgResult r = Msg.Show("Teilnahmen", "Fehlerhafte Teilnahmen",
                                $"Es wurden {badtns.Length} Teilnahmen gefunden, die keinen Abschnitt haben.<br/><br/>{s}<br/><br/>Soll die Korrektur durchgeführt werden?",
                                MsgButtons.YesNo, MsgIcons.Information);
                            if (r == MsgResult.Yes)
                            {
                                foreach (var db_tn in badtns)
                                {
                                    // The real period wins over the funding period, so
                                    // Zeitraum.Von null with FoerderZeitraum.Von 2020-03-01 gives
                                    // a section start of 2020-03-01.
                                    DateTime? von = db_tn.Zeitraum.Von ?? db_tn.FoerderZeitraum.Von;
                                    DateTime? bis = db_tn.Zeitraum.Bis ?? db_tn.FoerderZeitraum.Bis;
                                    var abschnittdb = new data.EntityClasses.TeilnahmeverlaufsStufen()
                                    {
                                        RealerZeitraum = { Von = von },
                                        GeplanterZeitraum = { Von = von }
                                    };
                                    // The status decides how the new section is filled. Open
                                    // participations get only a planned end. Started, cancelled
                                    // and finished ones also get a real end, yet their section is
                                    // marked Offen. Waiting ones get no end and the reason
                                    // Warteliste.
                                    switch ((Teilnahmestatus)db_tn.Status)
                                    {
                                        case Teilnahmestatus.Offen:
                                            abschnittdb.GrundKeineStufe = "Teilnahme";
                                            abschnittdb.Status = (int)Teilnahmestatus.Offen;
                                            abschnittdb.GeplanterZeitraum.Bis = bis;
                                            break;
                                        case Teilnahmestatus.Begonnen:
                                        case Teilnahmestatus.Abgebrochen:
                                        case Teilnahmestatus.Abgeschlossen:
                                            abschnittdb.GrundKeineStufe = "Teilnahme";
                                            abschnittdb.Status = (int)Teilnahmestatus.Offen;
                                            abschnittdb.GeplanterZeitraum.Bis = bis;
                                            abschnittdb.RealerZeitraum.Bis = bis;
                                            break;
                                        case Teilnahmestatus.Wartet:
                                            abschnittdb.GrundKeineStufe = "Warteliste";
                                            abschnittdb.Status = (int)Teilnahmestatus.Wartet;
                                            break;
                                        default:
                                            // Any other status throws before SaveChanges is
                                            // reached, so nothing from this run is saved.
                                            throw new ArgumentOutOfRangeException();
                                    }

                                    // The new section is linked only through the navigation
                                    // collection, and it is inserted together with its
                                    // participation on save.
                                    db_tn.Qualifizierungsstufen.Add(abschnittdb);
                                }
                            }
                        }
                    }

                    // This runs for every user, not just support users, so the recalculated
                    // periods are saved even when no correction was offered or the user answered
                    // No.
                    db.SaveChanges();

                    #endregion
                    
                    if (IdentityManager.User.IsSeltaniaSupport && badtns != null)
                    {
                        // Each entry reads like "Id: 42 - Wartet" and is used for both the log
                        // line and the dialog.
                        string[] corrected = badtns.Select(x => $"Id: {x.ID} - {(Teilnahmestatus)x.Status}").ToArray();

                        Log.Info("CalculateTimespansCore() - Abschnitte korrigiert: " + string.Join(", ", corrected));

                        Msg.Show("Teilnahmen", "Korrektur Abschnitte", "Folgende Teilnahmen wurden korrigiert:<br/><br/>" + string.Join("<br/>", corrected));
                    }
                }
                
                // The command produces no result value.
                return null;
            };
        }

        #endregion
    }
}
