/*
 * Sums the daily hours of a set of InGe teaching-time rows. Its owner calls Changed after editing
 * the rows so that bindings read Summe again.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using System.ComponentModel;

namespace Priletra.life
{
    public class WochenstundenSumme : INotifyPropertyChanged
    {
        /// <summary>
        /// A plain field: assigning it raises no notification, so call Changed afterwards.
        /// </summary>
        public ICollection<AuftraegeInGeDatenUnterrichtszeiten> Unterrichtszeiten;

        public int Summe
        {
            get
            {
                if (Unterrichtszeiten != null)
                {
                    // Sum skips null hours, and DefaultIfEmpty(0) makes an empty collection yield
                    // 0. For example, rows with 2, null and 3 give 5.
                    return Unterrichtszeiten.Select(u => u.Stundenzahl).DefaultIfEmpty(0).Sum().Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        public void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Summe"));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
