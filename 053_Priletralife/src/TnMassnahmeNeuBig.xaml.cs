/*
 * Code-behind for a control for entering a new measure. It focuses Abschnitt on load and, on
 * focus, fills an empty date in the planned-period editor from its placeholder text. When an order
 * is picked, it asks the database whether that order's type is "Kurs" and shows or hides
 * DokuInLabel to match.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Raldero.Components.Threading;

using Priletra.life.data.EntityClasses;
using Raldero.Components.Editors;
using Priletra.life.data;
using System.Security;
using System.Linq.Expressions;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TnMassnahmeNeuBig.xaml
    /// </summary>
    public partial class TnMassnahmeNeuBig : UserControl
    {

        public TnMassnahmeNeuBig()
        {
            InitializeComponent();

            this.Loaded += TnMassnahmeNeuBig_Loaded;
        }

        /// <summary>
        /// Fills at most one side per focus: an empty start takes the date parsed from
        /// NullTextStart, and only once a start exists is an empty end filled from NullTextEnd.
        /// Parsing uses the current culture, and text that does not parse leaves the value empty.
        /// </summary>
        private void geplanterzeitraumcontrol_GotFocus(object sender, RoutedEventArgs e)
        {
            DateRangeEdit drcontrol = (DateRangeEdit)sender;
            if (drcontrol.EditValueStart.HasValue == false)
            {
                DateTime DateStart;
                if (drcontrol.NullTextStart != null && DateTime.TryParse(drcontrol.NullTextStart, out DateStart))
                {
                    drcontrol.SetValue(DateRangeEdit.EditValueStartProperty, DateStart);
                }
            }
            else
            {
                DateTime DateEnd;
                if (drcontrol.EditValueEnd.HasValue == false)
                    if (drcontrol.NullTextEnd != null && DateTime.TryParse(drcontrol.NullTextEnd, out DateEnd))
                        drcontrol.SetValue(DateRangeEdit.EditValueEndProperty, DateEnd);
            }
        }

        private void AuftragTextBox_SelectedValueHasChanged(object sender, SelectedValueChangedEventArgs e)
        {
            if (sender != null)
            {
                var AuftragID = ((TextboxWithChoosing)sender).SelectedValue;
                if (AuftragID != null)
                {
                    // SelectedValue is parsed through its string form, so a non-numeric value
                    // throws FormatException.
                    Int32 intAuftragID = Int32.Parse(AuftragID.ToString());

                    // LoadAuftragtyp is given the parsed ID; the callback shows DokuInLabel for a
                    // Kurs order, hides it otherwise, and ignores a non-Boolean result.
                    ThreadHelper.BeginAsyncThenDispatcher(LoadAuftragtyp,
                        (Object Result) => {

                            if (Result is Boolean)
                            {
                                Boolean IsKurs = (Boolean)Result;
                                if (IsKurs)
                                {
                                    if (DokuInLabel != null)
                                        DokuInLabel.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    if (DokuInLabel != null)
                                        DokuInLabel.Visibility = Visibility.Collapsed;
                                }
                            }

                        },
                        intAuftragID);
                }
                else
                {
                    // Clearing the selection hides the label at once, without a query.
                    if (DokuInLabel != null)
                        DokuInLabel.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void TnMassnahmeNeuBig_Loaded(object sender, RoutedEventArgs e)
        {
            Abschnitt.Focus();
        }

        private Object LoadAuftragtyp(Object Argument)
        {
            // A null argument queries ID 0; each call opens and disposes its own data context.
            Int32 AuftragID = (Argument == null ? 0 : Int32.Parse(Argument.ToString()));
            Boolean ITER;
            using (QlDataContext DataBase = ConnectionManager.NewDataContext("LoadAuftragtyp"))
            {
                ITER = DataBase.Auftraege.Where(x => x.ID == AuftragID && x.Typ.Kuerzel == "Kurs").Any();
            }

            return ITER;
        }
    }
}
