/*
 * Holds the inputs of a dialog that runs invoice templates, and the source passed to the
 * constructor fixes which intro text and which visibility flags apply. The constructor sets
 * default dates, and every editable value is stored through the base class's GetValue and
 * SetValue. The IsInvoiceSource and IsNotInvoiceSource flags are also given as Visibility values,
 * so each source shows its own set of controls. Change tracking is turned off for this dialog.
 */
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura
{
    public class ExecuteTemplateDialogViewModel : ViewModelBase
    {
        public readonly ExecutionSources ExecutionSource;
        protected override bool ChangeTrackingEnabled => false;

        public ExecuteTemplateDialogViewModel(ExecutionSources Source)
        {
            ExecutionSource = Source;

            var today = DateTime.Now.Date;
            // Only the year and month of this value are used, so its time part and the day
            // clamping of AddMonths do not matter.
            var nextMonth = DateTime.Now.AddMonths(1);

            ReferenceDate = today;
            InvoiceDate = today;
            // The default period is the whole following month. A call in December gives January of
            // the next year, because AddMonths rolls the year over.
            var fromDate = new DateTime(nextMonth.Year, nextMonth.Month, 1);
            // Going one month forward from the first day and back one day gives that month's last
            // day, which also handles 28, 29, 30 and 31 day months.
            var toDate = fromDate.AddMonths(1).AddDays(-1);
            PerformancePeriod = new(fromDate, toDate);
            UseWholeGroup = true;
        }

        public string IntroNotes
        {
            get
            {
                // Reading this property throws for any source value other than the three listed.
                return ExecutionSource switch
                {
                    ExecutionSources.Invoices => "Wählen Sie aus, welche Vorlagen Sie ausführen möchten und geben Sie das Belegdatum, das Leistungsdatum und den Berechnungsstichtag an, mit dem die Belege generiert werden sollen.",
                    ExecutionSources.AghAccounting => "Geben Sie das Belegdatum und das Leistungsdatum an, mit dem die Belege generiert werden sollen.",
                    ExecutionSources.Leistungen => "Geben Sie das Belegdatum und den Leistungszeitraum an, mit dem die Belege generiert werden sollen.",
                    _ => throw new NotImplementedException()
                };
            }
        }

        public bool IsInvoiceSource => ExecutionSource == ExecutionSources.Invoices;

        public bool IsNotInvoiceSource => !IsInvoiceSource;

        public bool IsLeistungenSource => ExecutionSource == ExecutionSources.Leistungen;

        public Visibility IsInvoiceSourceVisibility => IsInvoiceSource.ToVisibility();
        public Visibility IsNotInvoiceSourceVisibility => IsNotInvoiceSource.ToVisibility();

        public ZeitraumType PerformancePeriod 
        { 
            get => GetValue<ZeitraumType>(); 
            set => SetValue(value); 
        }   
        public DateTime InvoiceDate 
        { 
            get => GetValue<DateTime>(); 
            set => SetValue(value); 
        }  
        public DateTime ReferenceDate 
        { 
            get => GetValue<DateTime>(); 
            set => SetValue(value); 
        }

        public bool UseWholeGroup
        {
            get => GetValue<bool>();
            set => SetValue(value);
        } 
        public bool UseSelectedTemplates 
        { 
            get => GetValue<bool>(); 
            set => SetValue(value); 
        }
        public bool UseNotExecutedTemplates 
        { 
            get => GetValue<bool>(); 
            set => SetValue(value); 
        }

    }
}
