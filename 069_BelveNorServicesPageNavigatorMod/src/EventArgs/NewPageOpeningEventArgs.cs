/*
 * Typed variant of the page-opening arguments for one view-model type T. Page is stored as an
 * IPageParameter<T>, while Tab, Cancel and CancelReason come from the inherited non-generic
 * arguments.
 */
using BelveNor.Mvvm;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs
{
   public class NewPageOpeningEventArgs<T> : NewPageOpeningEventArgs
   where T : PageViewModelBase
   {
      private IPageParameter<T> PageParameter {get; set; } = null!;
      public override IPageParameter? Page 
      { 
         get => PageParameter;
         // The cast throws InvalidCastException when the value does not implement
         // IPageParameter<T> for this T. A null value passes the cast and clears the stored
         // parameter.
         set => PageParameter = (IPageParameter<T>)value!;
      }

      public NewPageOpeningEventArgs(IPageTab Tab) : base(Tab) { }

      public override string ToString()
      {
         return $"NewPageOpeningEventArgs<{typeof(T).Name}>[Tab: {Tab}, Page: {Page}, Cancel: {Cancel}, CancelReason: {CancelReason}]";
      }
   }
}
