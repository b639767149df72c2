/*
 * Reports the content a tab showed before and after a change, for listeners of that tab.
 */
namespace BelveNor.Services.PageNavigatorModule.Tab
{
   public class TabContentChangedEventArgs : System.EventArgs
   {
      public ITabContent OldContent { get; }
      public ITabContent NewContent { get; }

      public TabContentChangedEventArgs(ITabContent oldContent, ITabContent newContent)
      {
         OldContent = oldContent;
         NewContent = newContent;
      }

      public override string ToString()
      {
         return $"TabContentChangedEventArgs: {OldContent}, NewActivePage: {NewContent}]";
      }
   }
}
