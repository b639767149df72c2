/*
 * Holds the state of the MRF registration wizard: the chosen mode, the entered measure number and
 * the process branch. SelectModeCommand stores the mode and jumps the parent wizard, which
 * TrfMrfWizardWindow sets, to the page for that mode; ModeName turns the mode into the text sent
 * on finish. Setting Maßnahmenummer trims the input, parses it with a regular expression and
 * rewrites it in a normalized slash form. It may also preselect the process branch, and it builds
 * the resolved MRF. The visibility properties expose warnings and a confirmation to the view, and
 * WarningVisibility compares the selected branch with the one the window passed in.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Priletra.life
{
    public class TrfMrfWizardViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by TrfMrfWizardWindow after it loads this view model; SelectModeExecuted needs it to
        /// reach the wizard control.
        /// </summary>
        internal TrfMrfWizardWindow           ParentWizard;

        /// <summary>
        /// Holds the enum's default value until a mode is selected; the window checks it on finish.
        /// </summary>
        internal MrfModes                     Mode;
        private IEnumerable<Verfahrenszweige> _Verfahrenszweige;
        private Verfahrenszweige              _SelectedVerfahrenszweig;

        public TrfMrfWizardViewModel()
        {
            SelectModeCommand = new RelayCommand(SelectModeExecuted, SelectModesCanExecute);
        }

        protected override bool ChangeTrackingEnabled => false;

        public RelayCommand SelectModeCommand { get; set; }

        /// <summary>
        /// The command can run only with a parameter; a null parameter disables it.
        /// </summary>
        private bool SelectModesCanExecute(object Mode)
        {
            return Mode != null;
        }

        /// <summary>
        /// The parameter must be a boxed MrfModes value, since it is cast directly. Each mode jumps
        /// to its page by name; several final modes share End3Page or End4Page, and unlisted modes
        /// leave the page unchanged.
        /// </summary>
        private void SelectModeExecuted(object Obj)
        {
            Mode = (MrfModes)Obj;

            switch (Mode)
            {
                //-- Träger
                case MrfModes.Träger:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End2Page", ParentWizard.wizard);
                    break;

                //-- Bietergemeinschaft
                case MrfModes.Bietergemeinschaft:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("ChooseUsage2Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftHauptbieter:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("ChooseUsage3Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftHauptbieterEineDb:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End3Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftHauptbieterMultiProvider:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End3Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftHauptbieterMultiPriletraDb:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End3Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftNebenbieter:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("ChooseUsage4Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftNebenbieterEineDb:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End1Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftNebenbieterMultiProvider:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End4Page", ParentWizard.wizard);
                    break;

                case MrfModes.BietergemeinschaftNebenbieterMultiGallavikDb:
                    Raldero.Components.Wizard.WizardCommands.GoToPage.Execute("End4Page", ParentWizard.wizard);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Text for the mode that TrfMrfWizardWindow sends on finish; a mode without a text yields
        /// an error string containing the mode instead of throwing.
        /// </summary>
        public string ModeName
        {
            get
            {
                switch (Mode)
                {
                    case MrfModes.Träger:                               return "MRF gehört Träger, keine Bietergemeinschaft.";
                    case MrfModes.Bietergemeinschaft:                   return "MRF gehört zu einer Bietergemeinschaft.";
                    case MrfModes.BietergemeinschaftHauptbieter:        return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Hauptbieter.";
                    case MrfModes.BietergemeinschaftHauptbieterEineDb:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Hauptbieter. Verwenden nur einen QL-Mandanten.";
                    case MrfModes.BietergemeinschaftHauptbieterMultiProvider:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Hauptbieter. Andere Provider ist beteiligt.";
                    case MrfModes.BietergemeinschaftHauptbieterMultiPriletraDb:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Hauptbieter. Verwenden mehrere QL-DBs bzw. Mandanten.";
                    case MrfModes.BietergemeinschaftNebenbieter:        return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Nebenbieter.";
                    case MrfModes.BietergemeinschaftNebenbieterEineDb:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Nebenbieter. Hauptbieter verwendet auch QL. Verwenden nur einen QL-Mandanten.";
                    case MrfModes.BietergemeinschaftNebenbieterMultiProvider:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Nebenbieter. Hauptbieter verwendet andere Software.";
                    case MrfModes.BietergemeinschaftNebenbieterMultiGallavikDb:  return "MRF gehört zu einer Bietergemeinschaft. Kunde ist Nebenbieter. Hauptbieter verwendet auch QL. Verwenden mehrere QL-DBs bzw. Mandanten.";
                    default:                                            return "FEHLER! Modus nicht mit Namen versehen. Modus: " + Mode;
                }
            }
        }

        /// <summary>
        /// Choices for the branch; ValidateMaßnahmennummer looks up the branch from a parsed number
        /// in this list.
        /// </summary>
        public IEnumerable<Verfahrenszweige> Verfahrenszweige
        {
            get { return _Verfahrenszweige; }
            set
            {
                _Verfahrenszweige = value;
                Changed(nameof(Verfahrenszweige));
            }
        }
        public Verfahrenszweige SelectedVerfahrenszweig
        {
            get { return _SelectedVerfahrenszweig; }
            set
            {
                _SelectedVerfahrenszweig = value;
                Changed(nameof(SelectedVerfahrenszweig));
                // The warning depends on the selection, so its binding is refreshed as well.
                Changed(nameof(WarningVisibility));
            }
        }

        private string _CurrentVerfahrenszweig;
        /// <summary>
        /// The branch passed to the TrfMrfWizardWindow constructor, which WarningVisibility
        /// compares with the selection.
        /// </summary>
        public string CurrentVerfahrenszweig
        {
            get { return _CurrentVerfahrenszweig; }
            set
            {
                _CurrentVerfahrenszweig = value;
                Changed(nameof(CurrentVerfahrenszweig));
            }
        }

        /// <summary>
        /// Visible only when both branches are known and the selected branch's Nummer differs from
        /// the current one; a missing value never shows the warning.
        /// </summary>
        public Visibility WarningVisibility
        {
            get 
            {
                if (SelectedVerfahrenszweig is null || CurrentVerfahrenszweig is null) { return Visibility.Collapsed; }
                if(SelectedVerfahrenszweig.Nummer == CurrentVerfahrenszweig)            { return Visibility.Collapsed; }
                return Visibility.Visible;
            }
        }

        #region Maßnahmenummer
        private string _Maßnahmenummer;
        public string Maßnahmenummer
        {
            get { return _Maßnahmenummer; }
            set
            {
                // Trimmed before validation, so surrounding spaces do not prevent a match; a
                // whitespace-only value becomes empty and shows the warning.
                _Maßnahmenummer = value?.Trim();
                Changed(nameof(Maßnahmenummer));
                ValidateMaßnahmennummer();
            }
        }

        /// <summary>
        /// The MRF built from the normalized number, or null when the input is null or does not
        /// match; IsMrfValid and OkMrfVisibility derive from it.
        /// </summary>
        private MRF _MaßnahmenummerResolved;
        public MRF MaßnahmenummerResolved
        {
            get { return _MaßnahmenummerResolved; }
            private set
            {
                _MaßnahmenummerResolved = value;
                Changed(nameof(MaßnahmenummerResolved));
            }
        }

        /// <summary>
        /// Accepts a three-digit AANr, a running number LfdNr, a two-digit Jahr starting with 0 to
        /// 3, an optional one-digit Quelle and an optional two-digit VZ starting with 0 or 1. The
        /// parts are joined by "/" or "-", or in the first form partly written together. The same
        /// group names appear in several alternatives, and only the matching alternative fills
        /// them. Example: "123/45/23/1/05" fits the last alternative with Jahr 23, Quelle 1 and VZ
        /// 05.
        /// </summary>
        private readonly Regex RegExMrf = new Regex(@"^(?:(?<AANr>\d{3})[/-]?(?<LfdNr>\d+?)(?:(?:(?<Quelle>\d)(?<Jahr>[0-3]\d)(?<VZ>[0-1]\d)?)
                                                  |(?:[/-](?:(?<Quelle>\d)[/-])?(?<Jahr>[0-3]\d))
                                                     |[/-](?:(?<Jahr>[0-3]\d)[/-](?<Quelle>\d)))
               |(?:(?<AANr>\d{3})[/-](?<LfdNr>\d+?)(?:[/-](?<Quelle>\d))?[/-](?<Jahr>[0-3]\d)[/-](?<VZ>[0-1]\d))
               |(?:(?<AANr>\d{3})[/-](?<LfdNr>\d+?)[/-](?<Jahr>[0-3]\d)[/-](?<Quelle>\d)[/-](?<VZ>[0-1]\d)))$", RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);

        private void ValidateMaßnahmennummer()
        {
            WarningMrfVisibility = Visibility.Collapsed;

            if (Maßnahmenummer is null)
            {
                MaßnahmenummerResolved = null;
                WarningMrfVisibility = Visibility.Collapsed;
            }
            else
            {
                var m = RegExMrf.Match(Maßnahmenummer);
                if (m.Success)
                {
                    var gc = m.Groups;
                    string AANr  = gc["AANr" ].Value;
                    string LfdNr = gc["LfdNr"].Value;
                    // A missing Quelle defaults to 1. Example: "123/45/23" matches with Jahr 23
                    // and no Quelle, and becomes "123/45/23/1".
                    int    Quelle = gc["Quelle"].Success ? Convert.ToInt32(gc["Quelle"].Value) : 1;
                    string Jahr  = gc["Jahr"].Value;

                    // Writes the backing field and raises the change by hand, so the normalized
                    // value does not pass through the setter and trigger validation again.
                    _Maßnahmenummer = $"{AANr}/{LfdNr}/{Jahr}/{Quelle}";

                    Changed(nameof(Maßnahmenummer));

                    // A VZ in the number selects the branch with that Nummer, or clears the
                    // selection when none matches; without VZ the selection stays as it was.
                    // Example: VZ 05 selects the first branch whose Nummer is "05".
                    if (gc["VZ"].Success)
                    {
                        string Vz = gc["VZ"].Value;

                        SelectedVerfahrenszweig = Verfahrenszweige.FirstOrDefault(x => x.Nummer == Vz);
                    }

                    // Built from the normalized number, so MRF receives the slash form whichever
                    // input form matched.
                    MaßnahmenummerResolved = new MRF(Maßnahmenummer);
                    WarningMrfVisibility = Visibility.Collapsed;
                }
                else
                {
                    MaßnahmenummerResolved = null;
                    WarningMrfVisibility = Visibility.Visible;
                }
            }

            // Both derived properties follow MaßnahmenummerResolved and are refreshed after every
            // validation.
            Changed(nameof(IsMrfValid));
            Changed(nameof(OkMrfVisibility));
        }

        private Visibility _WarningMrfVisibility = Visibility.Collapsed;
        public Visibility WarningMrfVisibility
        {
            get { return _WarningMrfVisibility; }
            set
            {
                _WarningMrfVisibility = value;
                Changed(nameof(WarningMrfVisibility));
            }
        }
        public bool IsMrfValid => _MaßnahmenummerResolved != null;

        public Visibility OkMrfVisibility
        {
            get
            {
                if (IsMrfValid)
                { return Visibility.Visible; }
                { return Visibility.Collapsed; }
            }
        }
        #endregion

        #region infos

        /// <summary>
        /// Free text about the main and secondary bidder; passed unchanged into the message sent on
        /// finish.
        /// </summary>
        private string _InfosHauptbieter;
        public string InfosHauptbieter
        {
            get { return _InfosHauptbieter; }
            set
            {
                _InfosHauptbieter = value;
                Changed(nameof(InfosHauptbieter));
            }
        }

        private string _InfosNebentbieter;
        public string InfosNebenbieter
        {
            get { return _InfosNebentbieter; }
            set
            {
                _InfosNebentbieter = value;
                Changed(nameof(InfosNebenbieter));
            }
        }
        #endregion
    }
}
