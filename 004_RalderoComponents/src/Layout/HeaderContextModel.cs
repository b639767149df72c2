using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;

namespace Raldero.Components.Layout
{
    // Written from its caller (LayoutControl fills it from its header properties for the header
    // template): no part holds this type.

    /// <summary>
    /// What the header of a LayoutControl shows: its text and the links of its header bar.
    /// </summary>
    public class HeaderContextModel : BindableBase
    {
        public string HeaderText { get => GetValue<string>(); set => SetValue(value); }

        public string HeaderBarName { get => GetValue<string>(); set => SetValue(value); }

        public ObservableCollection<BarItemLink> HeaderBarItemLinks { get => GetValue<ObservableCollection<BarItemLink>>(); set => SetValue(value); }

        public bool HasHeaderBar { get => GetValue<bool>(); set => SetValue(value); }
    }
}
