/*
 * Reports a page view model that has just been opened, together with the tab that now holds it, so
 * listeners can react after the fact.
 */
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs
{
   public class NewPageOpenedEventArgs : System.EventArgs
   {
      public IPageTab Tab { get; }
      public PageViewModelBase Page { get; }

      public NewPageOpenedEventArgs(IPageTab Tab, PageViewModelBase Page)
      {
         this.Tab   = Tab;
         this.Page  = Page;
      }

      public override string ToString()
      {
         return $"NewPageOpenedEventArgs[Tab: {Tab}, Page: {Page}]";
      }
   }

}
