/*
 * Declares a reusable skill list control with two bindable properties, a competence group and a
 * header text, which the surrounding markup can bind to.
 */
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil.Views
{
    public partial class SkillListView : UserControl
    {
        #region dependencyPoperties
        /// <summary>
        /// Dependency property so the group can be supplied through a binding; it stays null until
        /// set.
        /// </summary>
        public static readonly DependencyProperty TeilkompetenzProperty = DependencyProperty.Register(nameof(Teilkompetenz), typeof(EigenschaftenGroupViewModel),
            typeof(SkillListView), new FrameworkPropertyMetadata(null));


        public EigenschaftenGroupViewModel Teilkompetenz
        {
            get { return (EigenschaftenGroupViewModel)GetValue(TeilkompetenzProperty); }
            set { SetValue(TeilkompetenzProperty, value); }
        }

        /// <summary>
        /// Header text for the list, empty by default; the wrapper below only forwards to GetValue
        /// and SetValue.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(nameof(HeaderText), typeof(string),
            typeof(SkillListView), new FrameworkPropertyMetadata(""));

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }
        #endregion

        public SkillListView()
        {
            InitializeComponent();
        }
    }
}
