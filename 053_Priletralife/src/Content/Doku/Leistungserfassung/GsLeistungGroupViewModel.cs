using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Group entry that sums the Ist and Soll durations of its child entries and passes its voucher id
/// down to them.
/// </summary>
public class GsLeistungGroupViewModel : GsLeistungPersonViewModel, ILeistungsgruppe<GsLeistungPersonViewModel>
{
   public GsLeistungGroupViewModel()
   {
   }

   public GsLeistungGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings, TnEnhancedProperties TnProps) : base(OrignialItem, Settings,TnProps)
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

   public GsLeistungPersonViewModel[] Children { get => GetValue<GsLeistungPersonViewModel[]>(); set => SetValue(value); }

   #region implement new use of nullable

   /// <summary>
   /// Fixed duration is not summed; it stays the group's own value.
   /// </summary>
   public override double? GesamtDauerMinuten => base.GesamtDauerMinuten; // Festdauer
   /// <summary>
   /// The group's own value is added only when it is not a Soll entry; Soll sums use the opposite
   /// flag.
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
   /// Shares have no base value of their own and come only from the children.
   /// </summary>
   public override double? AnteilGesamtDauerMinutenIst => CalcSum<GsLeistungPersonViewModel>(!IsSoll, false, Children, null,
                         x => x.AnteilGesamtDauerMinutenIst);

   public override double? AnteilGesamtDauerStundenIst => CalcSum<GsLeistungPersonViewModel>(!IsSoll, false, Children, null,
                            x => x.AnteilGesamtDauerStundenIst);

   public override double? AnteilGesamtDauerUEIst => CalcSum<GsLeistungPersonViewModel>(!IsSoll, false, Children, null,
                        x => x.AnteilGesamtDauerUEIst);

   #endregion

   /// <summary>
   /// gutscheinIdParent is the voucher the parent group passes down; a top group has none.
   /// </summary>
   public void SetChildren(GsLeistungPersonViewModel[] children, Guid? gutscheinIdParent = null)
   {
      // Only entries whose GruppeId is this group's Id become children; the group itself is
      // excluded so it cannot count itself.
      Children = children.Where(x => x.GruppeId == Id && x != this).ToArray();

      //set parent Id for children and propagate to child groups
      foreach (var child in Children)
      {
         // A child gets this group's own voucher if set, otherwise the one its parent passes
         // down, so vouchers flow down nested groups.
         child.GutscheinIdInherited = GutscheinId ?? gutscheinIdParent;
         if (child is GsLeistungGroupViewModel grp)
            grp.SetChildren(children.Except(Children).ToArray(), GutscheinId ?? gutscheinIdParent);
      }
      // The group's own value is taken anew from its voucher and its parent's, so a voucher
      // removed from the group is no longer kept.
      GutscheinIdInherited = GutscheinId ?? gutscheinIdParent;
      // Sums are computed on read, so bindings only update after these notifications.
      RefreshCalculatedProperties();
   }
}
