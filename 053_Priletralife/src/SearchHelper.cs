/*
 * Keeps a search result collection that follows each new set of results in place, so bound views
 * see single adds and removes rather than a new list. Updates and clears are queued onto the WPF
 * dispatcher, and each queued action checks the disposed flag first. GetObservableCollection
 * returns either the search collection or the base supplier's collection, falling back to a new
 * empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Priletra.life
{
  public class SearchHelper<T>: IDisposable
  {
    public ObservableCollection<T> SearchCollection = new ObservableCollection<T>();

    public Func<T, T, bool> CheckEqualItem;
    public Func<ObservableCollection<T>> GetBaseCollection;


    public SearchHelper(Func<ObservableCollection<T>> GetBaseCollection, Func<T, T, bool> EqualFunc)
    {
      this.GetBaseCollection = GetBaseCollection;
      this.CheckEqualItem = EqualFunc;
    }

    /// <summary>
    /// Returns at once; the merge runs later on the UI thread, where NewSearchResults is enumerated
    /// again for every item checked in the removal pass.
    /// </summary>
    public void UpdateSearchResults(IEnumerable<T> NewSearchResults)
    {
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        UpdateSearchResultsInDispatcher(NewSearchResults);
      }));
    }

    public void ClearSearchResult()
    {
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        if (!disposedValue)
          SearchCollection.Clear();
      }));
    }

    void UpdateSearchResultsInDispatcher(IEnumerable<T> NewSearchResults)
    {
      if (disposedValue)
        return;

      // Adds missing items, then drops stale ones: current {A,B} with new {B,C} becomes {A,B,C},
      // then {B,C}, keeping B's existing instance.
      foreach (var V in NewSearchResults)
      {
        if (SearchCollection.Where(x => CheckEqualItem(x, V)).Any() == false)
          SearchCollection.Add(V);
      }

      // The copy lets Remove run without changing the sequence being iterated.
      foreach (var V in SearchCollection.ToArray())
      {
        if (NewSearchResults.Where(x => CheckEqualItem(x, V)).Any() == false)
          SearchCollection.Remove(V);
      }
    }

    public void Dispose()
    {
      Dispose(disposing: true);
    }



    public ObservableCollection<T> GetObservableCollection(bool SearchActive)
    {
      
          var Result = SearchActive? this.SearchCollection : GetBaseCollection();

      if (Result == null)
        Result = new ObservableCollection<T>();


      return Result;
    }  
    #region IDisposable Support
    private bool disposedValue = false;

    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          // After disposal the fields are null, so later calls to GetObservableCollection fail
          // and queued search updates are skipped.
          GetBaseCollection = null;
          SearchCollection = null;
          CheckEqualItem = null;
        }

        disposedValue = true;
      }
    }
    #endregion
  }
}
