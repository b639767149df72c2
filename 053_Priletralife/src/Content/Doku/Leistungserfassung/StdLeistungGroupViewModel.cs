/*
 * Group-level counterpart of the person entry: it holds the entries that belong to it as children
 * and reports its Ist, Soll and share totals through CalcSum, passing the Ist or Soll flag, the
 * child array, its own base value and a selector for the matching child property. SetChildren
 * builds the child tree and then raises change notifications, because these totals are computed on
 * every read and store nothing that could signal a change.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class StdLeistungGroupViewModel : StdLeistungPersonViewModel, ILeistungsgruppe<StdLeistungPersonViewModel>
{
    public StdLeistungGroupViewModel()
    {
        
    }
    public StdLeistungGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings)
    {
    }

    /// <summary>
    /// Both flags read the globally active registration rather than this entry's own data, so they
    /// follow whichever registration is active.
    /// </summary>
    public override bool IsEmaw => MainModule.TeilnehmerOperations.Active.ActiveRegistration.EmawAktiv;
    public override bool IsNotEmaw => !MainModule.TeilnehmerOperations.Active.ActiveRegistration.EmawAktiv;


    /// <summary>
    /// Must run after Children changes; otherwise bindings keep showing totals computed from the
    /// old children.
    /// </summary>
    public void RefreshCalculatedProperties()
    {
        Changed(nameof(GesamtDauerMinuten));
        Changed(nameof(GesamtDauerMinutenIst));
        Changed(nameof(GesamtDauerMinutenSoll));
        Changed(nameof(GesamtDauerMinutenSollIst));
        Changed(nameof(GesamtDauerStunden));
        Changed(nameof(GesamtDauerStundenIst));
        Changed(nameof(GesamtDauerStundenSoll));
        Changed(nameof(GesamtDauerUE));
        Changed(nameof(GesamtDauerUEIst));
        Changed(nameof(GesamtDauerUESoll));
        Changed(nameof(IstAutoKalkIst), nameof(IstAutoKalkSoll));
        Changed(nameof(AnteilGesamtDauerMinutenIst));
        Changed(nameof(AnteilGesamtDauerStundenIst));
        Changed(nameof(AnteilGesamtDauerUEIst));
    }

    public StdLeistungPersonViewModel[] Children
    {
        get => GetValue<StdLeistungPersonViewModel[]>();
        set => SetValue(value);
    }

    /// <summary>
    /// The combined minute, hour and UE totals only pass the base value through and do not
    /// aggregate children, unlike the Ist and Soll variants.
    /// </summary>
    public override double? GesamtDauerMinuten => base.GesamtDauerMinuten;

    public override double? GesamtDauerMinutenIst => CalcSum(!IsSoll, false, Children, base.GesamtDauerMinutenIst, x => x.GesamtDauerMinutenIst);

    public override double? GesamtDauerMinutenSoll => CalcSum(IsSoll, true, Children, base.GesamtDauerMinutenSoll, x => x.GesamtDauerMinutenSoll);

    public override double? GesamtDauerStunden => base.GesamtDauerStunden;

    public override double? GesamtDauerStundenIst =>  CalcSum(!IsSoll, false, Children, base.GesamtDauerStundenIst, x => x.GesamtDauerStundenIst);

    public override double? GesamtDauerStundenSoll =>  CalcSum(IsSoll, true, Children, base.GesamtDauerStundenSoll, x =>x.GesamtDauerStundenSoll);

    public override double? GesamtDauerUE => base.GesamtDauerUE;

    public override double? GesamtDauerUEIst => CalcSum(!IsSoll, false, Children, base.GesamtDauerUEIst, x => x.GesamtDauerUEIst);

    public override double? GesamtDauerUESoll => CalcSum(IsSoll, true, Children, base.GesamtDauerUESoll, x => x.GesamtDauerUESoll);

    /// <summary>
    /// The share totals pass null as the group's own value, so only the children supply a share.
    /// </summary>
    public override double? AnteilGesamtDauerMinutenIst => CalcSum(!IsSoll, false, Children, default(double?), x => x.AnteilGesamtDauerMinutenIst);
    public override double? AnteilGesamtDauerStundenIst => CalcSum(!IsSoll, false, Children, default(double?), x => x.AnteilGesamtDauerStundenIst);
    public override double? AnteilGesamtDauerUEIst => CalcSum(!IsSoll, false, Children, default(double?), x => x.AnteilGesamtDauerUEIst);

    public void SetChildren(StdLeistungPersonViewModel[] children)
    {
        // Picks entries whose GruppeId equals this group's Id and excludes this instance, so a
        // group carrying its own Id as GruppeId never lists itself.
        Children = children.Where(x => x.GruppeId == Id && !ReferenceEquals(x, this)).ToArray();
        foreach (var child in Children)
            if (child is StdLeistungGroupViewModel group) group.SetChildren(children.Except(Children).ToArray());
        RefreshCalculatedProperties();
    }

    
}
