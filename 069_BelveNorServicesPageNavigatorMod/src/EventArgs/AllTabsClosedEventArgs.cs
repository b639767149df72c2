/*
 * Signals that no tab remains open, with the close reason, and lets a handler ask for a page to be
 * opened in a fresh tab via OpenPageInNewTab.
 */
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs
{
   public class AllTabsClosedEventArgs : System.EventArgs
   {
      public CloseReason Reason { get;}
      /// <summary>
      /// Null means no replacement page is requested.
      /// </summary>
      public IPageParameter? OpenPageInNewTab { get; set; } = null;

      public AllTabsClosedEventArgs(CloseReason Reason)
      {
         this.Reason          = Reason;
      }

      public override string ToString()
      {
         return $"AllTabsClosedEventArgs[OpenPageInNewTab: {OpenPageInNewTab}]";
      }
   }
}
