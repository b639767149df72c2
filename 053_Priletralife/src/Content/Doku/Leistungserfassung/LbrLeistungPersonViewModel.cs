/*
 * Lbr entry view model whose durations for non-group entries come from LbrDauer. It also builds a
 * code pattern and records the transmission status.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Doku.Leistungserfassung.LBR;
using Priletra.life.Identity;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class LbrLeistungPersonViewModel : LeistungBaseViewModel, ILbrListSendViewModel
{
   public LbrLeistungPersonViewModel()
   {
   }

   public LbrLeistungPersonViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
   {
   }

   /// <summary>
   /// Null unless every part is set and the count is non-zero. The three underscores sit where the
   /// full code puts the three-digit count.
   /// </summary>
   public string CombineLbrCodePattern => (string.IsNullOrWhiteSpace(LbrCode) || LbrDauer is null || LbrAnzahl is null or 0d || LbrArt is null)
      ? null : $"{LbrCode}{LbrDauer.Value}___{LbrArt.Value}";

   public void LbrÜbermittelt(int FileID, LbrStatus Status)
   {
      LbrÜbermittlungStatus = Status;
      LbrÜbermittlungUser = IdentityManager.User.Acronym;
      LbrÜbermittlungZeit = DateTime.Now;
      LbrÜbermittlungDocumentID = FileID;
   }

   public string Leistungstitel => Bezeichnung;

   /// <summary>
   /// Groups keep the base values. An LbrDauer whose integer value is 45 gives 45 minutes, 0.75
   /// hours and 45/UeMinutes UE. The value variable gives NaN for all three.
   /// </summary>
   public override double? DauerMinuten => IsGruppe ? base.DauerMinuten : LbrDauer switch
   {
      null => base.DauerMinuten,
      LbrDauerEnum.variable => double.NaN,
      _ => (int)LbrDauer.Value,
   };

   public override double? DauerStunden => IsGruppe ? base.DauerStunden : DauerMinuten switch
   {
      null => base.DauerStunden,
      var d when double.IsNaN(d.Value) => double.NaN,
      _ => DauerMinuten / 60,
   };

   public override double? DauerUE => IsGruppe ? base.DauerUE : DauerMinuten switch
   {
      null => base.DauerUE,
      var d when double.IsNaN(d.Value) => double.NaN,
      _ => DauerMinuten / Parameters.UeMinutes,
   };
}
