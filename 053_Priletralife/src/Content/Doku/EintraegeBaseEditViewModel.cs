/*
 * Edit view model base for EintraegeBase items; it only narrows the generic constraints.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku;

public abstract class EintraegeBaseEditViewModel<TDataItemType, TEntity>
		: DokuEditViewModelBase<TDataItemType>
		where TDataItemType : EintraegeBaseDataItemViewModel<TEntity>
		where TEntity : EintraegeBase {

}
