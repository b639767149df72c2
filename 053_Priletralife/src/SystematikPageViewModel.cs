/*
 * Supplies the catalog's classification tree to the picker page, together with a breadcrumb of
 * parent entries and a ranked free-text search. GetXmlViewData reads and filters the catalog XML,
 * and the page stores the result in Systematiken. Both the parent walk, run on each new
 * SelectedItem, and the search read that collection. Typing into Search only starts a delayed
 * process that later calls UpdateSearchResults, which ranks entries and may shorten the shown
 * list; ShowAllCommand then swaps in the full hit list.
 */
using Raldero.Components.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.IO;
using System.Collections.ObjectModel;
using Priletra.life.Resources;
using Raldero.Components.Threading;
using Raldero.Components.Extensions;
using seltania.controlsWPF;

namespace Priletra.life
{
    public class SystematikPageViewModel : ViewModelBase
    {
        /// <summary>
        /// These are the leading letters of SystematikNr that mark the activation, BAMF and study
        /// categories. The general branch of GetXmlViewData excludes all three.
        /// </summary>
        private const string CategoryActivationOfferKey = "S";
        private const string CategoryBamfOfferKey = "M";
        private const string CategoryStudyOfferKey = "H";

        public SystematikPageViewModel()
        {
            // Replaces the shortened list with every hit from the last search and hides the
            // show-all link.
            this.ShowAllCommand = new ConditionCommand(o =>
                {
                    SearchResults = AllSearchResults;
                    ShowAllSearchResultsLink = false;
                    Changed(nameof(SearchResults));
                    Changed(nameof(SearchResultCount));
                }
            );
            UpdateSearch = new DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.HaltAndReview,
                    UpdateSearchResults);
        }

        #region Funktionen
        /// <summary>
        /// Walks every CLASSIFICATION_GROUP of the catalog and applies the first matching case in
        /// this order: Kurstyp Beratung, activation, BAMF, study, and otherwise the general
        /// catalog. For example, Bildungsart AktivierungBeruflicheEingliederung with Kurstyp
        /// HochschulischeBildungOffenesStudium hits the activation case, so only S entries are
        /// kept. The special cases pass true as the last constructor argument, and the general one
        /// passes false.
        /// </summary>
        internal IEnumerable<SystematikViewModel> GetXmlViewData(Priletra.openQcat.Enumerations.Bildungsart Bildungsart = Priletra.openQcat.Enumerations.Bildungsart.FortbildungQualifizierung, Raldero.Enums.KursnetKurstypen Kurstyp = Raldero.Enums.KursnetKurstypen.Offen)
        {
            XDocument File = Priletra.openQcat.KURSNET.Data.GetSystematik();
            ArrayList Data = new ArrayList();

            foreach (XElement Element in File
                .Elements("OPENQCAT")
                .Elements("NEW_CATALOG")
                .Elements("CLASSIFICATION_SYSTEM")
                .Elements("CLASSIFICATION_GROUPS")
                .Elements("CLASSIFICATION_GROUP"))
            {
                // Single throws when a child element is missing or repeated, so one malformed
                // group aborts the whole read instead of being skipped.
                string ID = Element.Elements("CLASSIFICATION_GROUP_ID").Single().Value;
                string sNr = Element.Elements("CLASSIFICATION_GROUP_NAME").Single().Value;
                string Bezeichnung = Element.Elements("CLASSIFICATION_GROUP_DESCR").Single().Value;
                string ParentID = Element.Elements("CLASSIFICATION_GROUP_PARENT_ID").Single().Value;
                // A group without a type attribute makes Attribute return null and this line
                // throw; any value other than node marks a leaf.
                bool IsNode = Element.Attribute("type").Value == "node";

                if (Kurstyp == Raldero.Enums.KursnetKurstypen.Beratung)
                {
                    if (sNr.StartsWith("C") || sNr.StartsWith("D"))
                    {
                        Data.Add(new SystematikViewModel(ID, sNr, Bezeichnung, ParentID, IsNode, true));
                    }
                    continue;
                }

                if (Bildungsart == Priletra.openQcat.Enumerations.Bildungsart.AktivierungBeruflicheEingliederung || Kurstyp == Raldero.Enums.KursnetKurstypen.Aktivierungshilfen)
                {
                    if (sNr.StartsWith(CategoryActivationOfferKey))
                    {
                        Data.Add(new SystematikViewModel(ID, sNr, Bezeichnung, ParentID, IsNode, true));
                    }
                    continue;
                }

                if (Bildungsart == Priletra.openQcat.Enumerations.Bildungsart.IntegrationssprachkurseBAMF || Kurstyp == Raldero.Enums.KursnetKurstypen.BundesamtFürMigrationUndFlüchtlinge)
                {
                    // Besides all M entries, this keeps the entry named exactly A and those
                    // starting with "A 8".
                    if (sNr.StartsWith(CategoryBamfOfferKey) || sNr == "A" || sNr.StartsWith("A 8"))
                    {
                        Data.Add(new SystematikViewModel(ID, sNr, Bezeichnung, ParentID, IsNode, true));
                    }
                    continue;
                }

                if (Bildungsart == Priletra.openQcat.Enumerations.Bildungsart.StudienangebotGrundständig 
                    || Bildungsart == Priletra.openQcat.Enumerations.Bildungsart.StudienangebotWeiterführend 
                    || Kurstyp == Raldero.Enums.KursnetKurstypen.HochschulischeBildungOffenesStudium)
                {
                    if (sNr.StartsWith(CategoryStudyOfferKey))
                    {
                        Data.Add(new SystematikViewModel(ID, sNr, Bezeichnung, ParentID, IsNode, true));
                    }
                    continue;
                }

                // The general catalog keeps every group except the three special categories.
                if (!sNr.StartsWith(CategoryActivationOfferKey) && !sNr.StartsWith(CategoryStudyOfferKey) &&
                    !sNr.StartsWith(CategoryBamfOfferKey))
                {
                    Data.Add(new SystematikViewModel(ID, sNr, Bezeichnung, ParentID, IsNode, false));
                }
            }
            // Sorted by SystematikNr with the default string comparer; OfType only restores the
            // element type of the untyped list.
            return Data.OfType<SystematikViewModel>().OrderBy(x => x.SystematikNr);
        }
        #endregion

        #region Properties
        private SystematikViewModel _SelectedItem;
        public SystematikViewModel SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance again neither
                // notifies nor rebuilds the parent chain.
                if ((object)_SelectedItem == value)
                    return;
                {
                    _SelectedItem = value;
                    Changed(nameof(SelectedItem));
                    Changed(nameof(SelectedItemVisibility));
                }
                UpdateAufbauSystematiken();
            }
        }
        public Visibility SelectedItemVisibility => (SelectedItem != null).ToVisibility();

        private System.Collections.ObjectModel.ObservableCollection<SystematikViewModel> _Systematiken;
        public System.Collections.ObjectModel.ObservableCollection<SystematikViewModel> Systematiken
        {
            get
            {
                return _Systematiken;
            }
            set
            {
                _Systematiken = value;
                Changed(nameof(Systematiken));
            }
        }
        #region Aufbau
        /// <summary>
        /// Follows ParentSystematikNr upward from the selected entry through Systematiken. The list
        /// therefore runs from the direct parent to the top level and excludes the selection
        /// itself. The walk ends when no entry has the wanted number, and two entries with the same
        /// number make SingleOrDefault throw.
        /// </summary>
        private void UpdateAufbauSystematiken()
        {
            if (SelectedItem != null)
            {
                List<SystematikViewModel> Aufbau = new List<SystematikViewModel>();

                SystematikViewModel CurrentItem = SelectedItem;
                do
                {
                    CurrentItem = Systematiken.Where(d => d.SystematikNr == CurrentItem.ParentSystematikNr).SingleOrDefault();
                    if (CurrentItem != null)
                        Aufbau.Add(CurrentItem);
                }
                while (CurrentItem != null);

                SelectedAufbauSystematiken = Aufbau;
            }
            else
            {
                SelectedAufbauSystematiken = null;
            }

            // Also notified when nothing is selected, so bindings clear the breadcrumb and
            // AufbauVisibility hides it.
            Changed(nameof(SelectedAufbauSystematiken));
            Changed(nameof(AufbauVisibility));
        }

        public Visibility AufbauVisibility => (SelectedAufbauSystematiken != null && SelectedAufbauSystematiken.Any()).ToVisibility();

        public IEnumerable<SystematikViewModel> SelectedAufbauSystematiken { get; private set; }

        #endregion

        #endregion
        #region Suchfunktion
        private string _Search;
        public string Search
        {
            get
            {
                return _Search;
            }
            set
            {
                _Search = value;

                // Each change starts the delayed process instead of searching at once. Because
                // UpdateSearchResults reads _Search when it runs, it uses the text current at that
                // moment.
                UpdateSearch.Start();

                Changed(nameof(Search));
            }
        }
        private readonly DelayedSubProcess UpdateSearch;

        private void UpdateSearchResults()
        {
            if (!String.IsNullOrWhiteSpace(_Search))
            {
                // Lower-cases the text, splits it at spaces, drops empty parts and wraps each part
                // in * so that Like matches it anywhere; "Metall 12" becomes *metall* and *12*.
                // Characters such as ?, # and [ keep their Like meaning.
                string[] search = _Search.ToLower().Split(new char[] { ' ' }).Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => "*" + x + "*").ToArray();

                // The score is twice the number of terms found in SystematikNr plus the number
                // found in Bezeichnung. With *metall* and *12*, an entry whose number contains 12
                // and whose text contains metall scores 2 + 1 = 3. Entries scoring 0 are dropped,
                // and the stable descending sort keeps ties in collection order.
                SystematikTreffer<SystematikViewModel, int>[] results = Systematiken
                    .Select(x => new SystematikTreffer<SystematikViewModel, int>(x, search.Count(y => Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(x.SystematikNr.ToLower(), y, Microsoft.VisualBasic.CompareMethod.Binary)) * 2 + search.Count(y => Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(x.Bezeichnung.ToLower(), y, Microsoft.VisualBasic.CompareMethod.Binary))))
                    .Where(x => x.Like > 0)
                    .OrderByDescending(x => x.Like).ToArray();

                AllSearchResults = results.Select(x => x.Entry).ToArray();

                // Above 30 hits, the threshold rises from the lowest score one level at a time
                // while at least 20 hits score strictly above it; then every hit at or above it is
                // shown. With scores 3 (25 hits), 2 (10) and 1 (5), MinLike goes 1, 2, 3 and stops
                // with none above, so the 25 hits scoring 3 are shown.
                if (results.Length > 30)
                {
                    int MinLike = results.Last().Like;
                    while (results.Count(x => x.Like > MinLike) >= 20)
                        MinLike = results.TakeWhile(x => x.Like > MinLike).Last().Like;
                    SearchResults = results.TakeWhile(x => x.Like >= MinLike).Select(x => x.Entry).ToArray();
                }
                else
                {
                    SearchResults = AllSearchResults;
                }
                // True only when the threshold cut removed hits, which offers the show-all link.
                ShowAllSearchResultsLink = SearchResults.Count() < AllSearchResults.Count();
                Changed(nameof(SearchResults));
                Changed(nameof(SearchResultCount));
                Changed(nameof(ShowAllSearchResultsLink));
            }
            else
            {
                SearchResults = null;
                ShowAllSearchResultsLink = false;
                Changed(nameof(SearchResults));
                Changed(nameof(SearchResultCount));
                Changed(nameof(ShowAllSearchResultsLink));
            }
        }

        private IEnumerable<SystematikViewModel> AllSearchResults { get; set; }

        public IEnumerable<SystematikViewModel> SearchResults { get; set; }
        public int? SearchResultCount
        {
            get
            {
                // Null rather than 0 for both a null and an empty result list.
                return SearchResults != null && SearchResults.Any() ? SearchResults.Count() : null as int?;
            }
        }

        public bool ShowAllSearchResultsLink { get; set; }

        public ConditionCommand ShowAllCommand { get; private set; }
        #endregion

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>A search hit: the entry and its score.</summary>
        private class SystematikTreffer<T1, T2>
        {
            public SystematikTreffer(T1 Entry, T2 Like)
            {
                this.Entry = Entry;
                this.Like = Like;
            }
            public T1 Entry { get; }
            public T2 Like { get; }
        }
    }
}
