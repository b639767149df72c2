/*
 * Describes the moment a tab has lost its last page, and lets handlers decide what happens next.
 * They can keep the tab by clearing CloseTab, or name a page to open in it through OpenPageInTab,
 * and mark the event as Handled. The constructor enforces that an explanatory text only comes with
 * the ErrorOpeningFirstPage reason.
 */
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs
{
   public class AllPagesClosedEventArgs : System.EventArgs
   {
      public bool Handled { get; set; } = false;
      public BelveNor.Services.PageNavigatorModule.Tab.IPageTab Tab { get; }
      public CloseReason Reason { get;}
      public string? ReasonForNotOpeningFirstPage { get; }
      /// <summary>
      /// Defaults to closing the emptied tab; a handler sets false to keep it open.
      /// </summary>
      public bool CloseTab { get; set; } = true;
      /// <summary>
      /// Virtual so derived arguments can narrow or intercept the page chosen for the tab; null
      /// means no page is requested.
      /// </summary>
      public virtual BelveNor.Services.PageNavigatorModule.Page.IPageParameter? OpenPageInTab { get; set; } = null;

      public AllPagesClosedEventArgs(BelveNor.Services.PageNavigatorModule.Tab.IPageTab Tab, CloseReason Reason, string? ReasonForNotOpeningFirstPage = null)
      {
         this.Tab                            = Tab;
         this.Reason                         = Reason;
         this.ReasonForNotOpeningFirstPage   = ReasonForNotOpeningFirstPage;
         // A null, empty or whitespace-only text is accepted with any reason. Real text with, for
         // example, CloseReason.UserInput throws ArgumentException, so the text can only explain a
         // failed first page.
         if (!string.IsNullOrWhiteSpace(ReasonForNotOpeningFirstPage) && Reason != CloseReason.ErrorOpeningFirstPage)
         {
            throw new ArgumentException("Ein ReasonForNotOpeningFirstPage kann nur angegeben werden wenn der Grund für das Schliessen auch ErrorOpeningFirstPage ist!");
         }
      }

      public override string ToString()
      {
         return $"AllPagesClosedEventArgs[Reason: {Reason}{(!string.IsNullOrWhiteSpace(ReasonForNotOpeningFirstPage) ? " - " + ReasonForNotOpeningFirstPage : "")}, Tab: {Tab}, CloseTab: {CloseTab}, OpenPageInTab: {OpenPageInTab}]"+
               (Handled ? " - Handled": "");
      }
   }
}
