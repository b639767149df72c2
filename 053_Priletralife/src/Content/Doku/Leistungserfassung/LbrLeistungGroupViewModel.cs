/*
 * Group entry for Lbr items that aggregates durations over its child entries. SetChildren picks
 * the children from a flat list by GruppeId, recurses into child groups with the remaining items,
 * and then raises change notifications. The Ist, Soll and share totals are computed on read
 * through CalcSum over Children, so bound views keep old values until RefreshCalculatedProperties
 * runs.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class LbrLeistungGroupViewModel : LbrLeistungPersonViewModel, ILeistungsgruppe<LbrLeistungPersonViewModel>
{
   public LbrLeistungGroupViewModel()
   {
   }

   public LbrLeistungGroupViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
   {
   }

   /// <summary>
   /// refreshes properties, which are computed on the fly. Use this, if
   /// any children have been changed external.
   /// </summary>
   public void RefreshCalculatedProperties()
   {
      Changed("GesamtDauerMinuten");
      Changed("GesamtDauerMinutenIst");
      Changed("GesamtDauerMinutenSoll");
      Changed("GesamtDauerMinutenSollIst");
      Changed("GesamtDauerStunden");
      Changed("GesamtDauerStundenIst");
      Changed("GesamtDauerStundenSoll");
      Changed("GesamtDauerUE");
      Changed("GesamtDauerUEIst");
      Changed("GesamtDauerUESoll");
      Changed("IstAutoKalkIst", "IstAutoKalkSoll");
      Changed("AnteilGesamtDauerMinutenIst");
      Changed("AnteilGesamtDauerStundenIst");
      Changed("AnteilGesamtDauerUEIst");
   }

   public LbrLeistungPersonViewModel[] Children { get => GetValue<LbrLeistungPersonViewModel[]>(); set => SetValue(value); }

   #region implement new use of nullable

   /// <summary>
   /// Plain totals are not summed over children; they return the group's own base value.
   /// </summary>
   public override double? GesamtDauerMinuten => base.GesamtDauerMinuten; // Festdauer
   /// <summary>
   /// Ist totals pass !IsSoll and false, and Soll totals pass IsSoll and true, each with the
   /// group's own base value and a selector over Children.
   /// </summary>
   public override double? GesamtDauerMinutenIst => CalcSum(!IsSoll, false, Children, base.GesamtDauerMinutenIst,
                              x => x.GesamtDauerMinutenIst);

   public override double? GesamtDauerMinutenSoll => CalcSum(IsSoll, true, Children, base.GesamtDauerMinutenSoll,
                             x => x.GesamtDauerMinutenSoll);

   public override double? GesamtDauerStunden => base.GesamtDauerStunden;
   public override double? GesamtDauerStundenIst => CalcSum(!IsSoll, false, Children, base.GesamtDauerStundenIst,
                              x => x.GesamtDauerStundenIst);

   public override double? GesamtDauerStundenSoll => CalcSum(IsSoll, true, Children, base.GesamtDauerStundenSoll,
                             x => x.GesamtDauerStundenSoll);

   public override double? GesamtDauerUE => base.GesamtDauerUE;
   public override double? GesamtDauerUEIst => CalcSum(!IsSoll, false, Children, base.GesamtDauerUEIst,
                              x => x.GesamtDauerUEIst);

   public override double? GesamtDauerUESoll => CalcSum(IsSoll, true, Children, base.GesamtDauerUESoll,
                             x => x.GesamtDauerUESoll);

   /// <summary>
   /// Share totals pass null where the other totals pass the group's own base value.
   /// </summary>
   public override double? AnteilGesamtDauerMinutenIst => CalcSum<LbrLeistungPersonViewModel>(!IsSoll, false, Children, null,
                         x => x.AnteilGesamtDauerMinutenIst);

   public override double? AnteilGesamtDauerStundenIst => CalcSum<LbrLeistungPersonViewModel>(!IsSoll, false, Children, null,
                            x => x.AnteilGesamtDauerStundenIst);

   public override double? AnteilGesamtDauerUEIst => CalcSum<LbrLeistungPersonViewModel>(!IsSoll, false, Children, null,
                        x => x.AnteilGesamtDauerUEIst);

   #endregion

   public void SetChildren(LbrLeistungPersonViewModel[] children)
   {
      // Only entries pointing at this group by GruppeId become children. The group itself is
      // excluded even if its GruppeId equals its Id.
      Children = children.Where(x => x.GruppeId == Id && x != this).ToArray();

      //set parent Id for children and propagate to child groups
      foreach (var child in Children)
      {
         // Example: group A has Id 1, group B has GruppeId 1 and Id 2, and C has GruppeId 2. A
         // takes [B]; B then gets [A, C] and takes [C].
         if (child is LbrLeistungGroupViewModel grp)
            grp.SetChildren(children.Except(Children).ToArray());
      }
      // Runs after the recursion, so child groups have refreshed before this group announces its
      // own totals.
      RefreshCalculatedProperties();
   }
}
