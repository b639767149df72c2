/*
 * Holds the column descriptors shown in a picker and exposes them through a CollectionView grouped
 * by Kategorie, plus a search-filtered array. Assigning Source rebuilds the view, whereas Filtered
 * is recomputed from Search on every read. As a side effect, that read expands every match during
 * a search and collapses every item when the search is blank.
 */
using Raldero.Components.UI;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life;

public class TeilnehmerListenSearchList : ViewModelBase
{
    /// <summary>
    /// Erstellt den CollectionViewSource.
    /// </summary>
    public void InitializeView()
    {
        // A new CollectionViewSource is created each time, so the grouping below is added to a
        // fresh view rather than stacked.
        CollectionViewSource CVS = new CollectionViewSource
        {
            Source = Source
        };

        CollectionView = CVS.View;
        CollectionView?.GroupDescriptions.Add(new PropertyGroupDescription(nameof(TeilnehmerListenPropertyCheck.Kategorie)));
    }

    /// <summary>
    /// Liste der Eigenschaften.
    /// </summary>
    public TeilnehmerListenPropertyCheck[]? Source
    {
        get => GetValue<TeilnehmerListenPropertyCheck[]?>();
        set => SetValue(value, SourceChanged);
    }

    private void SourceChanged()
    {
        InitializeView();
    }

    /// <summary>
    /// Liste der Eigenschaften. Gefiltert nach Suchkriterien.
    /// </summary>
    public TeilnehmerListenPropertyCheck[]? Filtered
    {
        get
        {
            if (Source is null)
            {
                return null;
            }

            // Matching is case-insensitive because both sides are lowered; a whitespace-only
            // search counts as empty, but a non-empty search is not trimmed, so trailing spaces
            // must match too.
            var SearchString = Search.ToLower();
            TeilnehmerListenPropertyCheck[] Result;
            if (SearchString.Trim() == string.Empty)
            {
                Result = Source;
                foreach (var x in Result.Where(x => x.IsExpanded))
                {
                    x.IsExpanded = false;
                }
            }
            else
            {
                // An item matches on Name, Titel, Tooltip or PropertyName; a null Tooltip counts
                // as no match.
                Result = Source.Where(s =>
                    s.Name.ToLower().Contains(SearchString)
                    || s.Titel.ToLower().Contains(SearchString)
                    || (s.Tooltip?.ToLower().Contains(SearchString) ?? false)
                    || s.PropertyName.ToLower().Contains(SearchString)).ToArray();
                foreach (var x in Result.Where(x => !x.IsExpanded))
                {
                    x.IsExpanded = true;
                }
            }

            return Result;
        }
    }

    /// <summary>
    /// CollectionView für das Binding  
    /// </summary>
    public ICollectionView CollectionView
    {
        get => GetValue<ICollectionView>();
        private set => SetValue(value);
    }

    public string Search
    {
        get => GetValue<string>() ?? string.Empty;
        set => SetValue(value ?? string.Empty, "Search");
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    ///  Lade das gesamte View alle Controls neu.
    /// </summary>
    [Obsolete("Nicht mehr verwenden!")]
    public override void Refresh()
    {
        // Raises notifications for all four properties before the base refresh.
        RaisePropertiesChanged(nameof(Source), nameof(Filtered), nameof(Search), nameof(CollectionView));
        base.Refresh();
    }

}
