/*
 * Carries the page that was active and the page that is now active when the active page switches,
 * plus why the switch happened. Reason is not a constructor argument, so it stays UserInput unless
 * the raiser sets it afterwards.
 */
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.EventArgs
{
   public class ActivePageChangedEventArgs : System.EventArgs
   {
      public PageViewModelBase OldActivePage { get;}
      public PageViewModelBase NewActivePage { get;}

      /// <summary>
      /// Settable after construction so the raiser can mark a switch caused by closing a page as
      /// PageClosed.
      /// </summary>
      public ChangeReason Reason { get; set; } = ChangeReason.UserInput;
      public enum ChangeReason
      {
         UserInput,
         PageClosed
      }
     
      public ActivePageChangedEventArgs(PageViewModelBase OldActivePage, PageViewModelBase NewActivePage)
      {
         this.OldActivePage = OldActivePage;
         this.NewActivePage = NewActivePage;
      }

      public override string ToString()
      {
         return $"ActivePageChangedEventArgs[OldActivePage: {OldActivePage}, NewActivePage: {NewActivePage}, Reason: {Reason}]";
      }
   }
}
