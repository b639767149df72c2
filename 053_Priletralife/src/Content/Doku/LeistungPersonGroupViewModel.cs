/*
 * A group row view model for the person page. IsEmaw and IsNotEmaw override the base values and
 * read the active registration's EmawAktiv flag on every access, so they follow whichever
 * registration is active in MainModule.TeilnehmerOperations.
 */
using Raldero.Components.Binding.DevExpress;
using Raldero.Infrastructure.Messages;
using Raldero.Types;
using Priletra.life.Communication;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku
{
    public class LeistungPersonGroupViewModel : LeistungGroupViewModel
    {

        #region Contructors

        public LeistungPersonGroupViewModel() { }

        public LeistungPersonGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings) { }

        #endregion Contructors

        /// <summary>
        /// Reads through MainModule.TeilnehmerOperations.Active.ActiveRegistration on every access,
        /// so an active registration must exist when this is read.
        /// </summary>
        public override bool IsEmaw => MainModule.TeilnehmerOperations.Active.ActiveRegistration.EmawAktiv;

        public override bool IsNotEmaw => !MainModule.TeilnehmerOperations.Active.ActiveRegistration.EmawAktiv;
    }
}
