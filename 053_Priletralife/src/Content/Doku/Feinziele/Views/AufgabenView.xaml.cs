/*
 * Code-behind for the task list control. It only loads its markup and adds a bindable IsReadOnly
 * dependency property, default false, for bindings to set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Feinziele.Views
{
    public partial class AufgabenView : UserControl
    {
        public AufgabenView()
        {
            this.InitializeComponent();
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly),
            typeof(bool),
            typeof(AufgabenView),
            new PropertyMetadata(false));
    }
}
