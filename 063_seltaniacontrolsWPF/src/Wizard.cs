/*
 * Extends the aero wizard so that its button footer takes the WizardFooterStyle resource. The
 * style is looked up once and cached in a static field that all wizards share. The constructor
 * tries the lookup early. On Loaded the style is applied at once if the button container exists;
 * otherwise it is queued on the dispatcher at background priority.
 */
using ActiproSoftware.Windows.Controls.Wizard;
using System;
using System.Windows;
using System.Windows.Threading;

namespace seltania.controlsWPF
{
    public class Wizard : ActiproSoftware.Windows.Controls.Wizard.AeroWizard
    {
        #region resourcenames

        private const string FooterStyleResourceName = "WizardFooterStyle";

        #endregion resourcenames

        #region fields

        /// <summary>
        /// Stays null while the resource cannot be found, so each later EnsureFooterStyleResource
        /// call tries the lookup again.
        /// </summary>
        private static Style FooterStyle;

        #endregion fields

        #region ctor

        public Wizard()
        {
            Loaded += Wizard_Loaded;
            EnsureFooterStyleResource();
        }

        #endregion ctor

        #region methods and event handlers

        private void Wizard_Loaded(object sender, RoutedEventArgs e)
        {
            if (ButtonContainer != null)
            {
                ApplyFooterStyle();
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(ApplyFooterStyle), DispatcherPriority.Background);
        }

        private void ApplyFooterStyle()
        {
            EnsureFooterStyleResource();
            if (ButtonContainer != null && FooterStyle != null)
                ButtonContainer.Style = FooterStyle;
        }

        private void EnsureFooterStyleResource()
        {
            //der Zugriff auf die Resource muss als Runtime Resource erfolgen, da ActiproSoftware die Resourcen in XAML lädt
            if (FooterStyle == null)
                FooterStyle = this.TryFindResource(FooterStyleResourceName) as Style;
        }

        #endregion methods and event handlers
    }
}
