/*
 * Shows the further-development data of a job. When the view is navigated to with a parameter, it
 * picks a view model that matches the job type and puts it into DataItem of its own
 * WeitereEntwicklungViewModel. It then registers that view model for saving. When the control
 * unloads, the save event is unregistered again, so registration and cleanup are tied to
 * navigation and unloading.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for WeitereEntwicklungView.xaml
    /// </summary>
    public partial class WeitereEntwicklungView : UserControl, INavigationAware
    {
        public WeitereEntwicklungView()
        {
            // Set before InitializeComponent, so the elements created from XAML inherit this
            // DataContext.
            DataContext = new WeitereEntwicklungViewModel();
            InitializeComponent();
            // Cleanup runs on Unloaded, because NavigatedFrom and NavigatingFrom do nothing.
            Unloaded += WeiterEntwicklungView_Unloaded;
        }
       

        public void NavigatedTo(NavigationEventArgs e)
        {
            // Without a parameter, DataItem is left unchanged and no save event is registered.
            if (e.Parameter != null)
            {
                // Direct cast: a parameter of any other type throws an InvalidCastException.
                ErgebnisNavigationParameter Parameter = (ErgebnisNavigationParameter)e.Parameter;

                WeitereEntwicklungViewModel ViewModel = (WeitereEntwicklungViewModel)DataContext;
                // Several job types share one view model: ASAFLEX and ASAFLEXREHAJUG, the four BAE
                // variants, BBE and eBBE, the three BVB version types, and the four THB types. Any
                // type without a case falls back to the generic WeitereEntwicklungItemViewModel,
                // so a new job type needs its own case here to get specific fields.
                switch (Parameter.AuftragTyp)
                {
                    case Raldero.Types.Enums.Auftragstyp.ABH:
                        ViewModel.DataItem = new EntwicklungAbhViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.AHJ:
                        ViewModel.DataItem = new EntwicklungAhjViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.ASTARTKLAR:
                        ViewModel.DataItem = new EntwicklungStartklarViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.ASA:
                        ViewModel.DataItem = new EntwicklungAsaViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.ASAFLEXKL_B_AP:
                        // ASAFLEXKL_B_AP gets its own view model and is not grouped with the other
                        // ASAFLEX types.
                        ViewModel.DataItem = new EntwicklungAsaflexvViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.ASAFLEX:
                    case Raldero.Types.Enums.Auftragstyp.ASAFLEXREHAJUG:
                        ViewModel.DataItem = new EntwicklungAsaflexViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.BAE:
                    case Raldero.Types.Enums.Auftragstyp.BAE_V1:
                    case Raldero.Types.Enums.Auftragstyp.BAE_V2:
                    case Raldero.Types.Enums.Auftragstyp.BAE_V3:
                        ViewModel.DataItem = new EntwicklungBaeViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BBE:
	                case Raldero.Types.Enums.Auftragstyp.eBBE:
                        ViewModel.DataItem = new EntwicklungBbaViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.INRAM:
                        ViewModel.DataItem = new EntwicklungInramViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.REHAAUW:
                        ViewModel.DataItem = new EntwicklungRehaAuwViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.BerufsfelderprkundenPerjuf:
                        ViewModel.DataItem = new EntwicklungPerjufViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.eREHAVORBEREITUNG:
                        ViewModel.DataItem = new EntwicklungRehaVorbereitungViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.UB:
                        ViewModel.DataItem = new EntwicklungUbViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.WMA:
                        ViewModel.DataItem = new EntwicklungWmaViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.AusbBBW:
                        ViewModel.DataItem = new EntwicklungAusbBBWViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BVB:
                        ViewModel.DataItem = new EntwicklungBvbViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BVBBBW:
                        ViewModel.DataItem = new EntwicklungBvbBBWViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BVBREHA:
                        ViewModel.DataItem = new EntwicklungBvbRehaViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BVBPRO:
                        ViewModel.DataItem = new EntwicklungBvbProViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BVB_V1:
	                case Raldero.Types.Enums.Auftragstyp.BVB_V2:
	                case Raldero.Types.Enums.Auftragstyp.BBV_V3:
                        ViewModel.DataItem = new EntwicklungBvb1ViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.BERATUNGBEWERBER:
                        ViewModel.DataItem = new EntwicklungBerebViewModel();
                        break;
	                case Raldero.Types.Enums.Auftragstyp.THBV1REH:
	                case Raldero.Types.Enums.Auftragstyp.THBV1:
	                case Raldero.Types.Enums.Auftragstyp.THBV2:
	                case Raldero.Types.Enums.Auftragstyp.THBV3REH:
                        ViewModel.DataItem = new EntwicklungThbViewModel();
                        break;
                    case Raldero.Types.Enums.Auftragstyp.IrMoV04:
                        ViewModel.DataItem = new EntwicklungIrMoV04ViewModel();
                        break;
                    default:
                        ViewModel.DataItem = new WeitereEntwicklungItemViewModel();
                        break;
                }

                // Runs after DataItem is assigned and again on every navigation that carries a
                // parameter; it is paired with UnregisterSaveDataEvent in the Unloaded handler.
                ViewModel.RegisterSaveDataEvent();
            }
        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }

        private void WeiterEntwicklungView_Unloaded(object sender, RoutedEventArgs e)
        {
            // The type check skips unregistering if DataContext was replaced with another type or
            // cleared.
            if (DataContext is WeitereEntwicklungViewModel d)
            {
                d.UnregisterSaveDataEvent();
            }
        }
    }
}
