using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Faktura.ViewModels;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Components.InvoiceingDs;
using Priletra.life.Managers.Invoicing;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types;
using Priletra.life.Types.Accounting;
using Priletra.life.Types.Invoicing.Models;
using Priletra.life.Types.Invoicing.Numbering;
using Priletra.life.Types.Invoicing.Taxes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Security;
using Priletra.life.Managers;
using Priletra.life.Types.Collections;
using Priletra.life.Events.Persistence;
using Priletra.life.Types.Logging;
using Priletra.life.Content.Faktura.ViewModels.Components;
using System.Security.Principal;
using Priletra.life.Types.Invoicing.Errors;
using Raldero.Types.Enums;
using Priletra.life.Managers.Invoicing.Numbering;
using EntbAddressArg = (System.Nullable<int> EntbId, int? EntbAdressZusatzID, string Strasse, string Agb, string Plz, string Ort, string Land, bool IstInFremdwaehrung, int? LieferantenNummer, string UstIdNr, string IhrZeichen, int UstMethode);

namespace Priletra.life.Managers;

public partial class InvoiceManager
{
    public async Task<Rechnungen> CreateNewInvoice(InvoiceViewModel Prototype, RechnungArten ReceiptType, int? TemplateGroupId = null)
    {
        if (!CanCreateReceipt)
            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Erstellen eines Belegs.");

        await using var dc = ConnectionManager.NewDataContext("CreateNewInvoice");

        var konfigs = await (
                from x in dc.Rechnungskonfig
                where x.MandantID == IdentityManager.ClientId
                      && x.Rechnungsart == (int)ReceiptType
                      && x.TechDaten.Geloescht == false
                select new { x.KonfigArt, x.Wert })
            .ToArrayAsync(CancellationToken.None);

        string RPTitel = konfigs.Where(st => st.KonfigArt == 1).Select(st => st.Wert).SingleOrDefault();
        string RPText = konfigs.Where(st => st.KonfigArt == 2).Select(st => st.Wert).SingleOrDefault();
        string RPFusstext = konfigs.Where(st => st.KonfigArt == 3).Select(st => st.Wert).SingleOrDefault();
        var ZbList = await dc.RechnungenZahlungsbedingungen
            .Where(x => x.TechDaten.Geloescht == false)
            .ToArrayAsync();


        var invResult = new Rechnungen
        {
            DatumRe = DateTime.Now.Date,
            Art = (int)ReceiptType,
            Kalkulationsmodus = (int)App.ClientDbSettings.CashRechnungKalkulationsmodus,
            MandantID = IdentityManager.ClientId,
            KreditorAdresseID = MainModule.ActMandant.Adressen.Single(x => x.IstKorrespondenzanschrift).ID,
            Status = (int)RechnungStatus.Progress,
            DruckStatus = (int)RechnungDruckStatus.NochNichtGedruckt,
            Titel = RPTitel,
            Rechnungstext = RPText,
            Fußtext = RPFusstext,
            ZahlungsbedingungID = ZbList.First().ID,
            ZahlStatus = 0
        };

        if (App.ClientDbSettings.CashRechnungVerarbeitenErstelltPDF)
            invResult.SchnittstellenArt = 2;

        if (App.ClientDbSettings.GenerateXRechnungInvoices)
            invResult.SchnittstellenArt |= 8;
        else if (App.ClientDbSettings.GenerateZugferdInvoices)
            invResult.SchnittstellenArt |= 4;

        if (ReceiptType is RechnungArten.Vorlage)
            invResult.VorlageGruppeID = TemplateGroupId;

        if (Prototype is not null)
            await TransformReceiptAsync(invResult, Prototype, ReceiptType);

        dc.Rechnungen.Add(invResult);
        await dc.SaveChangesAsync();

        return invResult;
    }

    public async Task DeleteReceipts(int[] ReceiptIds)
    {
        await using var dc = ConnectionManager.NewDataContext("DeleteReceipts");

        var receipts = await dc.Rechnungen.Where(x => ReceiptIds.Contains(x.ID)).ToArrayAsync();

        foreach (var rec in receipts)
        {
            dc.Rechnungen.Remove(rec);

#if LABOR_BILLING // the laboratory billing model (invoice types, lab positions, the client's RP texts) is in no data part yet
            if (rec.Rechnungstyp != null && ((dc.ChangeTracker.LazyLoadingEnabled && rec.TechDaten.Geloescht == false)
                                             || (!dc.ChangeTracker.LazyLoadingEnabled && (dc.RechnungsTyp.Where(x => x.ID == rec.Rechnungstyp.ID).Select(x => x.TechDaten.Geloescht).Single() == false))
                ))
            {
                var posTypes = (from invTypes in dc.RechnungsTyp
                                join invType in dc.RechnungenRechnungsTypen on invTypes.ID equals invType.RechnungstypID
                                where invType.RechnungID == rec.ID
                                      && invTypes.TechDaten.Geloescht == false
                                select invType).ToArray();
                if (posTypes.Any())
                    dc.RemoveRange(posTypes);
            }
#endif
        }

        await dc.SaveChangesAsync();
    }

#if LABOR_BILLING // uncalled; the laboratory billing model (invoice types, lab positions, the client's RP texts) is in no data part yet
    public async Task CreateLaboInvoice(Rechnungen invoice, DateTime? BillingXdate)
    {
        if (invoice is null)
            return;

        await using var dc = ConnectionManager.NewDataContext("CreateLaboInvoice");

        var mandant = await dc.Mandanten.FindAsync(IdentityManager.ClientId);

        if (mandant is not null)
        {
            var invs = invoice.Positionen.Where(x => x.Selektiert).ToArray();
            var invIds = invs.Select(x => (int?)x.ID).ToArray();

            var dupes = (from item in dc.LaborpositionRecHelp.Where(r => invIds.Contains(r.ImportPositionID)).AsEnumerable()
                         where invs.Any(n => n.ID == item.ImportPositionID)
                         let dubs = ((from dbn in dc.LaborpositionenRecHelp
                                      let datum = (dbn.RecHelp != null) ? dbn.RecHelp.CreationDate : dbn.TechDaten.CreationDate
                                      where datum == item.EarliestDate && dbn.ImportAuftrag == item.ImportPositionID
                                      select dbn).Distinct()).Count()
                         where dubs > 1
                         let Dates = (
                                 from dt in dc.LaborpositionenRecHelp
                                 where dt.ImportAuftrag == invs.First(x => x.ImportID == item.ImportPositionID).ID
                                 let datum = (dt.RecHelp != null) ? dt.RecHelp.CreationDate : dt.TechDaten.CreationDate
                                 select datum)
                             .GroupBy(x => x)
                         let count = Dates.Where(@group => @group.Key == item.EarliestDate).Select(@group => new { @group.Key, Count = @group.Count() })
                         select new { item.ImportPositionID, count }
                ).ToList();

            if (invoice.Positionen.Count == 1 && (dupes.Count <= 0 || dupes[0].count.First().Count != 1))
            {
                if (invoice.Positionen[0].Kreditkarte <= 0)
                    if (invoice.Art == (int)RechnungArten.Privatrechnung)
                        invoice.Titel = "Privatliquidation für";
                    else
                        invoice.Titel = "Laborrechnung für";
                else
                if (invoice.Art == (int)RechnungArten.Privatrechnung)
                    invoice.Titel = "Privatliquidation für";
                else
                    invoice.Titel = "Laborrechnung für";

                if (invoice.Positionen is not null
                    && invoice.Positionen.Count > 0 && invoice.Positionen.Where(x => x.Selektiert).ToArray().Length > 0
                    && invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient is not null)
                    invoice.Titel += " Frau/Herrn " + invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient.Anrede + " " +
                                     invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient.Nachname;
                else
                    invoice.Titel += " Frau/Herrn ";
            }
            else
            {
                if (invoice.Positionen is not null && invoice.Positionen.Where(x => x.Selektiert).ToArray().Length > 0 && invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient != null)
                    if (invoice.Art == (int)RechnungArten.Privatrechnung)
                        invoice.Titel = "Privatliquidation " + invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient.Nachname;
                    else
                        invoice.Titel = "Laborrechnung " + invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Patient.Nachname;
                else
                if (invoice.Art == (int)RechnungArten.Privatrechnung)
                    invoice.Titel = "Privatliquidation ";
                else
                    invoice.Titel = "Laborrechnung ";
            }

            foreach (var item in invs)
            {
                if (dupes.Any(x => x.ImportPositionID == item.ID))
                {
                    int actApproach = 1;
                    DateTime datum = (item.RecHelp != null) ? item.RecHelp.CreationDate : item.TechDaten.CreationDate;
                    if (dupes.Where(x => x.ImportPositionID == item.ID).First().count.Any(g => g.Key == datum && g.Count > 1))
                    {
                        if (item.RecHelp is not null)
                            item.RecHelp.Suchwort = item.RecHelp.Suchwort + " (Ansatz 1.)";
                        else
                            item.TechDaten.Suchwort = item.Suchwort + " (Ansatz 1.)";
                        foreach (var vitem in invs)
                        {
                            if (item.ImportID == vitem.ImportID &&
                                datum == ((vitem.RecHelp != null) ? vitem.RecHelp.CreationDate : vitem.TechDaten.CreationDate) &&
                                !invs.Any(n => n.IDRezept == item.IDRezept && n.Anzahl == item.Anzahl && n.ImportPositionID == item.ImportID &&
                                               ((n.RecHelp != null) ? n.RecHelp.CreationDate : n.TechDaten.CreationDate) == datum && n.ID == vitem.ID))
                            {
                                actApproach++;
                                if (vitem.RecHelp is not null)
                                    vitem.RecHelp.Suchwort = vitem.RecHelp.Suchwort.Remove(vitem.RecHelp.Suchwort.IndexOf("(")) + "(Ansatz " + actApproach + ".)";
                                else
                                    vitem.TechDaten.Suchwort = vitem.Suchwort.Remove(vitem.Suchwort.IndexOf("(")) + "(Ansatz " + actApproach + ".)";
                            }
                        }
                    }
                }
            }

            if (invoice.Positionen is not null && invoice.Positionen.Where(x => x.Selektiert).ToArray().Length > 0 && invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Labor is not null)
            {
                invoice.Rechnungstext = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Labor.Rechnungstext;
                invoice.Fußtext = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Labor.Fußtext;
                invoice.Titel = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Labor.Briefzeile;
                invoice.Versicherungsnummer = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Labor.LIebertragungKennung;
            }
            else
            {
                if (invoice.Art == (int)RechnungArten.Privatrechnung)
                    invoice.Rechnungstext = mandant.RPPrivatText;
                else
                    invoice.Rechnungstext = mandant.RPLaborText;

                invoice.Fußtext = mandant.RPLaborFußtext;
                invoice.Titel = mandant.RPLaborBetreffzeile;
                invoice.Versicherungsnummer = mandant.Laboratoriumsnummer;
            }

            if (invoice.Positionen is not null && invoice.Positionen.Where(x => x.Selektiert).ToArray().Length > 0 && invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Kasse is not null)
            {
                invoice.Rechnungstext = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Kasse.Rechnungstext;
                invoice.Fußtext = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Kasse.Fussnote;
                invoice.Titel = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Kasse.Briefzeile;
                invoice.Versicherungsnummer = invoice.Positionen.Where(x => x.Selektiert).ToArray()[0].Kasse.LieferantenNummer.ToString();
            }

            var leistungsdatum = invoice.Positionen.Where(x => x.Selektiert).ToArray().Max(pos => pos.Datum);

            if (leistungsdatum is not null)
                invoice.Leistungsdatum = new PeriodValue
                {
                    IsPeriod = false,
                    DateFrom = leistungsdatum
                };

            if (invoice.Art == (int)RechnungArten.Gutschrift)
                foreach (var pos in invoice.Positionen)
                    if (pos.Gutschriftnr is not null && pos.Gutschriftnr > 0)
                    {
                        invoice.Gutschriftnummer = pos.Gutschriftnr;
                        break;
                    }
        }
    }
#endif

    public async Task<InvoiceModel> LoadInvoiceForEditingAsync(int InvoiceId)
    {
        await using var dc = ConnectionManager.NewDataContext(nameof(LoadInvoiceForEditingAsync));

        var entity = await dc.Rechnungen.Where(x => x.ID == InvoiceId && x.TechDaten.Geloescht == false)
            .FirstOrDefaultAsync();

        if (entity is null) return null;

        return await CreateInvoiceFromXmlDocument(entity.ID);
    }
}
