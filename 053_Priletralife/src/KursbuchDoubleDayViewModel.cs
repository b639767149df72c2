/*
 * Holds two single-day course register view models built from the same parent course for two given
 * dates. Assigning Day1 or Day2 replaces that day and raises a change notification for it.
 */
using System;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class KursbuchDoubleDayViewModel : ViewModelBase
    {
        #region Fields
        
        private KursbuchSingleDayViewModel _Day1;
        private KursbuchSingleDayViewModel _Day2;
        #endregion
        #region Constructors
        public KursbuchDoubleDayViewModel(KursViewModel Parent, DateTime Datum1, DateTime Datum2)
        {
            Day1 = new KursbuchSingleDayViewModel(Parent, Datum1);
            Day2 = new KursbuchSingleDayViewModel(Parent, Datum2);

        }
        #endregion
        #region Properties
        public KursbuchSingleDayViewModel Day1
        {
            get { return _Day1; }
            set
            {
                _Day1 = value;
                Changed("Day1");
            }
        }
        public KursbuchSingleDayViewModel Day2
        {
            get { return _Day2; }
            set
            {
                _Day2 = value;
                Changed("Day2");
            }
        }

        #endregion
        protected override bool ChangeTrackingEnabled => false;
    }
}
