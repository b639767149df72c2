// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.WindowsUI.Navigation (not served
// here): the navigation contract that views implement, and its event arguments.
using System.ComponentModel;

namespace DevExpress.Xpf.WindowsUI.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh }

    public delegate void NavigationEventHandler(object sender, NavigationEventArgs e);

    public partial interface INavigationAware
    {
        void NavigatedTo(NavigationEventArgs e);
        void NavigatingFrom(NavigatingEventArgs e);
        void NavigatedFrom(NavigationEventArgs e);
    }

    public partial class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object source, object content, object parameter, NavigationMode navigationMode = NavigationMode.New)
        {
            Source = source; Content = content; Parameter = parameter; NavigationMode = navigationMode;
        }
        public object Source { get; }
        public object Content { get; }
        public object Parameter { get; }
        public NavigationMode NavigationMode { get; }
    }

    public partial class NavigatingEventArgs : CancelEventArgs
    {
        public NavigatingEventArgs(object source, object content, object parameter, NavigationMode navigationMode = NavigationMode.New)
        {
            Source = source; Content = content; Parameter = parameter; NavigationMode = navigationMode;
        }
        public object Source { get; }
        public object Content { get; }
        public object Parameter { get; }
        public NavigationMode NavigationMode { get; }
    }
}
