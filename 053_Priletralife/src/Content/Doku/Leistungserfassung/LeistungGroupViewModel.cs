/*
 * Implements ILeistungsgruppe on top of StdLeistungPersonViewModel without adding state. The
 * constructors either pass through to the base or set Bezeichnung, and RefreshCalculatedProperties
 * does nothing.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.HelperClasses;
using Priletra.life.HelperClasses.Containers;

namespace Priletra.life.Content.Doku.Leistungserfassung;
    public class LeistungGroupViewModel : StdLeistungPersonViewModel, ILeistungsgruppe {
    public LeistungGroupViewModel() : base() { }
    public LeistungGroupViewModel(string initialBezeichnung) : this() {
        this.Bezeichnung = initialBezeichnung;
    }
    public LeistungGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings) { }

    /// <summary>
    /// This is an explicit interface implementation: reading or writing Children through
    /// ILeistungsgruppe throws NotSupportedException, so group callers cannot walk children here.
    /// </summary>
    LeistungBaseViewModel[] ILeistungsgruppe.Children { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

    public void RefreshCalculatedProperties() {
    }
}
