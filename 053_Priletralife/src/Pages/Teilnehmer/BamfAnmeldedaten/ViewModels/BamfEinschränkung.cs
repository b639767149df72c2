/*
 * Models time restrictions per weekday. A dictionary maps each weekday to an entry, and each entry
 * is a list of restriction values that an editor binds through Values as enum member infos. When
 * Values is assigned, the entry replaces its contents, invokes its callback with the previous
 * values and raises PropertyChanged. SetChangedCallback on the dictionary wires each entry's
 * callback so that it also receives the dictionary.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Raldero.bamf.inge;
using Raldero.Components.Miscellaneous;

namespace Priletra.life.Pages.Teilnehmer.BamfAnmeldedaten.ViewModels
{
  public class BamfEinschränkung : Dictionary<BamfWochentage, BamfEinschränkungEintrag>
  {
    public BamfEinschränkung()
    {
    }

    /// <summary>
    /// Starts each given weekday with an empty entry. A repeated weekday throws, as Dictionary.Add
    /// does for duplicate keys.
    /// </summary>
    public BamfEinschränkung(BamfWochentage[] data) : this()
    {
      foreach (var item in data)
      {
        Add(item, new());
      }
    }

    /// <summary>
    /// Only entries present at call time get the callback; entries added later have none. Passing
    /// null clears every current entry's callback, and the same instance is returned for chaining.
    /// </summary>
    public BamfEinschränkung SetChangedCallback(Action<BamfEinschränkung, BamfEinschränkungEintrag, BamfZeitlicheEinschränkungen[]> ChangedCallback)
    {
      foreach (var x in Values)
      {
        if (ChangedCallback is not null)
        {
          x.SetChangedCallback((a, b) => ChangedCallback(this, a, b));
        }
        else
        {
          x.SetChangedCallback(null);
        }
      }

      return this;
    }
  }

  public class BamfEinschränkungEintrag : List<BamfZeitlicheEinschränkungen>, INotifyPropertyChanged
  {
    private Action<BamfEinschränkungEintrag, BamfZeitlicheEinschränkungen[]> changedCallback;

    public IEnumerable<object> Values
    {
      // An empty list reads as null. Otherwise the cached member infos are returned, built on
      // first read from the shared enum source.
      get => Count > 0 ? InitializeInternalList(iList) : null;
      // Assigning null clears the list. Every item must be an EnumMemberInfo, or the cast throws.
      set => AcceptNewValues([.. (value ?? Array.Empty<EnumMemberInfo>()).Cast<EnumMemberInfo>()]);
    }

    private IEnumerable<EnumMemberInfo> iList;
    private static IEnumerable<EnumMemberInfo> iSource;

    private IEnumerable<object> InitializeInternalList(IEnumerable<EnumMemberInfo> enumMemberInfos)
    {
      if (this.Count > 0 && iList is null)
      {
        if (iSource is null)
        {
          iSource = EnumSourceHelperCore.GetEnumSource(typeof(BamfZeitlicheEinschränkungen), true);
        }

        // Keeps the enum source's order, filtered to values this list contains, and caches the
        // result in iList.
        iList = iSource.Where(x => this.Contains((BamfZeitlicheEinschränkungen)x.Id)).ToArray();
        return iList;
      }
      return enumMemberInfos;
    }

    private void AcceptNewValues(EnumMemberInfo[] newValues)
    {
      // The old contents are copied before clearing so the callback receives the previous values.
      // The new infos become the cache directly.
      var _OldValues = this.ToArray();

      iList = newValues;

      this.Clear();
      this.AddRange(newValues.Select(x => (BamfZeitlicheEinschränkungen)x.Id));

      changedCallback?.Invoke(this, _OldValues);

      OnPropertyChanged(nameof(Values));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public void SetChangedCallback(Action<BamfEinschränkungEintrag, BamfZeitlicheEinschränkungen[]> Callback)
    {
      changedCallback = Callback;
    }
  }
}
