/*
 * Code-behind for a WPF user control whose content is defined in XAML. It adds one dependency
 * property, LabelVisibility, which defaults to Visible and can be set or bound by containing
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    /// <summary>
    /// Interaction logic for Sprachkenntnisse.xaml
    /// </summary>
    public partial class Sprachkenntnisse : UserControl
    {
        #region Ctor

        // ------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="Sprachkenntnisse"/> class.
        /// </summary>
        public Sprachkenntnisse()
        {
            // Loads the XAML-defined content of the control and must run before any of its named
            // elements are used.
            InitializeComponent();
        } // Sprachkenntnisse
        #endregion // Ctor
        #region Properties

        // ------------------------------------------------------------------
        public static readonly DependencyProperty LabelVisibilityProperty =
            DependencyProperty.Register(nameof(LabelVisibility), typeof(Visibility), typeof(Sprachkenntnisse),
                new PropertyMetadata(Visibility.Visible));

        // ------------------------------------------------------------------
        public Visibility LabelVisibility
        {
            // Reads through the dependency property system, so a value set by binding, style or
            // SetValue is returned; unset, it returns Visible.
            get { return (Visibility)GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty, value); }
        }
        #endregion // Properties
    } // Sprachkenntnisse
} // Priletra.life.Content.Personen.SchuleBeruf
