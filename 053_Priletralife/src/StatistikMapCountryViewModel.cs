/*
 * Holds one country's entry for a statistics map: its ISO3 code, name, count, EU flag and area.
 * Only Count raises a change notification.
 */
using Raldero.Components.UI;

namespace Priletra.life
{
    public class StatistikMapCountryViewModel : ViewModelBase
    {
        private string _ISO3;
        private string _Country;
        private int _Count;

        public string ISO3
        {
            get => _ISO3;
            set => _ISO3 = value;
        }

        public string Country
        {
            get => _Country;
            set => _Country = value;
        }

        /// <summary>
        /// Only this setter calls Changed, so bound views update live only for the count.
        /// </summary>
        public int Count
        {
            get => _Count;
            set
            {
                _Count = value;
                Changed(nameof(Count));
            }
        }

        public bool IsEuLand { get; set; }

        public string Area { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
