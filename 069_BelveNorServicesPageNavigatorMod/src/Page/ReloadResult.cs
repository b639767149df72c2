/*
 * Carries the outcome of a reload request, plus the page and parameter pairs that were reloaded or
 * closed, or that blocked the reload. Aliased names share the values of the originals, so Reloaded
 * equals ReloadOk.
 */
using BelveNor.Services.PageNavigatorModule.Page;
namespace BelveNor.Services.PageNavigatorModule.Page
{ 
   public class ReloadResult
   {
      public enum ResultValue
      {
         Reloaded      = 0,
         PageClosed    = 100,
         CannotReload  = 1000,
         // names the navigator module (068) uses
         ReloadOk      = Reloaded,
         ClosePage     = PageClosed,
         PreventReload = CannotReload,
         NotImplemented = 2000,
         /// <summary>
         /// Numbered after NotImplemented: InfoMessage is 2001 and Render is 2002.
         /// </summary>
         InfoMessage,
         Render
      }
      public ResultValue Result;

      public IEnumerable<Tuple<PageViewModelBase, IPageParameter>>? ReloadedPages;
      public IEnumerable<Tuple<PageViewModelBase, IPageParameter>>? ClosedPages;
      public IEnumerable<Tuple<PageViewModelBase, IPageParameter>>? BlockingPages;
   }
}
