/*
 * Takes over the browser's HTML print request and turns it into a report print. StartPrinting
 * fills the shared report variables with the temporary PDF path, the page HTML and, for an event
 * parameter, its fields. It then has the browser print the page as A4 portrait into that temp
 * file. When the PDF job completes, StartLlPrinting runs on the UI thread and opens a PrintManager
 * with the settings, and AfterPrintExecute deletes the temp file. printCompletedTcs receives the
 * page URL on completion, or the exception if setting up the job fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using evrilix.Reporting;
using DotNetBrowser;
using DotNetBrowser.Handlers;
using DotNetBrowser.Print;
using DotNetBrowser.Print.Handlers;
using DotNetBrowser.Print.Settings;
using Raldero.Components;
using Raldero.Components.Browser;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Printing;

namespace Priletra.life.Controls.Browser
{
    public class RedirectToLlPrintHandler : IHandler<PrintHtmlContentParameters, PrintHtmlContentResponse>
    {
        /// <summary>
        /// The same settings object is changed on every print: its variables are overwritten, and
        /// Design is reset when each job completes.
        /// </summary>
        public readonly BrowserPrintSettings Settings;
        private PrintManager HtmlPrintWindow;
        /// <summary>
        /// Overwritten by each StartPrinting; AfterPrintExecute deletes whatever path it holds at
        /// that moment.
        /// </summary>
        private string TempPdfFile;
        /// <summary>
        /// A task source can complete only once, so the Try methods are used and later outcomes are
        /// ignored.
        /// </summary>
        private readonly TaskCompletionSource<string> printCompletedTcs = new TaskCompletionSource<string>();

        public RedirectToLlPrintHandler(BrowserPrintSettings PrintSettings)
        {
            Settings = PrintSettings;
        }

        public PrintHtmlContentResponse Handle(PrintHtmlContentParameters parameters)
        {
            return StartPrinting(parameters);
        }
        private delegate void StartLlPrintingDelegate(DotNetBrowser.Print.Handlers.PrintHtmlContentParameters parameters);

        private PrintHtmlContentResponse StartPrinting(
            PrintHtmlContentParameters parameters)
        {
            // GetTempFileName creates an empty file and returns its path; the PDF printer writes
            // into that same path.
            TempPdfFile = Path.GetTempFileName();
            Settings.PrintVariables.AddOrUpdate("PdfPfad", new Tuple<object, LlFieldType>(TempPdfFile, LlFieldType.Char));
            Settings.PrintVariables.AddOrUpdate("HtmlText", new Tuple<object, LlFieldType> (parameters.Browser.MainFrame.Html, LlFieldType.Html));

            // Event fields are added only when PrintParameter is an EmawEreignis; otherwise the
            // report gets just the PDF path and HTML.
            if (Settings.PrintParameter is EmawEreignis)
            {
                var P = (Settings.PrintParameter as EmawEreignis);
                Settings.PrintVariables.AddOrUpdate("Ereignis.Bezeichnung", new Tuple<object, LlFieldType>(P.Bezeichnung, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Ereignis.Art", new Tuple<object, LlFieldType>(P.EreignisArt, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Ereignis.Datum", new Tuple<object, LlFieldType>(P.EreignisDatum, LlFieldType.DateTime));
                Settings.PrintVariables.AddOrUpdate("Ereignis.Id", new Tuple<object, LlFieldType>(P.EreignisCoSachId, LlFieldType.Number));
                Settings.PrintVariables.AddOrUpdate("Bemerkung", new Tuple<object, LlFieldType>(P.Bemerkungen, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Bezug.Bezeichnung", new Tuple<object, LlFieldType>(P.Bezug, LlFieldType.Number));
                Settings.PrintVariables.AddOrUpdate("Bezug.Id", new Tuple<object, LlFieldType>(P.BezugCoSachId, LlFieldType.Number));
                Settings.PrintVariables.AddOrUpdate("Bezug.Nr", new Tuple<object, LlFieldType>(P.BezugNr, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Kunde.EmawId", new Tuple<object, LlFieldType>(P.KundeCoSachId, LlFieldType.Number));
                Settings.PrintVariables.AddOrUpdate("Kunde.Kundennummer", new Tuple<object, LlFieldType>(P.KundenNr, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Kunde.Name", new Tuple<object, LlFieldType>(P.TeilnehmerName, LlFieldType.String));
                
                Settings.PrintVariables.AddOrUpdate("Maßnahme.Bezeichnung", new Tuple<object, LlFieldType>(P.MassnahmeName, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("Maßnahme.EmawId", new Tuple<object, LlFieldType>(P.MassnahmeCoSachId, LlFieldType.Number));
                Settings.PrintVariables.AddOrUpdate("FehlerBA", new Tuple<object, LlFieldType>(P.FehlerBA, LlFieldType.String));
                
                Settings.PrintVariables.AddOrUpdate("Teilverfahren", new Tuple<object, LlFieldType>(P.MassnahmeNrVZ, LlFieldType.String));
                Settings.PrintVariables.AddOrUpdate("EmawVersion", new Tuple<object, LlFieldType>(P.EmawVersion, LlFieldType.String));
            }

           

            try
            {
                var printer = parameters.Printers.Pdf;
                var job = printer.PrintJob;

                job.Settings.Apply(s =>
                {
                    var capabilities = printer.Capabilities.PaperSizes;
                    // First throws if no paper size name contains "A4". An exception that reaches
                    // the catch below faults the task source and is rethrown.
                    s.PaperSize = capabilities.First(size => size.Name.Contains("A4"));
                    s.Orientation = Orientation.Portrait;
                    s.PrintingBackgroundsEnabled = false;
                    // With UnitToPoints, 20 becomes 20 / 25.4 * 72 ≈ 56.7, rounded to 57 points,
                    // and 25 becomes ≈ 70.9, rounded to 71.
                    s.PageMargins = new PageMargins(
                        UnitToPoints(20, LlUnits.Millimeter_1_10),
                        UnitToPoints(20, LlUnits.Millimeter_1_10),
                        UnitToPoints(25, LlUnits.Millimeter_1_10),
                        UnitToPoints(20, LlUnits.Millimeter_1_10));
                    s.PrintingHeaderFooterEnabled = false;
                    s.PdfFilePath = TempPdfFile;
                });

                var url = parameters.Browser.Url;

                // Runs once the PDF has been written. Keyboard state and the print window are
                // handled through the dispatcher, and holding either Ctrl key at that moment
                // switches the report into design mode.
                job.PrintCompleted += (sender, args) =>
                {
                    App.Dispatcher.Invoke(() =>
                    {
                        Settings.Design = System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.LeftCtrl) == System.Windows.Input.KeyStates.Down || System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.RightCtrl) == System.Windows.Input.KeyStates.Down; 

                        StartLlPrinting();
                    });
                    printCompletedTcs.TrySetResult(url);
                };

                // Tells the browser to send the page to the PDF printer configured above.
                return PrintHtmlContentResponse.Print(printer);
            }
            catch (Exception ex)
            {
                printCompletedTcs.TrySetException(ex);
                throw;
            }
        }

        /// <summary>
        /// Converts to points at 72 per inch, with Math.Round's default midpoint-to-even rounding.
        /// For example, Inch_1_100 with value 2 gives 144. Unknown units throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static int UnitToPoints(double value, LlUnits unit)
        {
            switch (unit)
            {
                case LlUnits.Millimeter_1_1000:
                    return (int)Math.Round(value / 100 / 25.4 * 72, 0);
                case LlUnits.Millimeter_1_100:
                    return (int)Math.Round(value / 10 / 25.4 * 72, 0);
                case LlUnits.Millimeter_1_10:
                    return (int)Math.Round(value / 25.4 * 72, 0);
                case LlUnits.Inch_1_100:
                    return (int)Math.Round(value * 72, 0);
                case LlUnits.Inch_1_1000:
                    return (int)Math.Round(value / 10 * 72, 0);
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
            }
        }

        /// <summary>
        /// Passes every print option from Settings to PrintManager, sets the static
        /// PrintCallerPage, and subscribes to AfterPrintExecute before starting, so cleanup runs
        /// when printing ends.
        /// </summary>
        private void StartLlPrinting()
        {
            object obj = new object();
            HtmlPrintWindow =
                new PrintManager(obj, this.Settings.PrintDocument, this.Settings.PrintVariables, this.Settings.Preview,
                    this.Settings.Design, this.Settings.IsExport, this.Settings.AllowPDFA,  this.Settings.SaveFile, this.Settings.ForcePDFA, false) { Owner = this.Settings.OwnerWindow };


         PrintManager.PrintCallerPage = this.Settings.PrintCallerPage;
         HtmlPrintWindow.AfterPrintExecute += AfterPrintExecute;

            HtmlPrintWindow.ExecuteAsync();
        }

        /// <summary>
        /// Drops the window reference and deletes the temp PDF; a failed delete is ignored.
        /// </summary>
        private void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            HtmlPrintWindow = null;
            try
            {
                System.IO.File.Delete(TempPdfFile);
            }
            catch
            {
            }
        }
    }
}
