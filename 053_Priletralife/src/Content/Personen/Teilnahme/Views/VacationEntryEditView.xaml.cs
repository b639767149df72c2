/*
 * Code-behind for the vacation entry editor. Its SpinEdit_Validate handler accepts only positive
 * day counts in steps of one half. Each failed check sets a warning-level message and returns, so
 * only the first failing rule is reported.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.XtraEditors.DXErrorProvider;

using QlComp = Raldero.Components.Editors;


namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for VacationEntryEditView.xaml
    /// </summary>
    public partial class VacationEntryEditView : UserControl
    {
		public VacationEntryEditView() : base()
		{
			InitializeComponent();
        }

        private void SpinEdit_Validate(object sender, ValidationEventArgs e)
        {
            // Any value that is not a boxed double, including null, becomes an empty nullable and
            // is reported as missing.
            var zahl = e.Value as double?;



			if (!zahl.HasValue)
			{
				e.SetError("Die Anzahl der Urlaubstage ist zwingend erforderlich.", ErrorType.Warning);
                return;
			}

			if (zahl == 0)
            {
                e.SetError("Die Anzahl der Urlaubstage darf nicht Null sein.", ErrorType.Warning);
                return;
            }

            if (zahl < 0)
            {
				e.SetError("Die Anzahl der Urlaubstage darf nicht kleiner als Null sein.", ErrorType.Warning);
				return;
            }

            var ganzeZahl = Math.Truncate(zahl.Value);
            var restzahl = zahl.Value - ganzeZahl;

			// Accepts a fractional part of exactly 0 or within 0.0001 of 0.5. For example, 2.5
			// splits into 2 and 0.5 and passes, while 1.2 leaves 0.2 and fails.
			if (restzahl != 0 && Math.Abs(restzahl - 0.5) > 0.0001)
			{
				e.SetError("Die Anzahl der Urlaubstage muss ein Vielfaches von ½ sein.\nBeispiele für erlaubte Werte: 0,5; 1; 2,5; 5\nnicht erlaubt sind z.B.: 1,2; 2,8", ErrorType.Warning);
				return;
			}
		}
	}
}
