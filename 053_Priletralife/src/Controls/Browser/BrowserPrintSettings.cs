/*
 * Holds the options for one browser print or export request as public mutable fields, with no
 * logic of its own. Preview and AllowPDFA start true and the other flags start false.
 */
using DevExpress.Mvvm.Native;
using prize.UI.XPF;
using Priletra.life.Components;
using Priletra.life.Controls.Browser.Reporting;
using Priletra.life.Controls.Browser.ViewModel;
using Priletra.life.Printing;
using Ql.Base.Utilities;
using Ql.Emaw.Reporting;
using QL.life;
using Ql.life.Reporting;
using Raldero.Types;
using Raldero.Types.Enums;
using Ql.Utilities;
using System.Collections.Generic;
using System.Printing;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using PrintDialog = System.Windows.Controls.PrintDialog;
using Ql.Hypermedia;
using QL.life.Controls.Browser;
using Ql.life.Controls.Browser;

namespace Priletra.life.Controls.Browser
{
    public class BrowserPrintSettings
    {
        public object PrintParameter { get; set; }
        public PrintDocument PrintDocument;
        public BasePage PrintCallerPage;
        public bool Design;
        public bool Preview = true;
        public bool IsExport;
        public bool ForcePDFA;
        public bool PrintingAllowed;

        public bool AllowPDFA = true;

        /// <summary>
        /// The reference cannot be replaced, but callers can add and remove entries; it starts
        /// empty.
        /// </summary>
        public readonly Dictionary<string, object> PrintVariables = new();

        public bool SaveFile;

        /// <summary>
        /// Internal, so only code in this assembly can set it; it stays null unless assigned.
        /// </summary>
        internal Window OwnerWindow;
    }
}
