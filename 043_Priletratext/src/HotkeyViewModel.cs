/*
 * Holds one hotkey entry for data binding: its HotkeyEnumeration id and its display name.
 */
using DevExpress.Mvvm;
using Raldero.connect.QlIdClient;

namespace Priletra.text
{
    public class HotkeyViewModel : ViewModelBase
    {
        public HotkeyViewModel(HotkeyEnumeration ID, string Name)
        {
            this.ID = ID;
            this.Name = Name;
        }

        public HotkeyEnumeration ID { get; set; }
        public string Name { get; set; }
    }
}
