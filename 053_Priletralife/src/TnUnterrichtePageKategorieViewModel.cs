/*
 * Category entry on the lessons page that loads its template list lazily. Reading Vorlagen starts
 * a background load, and the completion callback on the dispatcher wraps the result in an
 * observable collection and raises change notifications. ResetVorlagen drops the cached list so
 * that the next read loads it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ql;
using Raldero.Components.Threading;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

public partial class TnUnterrichtePageKategorieViewModel : EntryViewModelBase<TnUnterrichtePageKategorieViewModel>
{
    public int? KatID;
    public int? TnvID;
    public TnUnterrichteViewModel Parent { get; set; }
    private ObservableCollection<TnUnterrichtVorlageViewModelBase> _Vorlagen;
    public void SetParent(TnUnterrichteViewModel Parent)
    {
        this.Parent = Parent;
    }
    public TnUnterrichtePageKategorieViewModel(TnUnterrichteViewModel Parent)
    {
        SetParent(Parent);
    }
    public string Bezeichnung { get; set; }
    
    public bool IsVorlagenLoaded => _Vorlagen != null;
    
    public void LoadVorlagen()
    {
        if (_Vorlagen == null)
        {
            // _Vorlagen stays null until the completion runs, so every call made before then
            // starts another background load.
            ThreadHelper.BeginAsyncThenDispatcher(LoadVorlagen, LoadVorlagenComplete, null);
        }
    }
    

    public ObservableCollection<TnUnterrichtVorlageViewModelBase> Vorlagen
    {
        get
        {
            LoadVorlagen();
            // Returns null while loading; bound views update when the completion raises the
            // Vorlagen change.
            return _Vorlagen;
        }
    }
    
    public void ResetVorlagen()
    {
        _Vorlagen = null;
    }
    private void LoadVorlagenComplete(object Result)
    {
        if (Result != null)
        {
            // A failed load arrives as an Exception result and is rethrown on the dispatcher
            // thread.
            if (Result is Exception e)
            {
                throw e;
            }
            _Vorlagen = new ObservableCollection<TnUnterrichtVorlageViewModelBase>((IEnumerable<TnUnterrichtVorlageViewModelBase>)Result);
            Changed("Vorlagen");
            Changed("IsVorlagenLoaded");
        }
    }
    
    /// <summary>
    /// The planned-lessons entry has a TnvID but no category ID.
    /// </summary>
    public bool IsGeplanterUnterrichte => KatID == null && TnvID != null;
    
}
