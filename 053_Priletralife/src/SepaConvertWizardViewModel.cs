/*
 * Holds the wizard state shared by the window and its pages: the row collection, the chosen mode
 * and options, a busy flag, and the hosting wizard. The mode command stores its parameter as Modus
 * and then moves the wizard forward, so ParentWizard must be assigned before the command runs.
 */
namespace Priletra.life
{
    using Raldero.Components.Commands;
    using Raldero.Components.UI;
    using Raldero.Components.Wizard;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>SepaDatentransfer für den SepaWizard</summary>
    internal class SepaConvertWizardViewModel : ViewModelBase
    {
        #region [Declarations]

        private bool _IsCalculating = false;

        #endregion

        #region [Properties]
        public ObservableCollection<SepaConvertWizardBankverbindung> Bankverbindungen { get; set; } = new ObservableCollection<SepaConvertWizardBankverbindung>();
        #endregion

        #region [Lifecycle]


        public SepaConvertWizardViewModel()
        {
            #region [Commands]

            //SelectModeCommand
            this.SelectModeCommand = new RelayCommand(delegate (object parameter)
            {
                // A null parameter or one of another type fails the cast. Any enum value other
                // than the two cases throws before navigating. For example, passing AlleMandanten
                // sets Modus and then navigates, which triggers the global-admin check in the
                // window.
                switch ((SepaConvertWizardModi)parameter)
                {
                    case SepaConvertWizardModi.AktMandant:
                        this.Modus = SepaConvertWizardModi.AktMandant;
                        break;
                    case SepaConvertWizardModi.AlleMandanten:
                        this.Modus = SepaConvertWizardModi.AlleMandanten;
                        break;
                    default:
                        throw new ArgumentException("Parameter is not allowed", "CommandParameter");
                }
                //Zum nächsten Schritt wechseln
                this.ParentWizard.NavigationController.NavigateForward();
            }
            , x => true);
            #endregion
        }
        #endregion

        #region [Properties]

        public Wizard ParentWizard { get; set; }

        public SepaConvertWizardModi Modus { get; set; }
        public SepaConvertWizardOptionen Optionen { get; set; }

        /// <summary>
        /// The setter raises the change notification even when the value is unchanged. Modus and
        /// Optionen raise none, while the Bankverbindungen collection notifies through its own add
        /// and clear events.
        /// </summary>
        public bool IsCalculating
        {
            get => this._IsCalculating;
            set
            {
                this._IsCalculating = value;
                Changed("IsCalculating");
            }
        }

        #endregion

        #region [Commands]

        public RelayCommand SelectModeCommand { get; set; }
        #endregion

        #region [INotifyPropertyChanged]


        protected override bool ChangeTrackingEnabled => false;

        #endregion
    }
}
