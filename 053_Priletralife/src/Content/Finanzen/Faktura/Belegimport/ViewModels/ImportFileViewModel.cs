/*
 * Presents one file of the import list as a row with commands. The constructor takes the display
 * name from the model's source path and starts with a checking status. Callers then report
 * progress through SetStatusLoaded or SetStatusError and fill Exception, Report and InvoiceAction.
 * Read-only properties turn the parsed invoice's profile, version, format, number, date and sum
 * into display values, and ResolveReadOnlyProperties announces them once the data is in.
 * ActionCommand sends the strings Error, Ignore, Report and Invoice to a message box, to the
 * ignore toggle (which makes the parent revalidate) or to a browser window.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Schema;
using DevExpress.Mvvm.Native;
using Priletra.life.Controls.Browser.Views;
using Priletra.life.Controls.WebView2.ViewModels;
using Priletra.life.Managers.Invoicing;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Components.Windows;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;

public class ImportFileViewModel : ViewModelBase
{
    /// <summary>
    /// Parsed invoice data behind this row; the display properties read its inv, Profile, Version
    /// and Format members.
    /// </summary>
    internal readonly InvoiceModel Source;
    /// <summary>
    /// Profiles that SetStatusLoaded accepts; a profile outside this list, such as Unknown,
    /// XRechnung1 or EReporting, gives the invalid-profile status.
    /// </summary>
    private static Profile[] ValidProfiles = {
        s2industries.ZUGFeRD.Profile.Minimum,
        s2industries.ZUGFeRD.Profile.XRechnung,
        s2industries.ZUGFeRD.Profile.Comfort,
        s2industries.ZUGFeRD.Profile.Extended,
        s2industries.ZUGFeRD.Profile.BasicWL,
        s2industries.ZUGFeRD.Profile.Basic
    };
    /// <summary>
    /// Names announced by ResolveReadOnlyProperties; computed ones such as Profile, InvoiceNo or
    /// IsReadable are listed because no setter raises notifications for them.
    /// </summary>
    private static string[] ReadOnlyPropertyNames = {
        nameof(Profile), nameof(Status), nameof(Version), nameof(Format), nameof(InvoiceDate), nameof(Name), nameof(UserSetIgnore), nameof(HasFileError),
        nameof(Exception), nameof(InvoiceNo), nameof(InvoiceSum), nameof(Report), nameof(InvoiceAction),
        nameof(IsReadable)
    };

    public ImportFileViewModel(ProcessImportFilesViewModel parent, InvoiceModel model)
    {
        Parent = parent;
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        // FileInfo throws on a null or empty path, so model.SourceName must hold a file path.
        File = new FileInfo(model.SourceName);
        Name = File.Name;
        Source = model;
        Status = "wird geprüft...";
    }
    public ProcessImportFilesViewModel Parent
    {
        get => base.GetValue<ProcessImportFilesViewModel>();
        set => base.SetValue<ProcessImportFilesViewModel>(value);
    }

    /// <summary>
    /// Enables each action only when its data exists. Ignore also needs the invoice to be readable,
    /// so a file with an error but no parsed sum, number or date cannot be ignored. Any other
    /// argument throws, so the view may pass only these four strings.
    /// </summary>
    private bool ActionCommandCanExecute(string arg)
    {
        return arg switch
        {
            "Error" => this.Exception != null,
            "Ignore" => this.Exception != null && this.IsReadable,
            "Report" => this.Report != null,
            "Invoice" => this.InvoiceAction != null,
            _ => throw new ArgumentOutOfRangeException(nameof(arg), arg, null)
        };
    }

    private void ActionCommandExecuted(string arg)
    {
        switch (arg)
        {
            case "Error":
                this.ShowExceptionMessage();
                break;
            case "Report":
                this.ShowReport();
                break;
            case "Invoice":
                this.ShowInvoice();
                break;
            case "Ignore":
                this.ToggleIgnoreError();
                break;
        }
    }

    /// <summary>
    /// Flips UserSetIgnore; its setter callback makes the parent update validation and re-announces
    /// Status with or without the ignored suffix.
    /// </summary>
    private void ToggleIgnoreError()
    {
        if (this.Exception == null && !this.IsReadable)
            throw new InvalidOperationException();
        this.UserSetIgnore = !this.UserSetIgnore;
    }

    /// <summary>
    /// Awaits InvoiceAction for the string the browser dialog opens as its address, titled with the
    /// invoice number.
    /// </summary>
    private async void ShowInvoice()
    {
        System.ArgumentNullException.ThrowIfNull(this.InvoiceAction, "InvoiceAction");
        this.ShowBrowserDialog(await this.InvoiceAction(), "Sichtkopie Rechnung " + this.InvoiceNo, true);
    }

    /// <summary>
    /// Packs the HTML report into a data URL so the browser page can show it without a file.
    /// </summary>
    private void ShowReport()
    {
        System.ArgumentNullException.ThrowIfNull(this.Report, "Report");
        this.ShowBrowserDialog(this.CreateDataUrl(this.Report), "Prüfbericht Rechnung " + this.InvoiceNo, true);
    }

    /// <summary>
    /// Encodes the text in the named charset, then Base64; for example &lt;p&gt;a&lt;/p&gt; becomes
    /// data:text/html;base64,PHA+YTwvcD4=. An unknown charset name makes GetEncoding throw.
    /// </summary>
    private string CreateDataUrl(string HtmlText, string CharSet = "utf-8")
    {
        var encoding = System.Text.Encoding.GetEncoding(CharSet);
        return "data:text/html;base64," + Convert.ToBase64String(encoding.GetBytes(HtmlText));
    }

    /// <summary>
    /// Opens a non-modal themed window, owned by the main window, that hosts BrowserPage with the
    /// given address. Its width is 1200 or the primary screen width, whichever is smaller.
    /// </summary>
    private void ShowBrowserDialog(string dataUrl, string Title, bool UseTheming)
    {
        (new ThemedWindow(Title, new PageDialogWrapperControl(typeof (BrowserPage),
            new object[] {dataUrl, false, UseTheming}, Title, false, true))
        {
            Owner = MainModule.GetMainWindow(),
            Width = Math.Min(SystemParameters.FullPrimaryScreenWidth, 1200.0)
        }).Show();
    }

    /// <summary>
    /// Shows the error text in an HTML-formatted dialog and hands the exception itself to the
    /// dialog for the further analysis the text mentions.
    /// </summary>
    private void ShowExceptionMessage()
    {
        System.ArgumentNullException.ThrowIfNull(this.Exception, "Exception");
        Msg.Show("Import", "Fehler bei Dateianalyse",
            "Die Datei kann nicht importiert werden.<br/>Es trat folgender Fehler auf:<br/><br/>" + this.Exception.Message +
            "<br/><br/>Die Fehleranalyse enthält weitere Informationen dazu.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK,
            this.Exception);
    }

    public RelayCommand<string> ActionCommand { get; set; }

    /// <summary>
    /// Checks the profile first, then the invoice number. For example, a Basic invoice with a blank
    /// number reads nicht lesbar, and one numbered RE-1 awaits validation. Source.inv must be
    /// non-null whenever the profile is valid.
    /// </summary>
    public void SetStatusLoaded() =>
        Status = !ValidProfiles.Contains(Source.Profile)
            ? "ungültiges Profil"
            : string.IsNullOrWhiteSpace(Source.inv.InvoiceNo)
                ? "nicht lesbar"
                : "Validierung erwartet...";

    public void SetStatusError()
    {
        Status = "Fehler";
    }

    /// <summary>
    /// Empty while no invoice is parsed; Comfort and Extended show under EN 16931 labels, and an
    /// unlisted enum value throws when the property is read.
    /// </summary>
    public string Profile =>
        Source.inv == null
            ? ""
            : Source.Profile switch
            {
                s2industries.ZUGFeRD.Profile.Unknown => "unbekannt",
                s2industries.ZUGFeRD.Profile.Basic => "Basic",
                s2industries.ZUGFeRD.Profile.Comfort => "EN 16931",
                s2industries.ZUGFeRD.Profile.Extended => "EN 16931 (erweitert)",
                s2industries.ZUGFeRD.Profile.Minimum => "Minimum",
                s2industries.ZUGFeRD.Profile.BasicWL => "Basis WL",
                s2industries.ZUGFeRD.Profile.XRechnung => "XRechnung",
                s2industries.ZUGFeRD.Profile.XRechnung1 => "XRechnung Version 1",
                s2industries.ZUGFeRD.Profile.EReporting => "E-Reporting (Frankreich)",
                _ => throw new ArgumentOutOfRangeException(nameof(Profile), Source.Profile, null)
            };

    /// <summary>
    /// Like Profile, an unlisted version or format value throws on read.
    /// </summary>
    public string Version =>
        Source.inv == null
            ? ""
            : Source.Version switch
            {
                ZUGFeRDVersion.Version1 => "1.x",
                ZUGFeRDVersion.Version20 => "2.0",
                ZUGFeRDVersion.Version23 => "2.3",
                _ => throw new ArgumentOutOfRangeException(nameof(Version), Source.Version, null)
            };

    public string Format =>
        Source.inv == null
            ? ""
            : Source.Format switch
            {
                ZUGFeRDFormats.CII => "CII",
                ZUGFeRDFormats.UBL => "UBL",
                _ => throw new ArgumentOutOfRangeException(nameof(Format), Source.Format, null)
            };

    /// <summary>
    /// Stored text plus an ignored suffix added on read, so Fehler shows as Fehler (ignoriert).
    /// OnUserSetIgnoreChanged must therefore raise Status itself.
    /// </summary>
    public string Status
    {
        get => this.GetValue<string>() + (this.UserSetIgnore ? " (ignoriert)": "");
        set => this.SetValue<string>(value);
    }

    public string Name { get; private set; }

    public FileInfo File { get; private set; }

    public bool HasImported
    {
        get => base.GetValue<bool>();
        set => base.SetValue<bool>(value);
    }

    public bool UserSetIgnore
    {
        get => base.GetValue<bool>();
        // Passes OnUserSetIgnoreChanged to SetValue as the change callback.
        set => base.SetValue<bool>(value, new Action(this.OnUserSetIgnoreChanged));
    }

    /// <summary>
    /// Relies on Parent, which the constructor sets.
    /// </summary>
    private void OnUserSetIgnoreChanged()
    {
        this.Parent.UpdateValidationProcess();
        this.Changed("Status");
    }


    public Exception Exception
    {
        get => base.GetValue<Exception>();
        set => base.SetValue<Exception>(value);
    }

    /// <summary>
    /// These three values are null when Source or its parsed inv is missing.
    /// </summary>
    public decimal? InvoiceSum => this.Source?.inv?.GrandTotalAmount;

    public string InvoiceNo => this.Source?.inv?.InvoiceNo;

    public DateTime? InvoiceDate => this.Source?.inv?.InvoiceDate;

    public bool HasFileError => this.Exception != null;

    protected override bool ChangeTrackingEnabled => false;

    public string Report
    {
        get => base.GetValue<string>();
        set => base.SetValue<string>(value);
    }

    public Func<Task<string>> InvoiceAction
    {
        get => base.GetValue<Func<Task<string>>>();
        set => base.SetValue<Func<Task<string>>>(value);
    }

    /// <summary>
    /// Readable only when sum, number and date were all parsed; this gates the Ignore action.
    /// </summary>
    public bool IsReadable => this.InvoiceSum.HasValue && this.InvoiceNo != null && this.InvoiceDate.HasValue;

    /// <summary>
    /// Raises a change notification for each listed name, so bindings re-read the computed values
    /// after the invoice data has been filled in.
    /// </summary>
    public void ResolveReadOnlyProperties() => ReadOnlyPropertyNames?.ForEach(this.Changed);
}
