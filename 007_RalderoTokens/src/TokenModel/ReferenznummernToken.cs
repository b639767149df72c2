/*
 * Abstract token over a set of reference numbers and their types, where derived classes pick one
 * number by a type parameter through GetValue. Used without that parameter, ToString either
 * returns null or throws, depending on the tokenizer's SuppressExceptions setting.
 */
using System.Text.RegularExpressions;
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Extensions;
using Raldero.Tokens.Interfaces.Persistence;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Referenznummer", "Referenznummern")]
public abstract class ReferenznummernToken : TokenBase, IOptionalStringParameter1<TextToken>, IStringParameter1<TextToken>, IStringParameter0
{
   #region Konstruktor
   protected ReferenznummernToken(Tokenizer Tokenizer) : base(Tokenizer)
   { }

   protected ReferenznummernToken(Tokenizer Tokenizer, IEnumerable<Referenznummern> RefNr) : this(Tokenizer)
   {
      Referenznummern = RefNr;
   }
   #endregion

   #region Tokenmanager
   [DontShowInReport]
   public override string PrimaryTokenname => "Nr";
   /// <summary>
   /// Templates may address this token as Referenznummer or RefNr as well as Nr.
   /// </summary>
   public override string[] AliasTokennames => new string[] { "Referenznummer", "RefNr" };

   [DontShowInReport]
   public override ReferenceType PrimaryKeyType { get; set; }

   [DontShowInReport]
   public override bool SupportsLoadData => false;

   [DontShowInReport]
   public override bool IsRootToken => false;

   public override Task LoadData(object ID)
   {
      throw new NotSupportedException();
   }
   #endregion

   #region Felder
   internal IEnumerable<Referenznummern> Referenznummern;
   private int ForeignKey { get; }
   internal Referenznummerarten[] ReferenzNrArten { get; set; }

   /// <summary>
   /// Removes dots, spaces, colons, hyphens, underscores, plus signs and slashes, so
   /// ShortTypeName("Kd.-Nr. 1") returns "KdNr1".
   /// </summary>
   private readonly Regex ShortRegEx = new Regex(@"[. :\-_+/]*", RegexOptions.IgnoreCase | RegexOptions.Compiled);

   internal string ShortTypeName(string type) => ShortRegEx.Replace(type, string.Empty);
   #endregion

   #region Abfragen
   public abstract TextToken GetValue(string Param1);
   public abstract object GetValue();
   #endregion

   public override string ToString()
   {
      // A null tokenizer counts as not suppressing, so the exception below is thrown.
      if (Tokenizer?.SuppressExceptions ?? false)
         return null;

      throw new ArgumentException("Beim Referenznummer-Platzhalter muss der Referenznummerntyp angegeben werden.");
   }
}
