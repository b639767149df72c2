/*
 * Lets the cell save through its page and raise property-change events by name for WPF data
 * binding.
 */
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Core;

namespace Priletra.life.Aw
{
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
    {

        public void Save()
        {
            // Saving is left to the page; the cell holds no save logic itself.
            page.SavePage();
        }

        public void Changed(string propertyname)
        {
            // Skips raising when nothing is subscribed, since invoking a null event would throw.
            if (PropertyChanged != null)
                PropertyChanged(
                    this,
                    new PropertyChangedEventArgs(propertyname)
                );
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
