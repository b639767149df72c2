/*
 * Backs the participant-inquiry wizard: it holds the inputs (selected person record, reference
 * number, birth date, month-only flag), the returned output message and a list of coloured notes.
 * Setters raise change notifications, and TnData also announces the read-only properties derived
 * from it. Printing becomes possible once TransaktionFile is set. The print command renders that
 * stored file to HTML in a headless browser and passes it to a print handler that opens a preview.
 * When the test environment is enabled, the birth date is also copied to a static on the wizard
 * class.
 */
using Microsoft.Web.WebView2.WinForms;
using Priletra.life.Model.Entities;
using Priletra.life.Resources;
using Raldero.bamf.inge;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using Raldero.Components;
using Raldero.Components.Browser;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.TypedDataGrid;
using Raldero.Components.UI;
using Raldero.Components.Wizard;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Reporting;
using Priletra.life.ServiceReference1;
using Priletra.Resources;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using static Priletra.life.MitgliederPage;
using Page = System.Windows.Controls.Page;

namespace Priletra.life
{
    public class TeilnehmerAuskunftWizardViewModel : ViewModelBase
    {
        #region fields
        private AutoLoadPerson _TnData;
        private bool _IsSpecificTn;
        private bool _BirthdayIsMonth;
        private string _Aktenzeichen;
        private DateTime? _Geburtsdatum;
        private Raldero.bamf.inge.OutputMessages.TeilnehmerAuskunft _OutputMessage;
        /// <summary>
        /// Each note pairs its text with the brush used to draw it. HasHinweise, HinweiseVisibility
        /// and HinweiseCaption are computed from this collection on every read.
        /// </summary>
        private readonly ObservableCollection<Tuple<string,Brush>> _Hinweise = new ObservableCollection<Tuple<string, Brush>>();
        /// <summary>
        /// Used as the owner window of the print preview.
        /// </summary>
        internal TeilnehmerAuskunftWizard Parent;
        /// <summary>
        /// The stored transaction that the print command renders. While it is null,
        /// PrintCommandCanExecute returns false.
        /// </summary>
        internal DirectoryEntryFile TransaktionFile;
        private Visibility _PrintButtonVisibility = Visibility.Collapsed;
        /// <summary>
        /// The parameter is cast to UIElement, so the binding must pass a UI element; any other
        /// non-null type throws InvalidCastException.
        /// </summary>
        public RelayCommand ScreenshotCommand { get; set; } = new RelayCommand(UiElement => MainModule.CopyScreenshotToClipboard((UIElement)UiElement));
        #endregion fields

        public TeilnehmerAuskunftWizardViewModel()
        {
            // The command is built here because it refers to instance methods, which a property
            // initializer cannot reference.
            PrintCommand = new RelayCommand(PrintCommandExecuted, PrintCommandCanExecute);
        }

        public Visibility PrintButtonVisibility
        {
            get => _PrintButtonVisibility;
            set
            {
                _PrintButtonVisibility = value;
                Changed(nameof(PrintButtonVisibility));
            }
        }

        public RelayCommand PrintCommand { get; private set; }

        private bool PrintCommandCanExecute(Object obj) => TransaktionFile != null;

        /// <summary>
        /// Renders the stored transaction as HTML using the message version that matches the
        /// selected environment, so test and live records use their own version; code tokens are
        /// then replaced by their code-list texts.
        /// </summary>
        private string GetHtmlCode(MemoryStream Stream)
        {
            var HistoryType = Raldero.bamf.inge.Version.GetVersion<Raldero.bamf.inge.InputMessages.TeilnehmerAuskunft>(App.ClientDbSettings.EnableBamfTestEnvironment);
            var Html = IngeHtmlHelper.GenerateHtmlCode(Stream, BamfDatentypen.Teilnehmerauskunft, HistoryType.Version);
            KursmeldungenPage.ReplaceCodeTokens(ref Html, HistoryType.Version);
            return Html;
        }

        /// <summary>
        /// Being async void, this returns to the command at the first await. Any later exception is
        /// not seen by the caller and surfaces on the synchronization context.
        /// </summary>
        private async void PrintCommandExecuted(Object obj)
        {
            var cwv2 = await BrowserProvider.CreateHeadlessBrowserAsync();
            var helper = new Controls.Browser.LlPrintHandler(new Controls.Browser.PrintSettings()
            {
                PrintDocument = PrintDocument.PU103_Teilnehmerliste,
                DefaultPdfFormat = App.ClientDbSettings.DefaultPdfFormat,
                Preview = true,
                PrintCallerPage = MainWindow.CurrentPage,
                OwnerWindow = Parent,
            });
            // The file is turned into a stream and rendered to an HTML string by GetHtmlCode. It
            // is loaded into the same CoreWebView2 that StartPrinting then receives.
            cwv2.CoreWebView2.NavigateToString(GetHtmlCode(TransaktionFile.ToStream(true, false, true)));
            helper.StartPrinting(cwv2.CoreWebView2);
        }

        #region properties
        public Raldero.Components.Wizard.Wizard ParentWizard { get; set; }

        public TeilnehmerAuskunftWizardModi Modus { get; set; }

        public TeilnehmerAuskunftWizardOptionen Optionen { get; set; }

        /// <summary>
        /// HasTnVisibility and TnName are derived from TnData, so they are announced here as well.
        /// </summary>
        public AutoLoadPerson TnData
        {
            get => this._TnData;
            set
            {
                this._TnData = value;
                Changed(nameof(TnData));
                Changed(nameof(HasTnVisibility));
                Changed(nameof(TnName));
            }
        }

        public bool IsSpecificTn
        {
            get => _IsSpecificTn;
            set
            {
                _IsSpecificTn = value;
                Changed(nameof(IsSpecificTn));
            }
        }

        /// <summary>
        /// This is null when there is no record or no participant data; otherwise the name is
        /// formatted first name before last name.
        /// </summary>
        public string TnName => TnData != null && TnData.TeilnehmerData != null ? TnData.TeilnehmerData.Name.ToString(NameType.NameFormat.VornameNachname) : null;

        /// <summary>
        /// Both a null TnData and a null TeilnehmerData give false, which ToVisibility maps to a
        /// non-visible state.
        /// </summary>
        public Visibility HasTnVisibility => (TnData?.TeilnehmerData != null).ToVisibility();

        public bool BirthdayIsMonth
        {
            get => this._BirthdayIsMonth;
            set
            {
                this._BirthdayIsMonth = value;
                this.Changed(nameof(BirthdayIsMonth));
            }
        }

        public string Aktenzeichen
        {
            get => this._Aktenzeichen;
            set
            {
                this._Aktenzeichen = value;
                this.Changed(nameof(Aktenzeichen));
            }
        }

        public DateTime? Geburtsdatum
        {
            get => this._Geburtsdatum;
            set
            {
                this._Geburtsdatum = value;
                Changed(nameof(Geburtsdatum));
                // The copy goes to a static member of the wizard class, so it is shared beyond
                // this instance. Setting null in the test environment also stores null there.
                if (App.ClientDbSettings.EnableBamfTestEnvironment)
                    TeilnehmerAuskunftWizard.TestGeburtsdatum = value;
            }
        }

        public ObservableCollection<Tuple<string,Brush>> Hinweise => this._Hinweise;

        public bool HasHinweise => this._Hinweise.Any();

        public Visibility HinweiseVisibility => this.HasHinweise.ToVisibility();

        public string HinweiseCaption
        {
            get
            {
                // Exactly one note gives the singular "Hinweis"; zero or two and more give
                // "Hinweise".
                return _Hinweise.Count != 1 ? "Hinweise" : "Hinweis";
            }
        }

        public Raldero.bamf.inge.OutputMessages.TeilnehmerAuskunft OutputMessage
        {
            get => this._OutputMessage;
            set
            {
                _OutputMessage = value;
                // The property name is a string literal here, so renaming the property also
                // requires changing this string.
                Changed("OutputMessage");
            }
        }

        public bool CreateNewTn { get; set; }

        public bool IgnoreNotSupported { get; set; }

        protected override bool ChangeTrackingEnabled { get { return false; } }

        #endregion properties
    }
}
