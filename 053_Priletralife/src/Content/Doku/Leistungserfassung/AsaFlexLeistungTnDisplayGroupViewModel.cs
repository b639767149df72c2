/*
 * Group view model that keeps all totals and child handling of its base class but always reports
 * CanEdit as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    public class AsaFlexLeistungTnDisplayGroupViewModel : AsaFlexLeistungGroupViewModel
    {
        public AsaFlexLeistungTnDisplayGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings)
        {
        }

        public override bool CanEdit => false;
    }
}
