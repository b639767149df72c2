/*
 * Edit model for an Lbr entry. Its Lbr fields write straight through to Leistung, and each change
 * goes through OnLbrCodeChanged, which renotifies all code parts and resets Bezeichnung from
 * OriginLbrLeistung. The parts join into one full code that can be copied to the clipboard.
 */
using System.Collections.ObjectModel;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class LbrLeistungPersonEditViewModel : LeistungEditBaseViewModel<LbrLeistungPersonViewModel, LbrLeistungGroupViewModel>
{

   public LbrLeistungPersonEditViewModel(LbrLeistungPersonViewModel Item, ObservableCollection<LbrLeistungGroupViewModel> Gruppen) : base(Item)
   {
      this.Gruppen = Gruppen;
   }

   public LbrLeistungPersonEditViewModel(LbrLeistungPersonViewModel Item, ObservableCollection<LbrLeistungGroupViewModel> Gruppen, bool showTnSelection) : this(Item, Gruppen)
   {
      ShowLeistungsempfänger = showTnSelection;
   }

   public sealed override ObservableCollection<LbrLeistungGroupViewModel> Gruppen { get => GetValue<ObservableCollection<LbrLeistungGroupViewModel>>(); set => SetValue(value); }

   public LbrLeistung OriginLbrLeistung { get => GetValue<LbrLeistung>(); set => SetValue(value, OnOriginLbrLeistungChanged); }

   public LbrArten? LbrArt { get => Leistung.LbrArt; set { Leistung.LbrArt = value; OnLbrArtChanged(); } }

   void OnLbrArtChanged()
   {
      Changed(nameof(LbrArt));
      OnLbrCodeChanged();
   }

   public string LbrCode { get => Leistung.LbrCode; set { Leistung.LbrCode = value; OnLbrCodeChanged(); } }

   public LbrDauerEnum? LbrDauer { get => Leistung.LbrDauer; set { Leistung.LbrDauer = value; OnLbrCodeChanged(); } }

   public double? LbrAnzahlAbs { get => Leistung.LbrAnzahlAbs; set { Leistung.LbrAnzahlAbs = value; OnLbrCodeChanged(); } }

   /// <summary>
   /// Zero-padded to at least three digits: null gives "000", 7 gives "007", and 1234 stays "1234".
   /// </summary>
   public string LbrAnzahlCode => $"{LbrAnzahlAbs.GetValueOrDefault():000}";

   private void OnLbrCodeChanged()
   {
      // Overwrites any typed title; with no OriginLbrLeistung the title becomes null.
      Leistung.Bezeichnung = OriginLbrLeistung?.Bezeichnung;
      Changed(nameof(LbrCode));
      Changed(nameof(LbrDauer));
      Changed(nameof(LbrArt));
      Changed(nameof(LbrAnzahlCode));
   }

   private void OnOriginLbrLeistungChanged()
   {
      OnLbrCodeChanged();
   }

   public void CopyLbrCodeToClipboard()
   {
      // Uses the WPF clipboard, so call this from the UI thread.
      System.Windows.Clipboard.SetText(GenerateFullLbrCode(LbrCode, LbrDauer, LbrArt, LbrAnzahlCode));
   }

   internal static string GenerateFullLbrCode(string lbrCode, LbrDauerEnum? lbrDauer, LbrArten? lbrArt, string lbrAnzahlCode)
   {
      // Null enums add nothing. For example, code "X", duration variable, count "007" and no art
      // give "Xvariable007".
      return $"{lbrCode}{lbrDauer}{lbrAnzahlCode}{lbrArt}";
   }

}
