/*
 * Loads invoices with their related data through Entity Framework Core, checks the user's invoice
 * rights, copies an invoice into a new one of another type, builds the print model and produces
 * the e-invoice XML as a file or a string. Work runs through the single Instance object, whose
 * serializer fields are filled on first use by InitSerializer. GetInvoice is the shared read path:
 * it fetches the invoice row and then loads its positions, payments, tax types and contract into
 * the same context. Both e-invoice methods first build an InvoiceModel through
 * CreateInvoiceFromXmlDocument and then differ only in where Save writes.
 */
using DevExpress.Xpf.Utils;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Configurator.Tools;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Invoicing;
using Priletra.life.Managers.Permissions;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Priletra.life.Managers;

public partial class InvoiceManager
{
    /// <summary>
    /// Backing field for Instance, filled on the first read of that property.
    /// </summary>
    private static InvoiceManager? _Instance;
    public static readonly RechnungenSchnittstellenArt[] ZugpferdVersions;
    public static readonly RechnungenSchnittstellenArt[] XRechnungVersions;
    public static readonly RechnungenSchnittstellenArt[] AllEinvoiceVersions;

    /// <summary>
    /// Serializer for the Cross Industry Invoice type and its namespace prefixes, shared by all
    /// calls and built once by InitSerializer.
    /// </summary>
    private XmlSerializer XmlSerializer;
    private XmlSerializerNamespaces Namespaces;

    public InvoiceManager()
    {
        // The check only fires once _Instance is set, which Instance does after this constructor
        // has returned.
        if (_Instance != null)
        {
            throw new InvalidOperationException("This is a singleton class. Use Instance-Property instead.");
        }
    }

    internal static InvoiceManager Instance
    {
        get => _Instance ??= new InvoiceManager();
    }

    /// <summary>
    /// Each call returns a new library object for the internal invoice document store, bound to the
    /// main database connection string.
    /// </summary>
    static internal OnlineDokumentenBibliothek GetNewLibrary()
    {
        return new OnlineDokumentenBibliothek("Rechnungenlib_Fakturierung", MainModule.DbConnectionString, "[intern] Rechnungen_(Rechnungen)", InterneBibliotheksarten.Rechnungenverwaltung);
    }

    /// <summary>
    /// Write right means saving the invoice edit page; the create, delete and process checks below
    /// also require this right plus the matching command right on the invoicing page.
    /// </summary>
    public bool CanWriteReceipts
    {
        get => PermissionManager.AllowSavePage<Priletra.life.Content.Faktura.RechnungBearbeitenPage>();
    }
    public bool CanReadReceipts
    {
        get => PermissionManager.AllowViewPage<Priletra.life.Content.Faktura.RechnungBearbeitenPage>();
    }

    public bool CanCreateReceipt
    {
        get => CanWriteReceipts && PermissionManager.AllowCommand<Priletra.life.Content.Faktura.FakturierungPage>(Priletra.life.Content.Faktura.FakturierungPage.AddCommand);
    }

    public bool CanDeleteReceipt
    {
        get => CanWriteReceipts && PermissionManager.AllowCommand<Priletra.life.Content.Faktura.FakturierungPage>(Priletra.life.Content.Faktura.FakturierungPage.DelCommand);
    }

    public bool CanProcessReceipt
    {
        get => CanWriteReceipts && PermissionManager.AllowCommand<Priletra.life.Content.Faktura.FakturierungPage>(Priletra.life.Content.Faktura.FakturierungPage.ReActionCommand);
    }

    internal string GetPageTitle(Priletra.life.Content.Faktura.InvoiceViewModel VM)
    {
        // The number is padded to five digits, so ReNr 123 gives "{TypeName} #00123", while an
        // unnumbered invoice with ID 45 gives "{TypeName} Id 00045"; numbers with more digits
        // print in full.
        return $"{VM.TypeName} {(VM.ReNr.HasValue ? "#" : "Id ")}{VM.ReNr ?? VM.ID:00000}";
    }

    internal async Task TransformReceiptAsync(Rechnungen Source, InvoiceViewModel Prototype, RechnungArten NewType)
    {
        // The prototype is reloaded by ID, so the copy uses stored values rather than unsaved
        // edits; a missing ID throws EntityNotFoundException from GetInvoice.
        Rechnungen? Original = await GetInvoice(Prototype.ID);
        InvoiceViewModel NewRe = new InvoiceViewModel(Source);
        NewRe.ReadValues(Original);
        // Zero ID and no invoice number mark the copy as new and not yet numbered, so its page
        // title uses the "Id" form.
        NewRe.ID = 0;
        NewRe.ReNr = null;
        NewRe.DatumRe = DateTime.Now.Date;
        NewRe.Status = RechnungStatus.OK;
        NewRe.Art = NewType;
        NewRe.ZahlStatus = RechnungZahlStatus.NichtBezahlt;
        NewRe.DruckStatus = RechnungDruckStatus.NochNichtGedruckt;

        // Each position becomes a new entity with no ID or invoice link set here, so the rows
        // added to OriginalItem are separate from the prototype's rows.
        foreach (PositionViewModel Pos in NewRe.Positions)
        {
            Rechnungspositionen? RP = new Rechnungspositionen()
            {
                Anzahl = Pos.Anzahl,
                Art = (int)Pos.Art,
                Bezeichnung = Pos.Bezeichnung,
                Einheit = Pos.Einheit,
                Einzelpreis = Pos.Einzelpreis,
                Konto = Pos.Konto,
                Buchungsschlüssel = Pos.Buchungsschlüssel,
                Kostenstelle = Pos.Kostenstelle,
                MwSt = Pos.MwSt,
                Reihenfolge = Pos.Reihenfolge,
                PositionsNr = Pos.PositionsNr,
                SteuerartID = Pos.SteuerartID,
                Positionstext = Pos.Positionstext,
                Preis = Pos.Preis,
                ProduktID = Pos.ProduktID,
                Rabatt = Pos.Rabatt,
                KontextArt = (int?)Pos.KontextArt,
                KontextId = Pos.KontextId
            };
            NewRe.OriginalItem.Positionen.Add(RP);
        }

        // Reference numbers are copied the same way, as new entities carrying only value, kind and
        // note.
        foreach (ReferenznummerViewModel RefNr in NewRe.Referenznummern)
        {
            Referenznummern RN = new Referenznummern()
            {
                Wert = RefNr.Value,
                ArtID = RefNr.Kind.ID,
                Bemerkungen = RefNr.Note
            };
            NewRe.OriginalItem.Referenznummern.Add(RN);
        }
        // Pushes the reset header values into the entity; nothing is saved to the database in this
        // method.
        NewRe.WriteValues(NewRe.OriginalItem);
    }

    public async Task<Rechnungen?> GetInvoice(QlDataContext db, int InvoiceId)
    {
        Log.Info($"Rechnung {InvoiceId} wird abgerufen.");
        Rechnungen? Result = await db.Rechnungen
            .Include(r => r.Zahlungsbedingung)
            .Include(r => r.DebitorAdresse)
            .Include(r => r.KreditorAdresse)
            .Include(r => r.Firma)
            .Include(r => r.Person)
            .Include(r => r.Mandant)
            .Include(r => r.Referenznummern)
            .Where(r => r.ID == InvoiceId)
            .SingleOrDefaultAsync();
        // Although the return type allows null, a missing invoice ends in an exception, so callers
        // never receive null from this overload.
        if (Result == null)
        {
            throw new EntityNotFoundException($"Die Rechnung mit der Id {InvoiceId} wurde nicht gefunden.");
        }

        // Held so the tax-type query below can filter by the invoice's client.
        int MandantId = Result.MandantID;

        // The results are not kept. Because these are tracking queries on the same context, EF
        // Core links the loaded positions, payments, tax types and contract to Result's
        // navigations. Rows flagged as deleted are left out.
        await db.Rechnungspositionen.Include(p => p.Produkt)
           .Where(r => r.RechnungID == InvoiceId && r.TechDaten.Geloescht == false)
           .ToArrayAsync();

        await db.RechnungenZahlungen
           .Where(r => r.RechnungID == InvoiceId && r.TechDaten.Geloescht == false)
           .ToArrayAsync();

        await db.Steuerarten.Where(x => !x.TechDaten.Geloescht && x.MandantID == MandantId).ToArrayAsync();

        // The contract is matched on both number and version, and only when the invoice has a
        // contract number.
        if (Result.VertragsNr != null)
        {
            await db.Verträge.OfType<Verträge>()
                .Include(v => v.Vertragsart)
                .Include(v => v.Zahlungsbedingung)
                .Include(v => v.Produkt)
                .Include(v => v.Kunde)
                .Include(v => v.Kunde.Referenznummern)
                .Where(x => x.VertragsNr == Result.VertragsNr && x.Version == Result.VertragVersion)
                .SingleOrDefaultAsync();
        }

        return Result;
    }

    /// <summary>
    /// Opens its own context for one load; the context is disposed on return, so the caller only
    /// gets the data that GetInvoice loaded.
    /// </summary>
    public async Task<Rechnungen?> GetInvoice(int InvoiceId)
    {
        await using (QlDataContext db = ConnectionManager.NewDataContext("GetInvoice"))
        {
            return await GetInvoice(db, InvoiceId);
        }
    }

    void InitSerializer()
    {
        // Runs only while XmlSerializer is null, so later calls do nothing and the prefixes are
        // registered once.
        if (XmlSerializer == null)
        {
            Namespaces = new XmlSerializerNamespaces();
            Namespaces.Add("a", "urn:un:unece:uncefact:data:standard:QualifiedDataType:100");
            Namespaces.Add("rsm", "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            Namespaces.Add("qdt", "urn:un:unece:uncefact:data:standard:QualifiedDataType:10");
            Namespaces.Add("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100");
            Namespaces.Add("xs", "http://www.w3.org/2001/XMLSchema");
            Namespaces.Add("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100");

            XmlSerializer = new XmlSerializer(typeof(Raldero.zugferd2.EN16931.CrossIndustryInvoiceType));
        }
    }

    public async Task GenerateEInvoice(int InvoiceId, string Filename)
    {
        Log.Info($"Creating eInvoice Id {InvoiceId}.");
        InvoiceModel Invoice = await CreateInvoiceFromXmlDocument(InvoiceId);

        // Only the file writing moves to a thread-pool thread; building the model happens on the
        // caller's context.
        await Task.Run(() =>
        {
            GenerateXmlFile(Filename, Invoice);
        });
    }

    void GenerateXmlFile(string Filename, InvoiceModel Invoice)
    {
        Log.Info("Creating eInvoice file " + Filename + " started.");
        // FileMode.Create overwrites an existing file, and FileShare.Read lets other readers open
        // it while it is written.
        using (FileStream tw = new FileStream(Filename, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            Invoice.inv.Save(tw, Invoice.Version, Invoice.Profile, Invoice.Format);
            Log.Info("Creating eInvoice file " + Filename + " ended.");
            tw.Close();
        }
    }

    public async Task<string> GetEInvoiceXmlString(int InvoiceId)
    {
        InvoiceModel Invoice = await CreateInvoiceFromXmlDocument(InvoiceId);

        using (MemoryStream Stream = new MemoryStream())
        {
            Invoice.inv.Save(Stream, Invoice.Version, Invoice.Profile, Invoice.Format);
            // Reads the whole stream regardless of its position and decodes the bytes as UTF-8.
            return Encoding.UTF8.GetString(Stream.ToArray());
        }
    }

    /// <summary>
    /// Writes the chosen debtor into the receipt: a company (the client, a contact, a company or
    /// company project) goes to FirmaID, anything else to PersonID, the other one is cleared; a
    /// debtor number that is no number leaves DebitorNr empty.
    /// </summary>
    public Task ApplyCustomerDataAsync(Priletra.life.Content.Faktura.InvoiceViewModel Invoice, RessourcenTrägerarten Origin, string DebitorNr, int? DebitorId, int? AddressId)
    {
        bool isCompany = Origin is RessourcenTrägerarten.Mandant or RessourcenTrägerarten.Kontakt or RessourcenTrägerarten.Firma
            or RessourcenTrägerarten.Firmen or RessourcenTrägerarten.FirmenProjekt;
        Invoice.FirmaID = isCompany ? DebitorId : null;
        Invoice.PersonID = isCompany ? null : DebitorId;
        Invoice.DebitorAdresseID = AddressId;
        // int.TryParse accepts surrounding spaces and a sign, so " 4711" gives 4711 and "00815"
        // gives 815, while "K-12" gives null.
        Invoice.DebitorNr = int.TryParse(DebitorNr, out int nr) ? nr : null;
        return Task.CompletedTask;
    }

    public RechnungenSchnittstellenArt GetInterfaceType(Rechnungen Invoice)
    {
        // Enum casts do not validate, so a stored number with no matching member is returned
        // unchanged.
        return (RechnungenSchnittstellenArt)Invoice.SchnittstellenArt;
    }

    Contact CreateSellerContact(Rechnungen re)
    {
        // Name and address come from the default client mail sender settings.
        return new Contact()
        {
            Name = MandantDbSettings.Default.MailSmtpFromDisplayName,
            EmailAddress = MandantDbSettings.Default.MailSmtpFromAddress
        };
    }

    AdditionalReferencedDocument[] GetAdditionalDocuments(int InvoiceId, Raldero.Types.Enums.RechnungArten InvoiceType)
    {
        // Attachments are read from a subfolder named after the invoice type, so for a type member
        // X the folder is "Anlagen (X)".
        FilesTool files = new FilesTool()
        {
            ID = InvoiceId.ToString(),
            ContextPrefix = "Rechnungenlib",
            CategoryName = "[intern] Rechnungen_(Rechnungen)",
            ChildDirectoryName = $"Anlagen ({(System.Enum.GetName(typeof(Raldero.Types.Enums.RechnungArten), InvoiceType))})",
            InterneBibliotheksart = InterneBibliotheksarten.Rechnungenverwaltung
        };
        // Refreshes the directory listing so FileList reflects the current files before it is
        // read.
        files.UpdateEntireDirectoryFileList();
        if (files.FileList.Any())
        {
            // Each attachment gets its file ID padded to five digits, so ID 7 becomes "00007",
            // plus its name and the bytes from its stream.
            return files.FileList.Select((f, i) => new
            {
                f = f,
                file = files.GetFileEntry(f),
                i = i
            })
                .Select((fo) => new AdditionalReferencedDocument()
                {
                    ID = fo.f.ID.ToString("00000"),
                    TypeCode = AdditionalReferencedDocumentTypeCode.ReferenceDocument,
                    Name = fo.f.Name,
                    AttachmentBinaryObject = fo.file.GetStream().GetBuffer()
                }).ToArray();
        }

        // With no files the result is an empty array.
        return [];
    }

    Raldero.zugferd2.EN16931.BinaryObjectType GetBinaryDataObject(string FileName, Stream Stream)
    {
        // Rewinding is needed so CopyTo below copies from the start; a stream that cannot seek
        // throws NotSupportedException here.
        Stream.Position = 0;
        string? MimeTyp = null;
        // The text after the last dot is compared in lower case, so "Report.PDF" maps to "pdf"; a
        // name without a dot is compared as a whole and ends in the exception below.
        switch (FileName.Split('.').Last().ToLower())
        {
            case "xlsm":
            case "xlsx":
            case "xlst":
                MimeTyp = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                break;
            case "xls":
            case "xlt":
            case "xlm":
                MimeTyp = "application/vnd.oasis.opendocument.spreadsheet";
                break;
            case "pdf":
                MimeTyp = "application/pdf";
                break;
            case "png":
                MimeTyp = "image/png";
                break;
            case "jpeg":
            case "jpg":
                MimeTyp = "image/jpeg";
                break;
            case "csv":
                MimeTyp = "text/csv";
                break;
        }
        if (string.IsNullOrEmpty(MimeTyp))
        {
            throw new InvalidOperationException($"Das Dokument {FileName} konnte nicht verarbeitet werden, weil der Dateityp nicht erlaubt oder nicht erkennbar ist. Erlaubt sind: PDF, PNG, JPG, CSV und Excel-Arbeitsmappen. Der Dateiname muss mit der Dateierweiterung (z.B. .pdf) enden.");
        }

        // For a MemoryStream, ToArray returns its whole content; any other stream is copied into a
        // temporary MemoryStream first.
        byte[]? inArray = Stream is MemoryStream MS ?
                          MS.ToArray() :
                          new Func<Stream, byte[]>((s) => { using MemoryStream Copy = new MemoryStream(); s.CopyTo(Copy); return Copy.ToArray(); })(Stream);

        return new Raldero.zugferd2.EN16931.BinaryObjectType { filename = FileName, mimeCode = MimeTyp, Value = inArray };
    }

    public ReceiptPrintModel GeneratePrintModel(Rechnungen R, Bankverbindungen? ClientFinAccount)
    {
        // Stays null when the invoice has no loaded contract, leaving the print model's Vertrag
        // empty.
        VertragViewModel? V = null;

        if (R.Vertrag != null)
        {
            Verträge T = R.Vertrag;
            // Kunde, Produkt and Vertragsart are dereferenced directly and must be loaded, as
            // GetInvoice does, while Firmenname and Zahlungsbedingung may be null.
            V = new VertragViewModel { Kunde = T.Kunde.Firmenname?.Name1, KundeAnzeigename = T.Kunde.Anzeigename
            , ProduktBezeichnung = T.Produkt.Bezeichnung, ProduktNr = T.Produkt.ProduktNr, VertragVersion = T.Version, VertragsNr = T.VertragsNr, Tarifbezeichnung = T.Tarifbezeichnung
            , TechDaten = T.TechDaten, Vertragszeitraum = T.Vertragszeitraum, Vertragsart = T.Vertragsart.Bezeichnung, Zahlungsbedingung = T.Zahlungsbedingung?.Bezeichnung
                , Kundennummer = (string?)MainModule.GetReferenzNr<FirmenBase>(RefNrArten.Kundennummer, T.Kunde)
        };
        }
        List<SimpleVAT> VATs = new List<SimpleVAT>();
        decimal totalTax = 0;
        decimal brutto = R.GesamtbetragBrutto;
        decimal netto = R.GesamtbetragNetto;

        // Starts from the stored totals; CalculatePositions fills the tax list and may change
        // gross, net and total tax through the ref parameters.
        CalculatePositions(R, VATs, ref brutto, ref netto, ref totalTax);

        // The recalculated totals are written back into the entity, so Re in the model and the
        // model's own totals agree.
        R.GesamtbetragBrutto = brutto;
        R.GesamtbetragNetto = netto;

        ReceiptPrintModel rpm = new ReceiptPrintModel()
        {
            Re = R,
            Mandant = R.Mandant,
            Vertrag = V,
            Anschrift = R.Anschrift,
            Brutto = R.GesamtbetragBrutto,
            GesamtBrutto = R.GesamtbetragBrutto,
            GesamtNetto = R.GesamtbetragNetto,
            GesamtMwSt = totalTax,
            Art = R.Art,
            ArtText = (RechnungArten)R.Art,
            DatumDruck = R.DatumDruck,
            Leistungszeitraum = R.Leistungszeitraum,
            DatumRe = R.DatumRe,
            DebitorNr = R.DebitorNr,
            Druckstatus = R.DruckStatus,
            Fälligkeitsdatum = R.Fälligkeitsdatum,
            Firmenname = R.Firmenname,
            Fußtext = R.Fußtext,
            ID = R.ID,
            KreditorAdresse = R.KreditorAdresse,
            LsKonto = R.LsKonto,
            Personname = R.Personname,
            Positionen = R.Positionen.Where(p => p.TechDaten.Geloescht == false).OrderBy(p => p.Reihenfolge).ToArray(),
            Rechnungstext = R.Rechnungstext,
            ReNr = R.ReNr ?? -1 * R.ID,
            Status = R.Status,
            Titel = R.Titel,
            Versandart = R.Versandart,
            VorgängerReID = R.VorgängerReID,
            VorlageGruppe = R.VorlageGruppe,
            Zahlungsbedingung = R.Zahlungsbedingung,
            Mehrwertsteuern = VATs,
            SteuerNr = R.SteuerNr?.TrimString(20),
            UStIdNr = R.UStIdNr?.TrimString(20),
            KreditorBankverbindung = ClientFinAccount?.Konto,
            IstBrutto = R.Kalkulationsmodus == (int)Kalkulationsmodi.Brutto,
            IstNetto = R.Kalkulationsmodus == (int)Kalkulationsmodi.Netto,
            Referenz = new System.Dynamic.ExpandoObject()
        };

        // The ExpandoObject is filled through its dictionary view, adding one property per
        // reference number type marked for invoices. Each name comes from that type's short name
        // via AsVariableName, and Add throws ArgumentException if two types produce the same name.
        IDictionary<string, object?> Ref = rpm.Referenz!;
        foreach (Referenznummerarten NrArt in Priletra.life.Enumerations.Listings.ReferenzNrArten.Where(x => x.IstRechnung))
        {
            Ref.Add(NrArt.Kurzname.AsVariableName(false, false, true), MainModule.GetReferenzNr<ISupportReferenceNumbers>((RefNrArten)NrArt.EnumID, rpm.Re!));
        }

        return rpm;
    }

    string? CorrectTokens(string? OrgText)
    {
        // The new changed invoice template uses #Vorgang.Kunde.KA.Briefanrede insted of #Briefanrede

        return OrgText?.Replace("#Briefanrede", "#Vorgang.Kunde.KA.Briefanrede");
    }
}
