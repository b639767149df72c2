/*
 * A subclass of LeistungBaseViewModel that adds no members. Its constructor hands the original
 * entity and its LeistungParameters unchanged to the base, and the parameterless constructor
 * relies on the base default.
 */
using Raldero.Infrastructure.Messages;
using Raldero.Types;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Doku.Leistungserfassung;

namespace Priletra.life.Content.Doku
{
    public class LeistungPersonBaseViewModel : LeistungBaseViewModel
    {
        #region Contructors

        public LeistungPersonBaseViewModel() { }

        public LeistungPersonBaseViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters) { }

        #endregion Contructors
    }
}
