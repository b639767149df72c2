/*
 * Drives a wizard page that loads e-invoice files, has each one validated and then books the
 * accepted ones as receipts. On arrival from the selection page, every chosen file gets a row view
 * model and is read on a scheduler with concurrency level 1. Reading takes the embedded XML out of
 * a PDF, parses it, sends it to a validation service and checks the document type, and any failure
 * is kept on the row instead of failing the task. A forward move inside the step is held back and
 * starts the import instead: one receipt per eligible row, queued on a fresh single-worker
 * scheduler, which finds or creates the seller contact, saves the receipt and stores the original
 * file in the document library. IsProcessing is set at each start and cleared by a task queued
 * last, and it gates navigation and the AllowProcess and AllowBack flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Raldero.connect.core.Clients;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Invoicing;
using Priletra.life.Resources;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Wizard;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Threading;
using Rechnungen = Priletra.life.data.EntityClasses.Rechnungen;
using Rechnungspositionen = Priletra.life.data.EntityClasses.Rechnungspositionen;
using AdressenType = Priletra.life.data.ValueTypeClasses.AdressenType;
using FirmennameType = Priletra.life.data.ValueTypeClasses.FirmennameType;
using ZeitraumType = Priletra.life.data.ValueTypeClasses.ZeitraumType;
using BankkontoType = Priletra.life.data.ValueTypeClasses.BankkontoType;


namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;

public partial class ProcessImportFilesViewModel : WizardPageViewModelBase<BelegimportWizardViewModel>
{
    public ProcessImportFilesViewModel()
    {
        // Starts as busy, so AllowProcess is false and a forward move only shows the wait message
        // until the first load run clears the flag.
        IsProcessing = true;
        ProcessCommand = new RelayCommand<string>(ProcessCommandExecuted);
    }

    /// <summary>
    /// Token of the current load or import run; each new run cancels the previous one and replaces
    /// it. Cancelling only stops queued tasks that have not started yet, since LoadFile and
    /// ImportInvoice never read the token.
    /// </summary>
    private CancellationTokenSource CancellationTokenSource;

    public override void NavigatingFrom(NavigatingEventArgs e)
    {
        // Only a move to another page of the same step, other than the finish page, is
        // intercepted. It is cancelled and turned into the import, so the user must move forward
        // again once the import is done, and that move reaches FinishPage through StartImportData.
        if (e.Data.SelectionFlags.HasFlag(WizardPageSelectionFlags.SameStep) &&
            e.Data.NewSelectedPage.Name != "FinishPage")
        {
            e.Cancel = true;
            if (IsProcessing)
            {
                Msg.Show("Import", "Vorgang nicht abgeschlossen", "Warten Sie, bis alle Dateien analysiert wurden, bevor Sie fortfahren.");
                return;
            }

            // All is true on an empty list, so this error also shows when there are no files at
            // all. Otherwise it fires when every file has an error that the user has not set to
            // ignore.
            if (ImportFiles.All(x => x.HasFileError && !x.UserSetIgnore))
            {
                Msg.Show("Import", "Prozess nicht möglich", "Es sind keine E-Rechnungen für den Import qualifiziert.<br/><br/>Der Vorgang wird abgebrochen.", icon: MsgIcons.Error);
                return;
            }

            StartImportData();

        }
    }

    public RelayCommand<string> ProcessCommand { get; }

    private void ProcessCommandExecuted(string actionName)
    {

    }

    public List<ImportFileViewModel> ImportFiles
    {
        get => GetValue<List<ImportFileViewModel>>();
        private set => SetValue(value);
    }

    public bool HasReadableFileError
    {
        get => GetValue<bool>();
        private set => SetValue(value);
    }

    public bool HasFileError
    {
        get => GetValue<bool>();
        private set => SetValue(value);
    }

    public bool IsProcessing
    {
        get => GetValue<bool>();
        // The change callback re-raises AllowProcess and AllowBack, which are computed from this
        // flag.
        private set => SetValue(value, IsProcessingChanged);
    }

    private void IsProcessingChanged()
    {
        UpdateValidationProcess();
    }

    /// <summary>
    /// The two flags have no backing value, so these notifications must be raised again whenever an
    /// input they read changes, including the rows' error and ignore flags.
    /// </summary>
    public void UpdateValidationProcess()
    {
        Changed(nameof(AllowProcess));
        Changed(nameof(AllowBack));
    }

    public bool AllowProcess
    {
        get
        {
            if (IsProcessing) return false;
            // A row counts when it has no error or its error is set to be ignored; an empty list
            // yields false.
            return ImportFiles.Any(x => !x.HasFileError || x.UserSetIgnore);
        }
    }

    public bool AllowBack
    {
        get
        {
            return !IsProcessing;
        }
    }

    public override void NavigatedTo(NavigationEventArgs e)
    {
        // Rows are rebuilt and reloaded only when arriving from the selection page, so returning
        // from a later page keeps the rows and their results.
        if (PreviousData is SelectProcessViewModel)
        {
            ImportFiles = WizardViewModel.ImportInvoices.Select(x => new ImportFileViewModel(this, x)).ToList();
            StartImportFiles();

        }
    }

    private void StartImportFiles()
    {
        // The earlier run's token is cancelled first. A new scheduler with concurrency level 1
        // then runs the loads one at a time.
        if (CancellationTokenSource != null) CancelImportFiles();
        IsProcessing = true;
        CancellationTokenSource = new CancellationTokenSource();
        tm = new LimitedConcurrencyLevelTaskScheduler(1);
        TaskFactory f = new TaskFactory(tm);
        foreach (var importFile in ImportFiles)
        {
            // Each load gets its row as task state, and FileLoaded runs as its continuation.
            f.StartNew(LoadFile, importFile, CancellationTokenSource.Token).ContinueWith(FileLoaded);
        }
        // Queued last on the same single-worker scheduler to clear IsProcessing.
        f.StartNew(AllFilesLoaded);
    }

    private void StartImportData()
    {
        if (CancellationTokenSource != null) CancelImportFiles();
        // && binds tighter than ||. The filter takes rows that are neither imported nor in error,
        // plus every row with UserSetIgnore set, whatever its other two flags are.
        var invoices = ImportFiles.Where(x=>!x.HasImported && !x.HasFileError || x.UserSetIgnore).ToArray();

        // With nothing left, for example after a completed import, the wizard moves on to
        // FinishPage directly.
        if (invoices.Any())
        {
            IsProcessing = true;
            CancellationTokenSource = new CancellationTokenSource();
            tm = new LimitedConcurrencyLevelTaskScheduler(1);
            TaskFactory f = new TaskFactory(tm);
            foreach (var importInvoice in invoices)
            {
                // The row is passed as task state, and InvoiceImported reads it back from there
                // when the import faults.
                f.StartNew(ImportInvoice, importInvoice, CancellationTokenSource.Token).ContinueWith(InvoiceImported);
            }
            f.StartNew(AllInvoicesImported);
        }
        else
        {
            WizardViewModel.NavigationController.NavigateToPage("FinishPage", null);
        }
    }

    /// <summary>
    /// Builds one receipt from the parsed invoice in a fresh data context and saves it, asking the
    /// user when the save fails. It returns the row on success or after Ignore; a thrown exception
    /// faults the task for InvoiceImported.
    /// </summary>
    private ImportFileViewModel ImportInvoice(object arg)
    {
        ImportFileViewModel importFile = (ImportFileViewModel)arg;
        var inv = importFile.Source.inv;
        importFile.Status = "wird importiert...";
        importFile.Source.SourceXml.Seek(0, SeekOrigin.Begin);

        using (QlDataContext dc = ConnectionManager.NewDataContext())
        {
            // Looks up or prepares the seller's address in the same context, so a newly created
            // contact is written together with the receipt by SaveChanges below.
            var addr = FindOrCreateAddress(dc, inv.Seller,
                inv.SellerContact, inv.SellerElectronicAddress, inv.SellerTaxRegistration, inv.SellerReferenceNo, inv.CreditorBankAccounts, inv.PaymentMeans.SEPACreditorIdentifier);


            // Any document type other than invoice or cancellation throws here, and so does a
            // missing payment condition. Gross and net default to 0 when absent, so a grand total
            // of 119 with 19 tax gives 119 and 100. Only the DirectDebit code takes the
            // debtor-account branch, whose First() throws on an empty list; every other code uses
            // the first creditor account or leaves the fields null. SingleOrDefault throws when
            // the seller lists one tax scheme twice. The footer keeps the whole XML, because
            // ToArray ignores the stream position.
            var newRe = new Rechnungen()
            {
                MandantID = IdentityManager.ClientId,
                KreditorAdresseID = MainModule.ActMandant.KA.ID,
                DebitorAdresse = addr,
                Art = inv.Type switch
                {
                    InvoiceType.Invoice => (int)Raldero.Types.Enums.RechnungArten.Re,
                    InvoiceType.Cancellation => (int)Raldero.Types.Enums.RechnungArten.St,
                    _ => throw new ArgumentOutOfRangeException(nameof(inv.Type), $"Der Belegtyp {inv.Type} wird nicht unterstützt."),
                },
                Titel = inv.Type switch
                {
                    InvoiceType.Invoice => $"Eingangsrechnung Nr. {importFile.InvoiceNo}",
                    InvoiceType.Cancellation => $"Stornorechnung Nr. {importFile.InvoiceNo}",
                    _ => throw new ArgumentOutOfRangeException(nameof(inv.Type), $"Der Belegtyp {inv.Type} wird nicht unterstützt."),
                },
                DatumRe = importFile.InvoiceDate,
                ReNr = AsyncHelper.RunSync(async () => await InvoiceManager.Instance.GetNextReceiptNo(RechnungArten.Re)),
                Bezeichnung = $"Import-Re Nr. {importFile.InvoiceNo}",
                Anschrift = ConvertTradePartyAnschrift(inv.Seller),
                Firmenname = new FirmennameType() { Name1 = inv.Seller.Name, Name2 = inv.Seller.ContactName },
                Fälligkeitsdatum = inv.GetTradePaymentTerms().FirstOrDefault()?.DueDate,
                GesamtbetragBrutto = inv.GrandTotalAmount ?? 0,
                GesamtbetragNetto = (inv.GrandTotalAmount ?? 0) - (inv.TaxTotalAmount ?? 0),
                Kalkulationsmodus = 0,
                KontextArt = null,
                Leistungszeitraum = new ZeitraumType { Von = inv.BillingPeriodStart, Bis = inv.BillingPeriodEnd },
                LsKonto = inv.PaymentMeans.TypeCode != PaymentMeansTypeCodes.DirectDebit ? new BankkontoType()
                {
                    IBAN = inv.CreditorBankAccounts.FirstOrDefault()?.IBAN,
                    SWIFT = inv.CreditorBankAccounts.FirstOrDefault()?.BIC,
                    Bankleitzahl = inv.CreditorBankAccounts.FirstOrDefault()?.Bankleitzahl,
                    Institut = inv.CreditorBankAccounts.FirstOrDefault()?.BankName,
                    Nummer = inv.CreditorBankAccounts.FirstOrDefault()?.ID,
                    SepaLastschriftmandat = false
                } : new BankkontoType()
                {
                    IBAN = inv.DebitorBankAccounts.First()?.IBAN,
                    SWIFT = inv.DebitorBankAccounts.First()?.BIC,
                    Bankleitzahl = inv.DebitorBankAccounts.First().Bankleitzahl,
                    Institut = inv.DebitorBankAccounts.First().BankName,
                    Nummer = inv.DebitorBankAccounts.First().ID,
                    GläubigerID=inv.PaymentMeans.SEPACreditorIdentifier,
                    SepaLastschriftmandat= true,
                    Bemerkungen = $"Mandatsreferenz: {inv.PaymentMeans.SEPAMandateReference}"
                },
                Rechnungstext = string.Join(Environment.NewLine, inv.Notes.Select(x => x.Content)),
                Status = 1,
                SteuerNr = inv.SellerTaxRegistration.SingleOrDefault(x => x.SchemeID == TaxRegistrationSchemeID.FC)?.No,
                UStIdNr = inv.SellerTaxRegistration.SingleOrDefault(x => x.SchemeID == TaxRegistrationSchemeID.VA)?.No,
                Positionen = CreatePositionList(inv.TradeLineItems),
                ZahlungsbedingungID = GetZahlungsbedingung(inv.PaymentMeans.TypeCode) ?? throw new Exception($"Die Zahlungsbedingung für der Payment Type Code '{inv.PaymentMeans.TypeCode}' wurde nicht gefunden."),
                Fußtext = System.Text.Encoding.UTF8.GetString(importFile.Source.SourceXml.ToArray()),
            };
            // Nothing reaches the database before SaveChanges; the new positions and any new
            // contact go in with the receipt.
            dc.Rechnungen.Add(newRe);

            // Retry runs both SaveChanges and the document save again. Cancel marks the row and
            // rethrows, so the task faults. Ignore, or any other answer, leaves the loop through
            // the break below, and the row is returned as done.
            while (true)
            {
                try
                {
                    dc.SaveChanges();
                    SavePdfDocument(newRe, importFile);
                    importFile.Status = "Fertig.";
                    break;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Exception,
                                MsgResult.Cancel, ex))
                    {
                        case MsgResult.Retry:
                            continue;

                        case MsgResult.Cancel:
                            importFile.Status = "Fehler - Abbruch.";
                            importFile.Exception = ex;
                            // Rethrowing faults the import task, and InvoiceImported then replaces
                            // this Exception with the task's AggregateException.
                            throw;

                    }
                }
                // Reached only after an answer other than Retry or Cancel.
                break;
            }
            return importFile;
        }
    }

    /// <summary>
    /// Scheduler of the current run, replaced by each call to StartImportFiles or StartImportData.
    /// </summary>
    LimitedConcurrencyLevelTaskScheduler tm;

    /// <summary>
    /// Document library that receives the original files, each linked to its receipt's ID.
    /// </summary>
    internal readonly OnlineDokumentenBibliothek Library = InvoiceManager.GetNewLibrary();

    /// <summary>
    /// Target folder for new files, taken from the library root on the first save.
    /// </summary>
    private TreeNode SavePdfDocumentDirectoryTreeNode;

    /// <summary>
    /// Stores the file the row was read from, PDF or XML alike, in the library under the receipt's
    /// ID.
    /// </summary>
    private void SavePdfDocument(Rechnungen Re, ImportFileViewModel orgInvoice)
    {
        if (SavePdfDocumentDirectoryTreeNode == null) SavePdfDocumentDirectoryTreeNode = Library.DirectoryRootTreeNode;
        try
        {
            // Rewinds the original file stream, which was last read during loading.
            orgInvoice.Source.Source.Position = 0;

            // A file already linked to this receipt, as on a retry after the receipt itself was
            // saved, gets its name and content replaced, so no second file is created.
            if (Library.GetFileByLinkID(Re.ID) is OnlineDirectoryEntryFile existedFile)
            {
                existedFile.Bezeichnung = orgInvoice.Source.SourceName;
                existedFile.FillWithStream(orgInvoice.Source.Source);
            }
            else
            {
                // The stored name is the part after the last backslash, so a path ending in
                // \Belege\re.pdf is stored as re.pdf.
                Library.CreateFile(orgInvoice.Source.Source, SavePdfDocumentDirectoryTreeNode,
                    orgInvoice.Source.SourceName.Split("\\").Last(),
                    LinkId: Re.ID);
            }
        }
        catch (Exception ex)
        {
            // The wrapped message carries the receipt number and ID and reaches the retry dialog
            // in ImportInvoice.
            throw new Exception($"Fehler beim Speichern des PDF-Dokuments für den Beleg #{Re.ReNr} (ID: {Re.ID})", ex);
        }
    }

    /// <summary>
    /// Maps the payment code to a payment condition ID in its own data context. Both direct-debit
    /// codes pick the first condition with Zahlungsweise 2, and all other codes the first with 3.
    /// The result is null when none exists, which ImportInvoice turns into an exception.
    /// </summary>
    private int? GetZahlungsbedingung(PaymentMeansTypeCodes typeCode)
    {
        var IsLs = typeCode is PaymentMeansTypeCodes.DirectDebit or PaymentMeansTypeCodes.SEPADirectDebit;

        using QlDataContext dc = ConnectionManager.NewDataContext();
        return dc.RechnungenZahlungsbedingungen.FirstOrDefault(x =>
            IsLs && x.Zahlungsweise == 2 || !IsLs && x.Zahlungsweise == 3)?.ID;
    }

    private List<Rechnungspositionen> CreatePositionList(List<TradeLineItem> list)
    {
        // The lambda captures this counter, and ++No runs before Reihenfolge reads No, so both
        // fields get 1, 2, 3 for the first, second and third item.
        int No = 0;
        // Names longer than 200 characters are cut for the title. The text then starts with an
        // ellipsis and the name from index 199 on, followed by the description, so a 250-character
        // name carries its last 51 characters over. The tax percent becomes a fraction, so 19
        // becomes 0.19.
        return list.Select(x => new Rechnungspositionen()
        {
            Bezeichnung = x.Name.TrimString(200, "…"),
            Positionstext = (x.Name.Length > 200 ? "…" + x.Name.Substring(199) + "\n" : "") + x.Description,
            PositionsNr = ++No,
            Reihenfolge = No,
            Art = 0,
            Preis = x.GrossUnitPrice,
            Anzahl = (double)x.BilledQuantity,
            MwSt = (double)x.TaxPercent / 100,
            Einheit = x.UnitCode.ToString(), 
            Einzelpreis = x.NetUnitPrice
        }).ToList();
    }

    /// <summary>
    /// The seller's address among the client's contacts: a non-deleted company address with the
    /// seller's name and postcode. Without one, the seller becomes a new contact (saved with the
    /// receipt) with that address as main and correspondence address, its mail and phone, its
    /// reference number as creditor number and its bank accounts.
    /// </summary>
    private Priletra.life.data.EntityClasses.AdressenBase FindOrCreateAddress(QlDataContext dc, Party Seller, Contact SellerContact, ElectronicAddress SellerElectronicAddress,
        List<TaxRegistration> SellerTaxRegistration, string SellerReferenceNo, List<BankAccount> CreditorBankAccounts, string SEPACreditorIdentifier)
    {
        // Matches the current client's contacts by Name1 only, then takes the first of their
        // addresses that is not deleted and has the seller's postcode.
        var found = dc.Kontakte.Where(k => k.MandantenId == IdentityManager.ClientId && k.Firmenname.Name1 == Seller.Name)
            .SelectMany(k => k.Adressen).FirstOrDefault(a => !a.TechDaten.Geloescht && a.Anschrift.Plz == Seller.Postcode);
        if (found != null) return found;

        // The new contact and address are only added to the context, and SaveChanges in
        // ImportInvoice writes them with the receipt.
        var kontakt = new Priletra.life.data.EntityClasses.Kontakte
        {
            MandantenId = IdentityManager.ClientId,
            Anzeigename = Seller.Name.TrimString(255),
            Firmenname = new FirmennameType { Name1 = Seller.Name, Name2 = Seller.ContactName }
        };
        // Kommunikation = { … } is a nested initializer: it sets properties on the object the
        // address already holds rather than assigning a new one. The email prefers the contact's
        // address and falls back to the electronic address.
        var adresse = new Priletra.life.data.EntityClasses.FirmenAdressen
        {
            Anzeigename = "Betriebsanschrift",
            Anschrift = ConvertTradePartyAnschrift(Seller),
            Kommunikation =
            {
                EMail1 = SellerContact?.EmailAddress ?? SellerElectronicAddress?.Address,
                Telefon1 = SellerContact?.PhoneNo
            },
            IstHauptanschrift = true,
            IstKorrespondenzanschrift = true
        };
        kontakt.Adressen.Add(adresse);
        // A blank reference number sets no creditor number.
        if (!string.IsNullOrWhiteSpace(SellerReferenceNo))
            MainModule.SetClientReferenzNr(IdentityManager.ClientId, RefNrArten.KreditorNr, kontakt, null, SellerReferenceNo);
        // Accounts without an IBAN are skipped. The name falls back from bank name to account
        // name, and every account carries the invoice's SEPA creditor identifier.
        foreach (var account in CreditorBankAccounts.Where(x => !string.IsNullOrWhiteSpace(x.IBAN)))
            kontakt.Bankverbindungen.Add(new Priletra.life.data.EntityClasses.Bankverbindungen
            {
                Bezeichnung = account.BankName ?? account.Name,
                Konto = new BankkontoType { IBAN = account.IBAN, SWIFT = account.BIC, Bankleitzahl = account.Bankleitzahl, Institut = account.BankName, Nummer = account.ID, GläubigerID = SEPACreditorIdentifier }
            });
        dc.Kontakte.Add(kontakt);
        // Returns the address rather than the contact, because the receipt's DebitorAdresse takes
        // an address.
        return adresse;
    }

    /// <summary>
    /// Shared by the receipt and a newly created contact address, so both hold the same street,
    /// city, postcode and AddressLine3 values.
    /// </summary>
    private AdressenType ConvertTradePartyAnschrift(Party party)
    {
        return new AdressenType
        {
            Strasse = party.Street,
            Ort = party.City,
            Plz = party.Postcode,
            Zustellzusatz = party.AddressLine3 
        };
    }

    /// <summary>
    /// Continuation of each import task. On a fault, Result is unavailable, so the row is read from
    /// the task state and its exception becomes the AggregateException. Otherwise the row counts as
    /// imported and the next StartImportData run leaves it out, unless UserSetIgnore is set.
    /// </summary>
    private void InvoiceImported(Task<ImportFileViewModel> task)
    {
        if (task.IsFaulted)
        {
            var importFile = (ImportFileViewModel)task.AsyncState;
            importFile.Exception = task.Exception;
            importFile.Status = "Importfehler!";
            return;
        }
        else 
        {
            task.Result.Status = "Import abgeschlossen.";
            task.Result.HasImported = true;
        }
    }

    /// <summary>
    /// Queued last on the import scheduler; clearing the flag refreshes AllowProcess and AllowBack.
    /// </summary>
    private void AllInvoicesImported()
    {
        IsProcessing = false;
    }

    /// <summary>
    /// Queued last on the load scheduler; clearing the flag refreshes AllowProcess and AllowBack.
    /// </summary>
    private void AllFilesLoaded()
    {
        IsProcessing = false;
    }


    private void CancelImportFiles()
    {
        if (CancellationTokenSource != null) CancellationTokenSource.Cancel();
    }

    /// <summary>
    /// Continuation of each load. LoadFile catches its own errors, so a task fault is rare, and any
    /// fault is rethrown here and faults this continuation. Otherwise the row's exception sets its
    /// error status and the page flags are recomputed over all rows.
    /// </summary>
    private void FileLoaded(Task<ImportFileViewModel> task)
    {
        if (task.Exception != null) throw task.Exception;
        var importFile = task.Result;
        if (importFile.Exception != null) importFile.SetStatusError();

        this.HasFileError = ImportFiles.Any(x => x.Exception != null);
        // Readable errors are failed rows for which date, number and sum were still read.
        this.HasReadableFileError = ImportFiles.Any(x => x.Exception != null && x.InvoiceDate!=null && x.InvoiceNo!=null && x.InvoiceSum!=null);
        importFile.ResolveReadOnlyProperties();
    }

    /// <summary>
    /// Reads one file on the worker: it opens the file, extracts the XML, parses it, keeps an
    /// in-memory XML copy, has that copy validated and checks the type. Every failure is caught and
    /// stored on the row, so the task completes normally and FileLoaded sees the error through
    /// file.Exception.
    /// </summary>
    private ImportFileViewModel LoadFile(object arg)
    {
        ImportFileViewModel file = (ImportFileViewModel)arg;
        file.Status = "wird geladen...";
        try
        {
            // Shared read, write and delete access lets the file stay open elsewhere. The stream
            // stays open as Source for the later library save.
            var stream = new FileStream(file.File.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            // A .pdf extension in any letter case selects the embedded XML; any other file is read
            // as XML itself.
            Stream acs = string.Compare(file.File.Extension,".pdf",StringComparison.CurrentCultureIgnoreCase) == 0 
                ? ExtractXmlFromPdf(stream) 
                : stream;
            
            file.Source.Source = stream;
            file.Source.inv = ImportFile(acs);
            file.Source.SourceXml = new MemoryStream();
            // Parsing has moved the position, so the stream is rewound before it is copied into
            // SourceXml. Only the extracted memory copy is closed; the file stream is kept.
            acs.Seek(0, SeekOrigin.Begin);
            acs.CopyTo(file.Source.SourceXml);
            if (acs != stream) acs.Close();
            file.Source.SourceStreamMimeType = string.Compare(file.File.Extension, ".pdf", StringComparison.CurrentCultureIgnoreCase) == 0 ? "application/pdf" : "text/xml";

            file.Status = "wird validiert...";


            // Blocks on the validation call, using a fresh client that is disposed afterwards. The
            // reply must be JSON with result and assessment strings, or GetProperty throws into
            // the catch below.
            JsonDocument v = System.Text.Json.JsonDocument.Parse(AsyncHelper.RunSync(async () =>
            {
                file.Source.SourceXml.Seek(0, SeekOrigin.Begin);
                QlSpecialDataClient Client = IdentityManager.GetSpecialDataClient();
                try
                {
                    return await Client.GetXRechnungValidateAsync(file.Source.SourceXml, "text/xml");
                }
                finally
                {
                    Client?.Dispose();
                }

            }));
            
        
            var result = v.RootElement.GetProperty("result").GetString();
            var assessment = v.RootElement.GetProperty("assessment").GetString();

            // Only the exact value reject recommends rejection; any other assessment reads as
            // acceptance.
            file.Status = assessment == "reject" ? "Zurückweisung empfohlen" : "Annahme empfohlen";

            file.Report = result;
            if (assessment == "reject") 
            {
                // Setting Exception marks the row as failed for FileLoaded even though loading
                // worked.
                file.Exception = new Exception("Die Validierung hat ergeben, dass diese E-Rechnung abgelehnt werden sollte, weil sie möglicherweise die gesetzlichen Vorgaben nicht erfüllt.");
            }


            // The preview is produced only when invoked, each time with a new client that reads
            // the XML copy from its start.
            file.InvoiceAction = async () => 
            {
                QlSpecialDataClient Client = IdentityManager.GetSpecialDataClient();
                try
                {
                    file.Source.SourceXml.Seek(0, SeekOrigin.Begin);
                    return await Client.GetERechnungPreviewAsync(file.Source.SourceXml, "HTML");
                }
                finally
                {
                    Client?.Dispose();
                }
                
            };

            // This check overrides the validation status, and ImportInvoice throws on the same
            // unsupported types.
            if (file.Source.inv.Type is not (InvoiceType.Invoice or InvoiceType.Cancellation))
            {
                file.Exception = new Exception("Der Belegtyp " + file.Source.inv.Type.ToString() + " wird nicht unterstützt und sollte deshalb nicht importiert werden.");
                file.Status = "Nicht unterstützter Belegtyp";
            }
                
            return file;
        }
        catch (Exception ex)
        {
            // The row is returned instead of faulting the task, and the error surfaces through
            // FileLoaded.
            file.Exception = ex;
            return file;
        }


    }

    /// <summary>
    /// Returns an in-memory copy of the first embedded file whose name is in the allowed list,
    /// ignoring case, and for which some allowed media type starts with the file's own type. The
    /// copy's position is left at its end, and ImportFile rewinds it. Without a match, an
    /// ArgumentException lists the accepted names and types, and LoadFile stores it on the row.
    /// </summary>
    private Stream ExtractXmlFromPdf(Stream file)
    {
        using Aspose.Pdf.Document document = new Aspose.Pdf.Document(@file);
        foreach (var ef in document.EmbeddedFiles.Where(x=>Raldero.Types.EInvoice.Constants.AllowedEmbeddedFileNames.Contains(x.Name,StringComparer.CurrentCultureIgnoreCase) &&
                     Raldero.Types.EInvoice.Constants.AllowedEmbeddedMimeTypes.Any(a=>a.StartsWith(x.MIMEType,StringComparison.InvariantCultureIgnoreCase))))
        {
            var mem = new MemoryStream((int)ef.StreamContents.Length);
            ef.StreamContents.CopyTo(mem);
            return mem;
        }

        throw new ArgumentException("Dieses PDF-Dokument beinhaltet keine XML-Datei. Akzeptiert werden folgende Anhänge mit Dateinamen: "
            + string.Join(", ", Raldero.Types.EInvoice.Constants.AllowedEmbeddedFileNames)
            + " und Medientypen: "
            + string.Join(", ", Raldero.Types.EInvoice.Constants.AllowedEmbeddedMimeTypes));
    }

    /// <summary>
    /// Seekable streams are rewound before parsing, because an extracted copy sits at its end after
    /// being filled.
    /// </summary>
    private InvoiceDescriptor ImportFile(Stream stream) 
    {
        try
        {
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
            return InvoiceDescriptor.Load(stream);
        }
        catch (Exception)
        {
            throw;
        }

    }
}
