/*
 * Code-behind for a feed view base control that exposes a bindable Title property and otherwise
 * only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Allgemein
{
    public partial class FeedViewBase : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so XAML can bind or style Title; the default is an
        /// empty string, not null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title),
            typeof(string),
            typeof(FeedViewBase),
            new PropertyMetadata(string.Empty));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public FeedViewBase()
        {
            InitializeComponent();
        }
    }
}
