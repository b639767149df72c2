/*
 * Loads the services whose IDs are given and adds them to the page's list. Entries are skipped if
 * they are deleted, or if their participation history, participant or (when one is set) order is
 * deleted. Each match is wrapped in a LeistungViewModel, marked visible or hidden for the current
 * grouping, and added to ViewModel.Leistungen. The query and the additions run under a lock on db.
 * The view is notified once afterwards, and if exactly one entry was loaded it becomes current and
 * opens in the edit window.
 */
using Priletra.life.Managers;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Priletra.life.Classes;
using Priletra.life.Communication.Services;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.ResourcesProvider;
using Priletra.life.Services;
using System.Xml.Linq;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Navigation;
using Priletra.life.Sperren;
using Priletra.life.Types;
using Priletra.life.ViewModels;
using Priletra.life.Xml;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using NLog;
using System.Threading.Tasks;
using DevExpress.Xpf.RichEdit.Services;
using System.Windows.Input;
using Priletra.life.ReportingManagement;
using System.Linq;
using System.Windows.Markup;
using System.ComponentModel.Design.Serialization;
using WINIO = seltania.controlsWPF.EditDialogWindow.EditModes;
using System.Collections;
using System.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public partial class LeistungenPage : BasePage
    {
        private void LoadNewLeistungen(int[] CopyIDs)
        {
            // An empty array does nothing; a null array throws.
            if (CopyIDs.Any())
            {
                bool EinzelnerEintrag;
                LeistungViewModel NeueLeistung = null;
                // Other code that locks db is kept out while the context is queried and the list
                // is filled.
                lock (db)
                {
                    var NeueEintraege = db.Leistungen
                        .Where(x => x.TechDaten.Geloescht == false
                                    && x.Teilnahmeverlauf.TechDaten.Geloescht == false
                                    && x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false
                                    && (x.Teilnahmeverlauf.AuftragID == null || x.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false)
                                    && CopyIDs.Contains(x.ID))
                        .Select(x => new
                        {
                            Leistung = x,
                            TnName = x.Teilnahmeverlauf.Teilnehmer.Name,
                            Status = x.Teilnahmeverlauf.Status,
                            Zeitraum = x.Teilnahmeverlauf.Zeitraum,
                            AuftragName = x.Teilnahmeverlauf.Auftrag.Anzeigename
                        })
                        .ToArraySafe();

                    foreach (var Eintrag in NeueEintraege)
                    {
                        // The Lbr-active flag is looked up per participation history.
                        NeueLeistung = new LeistungViewModel(Eintrag.Leistung, ViewModel.get_IstLbrAktiv(Eintrag.Leistung.TeilnahmeverlaufID.Value), false)
                        {
                            Parent = ViewModel,
                            Leistungsempfänger = LeistungViewModel.GetLeistungsEmpfänger(Eintrag.TnName, Eintrag.Status, Eintrag.Zeitraum, Eintrag.AuftragName)
                        };
                        // Outside group view every new entry is visible; in group view only
                        // entries in a visible group are.
                        NeueLeistung.IsVisible = !ViewModel.IsGroupView || ViewModel.IsInVisibleGroup(NeueLeistung);
                        ViewModel.Leistungen.Add(NeueLeistung);
                        // The call is not awaited, so the display name is filled in after the
                        // entry is already listed.
                        NeueLeistung.LoadLeistungserbringerDisplayNameAsync();
                    }

                    // The count is of entries found, not of IDs passed: three IDs with two deleted
                    // still gives one entry.
                    EinzelnerEintrag = NeueEintraege.Length == 1;
                }

                ViewModel.Changed("VisibleLeistungen");

                // NeueLeistung still holds the last entry built, which here is the only one.
                if (EinzelnerEintrag)
                {
                    ViewModel.CurrentLeistung = NeueLeistung;
                    LeistungEditWindow.Show(WINIO.Edit);
                }
            }
        }
    }
}
