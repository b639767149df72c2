/*
 * Builds an open-items list per account: for every non-deleted fiscal year of the current client
 * it finds the account range for the chosen account type, then pages through the bookings that
 * touch that range and builds one entry per document number, with its bookings nested beneath it.
 * LoadDataAsync runs these queries on a background worker under dbLock. Each finished entry is
 * handed over through ReportProgress and added to SiteData.DataCollection in LoadDataAsyncPartial,
 * after LoadDataAsyncBegin has emptied that collection. RefreshData always passes the account type
 * held in SiteData as the load argument.
 */
using Microsoft.EntityFrameworkCore;

using seltania.controlsWPF;

using Priletra.life.Dynamics365;

using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for OposPage.xaml
    /// </summary>
    public partial class OposPage : BasePage
    {
        private readonly OposPageType SiteData;
        public OposPage()
        {
            InitializeComponent();
            // SiteData is a resource declared in the page markup, so this lookup must come after
            // InitializeComponent; FindResource throws when the key is not found.
            SiteData = (OposPageType)FindResource("SiteData");
        }
        /// <summary>
        /// Yields the zero value of PageRightZuständigkeitart whatever the arguments are.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            PageRightZuständigkeitart RetVal = 0;

            return RetVal;
        }
        /// <summary>
        /// Like the static overload, yields the zero value regardless of ChangeRights.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            PageRightZuständigkeitart RetVal = 0;


            return RetVal;
        }
        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), Header: "Schließen", Icon: Icons.Close, Background: IconColors.Red, Foreground: IconColors.LightGray, BeginGroup: false);
        }
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "OPOS-Liste wird abgerufen...";
            BusyIndicator.IsBusy = true;
            // Clearing here means the entries that LoadDataAsyncPartial adds during this load
            // start from an empty list.
            SiteData.DataCollection.Clear();
            return true;
        }

        protected override object? LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // Argument comes from RefreshData as SiteData.KontoTyp; Debitoren selects Funktion 11
            // in the chart-of-accounts lookup below, and every other type selects 13.
            int KontoTyp = (int)(KontoTypen)Argument;
            int DebitorTypAsInt = (int)KontoTypen.Debitoren;

            List<SimpleSkrType> Wirtschaftsjahre;
            lock (dbLock)
            {
                // For each fiscal year this takes the first chart row matching the function, HFTyp
                // 0 and Zusatzfunktion "0". Years without such a row are dropped after ToArray, so
                // such a year produces no entries.
                Wirtschaftsjahre = [.. db.Wirtschaftsjahre.Where(w => w.MandantID == Identity.IdentityManager.ClientId && w.TechDaten.Geloescht == false)
                    .Select(w => new {
                        w.ID,
                        w.LängeSachkonten,
                        Skr = db.StandardkontenrahmenKonten.Where(skrk => skrk.KontorahmenID == w.KontenrahmenID && skrk.Funktion == (KontoTyp == DebitorTypAsInt ? 11 : 13) && skrk.HFTyp == 0 && skrk.Zusatzfunktion == "0")
                            .Select(skrk => new { skrk.KontoVon, skrk.KontoBis }).FirstOrDefault()
                    }).ToArray().Where(x => x.Skr != null).Select(x => new SimpleSkrType(x.ID, x.LängeSachkonten, x.Skr.KontoVon, x.Skr.KontoBis))];
            }

            foreach (SimpleSkrType SkrKonto in Wirtschaftsjahre)
            {
                // Paging state is reset for each fiscal year.
                int Pagesize = 50;
                int Load = 0;
                int Skip = 0;
                do
                {
                    // Cancellation is checked once per page and again per group, so a cancel stops
                    // the load at the next check and returns null.
                    if (worker.CancellationPending == true)
                    {
                        return null;
                    }
                    lock (dbLock)
                    {
                        // Pages are taken over document numbers, so all bookings of a document
                        // number land in the same entry. The ordering of the document numbers is
                        // what keeps the paging stable between queries.
                        var Keys = db.Buchungen.Where(b => b.WirtschaftsjahrID == SkrKonto.WjID && b.TechDaten.Geloescht == false
                        && ((SkrKonto.KontoVon <= b.Konto && SkrKonto.KontoBis >= b.Konto) || (SkrKonto.KontoVon <= b.Gegenkonto && SkrKonto.KontoBis >= b.Gegenkonto)))
                            .Select(b => b.Belegfeld1).Distinct().OrderBy(k => k).Skip(Skip).Take(Pagesize).ToList();
                        // Re-applies the year and range filter and limits it to this page's
                        // document numbers, so each group is one document number with all of its
                        // matching bookings.
                        var DbData = db.Buchungen.Include(b => b.Wirtschaftsjahr).Where(b => b.WirtschaftsjahrID == SkrKonto.WjID && b.TechDaten.Geloescht == false
                        && ((SkrKonto.KontoVon <= b.Konto && SkrKonto.KontoBis >= b.Konto) || (SkrKonto.KontoVon <= b.Gegenkonto && SkrKonto.KontoBis >= b.Gegenkonto))
                        && Keys.Contains(b.Belegfeld1))
                            .OrderBy(b => b.Konto).GroupBy(b => b.Belegfeld1);
                        var RetVal = DbData.Select(g => new
                        {
                            g.Key,
                            Group = g
                        }).ToArray();

                        foreach (var x in RetVal)
                        {
                            if (worker.CancellationPending == true)
                            {
                                return null;
                            }
                            else
                            {
                                OposType NewTopEntry = new OposType { RechnungsNr = x.Key };
                                // The entry's account comes from the group's first booking: its
                                // Konto if that lies in the range, otherwise its Gegenkonto. With
                                // range 10000–69999, Konto 10005 and Gegenkonto 8400 give 10005.
                                if (SkrKonto.KontoVon <= x.Group.First().Konto && SkrKonto.KontoBis >= x.Group.First().Konto)
                                {
                                    NewTopEntry.Konto = x.Group.First().Konto.Value;
                                }
                                else
                                {
                                    NewTopEntry.Konto = x.Group.First().Gegenkonto.Value;
                                }

                                lock (dbLock)
                                {
                                    // Looks up that account's label in the same fiscal year;
                                    // SingleOrDefault yields null when no row exists and throws if
                                    // several match.
                                    NewTopEntry.Beschriftung = db.Konten.Where(k => k.WirtschaftsjahrID == SkrKonto.WjID && k.Konto == NewTopEntry.Konto).Select(k => k.Beschriftung).SingleOrDefault();
                                }
                                // Each booking becomes a line whose Gegenkonto is the side outside
                                // the range. The amount goes to Soll when the entry account is
                                // Konto with SH "S" or Gegenkonto with SH "H", and to Haben in the
                                // mirrored cases. Konto 10005, SH "S" and Umsatz 100 give
                                // UmsatzSoll 100 and UmsatzHaben null. Lines are sorted newest
                                // first.
                                foreach (var y in x.Group.Select(g => new OposNestedType
                                {
                                    Datum = g.Datum.Value,
                                    Buchungstext = g.Buchungstext,
                                    Gegenkonto = SkrKonto.KontoVon <= g.Konto && SkrKonto.KontoBis >= g.Konto ? g.Gegenkonto.Value : g.Konto.Value,
                                    UmsatzSoll = g.Konto == NewTopEntry.Konto && g.SH == "S" || g.Gegenkonto == NewTopEntry.Konto && g.SH == "H" ? (double?)g.Umsatz.Value : null,
                                    UmsatzHaben = g.Konto == NewTopEntry.Konto && g.SH == "H" || g.Gegenkonto == NewTopEntry.Konto && g.SH == "S" ? (double?)g.Umsatz.Value : null,
                                }).OrderByDescending(g => g.Datum).ToList())
                                {
                                    NewTopEntry.OposList.Add(y);
                                }
                                // Entries whose Saldo is zero are not reported, so only entries
                                // with a non-zero Saldo reach the list.
                                if (NewTopEntry.Saldo != 0)
                                {
                                    worker.ReportProgress(0, NewTopEntry);
                                }
                            }
                        }
                        // This is the number of groups on the page. With 120 document numbers the
                        // pages hold 50, 50 and 20, Skip goes 0, 50, 100, and the loop stops after
                        // the third page.
                        Load = RetVal.Length;
                    }

                    // Advances by the number of groups, which is the number of document numbers
                    // on the page, and the loop ends as soon as fewer than 50 groups come back.
                    Skip += Load;

                } while (Load == Pagesize);
            }
            // Results reach the page only through ReportProgress, so nothing is returned here.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Runs once for each ReportProgress call; PercentageLoaded is always 0 from this
            // page's loader.
            SiteData.DataCollection.Add((OposType)PartialLoadedData);
        }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object? LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user chooses: Cancel hides the busy indicator and returns true,
            // while Retry returns false. Without an error, the indicator is hidden only when the
            // load was not cancelled.
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.Retry | MsgButtons.Cancel, MsgIcons.Exclamation, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                if (Canceled == false)
                {
                    BusyIndicator.IsBusy = false;
                }
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop repeats only when the error dialog gives a result other than Ignore or
            // Cancel, such as Retry; Ignore returns true and Cancel returns false.
            while (true)
            {

                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;

                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Ignore | MsgButtons.Cancel | MsgButtons.Retry | MsgButtons.CancelClose, MsgIcons.Exclamation, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                    }
                }
            }
        }
        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
        {
            // Any argument passed in is replaced by the selected account type, which LoadDataAsync
            // casts to KontoTypen.
            Argument = SiteData.KontoTyp;
            return base.RefreshData(Argument, ForceRefresh);
        }

        private void KontoTypComboEditor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Requiring an old value skips the first selection, where OldValue is null; every
            // later change forces a reload.
            if (e.OldValue != null && e.NewValue != null)
            {
                RefreshData(null, true);
            }
        }
        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
