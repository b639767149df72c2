/*
 * Collects the invoice files chosen for import in one list that the wizard pages share. Each call
 * wraps either a full description, with stream and MIME type, or just a source name in an
 * InvoiceModel.
 */
using System.Collections.Generic;
using System.IO;
using Priletra.life.Managers.Invoicing;
using Raldero.Components.Wizard;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;

public class BelegimportWizardViewModel : WizardViewModelBase
{
    internal List<InvoiceModel> ImportInvoices = new();

    public void AddImportInvoiceDescription(string SourceName, InvoiceDescriptor importFile, Stream SourceStream,
        string MimeType)
    {
        ImportInvoices.Add(new InvoiceModel(importFile, SourceName, SourceStream, MimeType));
    }

    public void AddImportInvoiceDescription(string sourceName)
    {
        ImportInvoices.Add(new InvoiceModel(sourceName));
    }
}
