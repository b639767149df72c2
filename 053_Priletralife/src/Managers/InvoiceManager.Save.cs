/*
 * Completes an invoice entity in memory before it is stored. It recalculates gross and net totals
 * through CalculatePositions, derives a missing due date from the payment terms, and replaces
 * placeholders in the header texts and in each position by means of a Tokenizer. CompleteInvoice
 * forwards to SaveInvoiceToDatabase, which changes the given invoice and returns that same object.
 * One tokenizer is shared by all steps: its ContextIds are filled from the invoice before the
 * header texts are processed and are then adjusted for each position. One dictionary of
 * replacement tokens, built from invoice fields, serves every batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.Navigator;
using System.Data;
using Priletra.life.Types;
using System.Windows;
using Priletra.life.Types.Models.Reports;
using System.Windows.Controls;
using Priletra.life.Content.Faktura;
using Raldero.Types.TableTypes;
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Infrastructure.AsyncLock;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using DevExpress.XtraRichEdit;
using System.Windows.Documents;
using System.Collections;
using Raldero.Types.Models.Persistence;
using Ql.Models.Persistence.DataChangesPersistence;
using Priletra.life.Models;
using System.Windows.Threading;

namespace Priletra.life.Managers
{
	public partial class InvoiceManager
	{
        /// <summary>
        /// Recalculates totals from the positions, sets a missing due date from the payment terms,
        /// and fills placeholders in the title, text, footer and every position in place. With
        /// ProcessOnlyPositions set, the title, text and footer are left untouched and only the
        /// positions are tokenized. The same instance is returned.
        /// </summary>
        /// <summary>
        /// Completes an invoice before it is stored: totals, due date and placeholders, as
        /// SaveInvoiceToDatabase does. The client's account is checked by the callers beforehand.
        /// </summary>
        public Task<data.EntityClasses.Rechnungen> CompleteInvoice(data.EntityClasses.Rechnungen Invoice, data.EntityClasses.Bankverbindungen Konto, bool ProcessOnlyPositions, IEnumerable<SimpleVAT> Steuerarten)
            => SaveInvoiceToDatabase(Invoice, Steuerarten, ProcessOnlyPositions);

        /// <summary>
        /// Apart from the lookup in the Datenabrechnung case, the statements here only read the
        /// invoice and assign to its fields and positions. Steuerarten may be null and is then
        /// treated as an empty list.
        /// </summary>
        public async Task<data.EntityClasses.Rechnungen> SaveInvoiceToDatabase(
            data.EntityClasses.Rechnungen Invoice,
            IEnumerable<SimpleVAT> Steuerarten = null,
            bool ProcessOnlyPositions = false)
        {
            var model = Invoice;
            decimal positionKosten = 0;
            var context = (Raldero.Types.Enums.RechnungArten)model.Art;
            // A null tax list becomes an empty list, so the calculation and the reset loop below
            // need no null checks.
            var vatList = Steuerarten != null ? new List<SimpleVAT>(Steuerarten) : new List<SimpleVAT>();
            // The stored totals seed the values that CalculatePositions receives by reference. Its
            // results are written back to the invoice only after the call.
            var bruttoErgebnis = model.GesamtbetragBrutto;
            var nettoErgebnis = model.GesamtbetragNetto;
            CalculatePositions(model, vatList, ref bruttoErgebnis, ref nettoErgebnis, ref positionKosten);
            // The reset runs only after CalculatePositions has finished with the list, so it
            // cannot affect the totals taken from that call.
            foreach (var item in vatList)
            {
                item.ResetValues();
            }
            model.GesamtbetragBrutto = bruttoErgebnis;
            model.GesamtbetragNetto = nettoErgebnis;

            // A due date that is already set is kept. A new one is derived only when payment terms
            // and an invoice date both exist. This must happen before the token dictionary is
            // built, because the Fälligkeit tokens read the value. Example for type 2: an invoice
            // dated the 10th with 14 days gives the 24th. With ZahlungszielTage null, the due date
            // equals the invoice date. Any type other than 0, 1 or 2 leaves the due date null.
            if (model.Fälligkeitsdatum == null && model.Zahlungsbedingung != null && model.DatumRe != null)
            {
                switch (model.Zahlungsbedingung.ZahlungszielArt)
                {
                    case 0:
                        model.Fälligkeitsdatum = (model.DatumRe.Value.FirstDayInMonth());
                        break;
                    case 1:
                        model.Fälligkeitsdatum = (model.DatumRe.Value.LastDayInMonth());
                        break;
                    case 2:
                        model.Fälligkeitsdatum = (model.DatumRe.Value.AddDays(model.Zahlungsbedingung.ZahlungszielTage??0));
                        break;
                    default:
                        break;
                }
            }
            // The tokenizer is bound to this invoice's ID. ContextIds collects the ids of related
            // records, keyed by reference type, for the placeholders to draw on.
            var tokenizer = new Raldero.Tokens.Tokenizer(model.ID, Raldero.Tokens.ReferenceType.Rechnung);
            tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Benutzer, MainModule.ActUser.UserId);

            // The company id comes from the debtor address when that address is a company address.
            // Otherwise FirmaID is used, if present.
            if (model.DebitorAdresse is data.EntityClasses.FirmenAdressen)
                tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Kontakt, (model.DebitorAdresse as data.EntityClasses.FirmenAdressen).FirmaId);
            else if (model.FirmaID != null)
                tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Kontakt, (int)model.FirmaID);
            // The person id is chosen the same way: from a person address first, otherwise from
            // PersonID.
            if (model.DebitorAdresse is data.EntityClasses.PersonenAdressen)
                tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Person, (model.DebitorAdresse as data.EntityClasses.PersonenAdressen).PersonID);
            else if (model.PersonID != null)
                tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Person, (int)model.PersonID);
            if (model.VertragsNr != null)
                tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Vertrag, (int)model.VertragsNr);
            // An unknown context type throws NotImplementedException, so such an invoice cannot be
            // completed.
            if (model.KontextArt != null && model.KontextId != null)
                switch ((Raldero.Types.Enums.RechnungKontext)model.KontextArt)
                {
                    case Raldero.Types.Enums.RechnungKontext.Einsatz:
                        tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Einsatz, (int)model.KontextId);
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Person:
                        // AddOrUpdate is used because Person may already have been added from the
                        // debtor address or PersonID above. The invoice's own context wins.
                        tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Person, (int)model.KontextId);
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Behoerde:
                        tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Behörde, (int)model.KontextId);
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Sachleistung:
                        tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Sachleistung, (int)model.KontextId);
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Datenabrechnung:
                        // This case looks up the billing row by KontextId in a new data context to
                        // obtain its AuftragID. SingleAsync throws if no row or more than one row
                        // matches. Both the billing id and the order id are then registered.
                        var repo = ConnectionManager.NewDataContext("CompleteInvoice").AghAbrechnungen;
                        var id = await repo.Where(x=>x.ID == model.KontextId.Value).Select(x=>x.AuftragID).SingleAsync();
                        tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.AghAbrechnung, model.KontextId.Value);
                        tokenizer.ContextIds.Add(Raldero.Tokens.ReferenceType.Auftrag, id);
                        break;
                    default:
                        throw new NotImplementedException($"Die Kontextart {(Raldero.Types.Enums.RechnungKontext)model.KontextArt} wurde nicht implementiert.");
                }
            // A Vorgang source overrides any Sachleistung id already set by the context switch, so
            // AddOrUpdate is used.
            if (model.Quelle != null && model.QuelleId != null)
                if (model.Quelle == (int)Types.QuelleArten.Vorgang)
                    tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Sachleistung, (int)model.QuelleId);
            // Keys are compared case-insensitively, so a placeholder written as "vorgangnr" still
            // matches. Several aliases map to the same value. Abrechnungsmonat uses the month and
            // year ("MM/yyyy") of the period start, falls back to the period end, and is empty
            // when both are null.
            var allRepTokens = new Dictionary<string, TokenBase>(StringComparer.CurrentCultureIgnoreCase)
		        {
		            { "VorgangNr", new ZahlToken<int>(model.ReNr) },
		            { "VorgangsNr", new ZahlToken<int>(model.ReNr) },
		            { "Vorgang.Nr", new ZahlToken<int>(model.ReNr) },
		            { "Fälligkeit", new DatumToken(model.Fälligkeitsdatum, "d") },
		            { "Vorgang.Fälligkeit", new DatumToken(model.Fälligkeitsdatum, "d") },
		            { "Datum", new DatumToken(model.DatumRe, "d") },
		            { "Vorgang.Datum", new DatumToken(model.DatumRe, "d") },
					{ "Abrechnungsmonat", new TextToken(model.Leistungszeitraum.Von == null ? (model.Leistungszeitraum.Bis == null ? "" : model.Leistungszeitraum.Bis.Value.ToString("MM/yyyy")) : model.Leistungszeitraum.Von.Value.ToString("MM/yyyy")) },
                    { "Vorgang.Abrechnungsmonat", new TextToken(model.Leistungszeitraum.Von == null ? (model.Leistungszeitraum.Bis == null ? "" : model.Leistungszeitraum.Bis.Value.ToString("MM/yyyy")) : model.Leistungszeitraum.Von.Value.ToString("MM/yyyy")) },
                    { "Leistungszeitraum", new ZeitraumToken(model.Leistungszeitraum,"d") }
		        };
            // The reference number is empty when there is no contract or the contract has no
            // customer.
            string referenzNr = model.Vertrag?.Kunde == null ? "" : MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.kunde_kreditor, model.Vertrag.Kunde);
            // Example: ProduktNr "abc", reference "R1", VertragsNr 7 and VertragVersion 3 give
            // "ABC-R1-007-Ä2". Version 1 or lower adds no suffix. A missing VertragsNr prints as
            // "000". A null product number concatenates as empty text, so the string starts with
            // "-".
            string vertragNr = model.Vertrag?.Produkt?.ProduktNr?.ToUpper() + "-" + referenzNr + "-" + (model.VertragsNr ?? 0).ToString("000") + (model.VertragVersion>1?"-Ä" + (model.VertragVersion-1).ToString():"");
            // This is the same pattern as the contract number, but without the amendment suffix.
            string mandatsnr = model.Vertrag?.Produkt?.ProduktNr?.ToUpper() + "-" + referenzNr + "-" + (model.VertragsNr ?? 0).ToString("000");
            // These keys are added after the initializer. Because Dictionary.Add rejects
            // duplicates under the case-insensitive comparer, a new key must not match an existing
            // one except in letter case.
            allRepTokens.Add("VertragNr", new TextToken(vertragNr));
            allRepTokens.Add("VertragsNr", new TextToken(vertragNr));
            allRepTokens.Add("Vorgang.Vertrag.Nr", new TextToken(vertragNr));
            allRepTokens.Add("Mandatsreferenz", new TextToken(mandatsnr));
            allRepTokens.Add("Kunde.Mandatsreferenz", new TextToken(mandatsnr));

            if (!ProcessOnlyPositions)
            {
                // Each Collect pairs a source text with a callback that writes the replaced text
                // back into the invoice. The batch is processed by ExecuteCollection.
                tokenizer.BeginCollection();
                tokenizer.Collect(CorrectTokens(model.Titel), (string Text) => { model.Titel = Text; });
                tokenizer.Collect(CorrectTokens(model.Rechnungstext), (string Text) => { model.Rechnungstext = Text; });
                // The payment terms text is put in front of the footer only for ordinary invoices
                // and collection invoices.
                if (context == Raldero.Types.Enums.RechnungArten.Rechnung || context == Raldero.Types.Enums.RechnungArten.Inkassorechnung)
                {
                    // The record separator marks where an earlier terms prefix ends. Keeping only
                    // the segment after the first separator drops that prefix, so repeated runs do
                    // not stack it. Example: "Terms\r\n\r\n\x1eThanks" becomes "Thanks". The
                    // footer is stripped this way even when there are no payment terms.
                    model.Fußtext = (model.Fußtext == null || !model.Fußtext.Contains("\x1e")) ? model.Fußtext : model.Fußtext.Split('\x1e')[1];
                    // The terms text is joined with the footer using two line breaks plus the
                    // separator. That separator is the marker the split above removes on a later
                    // run.
                    if (model.Zahlungsbedingung != null)
                        model.Fußtext = model.Zahlungsbedingung.Rechnungstext.ConcatString(model.Fußtext, Environment.NewLine + Environment.NewLine + "\x1e");
                }
                tokenizer.Collect(CorrectTokens(model.Fußtext), (string Text) => { model.Fußtext = Text; });
                await tokenizer.ExecuteCollection(allRepTokens);

            }
            // Every position is processed, even with ProcessOnlyPositions, and each one gets its
            // own batch. Ids set for one position stay on the shared tokenizer for the following
            // positions, unless the same reference type is set again.
            foreach (var pos in model.Positionen)
            {
                if (pos.KontextArt != null && pos.KontextId != null)
                    switch ((Raldero.Types.Enums.RechnungKontext)pos.KontextArt)
                    {
                        // The billing and order ids for Datenabrechnung were registered only from
                        // the invoice, so positions of this type change nothing here.
                        case Raldero.Types.Enums.RechnungKontext.Datenabrechnung:
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Einsatz:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Einsatz, (int)pos.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Person:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Person, (int)pos.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Behoerde:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Behörde, (int)pos.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Sachleistung:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Sachleistung, (int)pos.KontextId);
                            break;
                        default:
                            throw new NotImplementedException($"Die Kontextart {(Raldero.Types.Enums.RechnungKontext)pos.KontextArt} wurde nicht implementiert.");
                    }
                else if (model.KontextArt != null && model.KontextId != null)
                    switch ((Raldero.Types.Enums.RechnungKontext)model.KontextArt)
                    {
                        case Raldero.Types.Enums.RechnungKontext.Datenabrechnung:
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Einsatz:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Einsatz, (int)model.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Person:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Person, (int)model.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Behoerde:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Behörde, (int)model.KontextId);
                            break;
                        case Raldero.Types.Enums.RechnungKontext.Sachleistung:
                            tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Sachleistung, (int)model.KontextId);
                            break;
                        default:
                            throw new NotImplementedException($"Die Kontextart {(Raldero.Types.Enums.RechnungKontext)model.KontextArt} wurde nicht implementiert.");
                    }
                tokenizer.BeginCollection();
                // Replaced texts are cut by TrimString to 200, 10 and 20 characters. A null result
                // stays null because of the null-conditional call.
                tokenizer.Collect(pos.Bezeichnung, (string Text) => { pos.Bezeichnung = Text?.TrimString(200); });
                tokenizer.Collect(pos.Positionstext, (string Text) => { pos.Positionstext = Text; });
                tokenizer.Collect(pos.Kostenstelle, (string Text) => { pos.Kostenstelle = Text?.TrimString(10); });
                tokenizer.Collect(pos.Einheit, (string Text) => { pos.Einheit = Text?.TrimString(20); });
                await tokenizer.ExecuteCollection(allRepTokens);
            }
            // The returned object is the same instance that was passed in, now carrying the new
            // totals, due date and texts.
            return model;
        }

    }
}
