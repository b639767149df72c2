/*
 * Loads the current user's pending action items from journal entries and shows them in a
 * filterable, printable grid. The background load reports the client's responsibilities with tag 0
 * first, then one batch of rows per entry kind with tag 1. The partial handler puts tag-0 items
 * into the shared static responsibility list and tag-1 rows into the page's stored list. A combo
 * box chooses the due-date cutoff and reloads the page. Each row works out its responsible party's
 * name from a small per-user cache, or else from the responsibility list filled during loading.
 */
using DevExpress.Xpf.Editors;
using seltania.controlsWPF;
using seltania.controlsWPF.ValueConverter;
using Ql.Assistance.RightDistribution.SecurityDistributer;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.ai.Desktop;
using Priletra.life.Algorithms;
using Priletra.life.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Entities;
using Priletra.life.Enums;
using Priletra.life.Pages.Daten_und_Listen;
using Priletra.life.Presentation;
using Priletra.life.Printing.DataProviders.GridProvider;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MsgButtons = Raldero.Components.Dialogs.MsgButtons;
using MsgIcons = Raldero.Components.Dialogs.MsgIcons;
using MsgResult = Raldero.Components.Dialogs.MsgResult;

namespace Priletra.life
{
    /// <summary>
    /// Interaction-Logik für HandlungsbedarfOverviewPage.xaml
    /// </summary>
    public partial class HandlungsbedarfOverviewPage : BasePage
    {
        /// <summary>
        /// Static, so every page instance shares it. It holds the anonymous objects (ID,
        /// Bezeichnung) added with tag 0, and the Zuständigkeit fallback searches it.
        /// </summary>
        private static readonly ObservableCollection<object> Responsibilities = new ObservableCollection<object>();


        /// <summary>
        /// The client's responsibilities one by one, then, per kind of journal entry (conversation
        /// notes, progress checks, training records), the entries whose action item is still
        /// pending, due by the date given as argument (any date without one), for the user: named
        /// as the person responsible, or by a responsibility the user holds for the entry's
        /// registration.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            int ClientId = Identity.IdentityManager.ClientId;
            int UserId = MainModule.GetRightsManager().User.UserId;
            // Any argument that is not a DateTime, null included, becomes null here, which means
            // no cutoff. RefreshData may pass DateTime.Now with its time of day, so items due
            // earlier today are still included.
            DateTime? Bis = Argument as DateTime?;
            // The enum is cast to int once, so the query below compares plain integers.
            int Offen = (int)HandlungsbedarfStatus.BedarfBesteht;

            // One filter shared by all three entry kinds. An entry passes if it is not deleted, is
            // still open, and is due on or before Bis when Bis is given. It must also belong to
            // the user: kind 0 needs ZustaendigkeitUser equal to UserId, and kind above 0 needs a
            // non-deleted responsibility row for the same registration, that kind and this user.
            // Negative kinds match neither branch. The query runs only when ToArray is called.
            IQueryable<T> Fällig<T>(IQueryable<T> Einträge) where T : EintraegeBase =>
                Einträge.AsNoTracking().Where(e => e.TechDaten.Geloescht == false && e.Handlungsbedarf.Status == Offen &&
                    (Bis == null || e.Handlungsbedarf.Datum <= Bis) &&
                    ((e.Handlungsbedarf.ZustaendigkeitArt == 0 && e.Handlungsbedarf.ZustaendigkeitUser == UserId) ||
                     (e.Handlungsbedarf.ZustaendigkeitArt > 0 && db.TeilnehmerZustaendigkeiten.Any(z => z.TeilnahmeverlaufID == e.TeilnahmeverlaufID &&
                        z.ZustaendigkeitID == e.Handlungsbedarf.ZustaendigkeitArt && z.MitarbeiterID == UserId && z.TechDaten.Geloescht == false))))
                    .OrderBy(e => e.Handlungsbedarf.Datum);

            // The lock is held across all four queries, so nothing else can use db between them.
            using (dbLock.EnterScope())
            {
                // ToArray finishes the query while the lock is held. The property names matter:
                // the Zuständigkeit fallback reads ID through GetIdFromAnonymousType and
                // "Bezeichnung" through reflection, so renaming either breaks the lookup.
                foreach (var Zuständigkeit in db.Zustaendigkeiten.AsNoTracking().Where(z => z.MandantID == ClientId && z.TechDaten.Geloescht == false)
                                                .OrderBy(z => z.Bezeichnung).Select(z => new { z.ID, z.Bezeichnung }).ToArray())
                {
                    // Cancellation is checked only in this loop. Once the row queries have
                    // started, they run to completion.
                    if (worker.CancellationPending) return null;
                    // The progress value is a routing tag, not a percentage. Responsibilities are
                    // reported before any rows so the fallback lookup can find them.
                    worker.ReportProgress(0, Zuständigkeit);
                }

                // Each mapper carries the doc-type attribute of its kind. The entries are fetched
                // with ToArray first, so the mapping methods run in memory rather than being
                // translated to SQL.
                var Gespräche = new HandlungsbedarfRowMapper { typ = DokuTypAttribute.GetAttribute(Enumerations.DokuTyp.EintraegeGespraechsnotizen) };
                // Tag 1 batches are cast to IEnumerable<CustomHandlungsbedarf> in
                // LoadDataAsyncPartial, so each mapper method must produce that type.
                worker.ReportProgress(1, Fällig(db.EintraegeGespraechsnotizen).ToArray().Select(Gespräche.GesprächsnotizToRow).ToArray());
                var Kontrollen = new HandlungsbedarfRowMapper { typ = DokuTypAttribute.GetAttribute(Enumerations.DokuTyp.EintraegeVerlaufsErfolgskontrolle) };
                worker.ReportProgress(1, Fällig(db.EintraegeVerlaufsErfolgskontrolle).ToArray().Select(Kontrollen.ErfolgskontrolleToRow).ToArray());
                var Ausbildung = new HandlungsbedarfRowMapper { typ = DokuTypAttribute.GetAttribute(Enumerations.DokuTyp.EintraegeAusbildungsdoku) };
                worker.ReportProgress(1, Fällig(db.EintraegeAusbildungsdoku).ToArray().Select(Ausbildung.AusbildungsdokuToRow).ToArray());
            }
            // All data travels through progress reports, so no result is returned.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 0:
                    Responsibilities.Add(PartialLoadedData);
                    break;

                case 1:
                    foreach (CustomHandlungsbedarf Handlungsbedarf in (IEnumerable<CustomHandlungsbedarf>)PartialLoadedData)
                    {
                        StoredHandlungsbedarfListe.Add(Handlungsbedarf);
                    }

                    break;
            }
        }

        /// <summary>
        /// After an error, Abort and Ignore hide the busy indicator and return true. Repeat returns
        /// false and leaves the indicator showing. A cancelled load without an error also leaves
        /// the indicator as it is.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                MsgResult res = Msg.Show(
                        Strings.TopError,
                        Strings.TopFehlerLaden,
                        Strings.TextFehlerLaden,
                        MsgButtons.AbortRepeatIgnore,
                        MsgIcons.Exclamation,
                        MsgResult.Abort,
                        Exception);
                switch (res)
                {
                    case MsgResult.Abort:
                    case MsgResult.Ignore:
                        BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Repeat: return false;
                }
            }
            else
            if (!Canceled)
                BusyIndicator.IsBusy = false;

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Loops until a save succeeds or the user picks Ignore or Abort. With Cancel set,
            // nothing is written, yet the method still returns true. Any dialog result other than
            // these three falls through the switch and tries again.
            while (true)
            {
                BusyIndicator.BusyContent = Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    if (!Cancel)
                        db.SaveChanges();
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (System.Exception ex)
                {
                    BusyIndicator.IsBusy = false;

                    MsgResult res = Msg.Show(
                        Strings.SaveErrorMessageDialogTilte,
                        Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.IgnoreAbortRepeat,
                        MsgIcons.Exclamation,
                        MsgResult.Abort,
                        ex);

                    switch (res)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Repeat:
                            // Goes back to the top of the loop, which shows the busy indicator
                            // again before retrying.
                            continue;
                        case MsgResult.Abort:
                            return false;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
            var NavProps = new EntityDataProvider.NavigationProperties("Einträge");

            // Only rows that pass the grid's current filter are printed.
            var FilteredList = DataListGrid.GetFilteredRows<CustomHandlungsbedarf>();

            // The filter's display text goes to the report under the key "Terminfilter".
            var args = new Dictionary<string, dynamic>() {
                {"Terminfilter",((ComboDataItem)HandlungsbedarfFilter.SelectedItem).DisplayText },
                {"Titel",  "Handlungsbedarfe" }
            };
            base.Print(PrintDocument.HandlungsbedarfList, FilteredList, NavProps, args, Preview, Design);
        }

        private void XamComboEditor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = (DevExpress.Xpf.Editors.ComboBoxEdit)sender;
            // A null OldValue means the first selection. It is skipped, so setting the initial
            // value does not trigger a second load.
            if (e.OldValue != null)
            {
                if (comboBoxEdit.SelectedItem != null)
                {
                    // Values map as follows: 0 is today, 1 is tomorrow, 2 is this week's Friday, 3
                    // is next week's Friday, and 4 means no cutoff. Each cutoff is cut to midnight
                    // by .Date.
                    int selectedValue = Convert.ToInt32(comboBoxEdit.EditValue);
                    switch (selectedValue)
                    {
                        case 0: RefreshData((object)DateTime.Now.Date, true);
                            break;
                        case 1: RefreshData((object)DateTime.Now.AddDays(1).Date, true);
                            break;
                        case 2:
                            // DayOfWeek counts Sunday as 0, so subtracting it lands on the Sunday
                            // that starts the week, and adding 5 reaches Friday. On a Wednesday
                            // (3), going back 3 days and forward 5 gives the coming Friday. On a
                            // Saturday (6), the same steps give the Friday just past.
                            var FilterDatum = DateTime.Now.AddDays(-(int)DateTime.Now.DayOfWeek).AddDays(5);
                            RefreshData((object)FilterDatum.Date, true);
                            break;
                        case 3:
                             FilterDatum = DateTime.Now.AddDays(-(int)DateTime.Now.DayOfWeek).AddDays(5+7);
                            RefreshData((object)FilterDatum.Date, true);
                            break;
                        case 4:
                            RefreshData(null, true);
                            break;
                    }
                }
            }
        }


        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            if (HandlungsbedarfFilter.SelectedItem != null)
            {
                // EditValue is unboxed as int here. When no argument is given and the filter is
                // not 4, the current date and time become the cutoff. With filter 4, null is kept,
                // meaning no cutoff.
                if (Argument == null && (int)HandlungsbedarfFilter.EditValue != 4)
                    Argument = DateTime.Now;
            }



            return base.RefreshData(Argument, ForceRefresh);

        }

        /// <summary>
        /// One grid row. The public fields _Handlungsbedarf and _TechDaten back the read-only
        /// overrides below.
        /// </summary>
        public class CustomHandlungsbedarf : EntryViewModelBase<CustomHandlungsbedarf>
        {
            public long ID { get; set; }
            public HandlungsbedarfType _Handlungsbedarf;
            public bool IsEintraege;

            public Type DataType { get; set; }

            public string Herkunft { get; set; }
            public string Bezeichnung { get; set; }
            public string Eintrag { get; set; }
            public DateTime? DatumVon { get; set; }
            public DateTime? DatumBis { get; set; }

            public override HandlungsbedarfType Handlungsbedarf
            {
                get { return _Handlungsbedarf; }
            }

            public CommonEntityBase Instance { get; set; }
            /// <summary>
            /// Kind 0 with a positive user ID takes the person's name from the cache. Otherwise the
            /// name is looked up in Responsibilities by matching ID against ZustaendigkeitArt, and
            /// the result is null if nothing matches.
            /// </summary>
            public string Zuständigkeit
            {
                get
                {
                    if (Handlungsbedarf.ZustaendigkeitArt == 0 &&
                        Handlungsbedarf.ZustaendigkeitUser is int && Handlungsbedarf.ZustaendigkeitUser > 0)
                    {
                        int userId = Handlungsbedarf.ZustaendigkeitUser.Value;

                        // Cache prüfen
                        lock (MnDict)
                        {
                            // The cache is kept small by emptying it completely once it holds more
                            // than 25 names, so it never grows past 26.
                            if (MnDict.Count > 25)
                                MnDict.Clear();

                            if (!MnDict.ContainsKey(userId))
                            {
                                // Nicht im Cache → DB laden
                                using (var db = ConnectionManager.NewDataContext("Zuständigkeit"))
                                {
                                    // Uses a short-lived context of its own instead of the page's
                                    // db.
                                    var name = db.PersonenBase
                                        .Where(i => i.ID == (int)Handlungsbedarf.ZustaendigkeitUser && i.TechDaten.Geloescht == false)
                                        .Select(i => i.Name)
                                        .FirstOrDefault();

                                    // A missing or deleted person is stored as "gelöschte Person",
                                    // so it is not queried again until the cache is next cleared.
                                    MnDict.TryAdd(
                                        userId,
                                        name == null
                                            ? "gelöschte Person"
                                            : name.ToString(NameType.NameFormat.NachnameVornameTitel)
                                    );
                                }
                            }

                            return MnDict[userId];
                        }
                    }

                    // Fallback: Verantwortlichkeitsliste durchsuchen
                    return Responsibilities
                        .Where(Zustandigkeit => MainModule.GetIdFromAnonymousType(Zustandigkeit) ==
                                                Handlungsbedarf.ZustaendigkeitArt)
                        .Select(Zustandigkeit =>
                            Zustandigkeit.GetType().GetProperty("Bezeichnung").GetValue(Zustandigkeit, null)?.ToString()
                        )
                        .FirstOrDefault();
                }
            }
            /// <summary>
            /// Cache from user ID to formatted name, shared by all rows.
            /// </summary>
            private static readonly Dictionary<int, string> MnDict = new Dictionary<int, string>();

            /// <summary>
            /// The getter always returns 0. The setter turns the enum value into its description
            /// and stores it in Bezeichnung.
            /// </summary>
            public int Prüfungsart
            {
                get { return default(int); }
                set { Bezeichnung = seltania.controlsWPF.ValueConverter.IntToEnumDescriptionConverter.Instance.Convert(value, null, typeof(Raldero.Types.Enums.Prüfungsarten), null)?.ToString(); }
            }
            /// <summary>
            /// Same pattern as Prüfungsart, but the description goes into Eintrag.
            /// </summary>
            public int PrüfungsStatus
            {
                get { return default(int); }
                set { Eintrag = seltania.controlsWPF.ValueConverter.IntToEnumDescriptionConverter.Instance.Convert(value, null, typeof(Raldero.Types.Enums.Prüfungsstatus), null)?.ToString(); }
            }

            public override TechDatenType TechDaten
            {
                get { return _TechDaten; }
            }
            public TechDatenType _TechDaten;

            /// <summary>
            /// Zuständigkeit is computed and has no setter, so this method is the way to signal a
            /// change for it through Changed.
            /// </summary>
            public void ZuständigkeitChanged()
            {
                Changed("Zuständigkeit");
            }
        }


    }
}
