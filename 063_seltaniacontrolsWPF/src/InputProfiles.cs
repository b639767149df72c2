using System.ComponentModel;

namespace seltania.controlsWPF
{
    /// <summary>
    /// The values of one <see cref="Input"/> prompt; the window's XAML binds to them (declared there
    /// as the resource "InputProfile").
    /// </summary>
    public class InputProfiles : INotifyPropertyChanged
    {
        private string _Value;
        private string _Caption;
        private string _Icon;
        private string _DetailText;
        private int _MaxLength;

        public string Value { get => _Value; set { _Value = value; Changed(nameof(Value)); } }

        public string Caption { get => _Caption; set { _Caption = value; Changed(nameof(Caption)); } }

        /// <summary>Resource key of the icon shown beside the text.</summary>
        public string Icon { get => _Icon; set { _Icon = value; Changed(nameof(Icon)); } }

        public string DetailText { get => _DetailText; set { _DetailText = value; Changed(nameof(DetailText)); } }

        /// <summary>Longest text that OK accepts; 0 for no limit.</summary>
        public int MaxLength { get => _MaxLength; set { _MaxLength = value; Changed(nameof(MaxLength)); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Changed(string PropertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
    }
}
