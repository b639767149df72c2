/*
 * Chooses and installs the result view model that matches the order type passed in by navigation,
 * then hooks that view model's data-saving event. NavigatedTo reads an
 * ErgebnisNavigationParameter, maps its AuftragTyp to a view model, and makes that object the
 * DataContext. It then copies the order type and the label-alignment flag into it and calls
 * RegisterSaveDataEvent. The Unloaded handler attached in the constructor calls
 * UnregisterSaveDataEvent, so each registration made during navigation is paired with an
 * unregistration when the control leaves the visual tree. Every view model created here is cast to
 * ErgebnisViewModelBase, so each one must derive from that base.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.life.Managers;
using Priletra.life.Models;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ErgebnisGesamtView.xaml
    /// </summary>
    public partial class ErgebnisGesamtView : UserControl, INavigationAware
    {
        #region Constructors

        /// <summary>
        /// The Unloaded subscription is made once per instance so that the save-data registration
        /// made later in NavigatedTo is released whenever this control is removed.
        /// </summary>
        public ErgebnisGesamtView()
        {
            InitializeComponent();

            Unloaded += ErgebnisGesamtView_Unloaded;
        }

        #endregion // Constructors

        #region INavigationAware

        /// <summary>
        /// Runs on arrival at this view; the DataContext becomes a new view model each time, so
        /// state from an earlier visit is not carried over.
        /// </summary>
        public void NavigatedTo(NavigationEventArgs e)
        {
            // With no parameter, the DataContext is not replaced and no save-data event is
            // registered.
            if (e.Parameter != null)
            {
                // A direct cast: a parameter of any other type throws InvalidCastException here
                // instead of falling through to the default view model.
                ErgebnisNavigationParameter p = (ErgebnisNavigationParameter)e.Parameter;

                // Several order types share one view model; for example ASAflex and ASAflex_BBE
                // both get ErgebnisAsaflexViewModel, while ASAflex_V gets its own
                // ErgebnisAsaflexvViewModel.
                switch (p.AuftragTyp)
                {
                    #region Erstellen Viewmodels

                    case Auftragstyp.AHB:
                        DataContext = new ErgebnisAbhViewModel();
                        break;
                    case Auftragstyp.AHJ:
                        DataContext = new ErgebnisAhjViewModel();
                        break;
                    case Auftragstyp.BBE_Startklar:
                        DataContext = new ErgebnisStartklarViewModel();
                        break;
                    case Auftragstyp.ASA:
                        DataContext = new ErgebnisAsaViewModel();
                        break;
                    case Auftragstyp.ASAflex_V:
                        DataContext = new ErgebnisAsaflexvViewModel();
                        break;
                    case Auftragstyp.ASAflex: case Auftragstyp.ASAflex_BBE:
                        DataContext = new ErgebnisAsaflexViewModel();
                        break;
                    // Four order types, AVGS11 and the three BaE variants, share the BaE result
                    // view model.
                    case Auftragstyp.AVGS11: case Auftragstyp.BaE: case Auftragstyp.BaE_Status_Quo: case Auftragstyp.BaE_ISES:
                        DataContext = new ErgebnisBaeViewModel();
                        break;
                    case Auftragstyp.BBE_V: case Auftragstyp.BBE_a:
                        DataContext = new ErgebnisBbaViewModel();
                        break;
                    case Auftragstyp.RehaVorbereitung:
                        DataContext = new ErgebnisInramViewModel();
                        break;
                    case Auftragstyp.RehaVorbereitungAuw:
                        DataContext = new ErgebnisRehaAuwViewModel();
                        break;
                    case Auftragstyp.PerJuf:
                        DataContext = new ErgebnisPerjufViewModel();
                        break;
                    case Auftragstyp.RehaVorbereitung9S0U:
                        DataContext = new ErgebnisRehaVorbereitungViewModel();
                        break;
                    case Auftragstyp.UeberbetrieblicheMaßnahme:
                        DataContext = new ErgebnisUbViewModel();
                        break;
                    case Auftragstyp.WMA:
                        DataContext = new ErgebnisWmaViewModel();
                        break;
                    case Auftragstyp.BvB_BBW:
                        DataContext = new ErgebnisAusbBBWViewModel();
                        break;
                    case Auftragstyp.BvB:
                        DataContext = new ErgebnisBvbViewModel();
                        break;
                    case Auftragstyp.BvB_Reha:
                        DataContext = new ErgebnisBvbBBWViewModel();
                        break;
                    case Auftragstyp.BvB_Reha_Pfvo:
                        DataContext = new ErgebnisBvbRehaViewModel();
                        break;
                    case Auftragstyp.BvB_a: case Auftragstyp.BvB_v: case Auftragstyp.BvB_versp:
                        DataContext = new ErgebnisBvb1ViewModel();
                        break;
                    case Auftragstyp.BvB_BBW_Reha9sor9scr:
                        DataContext = new ErgebnisBvbProViewModel();
                        break;
                    case Auftragstyp.BerV_Reha:
                        DataContext = new ErgebnisBerebViewModel();
                        break;
                    // The four THB variants are stacked labels and all get ErgebnisThbViewModel.
                    case Auftragstyp.THB:
                    case Auftragstyp.THB_BaE_einerIDS:
                    case Auftragstyp.THBa_Baa:
                    case Auftragstyp.THBv:
                        DataContext = new ErgebnisThbViewModel();
                        break;
                    case Auftragstyp.IrMo_V04:
                        DataContext = new ErgebnisIrMoV04ViewModel();
                        break;
                    // Any order type without its own case is logged at debug level and gets the
                    // generic ErgebnisGesamtViewModel, so navigation still succeeds for new enum
                    // values.
                    default:
                        Log.Debug($"Es wurde kein spezifisches Model für {p.AuftragTyp} erstellt!");
                        DataContext = new ErgebnisGesamtViewModel();
                        break;
                }

                #endregion // Erstellen Viewmodels

                ((ErgebnisViewModelBase)DataContext).Auftragstyp = p.AuftragTyp;

                ((ErgebnisViewModelBase)DataContext).IsVerticalAligned = p.LabelIsVerticalAligned;

                ((ErgebnisViewModelBase)DataContext).RegisterSaveDataEvent();
            }
        }

        /// <summary>
        /// Nothing happens when navigating away; the save-data event is released only through the
        /// Unloaded handler.
        /// </summary>
        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }

        #endregion // INavigationAware

        #region Events

        /// <summary>
        /// Undoes RegisterSaveDataEvent from NavigatedTo; the null check skips this when navigation
        /// never supplied a view model.
        /// </summary>
        private void ErgebnisGesamtView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((ErgebnisViewModelBase)DataContext).UnregisterSaveDataEvent();
            }
        }

        #endregion // Events
    }
}
