/*
 * Binds a page to the Result of asking it to close, so a caller knows which page agreed or refused
 * and why.
 */
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.Results
{
   public readonly struct ClosePageResult: IResult
   {
      private readonly Result<object, string> _Result;
      public readonly PageViewModelBase Page;
      public ClosePageResult(PageViewModelBase Page, Result<object, string> Result)
      {
         this.Page     = Page;
         this._Result  = Result;
      }

      public bool GetBoolValue() => ((IResult)_Result).GetBoolValue();

      /// <summary>
      /// Uses Result's own conversion to bool, as IsTrue does.
      /// </summary>
      public static implicit operator bool(ClosePageResult Value) => Value._Result;

      /// <summary>
      /// Two results are equal only when they refer to the same page reference and hold equal
      /// Result values; != is the exact negation.
      /// </summary>
      public static bool operator ==(ClosePageResult Lhs, ClosePageResult Rhs)
      {
         return Lhs.Page == Rhs.Page && Lhs._Result == Rhs._Result;
      }

      public static bool operator !=(ClosePageResult Lhs, ClosePageResult Rhs)
      {
         return Lhs.Page != Rhs.Page || Lhs._Result != Rhs._Result;
      }

      public bool IsTrue() => _Result;

      /// <summary>True when the page may not close; Reason then tells why.</summary>
      public bool IsFalse(out string Reason) => _Result.IsFalse(out Reason);
   }
}
