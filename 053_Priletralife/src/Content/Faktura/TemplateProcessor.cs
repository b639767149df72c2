/*
 * Builds new invoices from template invoices and holds them in memory until they are saved
 * together. ProcessTemplate checks the cancel flag and hands each template to ProcessCore.
 * ProcessCore copies the template, reprices its product positions and, for a contract template,
 * adds the debit account, base fee positions and participant positions. The fiscal year and the
 * tax types are loaded on first use and shared by all later calls, and the new invoices and
 * counted participants build up across calls. CommitProcessTemplate saves everything in one
 * context and then CleanResources resets the shared state; after CancelProcessTemplate, processing
 * throws and committing saves nothing.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen.Faktura.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Produkte;
using Priletra.Resources;
using System.Data;
using System.Security;
using static Priletra.life.TeilnehmerZahlenPage;

namespace Priletra.life.Content.Faktura;

public partial class TemplateProcessor
{

	private bool TemplateProcessing = false;

	/// <summary>
	/// Set by CancelProcessTemplate; after that ProcessTemplate throws and CommitProcessTemplate
	/// returns -1 without saving.
	/// </summary>
	private bool TemplateProcessingCancelled = false;

	/// <summary>
	/// Invoices built by ProcessCore that are not saved yet; CommitProcessTemplate adds them all to
	/// one context and clears the list only after a successful save.
	/// </summary>
	List<Rechnungen> NewReceipts = new();

	private GroupViewModel TemplateGroup;
	/// <summary>
	/// Loaded by ApplyProductPricesAsync for the first invoice date it sees, then reused for every
	/// later invoice and by GetSteuerartAsync until CleanResources clears it.
	/// </summary>
	private Wirtschaftsjahre FiscalYear;
	/// <summary>
	/// ApplyReferenceNumbers reads this array, so it must be filled before that call;
	/// CleanResources sets it to null.
	/// </summary>
	private Referenznummern[] ReferenceNumbers;
	private Rechnungspositionen[] InvoicePositions;
	/// <summary>
	/// Non-deleted tax types, loaded once and shared by all calls; GetSteuerartAsync picks from
	/// this array.
	/// </summary>
	private Steuerarten[]? TaxTypes;

	internal async Task ProcessTemplate(InvoiceViewModel Item,
		DateTime InvoiceDate, ZeitraumType PerformancePeriod, DateTime ReferenceDate,
		Produkte[] produkte)
	{
		if (TemplateProcessingCancelled)
		{
			throw new InvalidOperationException("Processing is already cancelled.");
		}

		await ProcessCore(Item, InvoiceDate, PerformancePeriod, ReferenceDate, produkte);
	}

	/// <summary>
	/// Makes a new invoice from the template with its values, positions and reference numbers (as
	/// a receipt is copied), dated InvoiceDate for PerformancePeriod, with the current product
	/// prices (ApplyProductPricesAsync). A contract template gets the customer's account for a
	/// direct debit and the contract's billing (AddContractPositionsAsync). The invoice is kept
	/// until CommitProcessTemplate saves it.
	/// </summary>
	private async Task ProcessCore(InvoiceViewModel Item, DateTime InvoiceDate, ZeitraumType PerformancePeriod, DateTime ReferenceDate, Produkte[] produkte)
	{
		TemplateProcessing = true;
		// This context only serves lookups for this template; the new invoice is never added to
		// it, because CommitProcessTemplate saves it through a separate context.
		await using var db = ConnectionManager.NewDataContext("ProcessTemplate");
		var NewRe = new Rechnungen();
		// Copies the template into NewRe as a Rechnung, so the date and period must be set after
		// this call or the copy would overwrite them.
		await Managers.InvoiceManager.Instance.TransformReceiptAsync(NewRe, Item, RechnungArten.Rechnung);
		NewRe.DatumRe = InvoiceDate;
		NewRe.Leistungszeitraum = PerformancePeriod;
		// Runs before contract positions are added, because it loads FiscalYear and TaxTypes,
		// which GetSteuerartAsync needs later. It also reprices every product position, and
		// running it afterwards would replace the contract's participant prices with plain product
		// prices.
		await ApplyProductPricesAsync(db, NewRe, InvoiceDate, ReferenceDate, produkte);
		// Reads the contract of the stored template row; this is null for a template without a
		// contract, and the contract steps are then skipped.
		var Vertrag = await db.Rechnungen.AsNoTracking().Where(x => x.ID == Item.ID).Select(x => x.Vertrag).FirstOrDefaultAsync();
		if (Vertrag != null)
		{
			await ApplyLastschriftKontoAsync(Item, NewRe, db, Vertrag);
			await AddContractPositionsAsync(db, NewRe, Vertrag, InvoiceDate, PerformancePeriod, ReferenceDate, produkte);
		}
		NewReceipts.Add(NewRe);
	}

	/// <summary>
	/// Product positions take the price of the product version valid on ReferenceDate (the line
	/// total follows from quantity, price and discount) and the tax type of its revenue account in
	/// the client's fiscal year of the invoice date.
	/// </summary>
	private async Task ApplyProductPricesAsync(QlDataContext db, Rechnungen NewRe, DateTime InvoiceDate, DateTime ReferenceDate, Produkte[] produkte)
	{
		// Throws if no non-deleted fiscal year of the current client covers the invoice date,
		// which stops the whole template.
		FiscalYear ??= await db.Wirtschaftsjahre.AsNoTracking().FirstOrDefaultAsync(x => x.MandantID == Identity.IdentityManager.ClientId && x.Zeitraum.Von <= InvoiceDate && x.Zeitraum.Bis >= InvoiceDate && !x.TechDaten.Geloescht)
			?? throw new InvalidOperationException($"Zum Belegdatum {InvoiceDate:d} ist kein Wirtschaftsjahr vorhanden.");
		TaxTypes ??= await db.Steuerarten.AsNoTracking().Where(x => !x.TechDaten.Geloescht).ToArrayAsync();
		// Manual positions without a product keep the prices copied from the template.
		foreach (var Pos in NewRe.Positionen.Where(x => x.ProduktID.HasValue))
		{
			var Produkt = ProdukteManager.GetValidProduct(produkte, Pos.ProduktID, ReferenceDate);
			// If no product version is valid on ReferenceDate, the position keeps its template
			// values.
			if (Produkt == null) continue;
			Pos.Einzelpreis = Produkt.Preis;
			// Rabatt is a fraction; for example, 3 × 10.00 × (1 − 0.1) gives 27.00. A missing
			// quantity, price or discount counts as 0.
			Pos.Preis = ((decimal)(Pos.Anzahl ?? 0) * (Produkt.Preis ?? 0) * (1 - (decimal)(Pos.Rabatt ?? 0))).RoundFinancial();
			var Steuer = await GetSteuerartAsync(db, Produkt, InvoiceDate);
			if (Steuer != null)
			{
				Pos.SteuerartID = Steuer.ID;
				Pos.MwSt = Steuer.Satz;
			}
		}
	}

	/// <summary>
	/// Bills the contract's fact conditions valid on ReferenceDate with their product versions of
	/// that date: a base fee position for each one that names a base product and, for each
	/// participant condition, a position for the participants its customer databases count over
	/// the performance period beyond the included licences, each participant listed under it when
	/// the invoice is saved.
	/// </summary>
	private async Task AddContractPositionsAsync(QlDataContext db, Rechnungen NewRe, Verträge Vertrag, DateTime InvoiceDate, ZeitraumType PerformancePeriod, DateTime ReferenceDate, Produkte[] produkte)
	{
		// The contract number, version, module and deletion are filtered in the database, and
		// validity is filtered in memory after loading; a condition without a validity period
		// counts as valid.
		var Bedingungen = (await db.PriletraVerträgeBedingungen.AsNoTracking().Include(x => x.Datenbank)
			.Where(x => x.VertragsNr == Vertrag.VertragsNr && x.VertragVersion == Vertrag.Version && x.Modul == "fact" && !x.TechDaten.Geloescht).ToListAsync())
			.Where(x => x.Gültigkeitszeitraum?.Contains(ReferenceDate, false) ?? true).ToList();
		if (Bedingungen.Count == 0) return;
		// Fills BasisProdukt and ModulProdukt, which the base fee and participant positions below
		// read.
		await EnsurePriletraBedingungenProdukteAsync(db, Bedingungen, ReferenceDate);
		var VertragProdukt = ProdukteManager.GetValidProduct(produkte, Vertrag.ProduktID, ReferenceDate);
		foreach (var Bedingung in Bedingungen.Where(x => x.BasisProduktId.HasValue))
		{
			// If the base product has no version valid on that date, the contract product's tax
			// applies. A throw here leaves the template unsaved, since NewReceipts.Add in
			// ProcessCore is never reached.
			var Steuer = await GetSteuerartAsync(db, Bedingung.BasisProdukt ?? VertragProdukt, InvoiceDate)
				?? throw new InvalidOperationException($"Zum Belegdatum {InvoiceDate:d} ist keine Steuerart für die Grundgebühr des Vertrags {Vertrag.VertragsNr} vorhanden.");
			NewRe.Positionen.Add(CreateGrundgebührPosition(Bedingung, Steuer, VertragProdukt));
		}
		var TnBedingungen = Bedingungen.Where(x => x.IstTnBedingung).ToArray();
		if (TnBedingungen.Length == 0) return;
		// GetCustomerDbs reads Vertrag.PriletraDatenbanken, so it must be loaded first; the
		// contract is untracked, so this assignment is never saved.
		Vertrag.PriletraDatenbanken = await db.PriletraVerträgeDatenbanken.AsNoTracking().Where(x => x.VertragsNr == Vertrag.VertragsNr).ToListAsync();
		// ToArray runs the lazy iterator here, so a missing fact condition throws at this point.
		var Datenbanken = GetCustomerDbs(Vertrag, TnBedingungen).ToArray();
		await LoadCustomerDbMandantenAsync(Datenbanken, TnBedingungen);
		// Without a performance period, both bounds fall on the invoice date.
		DateTime Von = PerformancePeriod?.Von ?? InvoiceDate, Bis = PerformancePeriod?.Bis ?? InvoiceDate;
		foreach (var Bedingung in TnBedingungen)
		{
			// Only clients of databases whose assigned condition is this one are counted for this
			// position.
			var Mandanten = Datenbanken.Where(x => x.Bedingung == Bedingung).SelectMany(x => x.Mandanten).ToArray();
			foreach (var Mandant in Mandanten)
			{
				Mandant.Db = Datenbanken.First(x => x.Mandanten.Contains(Mandant)).Db;
				Mandant.MandantID = Mandant.Mandant.ID;
				Mandant.MandantName = Mandant.Mandant.Anzeigename;
				// The upper bound passed to the count is the day after Bis.
				Mandant.TnList = TeilnehmerZahlenPage.GetTnCount(Mandant.Db, Von, Bis.AddDays(1), true, null, Mandant.MandantID).ToList();
			}
			var Produkt = Bedingung.ModulProdukt ?? VertragProdukt;
			var Steuer = await GetSteuerartAsync(db, Produkt, InvoiceDate)
				?? throw new InvalidOperationException($"Zum Belegdatum {InvoiceDate:d} ist keine Steuerart für die Teilnehmer des Vertrags {Vertrag.VertragsNr} vorhanden.");
			// Charges only counts above the included licences, never fewer than zero; for example,
			// 12 counted with 10 included gives 2, and 8 counted gives 0.
			var Anzahl = Math.Max(0, Mandanten.Sum(x => x.TnList.Count) - (Bedingung.AnzahlInklLizenzen ?? 0));
			// The condition's own price per count wins over the product price; if neither is set,
			// the price is 0.
			var Einzelpreis = Bedingung.PreisProAnzahl ?? Produkt.Preis ?? 0;
			var TnPos = new Rechnungspositionen
			{
				Anzahl = Anzahl,
				Art = (int)RechnungspositionArten.Produkt,
				ProduktID = Produkt.ID,
				Bezeichnung = Produkt.Bezeichnung,
				Einheit = Produkt.Einheit,
				Einzelpreis = Einzelpreis,
				Preis = (Anzahl * Einzelpreis).RoundFinancial(),
				MwSt = Steuer.Satz,
				SteuerartID = Steuer.ID,
				Konto = Produkt.Erlöskonto,
				Buchungsschlüssel = Produkt.Buchungsschlüssel,
				Kostenstelle = Produkt.Kostenstelle,
				Positionstext = Bedingung.Beschreibung,
			};
			NewRe.Positionen.Add(TnPos);
			// Links each client to this position object, which has no ID yet;
			// CommitProcessTemplate uses these pairs to attach the participant records.
			BerechneteTn.AddRange(Mandanten.Select(x => (x, TnPos)));
		}
	}

	/// <summary>
	/// The counted participants of the customer databases' clients with the position that bills
	/// them; CommitProcessTemplate lists them under it.
	/// </summary>
	private readonly List<(CustomerDbMandantModel Mandant, Rechnungspositionen Position)> BerechneteTn = new();

	/// <summary>
	/// Wendet auf ein neues Rechnungsobjekt die unter einer Vorlage eingetragenen Referenzen an.
	/// </summary>
	/// <param name="TemplateId">Vorlagen-ID</param>
	/// <param name="Invoice">Neues Rechnungsobjekt</param>

	void ApplyReferenceNumbers(Int32 TemplateId, Rechnungen Invoice)
	{
		foreach (var Item in ReferenceNumbers.Where(x => x.RechnungID.Value == TemplateId).ToArray())
		{
			var newReference = new Referenznummern
			{
				ArtID = Item.ArtID,
				Bemerkungen = Item.Bemerkungen,
				Wert = Item.Wert
			};

			Invoice.Referenznummern.Add(newReference);
		}
	}

	/// <summary>
	/// Only acts for a direct debit template whose copied invoice has no account or an empty IBAN;
	/// it picks one of the contract customer's non-deleted bank accounts.
	/// </summary>
	static async Task ApplyLastschriftKontoAsync(InvoiceViewModel Template, Rechnungen NewRe, QlDataContext db, Verträge Vertrag)
	{
		//additional requirements apply to the debit notes template
		if (Template.Zahlart == Zahlarten.Lastschrift && (NewRe.LsKonto == null || string.IsNullOrEmpty(NewRe.LsKonto.IBAN)))
		{
			//debit number resolution

			var konten = await db.Bankverbindungen
				.AsNoTracking()
				.Where(y => y.FirmaID == Vertrag.KundeID && y.TechDaten.Geloescht == false)
				.ToArrayAsync();

			// The account flagged for debtors is preferred, then one flagged for customers, then
			// any account; a null usage type counts as 0 and has no flags.
			var Konto = konten
					.Where(b => ((BankverbindungNutzungsart)(b.NutzungsartID ?? 0)).HasFlag(BankverbindungNutzungsart.Debitor))
					.FirstOrDefault();

			if (Konto == null) Konto = konten
					.Where(b => ((BankverbindungNutzungsart)(b.NutzungsartID ?? 0)).HasFlag(BankverbindungNutzungsart.Kunde))
					.FirstOrDefault();

			if (Konto == null) Konto = konten.FirstOrDefault();

			// If the customer has no accounts, the invoice keeps whatever it had.
			if (Konto != null) NewRe.LsKonto = Konto.Konto;
		}
	}

	/// <summary>
	/// Reads the FE value of the product's revenue account in FiscalYear, so
	/// ApplyProductPricesAsync must have set FiscalYear and TaxTypes first. SingleOrDefaultAsync
	/// throws if more than one such account exists.
	/// </summary>
	private async Task<Steuerarten?> GetSteuerartAsync(QlDataContext db, Produkte Produkt, DateTime TaxReferenceDate)
	{

		var SteuerartIDs = await db.Konten
			.AsNoTracking().Where(_ =>
			   _.WirtschaftsjahrID == FiscalYear.ID &&
			   _.Konto == Produkt.Erlöskonto &&
			   _.TechDaten.Geloescht == false)
			.Select(_ => _.FE)
			.SingleOrDefaultAsync();

		if (SteuerartIDs.HasValue)
			switch (SteuerartIDs)
			{
				// Codes 0, 1 and 2 choose the tax function and require a tax type valid on the
				// reference date.
				case 0:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Frei &&
						x.Gueltigkeit.Contains(TaxReferenceDate)).FirstOrDefault();					
				case 1:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Gueltigkeit.Contains(TaxReferenceDate)).FirstOrDefault();
				case 2:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Inkl &&
						x.Gueltigkeit.Contains(TaxReferenceDate)).FirstOrDefault();
				// Codes 50 to 190 choose a Normal tax type by its exact rate, without checking the
				// validity date.
				case 50:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Satz == 0.05d).FirstOrDefault();
				case 70:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Satz == 0.07d).FirstOrDefault();
				case 150:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Satz == 0.15).FirstOrDefault();
				case 160:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Satz == 0.16).FirstOrDefault();
				case 190:
					return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal &&
						x.Satz == 0.19).FirstOrDefault();
			}

		// Used when FE is null or not one of the listed codes: the Normal tax type valid on the
		// date.
		return TaxTypes.Where(x => x.Funktion == (int)Steuerart.Normal && x.Gueltigkeit.Contains(TaxReferenceDate)).FirstOrDefault();
	}

	/// <summary>
	/// Lazily yields the contract's non-deleted databases with status 1, plus those named by
	/// conditions that are not already listed. Each database gets its own condition without a
	/// client, or else the one general condition that has no database.
	/// </summary>
	internal static IEnumerable<CustomerDbModel> GetCustomerDbs(Verträge Vertrag, PriletraVerträgeBedingungen[] factModule)
	{
		var dbs = Vertrag.PriletraDatenbanken
			.Where(x => !x.TechDaten.Geloescht && x.Status == 1).ToArray();
		var dbIds = dbs.Select(x => x.ID).ToArray();
		var ExtraCustomerDbs = factModule
			.Where(x =>
				//nur Bedingungen mit Kundendatenbanken
				x.Datenbank != null &&
				//nicht bereits in Kundendatenbanken enhalten
				!dbIds.Contains(x.Datenbank.ID) &&
				//nicht gelöschte Datenbanken
				!x.Datenbank.TechDaten.Geloescht &&
				//nur Datenbanken im laufenden Betrieb
				x.Datenbank.Status == 1)
			.Select(x => x.Datenbank).DistinctBy(x => x.ID).ToArray();
		if (ExtraCustomerDbs.Any()) dbs = [.. dbs, .. ExtraCustomerDbs];
		foreach (var item in dbs)
		{
			// SingleOrDefault throws if more than one condition matches the same database.
			var factBedingung = factModule
				.SingleOrDefault(x => x.DatenbankID.HasValue && x.DatenbankID == item.ID && !x.MandantID.HasValue);
			if (factBedingung == null)
				factBedingung = factModule
					.SingleOrDefault(x => !x.DatenbankID.HasValue);
			if (factBedingung == null)
				throw new ArgumentNullException("FactMissing", $"Beim Vertrag {item.VertragsNr} konnte für den Datenbestand {item.Bezeichnung} kein fact-Modul ermittelt werden. Korrigieren Sie den Vertrag.");
			yield return new CustomerDbModel(item, factBedingung);
		}
	}

	/// <summary>
	/// Opens each customer database with its own connection string, one database after another, and
	/// adds its clients that are neither deleted nor archived.
	/// </summary>
	internal static async Task LoadCustomerDbMandantenAsync(CustomerDbModel[] dbs, PriletraVerträgeBedingungen[] factModule)
	{
		foreach (var item in dbs)
		{
			var dbContext = ConnectionManager.NewDataContext("GetMandanten", item.Db.ConnectionString.ToSecure());

			try
			{
				var mandanten = await dbContext.Mandanten
					.AsNoTracking()
					.Where(x => x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).ToArrayAsync();

				for (int i = 0; i < mandanten.Length; i++)
				{
					var mandant = mandanten[i];
					// A client gets its own condition only if one names both this database and
					// this client; otherwise it gets null.
					var factBedingung = factModule.SingleOrDefault(x => x.DatenbankID.HasValue && x.DatenbankID == item.Db.ID && x.MandantID.HasValue && x.MandantID == mandant.ID);
					item.Mandanten.Add(new CustomerDbMandantModel(mandant, factBedingung));
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// The per-database context is disposed even when loading fails.
				if (dbContext != null) await dbContext.DisposeAsync();
			}

		}
	}

	/// <summary>
	/// Adds one record per counted participant to the commit context. A single order gives its name
	/// and participation period; several orders give a fixed label and an empty period.
	/// </summary>
	static void AddBerechneteTn(CustomerDbMandantModel DbListItem, Rechnungspositionen TnPos, QlDataContext db)
	{
		foreach (var TnCount in DbListItem.TnList)
		{
			var TnItem = new PriletraRechnungenTn
			{
				AktivZeitraum = TnCount.AktivZeitraum,
				AuftragID = DbListItem.MandantID,
				Auftragname = TnCount.Auftraege.Count == 1 ? TnCount.Auftraege.First().Auftragname : "Mehrere Maßnahmen",
				DatenbankID = TnCount.DatenbankID,
				Name = TnCount.Name,
				Rechnungsposition = TnPos,
				Teilnahmezeitraum = TnCount.Auftraege.Count == 1 ? TnCount.Auftraege.First().TeilnahmeZeitraum : new ZeitraumType(),
				TnVID = TnCount.TnID
			};

			// The record points at the position object, so the one SaveChangesAsync in
			// CommitProcessTemplate saves the position and its participants together.
			db.PriletraRechnungenTn.Add(TnItem);
		}
	}

	/// <summary>
	/// Builds one base fee line with quantity 1, where the price and unit price are the base
	/// product's price. The account, booking key and cost centre fall back to the contract product,
	/// and the text falls back from the condition's description to the base product's description,
	/// else empty.
	/// </summary>
	private Rechnungspositionen CreateGrundgebührPosition(PriletraVerträgeBedingungen Bedingung,
		Steuerarten Steuerart, Produkte VertragProdukt)
	{
		var positionstext = string.IsNullOrEmpty(Bedingung.Beschreibung) ? (string.IsNullOrEmpty(Bedingung.BasisProdukt?.Beschreibung) ? "" : Bedingung.BasisProdukt?.Beschreibung) : Bedingung.Beschreibung;
		var Pos = new Rechnungspositionen()
		{
			Anzahl = 1,
			Art = Bedingung.BasisProduktId == null ? (int)RechnungspositionArten.Manuell : (int)RechnungspositionArten.Produkt,
			ProduktID = Bedingung.BasisProduktId,
			Bezeichnung = Bedingung.BasisProdukt?.Bezeichnung ?? "Priletra.fact Grundgebühr",
			Einheit = Bedingung.BasisProdukt?.Einheit ?? "Pausch.",
			Einzelpreis = Bedingung.BasisProdukt?.Preis,
			MwSt = Steuerart.Satz,
			SteuerartID = Steuerart.ID,
			Konto = Bedingung.BasisProdukt?.Erlöskonto ?? VertragProdukt.Erlöskonto,
			Buchungsschlüssel = Bedingung.BasisProdukt?.Buchungsschlüssel ?? VertragProdukt.Buchungsschlüssel,
			Kostenstelle = Bedingung.BasisProdukt?.Kostenstelle ?? VertragProdukt.Kostenstelle,
			Positionstext = positionstext,
			Preis = Bedingung.BasisProdukt?.Preis
		};
		return Pos;
	}

	/// <summary>
	/// Resolves the product versions valid on referenceDate from a list freshly loaded by
	/// ProdukteManager.GetProdukteAsync rather than from the caller's products.
	/// </summary>
	async private Task EnsurePriletraBedingungenProdukteAsync(QlDataContext db,
		List<PriletraVerträgeBedingungen> priletraBedingungen, DateTime referenceDate)
	{
		var produkte = await ProdukteManager.GetProdukteAsync();
		foreach (var item in priletraBedingungen)
		{
			if (item.BasisProduktId.HasValue)
			{
				item.BasisProdukt = ProdukteManager.GetValidProduct(produkte, item.BasisProduktId.Value, referenceDate);
			}
			if (item.ModulProduktId.HasValue)
			{
				item.ModulProdukt = ProdukteManager.GetValidProduct(produkte, item.ModulProduktId.Value, referenceDate);
			}
			if (item.SpeicherProduktId.HasValue)
			{
				item.SpeicherProdukt = ProdukteManager.GetValidProduct(produkte, item.SpeicherProduktId.Value, referenceDate);
			}
		}
	}

	internal void CancelProcessTemplate()
	{
		TemplateProcessingCancelled = true;
	}

	/// <summary>
	/// Returns -1 when cancelled; otherwise it saves all invoices and participant records in one
	/// SaveChangesAsync and returns the number of invoices.
	/// </summary>
	internal async Task<Int32> CommitProcessTemplate()
	{
		if (TemplateProcessingCancelled)
		{
			return -1;
		}
		else
		{
			var db = ConnectionManager.NewDataContext("CommitProcessTemplate");
			try
			{
				foreach (var item in NewReceipts)
				{
					db.Rechnungen.Add(item);
				}
				foreach (var (Mandant, Position) in BerechneteTn)
					AddBerechneteTn(Mandant, Position, db);
				// If saving fails, the exception propagates before CleanResources, so NewReceipts
				// and BerechneteTn keep their contents.
				await db.SaveChangesAsync();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (db != null) await db.DisposeAsync();
			}

			// The count is read before CleanResources empties the list.
			var newReceiptsCount = NewReceipts.Count;
			CleanResources();
			return newReceiptsCount;
		}
	}

	/// <summary>
	/// Empties the buffers and cached lookups so the next run reloads the fiscal year and tax
	/// types; it leaves both processing flags as they are.
	/// </summary>
	void CleanResources()
	{
		NewReceipts.Clear();
		BerechneteTn.Clear();
		TaxTypes = null;
		InvoicePositions = null;
		ReferenceNumbers = null;
		FiscalYear = null;
	}

}
