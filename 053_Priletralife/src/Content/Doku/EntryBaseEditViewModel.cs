/*
 * Generic base for edit view models of EntryBase entities. It adds no members; its constraints tie
 * the data item type to its entity type, and construction is passed to DokuEditViewModelBase.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Priletra.life.Controls;
using Priletra.life.Infrastructure;
using Raldero.Components.Services;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku
{
    public abstract class EntryBaseEditViewModel<TDataItemType, TEntity>
        : DokuEditViewModelBase<TDataItemType>
        where TDataItemType: EntryBaseDataItemViewModel<TEntity>
        where TEntity : EntryBase
    {
        protected EntryBaseEditViewModel() : base()
        {
        }
    }
}
