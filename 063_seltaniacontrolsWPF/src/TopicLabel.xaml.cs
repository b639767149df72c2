/*
 * A user control whose Caption text is a dependency property, so it can be bound or styled in
 * XAML; it shows "Topic" until a caption is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Interaction logic for TopicLabel.xaml
    /// </summary>
    public partial class TopicLabel : UserControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(TopicLabel), new PropertyMetadata("Topic"));
        public TopicLabel()
        {
            InitializeComponent();
        }
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
    }
}
