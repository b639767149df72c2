/*
 * Holds the state behind the classification page. This is the tree roots in Sections, which the
 * page fills, plus a search over that tree. Setting SearchPhrase hands the phrase to a
 * DelayedDispatcherTask that runs SearchDo and passes its list or exception to SearchEnd.
 * SearchEnd merges the hits into SearchResults and raises changes for the list and its header.
 * Choosing a search result also sets SelectedItem, whose CodeNo the page returns.
 */
using seltania.controlsWPF;
using Priletra.Resources.WKZ2008;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Threading;
using System.Xaml.Schema;

namespace Priletra.life
{
	#nullable disable

	public class WirtschaftszweigePageViewModel : ViewModelBase
	{
		/// <summary>
		/// the start node of the tree, the second is no shown
		/// </summary>
		private readonly ObservableCollection<WirtschaftszweigeClassModel> _Sections = new();
		private readonly ObservableCollection<WirtschaftszweigeClassModel> _SearchResults = new();
		private readonly DelayedDispatcherTask<string, List<WirtschaftszweigeClassModel>> SearchDispatcher;
		private string _SearchPhrase;
		private WirtschaftszweigeClassModel _SelectedSearchResultItem;

		private WirtschaftszweigeClassModel _SelectedItem;

		public WirtschaftszweigePageViewModel()
		{
			this.SearchDispatcher = new DelayedDispatcherTask<string, List<WirtschaftszweigeClassModel>>(
				(search) => SearchDo(search),
				(List<WirtschaftszweigeClassModel> list, Exception ex) => SearchEnd(list, ex),
				1000, Int32.MaxValue, DispatcherPriority.Normal);

		}

		public WirtschaftszweigePage Parent { get; set; }

		/// <summary>
		/// the start node of the tree, the second is no shown
		/// </summary>
		public ObservableCollection<WirtschaftszweigeClassModel> Sections
		{
			get { return _Sections; }
		}

		public string SearchPhrase
		{
			get { return _SearchPhrase; }
			set
			{
				_SearchPhrase = value;
				Changed();

				// Every assignment restarts the search task with the current phrase, even when the
				// text has not changed.
				this.SearchDispatcher.StartWith(_SearchPhrase);
			}
		}

		public ObservableCollection<WirtschaftszweigeClassModel> SearchResults
		{
			get { return _SearchResults; }
		}

		public string SearchResultHeader
		{
			get
			{
				// Zero results use the plain plural, one uses the singular, and more include the
				// count: 5 gives "Ihre 5 Suchergebnisse".
				switch (_SearchResults.Count)
				{
					case 1: return "Ihr Suchergebnis";
					case > 1: return "Ihre " + _SearchResults.Count + " Suchergebnisse";
					default: return "Ihre Suchergebnisse";
				}
			}
		}

		public WirtschaftszweigeClassModel SelectedSearchResultItem
		{
			get { return _SelectedSearchResultItem; }
			set
			{
				_SelectedSearchResultItem = value;
				Changed();

				// Forwarding to SelectedItem makes a picked search hit the value the page returns.
				this.SelectedItem = _SelectedSearchResultItem;
			}
		}

		private List<WirtschaftszweigeClassModel> SearchDo(string Phrase)
		{
			// Null means no search. SearchEnd then clears the results, so "ab" or blank input
			// empties the list.
			if (String.IsNullOrWhiteSpace(Phrase) || Phrase.Length < 3)
				return null;

			// The phrase is wrapped in asterisks before every Like comparison below. A node
			// matches if its Einschlüsse, its Langtitel or any of its keywords fits the pattern.
			Phrase = "*" + Phrase + "*";

			// Results are collected section matches first. Each section then adds its children's
			// matches and, in turn, the matches of each child's descendants.
			WirtschaftszweigeClassModel[] searchResults = Sections.Where(x => 
				x.WkzItem.Einschlüsse.Like(Phrase) || 
				x.WkzItem.Langtitel.Like(Phrase) || 
				x.WkzItem.Keywords.Any(y => y.Like(Phrase))).ToArray();

			List<WirtschaftszweigeClassModel> allResults = searchResults.ToList();

			foreach (WirtschaftszweigeClassModel Section in Sections)
			{
				searchResults = Section.Subclasses.Where(x =>
					x.WkzItem.Einschlüsse.Like(Phrase) ||
					x.WkzItem.Langtitel.Like(Phrase) ||
					x.WkzItem.Keywords.Any(y => y.Like(Phrase))).ToArray();

				allResults.AddRange(searchResults);

				foreach (var SubSection in Section.Subclasses)
				{
					searchResults = SubSection.Subclasses.Where(x =>
						x.WkzItem.Einschlüsse.Like(Phrase) ||
						x.WkzItem.Langtitel.Like(Phrase) ||
						x.WkzItem.Keywords.Any(y => y.Like(Phrase))).ToArray();

					allResults.AddRange(searchResults);

					foreach (var SubsubSection in SubSection.Subclasses)
					{
						// The search stops at the fourth tree level; nodes below it are never
						// examined.
						searchResults = SubsubSection.Subclasses.Where(x =>
							x.WkzItem.Einschlüsse.Like(Phrase) ||
							x.WkzItem.Langtitel.Like(Phrase) ||
							x.WkzItem.Keywords.Any(y => y.Like(Phrase))).ToArray();

						allResults.AddRange(searchResults);
					}
				}
			}

			return allResults;
		}

		private void SearchEnd(List<WirtschaftszweigeClassModel> AllResults, Exception fehler)
		{
			// An error from SearchDo is rethrown here, in the completion callback.
			if (fehler != null)
				throw fehler;

			if (AllResults == null)
			{
				_SearchResults.Clear();
			}
			else
			{
				// The collection is updated in place. New hits are appended, hits no longer found
				// are removed, and hits present both times keep their position.
				foreach (var New in AllResults)
				{
					if (!_SearchResults.Contains(New))
						_SearchResults.Add(New);
				}

				foreach (var Old in _SearchResults.ToArray())
				{
					if (!AllResults.Contains(Old))
						_SearchResults.Remove(Old);
				}
			}

			// Both names are raised explicitly, because the header text depends on the count that
			// the merge just changed.
			Changed(nameof(SearchResultHeader));
			Changed(nameof(SearchResults));
		}

		public WirtschaftszweigeClassModel SelectedItem
		{
			get { return _SelectedItem; }
			set
			{
				_SelectedItem = value;
				Changed();
			}
		}

		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}
	}
}
