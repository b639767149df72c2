/*
 * Wraps an MRF reference number and exposes its parts and several formatted renderings as report
 * tokens. The value comes in only through the constructor, because loading by key is not
 * supported. With the tokenizer-only constructor the number stays null, and every token and
 * ToString yield null.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Interfaces;
using Raldero.Tokens.Interfaces.Persistence;
using Raldero.Types.Attributes;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

[DataType("Maßnahmereferenznummer", "Maßnahmereferenznummern")]
public class MrfToken : TokenBase, ISupportsListToken
{
   public MrfToken(Tokenizer Tokenizer) : base(Tokenizer) { }

   /// <summary>
   /// Stores the number and applies the Teilverfahren to that same MRF object before any token
   /// reads it.
   /// </summary>
   public MrfToken(Tokenizer Tokenizer, MRF Mrf, string Tv) : this(Tokenizer)
   {
      this.Mrf = Mrf;
      this.Mrf.SetTeilverfahren(Tv);
   }

   #region Base

   [DontShowInReport]
   public override string PrimaryTokenname => "Mrf";

   [DontShowInReport]
   public override ReferenceType PrimaryKeyType { get; set; }

   [DontShowInReport]
   public override bool SupportsLoadData => false;

   [DontShowInReport]
   public override bool IsRootToken => false;

   #endregion

   #region Data

   /// <summary>
   /// Set only by the second constructor. Every token reads it with ?. so a missing number gives
   /// empty tokens rather than an exception.
   /// </summary>
   private MRF Mrf { get; }

   #endregion

   #region Tokens

   /// <summary>
   /// "D3" is a .NET format string that pads to three digits, so 5 becomes "005". Likewise "D2" on
   /// Jahr turns 7 into "07".
   /// </summary>
   [Description("Die Nummer der Agentur für Arbeit (Arbeitsamtsnummer).")]
   public ZahlToken<int> AANr => new(Mrf?.AANr, "D3");

   [Description("Das Jahr, in dem die Referenznummer angelegt wurde.")]
   public ZahlToken<int> Jahr => new(Mrf?.Jahr, "D2");

   [Description("Die laufende Nummer der Maßnahme.")]
   public ZahlToken<int> LfdNr => new(Mrf?.LfdNr);

   [Description("Die Quelle ist eine BA-interne Angabe.")]
   public ZahlToken<int> Quelle => new(Mrf?.Quelle);

   [Description("Das Teilverfahren bzw. der Verfahrenszweig.")]
   public TextToken Tv => new(Mrf?.Tv);

   [Description("Die einfache Ausgabe der Maßnahmenummer (AA-Nr/lfd. Nr./Jahr).")]
   public TextToken Einfach => new(Mrf?.ToString(MrfFormat.Simple));

   [Description("Die Darstellung der Maßnahmenummer gem. dem Infopaket der BA (AA-Nr/lfd. Nr./Jahr/Quelle/Teilverfahren).")]
   public TextToken Std => new(Mrf?.ToString(MrfFormat.Default));

   [Description("Die Darstellung der Maßnahmenummer gem. dem Infopaket der BA ohne Angabe für das Teilverfahren (AA-Nr/lfd. Nr./Jahr/Quelle).")]
   public TextToken Emaw => new(Mrf?.ToString(MrfFormat.EMAW));

   [Description("Die Darstellung der Maßnahmenummer wie sie heute noch häufig benutzt wird (AA-Nr/lfd. Nr./Quelle/Jahr).")]
   public TextToken Klassisch => new(Mrf?.ToString(MrfFormat.Classic));

   #endregion

   #region TokenLib

   public override Task LoadData(object PrimaryKey)
   {
      throw new NotSupportedException();
   }

   /// <summary>
   /// Uses the Default format, the same as Std, and this is also the text that list output shows.
   /// </summary>
   public override string ToString()
   {
      return Mrf?.ToString(MrfFormat.Default);
   }

   public string GetListItemDisplayText()
   {
      return ToString();
   }
   #endregion
}
