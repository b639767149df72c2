/*
 * Holds a loading state next to a list of content tabs, and can set the busy flag on every listed
 * tab in one call.
 */
using seltania.controlsWPF;

namespace Priletra.Navigator
{
    public class ContentTabItems
    {
        public ContentLoadingState LoadingState { get; set; }
        public List<ContentTabItem> ContentTabItemList { get; set; } = [];
        public void SetIsBusy(bool IsBusy)
        {
            foreach (ContentTabItem ContentTab in ContentTabItemList)
            {
                ContentTab.IsBusy = IsBusy;
            }
        }
    }
}
