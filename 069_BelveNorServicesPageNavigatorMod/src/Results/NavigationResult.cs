/*
 * Describes how a navigation request ended, with the affected page view model, a stop reason or
 * the exception, and a readable summary.
 */
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.Results
{
   public class NavigationResult
   {
      public enum NavResult
      {
         NavigatedTo,
         Created,
         CreatedInNewTab,
         NavigationStopped,
         Error,
         // names the navigator module (068) uses
         Success = NavigatedTo,
         Opened = Created,
         Cancelled = NavigationStopped,
         /// <summary>
         /// ClientNavigated is 100 and None follows as 101.
         /// </summary>
         ClientNavigated = 100,
         None
      }
      public NavResult Result;
      public PageViewModelBase PageViewModel;
      public string Reason;
      public Exception Error;

      /// <summary>
      /// A stopped navigation with reason "busy" on a page titled "List" prints
      /// "NavigationStopped[busy]-&gt;List". The Error branch reads Error.Message, so it needs
      /// Error set.
      /// </summary>
      public override string ToString() =>
         Result.ToString() +
         (Result == NavResult.NavigationStopped ? "[" + Reason + "]" : Result == NavResult.Error ? "[" + Error.Message + "]" : "") +
         (PageViewModel != null ? "->" + PageViewModel.Title : "");
   }
}
