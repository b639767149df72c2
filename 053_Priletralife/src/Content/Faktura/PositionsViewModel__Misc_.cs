/*
 * Small helpers over Items; CopyPositions builds new positions from sources through
 * CreatePosition.
 */
namespace Priletra.life.Content.Faktura {
    public partial class PositionsViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<PositionViewModel> {


        private void ClearPositions() {
            Items.Clear();
        }

        private void AddPosition(PositionViewModel Item) {
            Items.Add(Item);
        }

        /// <summary>
        /// Lazy: each copy is created on enumeration and numbered from Items at that moment.
        /// </summary>
        internal IEnumerable<PositionViewModel> CopyPositions(params PositionViewModel[] SourceItems) {
            return SourceItems.Select(x => CreatePosition(x));
        }

    }
}
