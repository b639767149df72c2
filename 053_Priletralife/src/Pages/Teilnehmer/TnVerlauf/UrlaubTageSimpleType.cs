/*
 * Holds one year's total and remaining day counts and exposes their difference. Each setter
 * notifies both its own property and DiffTage, so bound views update the derived value.
 */
using System.ComponentModel;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    class UrlaubTageSimpleType : INotifyPropertyChanged
    {
        public int Jahr { get; set; }
        private double _totalTage = 0;
        public double TotalTage { get => _totalTage;
            set { 
                _totalTage = value; 
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TotalTage)));
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DiffTage)));
            }
        }
        private double _LeftTage = 0;
        public double LeftTage
        {
            get => _LeftTage;
            set
            {
                _LeftTage = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LeftTage)));
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DiffTage)));
            }
        }

        /// <summary>
        /// Example: TotalTage 30 and LeftTage 12 give DiffTage 18. Jahr raises no change
        /// notification.
        /// </summary>
        public double DiffTage => _totalTage - _LeftTage;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
