/*
 * Groups three print-definition options as plain public fields with no behaviour.
 */
using System.Drawing.Printing;

namespace Priletra.life.Printing
{
    public class PrintDefinitionSettings
    {
        public bool ShowReportSubIdOption;
        public string ReportSubIdAlias;
        public string AlternativePrintHeaderText;
    }
}
