/*
 * Gives one CSV column a label and an import flag; the label follows the owning row's numbering
 * mode, and Changed lets that row notify bound views.
 */
using System.ComponentModel;

namespace Priletra.life.Import.Csv
{
    public class ColumnViewModel : INotifyPropertyChanged
    {
        public ImportRow Row;
        public int Nr;
        public string Name;

        public string Bezeichnung
        {
            get
            {
                // With numbering on, the zero-based Nr is shown, e.g. Spalte: 2 for the third
                // column.
                if (Row.UseNumber)
                {
                    return "Spalte: " + Nr.ToString();
                }
                else
                {
                    return Name;
                }
            }
        }

        public void Changed(string propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Import { get; set; } = true;
    }
}
