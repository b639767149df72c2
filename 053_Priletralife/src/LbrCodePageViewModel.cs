/*
 * Holds a list of LBR services and runs a weighted, delayed text search over them. LbrLeistung
 * splits its Code into a letter and a number and its Berufsgruppe text into single entries.
 * Setting Search stores the text and calls Start on a DelayedSubProcess built around
 * UpdateSearchResults. UpdateSearchResults scores every service by which fields contain the search
 * words and orders the matches by score. When there are many matches, it shows only the top score
 * tiers and turns on a link whose ShowAllCommand swaps the full match list back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.Xpf;
using seltania.controlsWPF;
using Priletra.life.Content;
using Priletra.life.Enumerations;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Threading;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class LbrLeistung
    {
        private string _Berufsgruppe;
        public string Kapitel { get; set; }
        public string Bezeichnung { get; set; }
        public string Leistungsform { get; set; }
        public string Fachkompetenz { get; set; }
        public string Zusatzausbildung { get; set; }
        public string Ziel { get; set; }
        public string Ort { get; set; }
        public string Code { get; set; }
        public string CodeA
        {
            get
            {
                // First character of Code; throws if Code is null or empty. For "A12", CodeA is
                // "A".
                return Code.Substring(0, 1);
            }
        }
        public int CodeNr
        {
            get
            {
                // Parses everything after the first character, so "A12" gives 12. A code with a
                // non-numeric tail, or a single character, throws a FormatException.
                return int.Parse(Code.Substring(1));
            }
        }
        public string Berufsgruppe
        {
            get
            {
                return _Berufsgruppe;
            }
            set
            {
                _Berufsgruppe = value;
                // Splits at commas and trims each part, so "Maler, Lackierer" yields "Maler" and
                // "Lackierer". A null value throws here. The query is lazy and is evaluated again
                // on each enumeration.
                Berufsgruppen = from x in value.Split(',') select x.Trim();
            }
        }
        /// <summary>
        /// Stays empty until Berufsgruppe is set.
        /// </summary>
        public IEnumerable<string> Berufsgruppen { get; set; } = Array.Empty<string>();
        public string Beispiel { get; set; }
        public string Hinweise { get; set; }
        public LbrDauerEnum MinDauer { get; set; }
        public bool AllowCodeZ { get; set; }
        public IEnumerable<LbrArten> Gruppen { get; set; }
        public bool AllowOtherGroups { get; set; }
    }

    public class LbrCodePageViewModel : ViewModelBase
    {
        private IEnumerable<LbrLeistung> _Leistungen;
        private LbrLeistung _CurrentLeistung;
        private string _Search;
        /// <summary>
        /// Constructed around UpdateSearchResults; every change to Search calls Start on it.
        /// </summary>
        private readonly DelayedSubProcess UpdateSearch;
        public System.Windows.Data.XmlDataProvider Codes { get; set; }
        public IEnumerable<LbrLeistung> Leistungen
        {
            get
            {
                return _Leistungen;
            }
            set
            {
                _Leistungen = value;
                Changed("Leistungen");
            }
        }
        public LbrLeistung CurrentLeistung
        {
            get
            {
                return _CurrentLeistung;
            }
            set
            {
                _CurrentLeistung = value;
                Changed("CurrentLeistung");
            }
        }
        /// <summary>
        /// Hides the base member. The field is set before Start is called, so the update reads the
        /// new text.
        /// </summary>
        public new string Search
        {
            get
            {
                return _Search;
            }
            set
            {
                _Search = value;
                UpdateSearch.Start();
                Changed("Search");
            }
        }
        /// <summary>
        /// Erstellt eine Instanz des LbrCodePageViewModel.
        /// </summary>
        /// <param name="XmlDaten">XML-Daten, die in den Tabelle geladen werden sollen.</param>
        public LbrCodePageViewModel(IEnumerable<LbrLeistung> XmlDaten)
        {
            // Shows every match again after UpdateSearchResults has trimmed the list, and hides
            // the link.
            ShowAllCommand = new ConditionCommand(o =>
            {
                SearchResults = AllSearchResults;
                ShowAllSearchResultsLink = false;
                Changed("SearchResults");
                Changed("SearchResultCount");
            }, null);
            CustomColumnSortCommand = new RelayCommand<RowSortArgs>(CustomColumnSortCommandExecuted, CustomColumnSortCommandCanExecute);
            // Must be created before Search can be set, since the setter calls UpdateSearch.Start.
            UpdateSearch = new DelayedSubProcess(ProcessExecutionMode.SecondFromLastIgnored, UpdateSearchResults, 400, 2000);
            Leistungen = XmlDaten;
        }
        private void UpdateSearchResults()
        {
            // Empty or whitespace-only text clears the results and hides the link.
            if (!string.IsNullOrWhiteSpace(_Search))
            {
                // Lowercases the text, splits at spaces, drops blank parts and wraps each word in
                // * so LikeString matches it anywhere in the field. "Maler Holz" becomes "*maler*"
                // and "*holz*". Characters such as ?, # and [ in a word act as Like pattern
                // characters.
                var search = (from x in Search.ToLower().Split(' ')
                              where !string.IsNullOrWhiteSpace(x)
                              select "*" + x + "*").ToArray();
                // For each field, the score adds the number of matching words times a weight: Code
                // 128, Bezeichnung 64, Leistungsform 32, Fachkompetenz 16, Berufsgruppe 8,
                // Zusatzausbildung 4, Beispiel 2, Hinweise 1. Lowercasing both sides makes the
                // Binary comparison effectively case-insensitive. With one word found in
                // Bezeichnung and Berufsgruppe, the score is 64 + 8 = 72. Two words both found in
                // Bezeichnung score 128, the same as one word found in Code. Entries that score 0
                // are dropped, and ties keep the order of Leistungen.
                var searchResults = (from x in Leistungen
                                    select new { Leistung = x, Like = (from y
                                                                       in search
                                                                       where LikeOperator.LikeString(x.Code?.ToLower(), y, CompareMethod.Binary)
                                                                       select y).Count() * 128 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Bezeichnung?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 64 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Leistungsform?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 32 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Fachkompetenz?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 16 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Berufsgruppe?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 8 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Zusatzausbildung?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 4 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Beispiel?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() * 2 +
                                                                        (from y
                                                                         in search
                                                                         where LikeOperator.LikeString(x.Hinweise?.ToLower(), y, CompareMethod.Binary)
                                                                         select y).Count() }
                    into y
                                    where y.Like > 0
                                    orderby y.Like descending
                                    select y).ToArray();
                // Keeps every match so that ShowAllCommand can restore them later.
                AllSearchResults = (from x in searchResults select x.Leistung).ToArray();
                // Above 30 matches, MinLike starts at the lowest score. While at least 20 entries
                // score strictly above MinLike, it rises to the lowest of those higher scores. The
                // loop always ends, because MinLike only grows. Example with 10 entries at 128, 15
                // at 64 and 10 at 8: 25 entries lie above 8, so MinLike becomes 64; only 10 lie
                // above 64, so the loop stops and all 25 entries scoring at least 64 are kept.
                if (searchResults.Length > 30)
                {
                    var MinLike = searchResults.Last().Like;
                    while (searchResults.Count(x => x.Like > MinLike) >= 20)
                    {
                        MinLike = searchResults.TakeWhile(x => x.Like > MinLike).Last().Like;
                    }
                    SearchResults = (from x in searchResults.TakeWhile(x => x.Like >= MinLike)
                                     select x.Leistung).ToArray();
                }
                else
                {
                    SearchResults = AllSearchResults;
                }
                // The link appears only when the list was trimmed.
                ShowAllSearchResultsLink = SearchResults.Count() < AllSearchResults.Count();
                // SearchResults and the link are plain properties, so every change must be
                // announced with these explicit Changed calls.
                Changed("SearchResults");
                Changed("SearchResultCount");
                Changed("ShowAllSearchResultsLink");
            }
            else
            {
                // With null, SearchResultCount also becomes null.
                SearchResults = null;
                ShowAllSearchResultsLink = false;
                Changed("SearchResults");
                Changed("SearchResultCount");
                Changed("ShowAllSearchResultsLink");
            }
        }

        private IEnumerable<LbrLeistung> AllSearchResults { get; set; }

        public IEnumerable<LbrLeistung> SearchResults { get; set; }
        /// <summary>
        /// Null both when there is no search and when nothing matched, so an empty result shows no
        /// count rather than 0.
        /// </summary>
        public int? SearchResultCount
        {
            get
            {
                if (SearchResults != null && SearchResults.Any())
                {
                    return SearchResults.Count();
                }
                else
                {
                    return null;
                }
            }
        }

        public bool ShowAllSearchResultsLink { get; set; }

        public ConditionCommand ShowAllCommand { get; private set; }

        public RelayCommand<RowSortArgs> CustomColumnSortCommand { get; }

        private void CustomColumnSortCommandExecuted(RowSortArgs e)
        {
            // Only Fachkompetenz and Kapitel are handled; all other columns leave Result
            // untouched.
            if (e.FieldName != "Fachkompetenz" && e.FieldName != "Kapitel")
            {
                return;
            }
            // Reports every pair of rows in these columns as equal.
            e.Result = 0;
        }

        private bool CustomColumnSortCommandCanExecute(RowSortArgs e)
        {
            return true;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
