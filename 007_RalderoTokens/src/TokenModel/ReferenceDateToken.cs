/*
 * Defers building a value token until it knows which date applies. The stored factory is called
 * either with the tokenizer's reference date or with null to get the date-independent original
 * value.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Extensions;
using Raldero.Tokens.Interfaces.Persistence;
using Raldero.Types.Attributes;
using System.Threading.Tasks;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel;

public abstract class ReferenceDateToken : TokenBase
{
   protected ReferenceDateToken(Tokenizer tokenizer) : base(tokenizer) { }
}

[DataType("Stichtag-Wert", "Stichtag-Werte")]
[Description("Ein Wert, der von einem bestimmten Stichtag abhängig ist. Mit dem Parameter \"Ursprung\" können Sie den originalen Wert Stichtag-unabhängig ausgeben.")]
public class ReferenceDateToken<TToken> : ReferenceDateToken, IStringParameter1<TToken>, IStringParameter0, IReferenceDateToken where TToken : TokenBase
{
   /// <summary>
   /// Must be set through the second constructor, because the tokenizer-only constructor leaves it
   /// null and GetValue then has nothing to call.
   /// </summary>
   private readonly System.Func<System.DateTime?, TToken> GetTokenFunc;

   public ReferenceDateToken(Tokenizer tokenizer) : base(tokenizer) { }

   public ReferenceDateToken(Tokenizer tokenizer, System.Func<System.DateTime?, TToken> getTokenFunc) : base(tokenizer)
   {
      GetTokenFunc = getTokenFunc;
   }

   public TToken GetValue(string Param1)
   {
      // Lowercasing makes the keywords case-insensitive, so "U" or "Ursprung" passes null to the
      // factory. A null parameter or any other text falls through to the reference date.
      switch (Param1?.ToLower())
      {
         case "ursprung":
         case "u":
         case "original":
         case "origin":
            return GetTokenFunc.Invoke(null);
      }

      return GetTokenFunc.Invoke(this.Tokenizer.ReferenceDate);
   }

   public object GetValue() => GetValue(null);

   [DontShowInReport]
   public override string PrimaryTokenname => "RefDate";
   [DontShowInReport]
   public override ReferenceType PrimaryKeyType { get; set; }
   [DontShowInReport]
   public override bool SupportsLoadData => false;
   [DontShowInReport]
   public override bool IsRootToken => false;

   public override Task LoadData(object PrimaryKey)
   {
      return Task.CompletedTask;
   }

   /// <summary>
   /// Renders the reference-date value, the same result as calling GetValue without a parameter.
   /// </summary>
   public override string ToString() => GetValue(null).ToString();
}
