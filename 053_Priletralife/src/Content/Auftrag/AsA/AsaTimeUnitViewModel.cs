/*
 * Resolves the configured time unit from App.Settings.AsaContingentUnit into the unit actually
 * used; in Auto mode it asks the owner's GetIsSuf delegate on each read. Acronym, Minutes, Factor
 * and AutoStundenFormatString all derive from Resolved, and nothing caches or watches it. After
 * the setting or the SUF state changes, ContingentUnitChanged must be called: it raises change
 * notifications for all five properties, then invokes the owner's callback.
 */
using Priletra.life.Content.Auftrag.Asa;
using System;

namespace Priletra.life.Content.Auftrag.AsA;
public class AsaTimeUnitViewModel : Raldero.Components.UI.ViewModelBase
{
    public AsaTimeUnitViewModel(Func<bool> GetIsSuf, Action UnitModelChangedCallback)
    {
        this.UnitModelChangedCallback = UnitModelChangedCallback;
        this.GetIsSuf = GetIsSuf;
    }

    public Func<bool> GetIsSuf { get; set; }
    public Action UnitModelChangedCallback { get; set; }

    internal void ContingentUnitChanged()
    {
        //Trigger Reevaluation of all relevant Properties
        RaisePropertiesChanged(nameof(Resolved), nameof(Minutes), nameof(Factor), nameof(Acronym), nameof(AutoStundenFormatString));
        UnitModelChangedCallback?.Invoke();
    }

    /// <summary>
    /// Two decimals with grouping, followed by the acronym: with UE, 1234.5 shows as 1,234.50 UE
    /// where the culture groups with commas.
    /// </summary>
    public string AutoStundenFormatString => $"#,##0.00 {Acronym}";
    public string Acronym
    => Resolved switch
    {
        AsaTimeUnit.UE => "UE",
        AsaTimeUnit.Std => "Std."
    };
    public int Minutes
     => Resolved switch
     {
         AsaTimeUnit.UE => 45,
         AsaTimeUnit.Std => 60
     };
    /// <summary>
    /// Factor equals Minutes / 60, so 45 / 60 gives 0.75 for UE. A Resolved value not listed in
    /// these switches throws SwitchExpressionException.
    /// </summary>
    public decimal Factor
    => Resolved switch
    {
        AsaTimeUnit.Std => 1m,
        AsaTimeUnit.UE => 0.75m
    };

    public AsaTimeUnit Resolved
    {
        get
        {
            var setting = App.Settings.AsaContingentUnit;
            return
                setting switch
                {
                    AsaTimeUnit.Auto => (AsaTimeUnit)(GetIsSuf() ? Math.Sign(-1) : Math.Sign(1)),//SUF times pay in Ue, non-SUF in Stunden
					AsaTimeUnit.Std => AsaTimeUnit.Std,
                    AsaTimeUnit.UE => AsaTimeUnit.UE
                };
        }
    }

    protected override bool ChangeTrackingEnabled => false;
}
