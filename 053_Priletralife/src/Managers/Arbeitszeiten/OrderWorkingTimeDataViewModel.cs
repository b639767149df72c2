/*
 * Loads an order (Auftraege) by Id into a new data context and keeps that context, so SaveData
 * commits and RejectChanges rolls back against what was loaded. RejectChanges restores one
 * working-time entry and then updates its exception-day list and per-weekday time lists so the
 * view models match the rows' restored state.
 */
using Raldero.Components.Dialogs;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Arbeitszeiten
{
    public class OrderWorkingTimeDataViewModel : WorkingTimeDataViewModelBase<Auftraege>
    {
        private QlDataContext db;

        internal override async Task LoadDataAsync(int Id)
        {
            db = ConnectionManager.NewDataContext(nameof(OrderWorkingTimeDataViewModel.LoadDataAsync));
            var loadedOrder = await db.Auftraege.SingleAsync(x => x.ID == Id);
            // Working times tied to this order or to the current ClientId, skipping those flagged
            // Geloescht.
            var arbeitszeiten = await db.Arbeitszeiten.Where(a => (a.AuftragID == Id || a.FirmaID == Priletra.life.Identity.IdentityManager.ClientId) && !a.TechDaten.Geloescht).ToArrayAsync();
            var arbeitszeitIds = arbeitszeiten.Select(a => a.ID).ToArray();
            var tage = await db.ArbeitszeitenTage.Where(x => arbeitszeitIds.Contains(x.ArbeitszeitID) && !x.TechDaten.Geloescht).OrderBy(x => x.Wochentag).ThenBy(x => x.Ausnahmedatum).ToArrayAsync();

            SourceItem = loadedOrder;
        }

        internal override bool SaveData(int Id)
        {
            while (true)
            {
                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    var action = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);
                    switch (action)
                    {
                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Cancel:
                            return false;

                        default: continue;
                    }
                }
            }
        }

        internal override void RejectChanges(ArbeitszeitActionEventArgs Args)
        {
            db.DetectChanges();
            db.RejectChanges(Args.Entry.DbEntry);
            foreach (var Tag in Args.Entry.DbEntry.Tage.ToArray())
            {
                // A row added since load has no stored state to return to, so it is removed from
                // the context and its view model is taken out of Ausnahmetage or out of its
                // weekday's Zeiten.
                if (db.GetState(Tag) == Microsoft.EntityFrameworkCore.EntityState.Added)
                {
                    db.DeleteObject(Tag);
                    if (!Tag.TechDaten.Geloescht)
                    {
                        if (Tag.IstAusnahme)
                        {
                            var ausnahmTag = Args.Entry.Ausnahmetage.FirstOrDefault(x => x.DbEntry.ID == Tag.ID);
                            Args.Entry.Ausnahmetage.Remove(ausnahmTag);
                        }
                        else
                        {
                            var tag = Args.Entry.Tage.SelectMany(x => x.Zeiten).First(y => y.DbEntry.ID == Tag.ID);
                            tag.Parent.Zeiten.Remove(tag);
                        }
                    }
                }
                else
                {
                    // Captured before rejecting, so a row that was flagged deleted and is now
                    // restored can be told apart from one that was only edited.
                    var oldGeloescht = Tag.TechDaten.Geloescht;
                    db.RejectChanges(Tag);
                    if (!Tag.TechDaten.Geloescht)
                    {
                        // Example: a row marked Geloescht in the UI has oldGeloescht true; after
                        // RejectChanges the flag is false, so a fresh view model is added back. An
                        // edited row that was never deleted only gets Refresh.
                        if (Tag.IstAusnahme)
                        {
                            if (oldGeloescht) Args.Entry.Ausnahmetage.Add(new ArbeitszeitAusnahmeTagViewModel(Args.Entry, Tag));
                            else Args.Entry.Ausnahmetage.First(x => x.DbEntry.ID == Tag.ID).Refresh();
                        }
                        else if (Tag.Wochentag != null)
                        {
                            // Matches the weekday view model whose Tag enum, cast to int, equals
                            // the row's Wochentag.
                            var tagItem = Args.Entry.Tage.First(x => (int)(x.Tag) == Tag.Wochentag.Value);
                            if (oldGeloescht) tagItem.Zeiten.Add(new ArbeitszeitTagViewModel(tagItem, Tag));
                            else tagItem.Zeiten.First(x => x.DbEntry.ID == Tag.ID).Refresh();
                        }
                    }
                }
            }

            // Then drops every view model still flagged IsNewEntry from both lists.
            foreach (var item in Args.Entry.Ausnahmetage.Where(x => x.IsNewEntry).ToArray())
                Args.Entry.Ausnahmetage.Remove(item);
            foreach (var item in Args.Entry.Tage.SelectMany(x => x.Zeiten.Where(y => y.IsNewEntry)).ToArray())
                item.Parent.Zeiten.Remove(item);

            // Refreshes the entry view model once its rows and lists are back in their restored
            // state.
            Args.Entry.Refresh();
        }

        
    }
}
