/*
 * Generic base for lesson entry view models. It passes categories and responsibilities to the
 * entry base and keeps a back-reference to the page view model, which is set after construction
 * through SetParent.
 */
using System.Collections.Generic;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

public abstract class TnUnterrichteViewModelBase<T> : EntryViewModelBase<T>
{
    public TnUnterrichteViewModel Parent { get; set; }
    public void SetParent(TnUnterrichteViewModel Parent)
    {
        this.Parent = Parent;
    }

    public TnUnterrichteViewModelBase(IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : base(Categories, Responsibilities)
    {
    }
}
