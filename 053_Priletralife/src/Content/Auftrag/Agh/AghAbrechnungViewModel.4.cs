using Raldero.Infrastructure;
using Ql.RuleEngine;
using Raldero.Types.Enums;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Faktura;
using Priletra.life.data;
using PriletraLifeModel.EntityTypeBuilders.SystemTechnix;
using PriletraLifeModel.PriletraLifeModel.Auswertung;
using Priletra.life.Managers;
using Priletra.life.Identity;
using Priletra.life.IO;
using Priletra.life.Reporting;
using Priletra.life.ViewModels;
using Priletra.life.listLabel;
using Priletra.life.Model.TypedVCE;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Priletra.life.Types.Enums;
using Priletra.life.Types.ValueObjects;
using DevExpress.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
{
    private async Task<InvoiceViewModel> CreateConsolidatedInvoiceAsync(Auftraege Auftrag, AghAbrechnungen Abrechnung, AghAbrechnungenTnViewModel[] Tn, List<SimpleVAT> Mehrwertsteuerbeträge, Wirtschaftsjahre Wirtschaftsjahr, ExecuteTemplateDialogViewModel Settings)
    {
        var Adresse = Auftrag.HauptKostenträger ?? Auftrag.Kostenträger;

        Rechnungen template = Settings.TemplateObj;

        var create_fk_position = false;
        var create_mae_position = false;
        var create_mkp_position = false;
        var create_vz_position = false;

        var use_fk = false;
        var use_mae = false;
        var use_mkp = false;
        var use_vz = false;

        var stats = GetTnStatsForInvoicing(Tn);

        // A cost type appears on the combined invoice only when the participants' totals for it
        // are above zero. Zero or negative totals produce no line.
        if (stats.FachkraefteauswandSum > 0)
        {
            create_fk_position = true;
            use_fk = true;
        }

        // Hour-based lines depend on how many participants attended, not on the sum of hours.
        if (stats.AnwesenheitTnsCounter > 0)
        {
            create_mae_position = true;
            use_mae = true;
        }

        if (stats.MkpSum > 0)
        {
            create_mkp_position = true;
            use_mkp = true;
        }

        if (stats.VzSum > 0)
        {
            create_vz_position = true;
            use_vz = true;
        }

        // Rechnung
        var index = 0;

        var re = CreateNewInvoice(RechnungArten.SammelAGH, Abrechnung, template, Settings);

        // Positionen
        if (create_fk_position)
        {
            var productFk = Auftrag.AghProduktFk;
            var konto_fk = GetFkKonto(Auftrag, false);
            var kost_fk = GetFkKost(Auftrag, false);

            var templatePositionFk = template.Positionen
                                             .Where(x => IsProductPosition(x, productFk))
                                             .FirstOrDefault();

            if (templatePositionFk is not null)
            {
                var position = CreateNewPosition(templatePositionFk, ++index);
                ApplyFkData(stats, position, konto_fk, kost_fk);

                re.Positionen.Add(position);
            }
        }

        if (create_mae_position)
        {
            var productMae = Auftrag.AghProduktMae;
            var konto_mae = GetMaeKonto(Auftrag, false);
            var kost_mae = GetMaeKost(Auftrag, false);

            var templatePositionMae = template.Positionen
                                              .Where(x => IsProductPosition(x, productMae))
                                              .FirstOrDefault();

            if (templatePositionMae is not null)
            {
                var position = CreateNewPosition(templatePositionMae, ++index);
                ApplyMaeData(stats, position, konto_mae, kost_mae);

                re.Positionen.Add(position);
            }
        }

        if (create_mkp_position)
        {
            var productMkp = Auftrag.AghProduktMkp;
            var konto_mkp = GetMkpKonto(Auftrag, false);
            var kost_mkp = GetMkpKost(Auftrag, false);

            var templatePositionMkp = template.Positionen
                                              .Where(x => IsProductPosition(x, productMkp))
                                              .FirstOrDefault();

            if (templatePositionMkp is not null)
            {
                var position = CreateNewPosition(templatePositionMkp, ++index);
                ApplyMkpData(stats, position, konto_mkp, kost_mkp);

                re.Positionen.Add(position);
            }
        }

        if (create_vz_position)
        {
            var productVz = Auftrag.AghProduktVz;
            var konto_vz = GetVzKonto(Auftrag, false);
            var kost_vz = GetVzKost(Auftrag, false);

            var templatePositionVz = template.Positionen
                                             .Where(x => IsProductPosition(x, productVz))
                                             .FirstOrDefault();

            if (templatePositionVz is not null)
            {
                var position = CreateNewPosition(templatePositionVz, ++index);
                ApplyVzData(stats, position, konto_vz, kost_vz);

                re.Positionen.Add(position);
            }
        }

        // Berechnen der Settings und save
        var bruttosummen = re.UpdateSum(Mehrwertsteuerbeträge);

        InvoiceViewModel vm = null;
        // Nothing is persisted unless the user confirms the gross totals. If the dialog is
        // declined, the method returns null.
        if (await MessageBoxService.InvokeAsync(new UpdateTotalsDialogViewModel(bruttosummen,
                                                                                Wirtschaftsjahr.Waehrung)))
        {
            // The invoice, the uploaded document and its back-reference are saved in one child
            // transaction. Rules are checked before the upload, so a broken rule stops the save
            // before any file is attached.
            using (DbScope scope = DbScope.CreateForCurrentThread())
            {
                var entityToSave = await PersistenceManager.CreateAsync(re);

                // Passing true makes broken rules fail here, before the PDF upload and the final
                // save.
                scope.VerifyRulesBroken(true);

                var supportNode = await templateFileSaveMgr.UploadFileToSupportNode(SaveType.Append,
                                                                                    FileFormat.PDF,
                                                                                    Settings.LetterHead,
                                                                                    Settings.Title ?? string.Empty,
                                                                                    45,
                                                                                    entityToSave.TechnischeTabellen,
                                                                                    Settings.SelectedFile);

                // The stored file refers back to the saved invoice's ID, so the invoice has to be
                // persisted first.
                supportNode.SetzeReferenz(entityToSave.ID);

                await db.SaveChangesAsync();
                scope.CommitChildTransaction();

                vm = InvoiceViewModel.CreateInvoiceViewModel(this,
                                                             supportNode,
                                                             Tn.Count(),
                                                             stats.AnwesenheitTnsCounter,
                                                             stats.FachkraefteauswandSum,
                                                             stats.VzSum,
                                                             stats.MkpSum,
                                                             stats.TagessatzSum,
                                                             stats.AdminKpSum.GetValueOrDefault(decimal.Zero),
                                                             stats.TnTageSum,
                                                             ["Erstellung von Kontext-Abrechnungen"],
                                                             [Auftrag.AuftragID],
                                                             Mehrwertsteuerbeträge,
                                                             re,
                                                             entityToSave);

                vm.ApplyManagementRules();
            }
        }

        return vm;
    }

    private async Task<List<InvoiceViewModel>> CreateIndividualInvoicesAsync(Auftraege Auftrag, AghAbrechnungen Abrechnung, IEnumerable<AghAbrechnungenTnViewModel> ProcessableTn, List<SimpleVAT> Mehrwertsteuerbeträge, Wirtschaftsjahre Wirtschaftsjahr, ExecuteTemplateDialogViewModel Settings)
    {
        var Adresse = Auftrag.HauptKostenträger ?? Auftrag.Kostenträger;

        Rechnungen template = Settings.TemplateObj;

        var productFk = Auftrag.AghProduktFk;
        var productMae = Auftrag.AghProduktMae;
        var productMkp = Auftrag.AghProduktMkp;
        var productVz = Auftrag.AghProduktVz;

        // Template lines are looked up once, outside the loop, and reused for every participant.
        var templatePositionFk = template.Positionen
                                         .Where(x => IsProductPosition(x, productFk))
                                         .FirstOrDefault();

        var templatePositionMae = template.Positionen
                                          .Where(x => IsProductPosition(x, productMae))
                                          .FirstOrDefault();

        var templatePositionMkp = template.Positionen
                                          .Where(x => IsProductPosition(x, productMkp))
                                          .FirstOrDefault();

        var templatePositionVz = template.Positionen
                                         .Where(x => IsProductPosition(x, productVz))
                                         .FirstOrDefault();

        var konto_fk = GetFkKonto(Auftrag, false);
        var konto_mae = GetMaeKonto(Auftrag, false);
        var konto_mkp = GetMkpKonto(Auftrag, false);
        var konto_vz = GetVzKonto(Auftrag, false);

        var kost_fk = GetFkKost(Auftrag, false);
        var kost_mae = GetMaeKost(Auftrag, false);
        var kost_mkp = GetMkpKost(Auftrag, false);
        var kost_vz = GetVzKost(Auftrag, false);

        List<InvoiceViewModel> neueRE = new();
        // Here one scope covers all participants and no confirmation dialog is shown. Each
        // participant's invoice is saved right away inside the loop.
        using (DbScope scope = DbScope.CreateForCurrentThread())
        {
            foreach (var item in ProcessableTn)
            {
                // Rechnung
                var index = 0;

                var re = CreateNewInvoice(RechnungArten.AGH, Abrechnung, template, Settings);

                // A participant gets a line only for amounts above zero. A participant with no
                // positive amounts still gets an invoice, with no positions.
                if (item.AuszahlungFK > 0)
                {
                    if (templatePositionFk is not null)
                    {
                        var position = CreateNewPosition(templatePositionFk, ++index);
                        ApplyFkData(item, position, konto_fk, kost_fk);

                        re.Positionen.Add(position);
                    }
                }

                // The line order here is skilled staff, advances, material, hours. The combined
                // invoice uses skilled staff, hours, material, advances.
                if (item.VorabAusgezahlt > 0)
                {
                    if (templatePositionVz is not null)
                    {
                        var position = CreateNewPosition(templatePositionVz, ++index);
                        ApplyVzData(item, position, konto_vz, kost_vz);

                        re.Positionen.Add(position);
                    }
                }

                if (item.AuszahlungMKPKalk > 0)
                {
                    if (templatePositionMkp is not null)
                    {
                        var position = CreateNewPosition(templatePositionMkp, ++index);
                        ApplyMkpData(item, position, konto_mkp, kost_mkp);

                        re.Positionen.Add(position);
                    }
                }

                if (item.AuszahlungTnStunden > 0)
                {
                    if (templatePositionMae is not null)
                    {
                        var position = CreateNewPosition(templatePositionMae, ++index);
                        ApplyMaeData(item, position, konto_mae, kost_mae);

                        re.Positionen.Add(position);
                    }
                }

                // Berechnen der Settings und save
                var bruttosummen = re.UpdateSum(Mehrwertsteuerbeträge);

                // Unlike the combined path, this path has no child-transaction commit or explicit
                // rule check.
                var entityToSave = await db.SaveAsync(re, scope);

                var supportNode = await templateFileSaveMgr.UploadFileToSupportNode(SaveType.Append,
                                                                                    FileFormat.PDF,
                                                                                    Settings.LetterHead,
                                                                                    Settings.Title ?? string.Empty,
                                                                                    45,
                                                                                    entityToSave.TechnischeTabellen,
                                                                                    Settings.SelectedFile);

                supportNode.SetzeReferenz(entityToSave.ID);

                await db.SaveChangesAsync();

                var re_vm = InvoiceViewModel.CreateInvoiceViewModel(this,
                                                                    supportNode,
                                                                    1,
                                                                    item.AuszahlungTnStunden > 0?1:0,
                                                                    item.AuszahlungFK ?? 0,
                                                                    item.VorabAusgezahlt ?? 0,
                                                                    item.AuszahlungMKPKalk ?? 0,
                                                                    item.MaeProStunde * item.AuszahlungTnStunden ?? 0,
                                                                    0,
                                                                    item.AuszahlungTnStunden > 0 ? 1 : 0,
                                                                    new List<string>() { "Erstellung von Kontext-Abrechnungen" },
                                                                    [Auftrag.AuftragID],
                                                                    Mehrwertsteuerbeträge,
                                                                    re,
                                                                    entityToSave);

                re_vm.ApplyManagementRules();
                neueRE.Add(re_vm);
            }
        }

        return neueRE;
    }

    /// <summary>
    /// A product without an account configured gives 0, not an error. Every caller here passes
    /// false, so the cost account is used.
    /// </summary>
    private int GetKonto(Produkte Produkt, bool IsErlösBeleg) => IsErlösBeleg ? Produkt.Erlöskonto ?? 0 : Produkt.Kostenkonto ?? 0;

    private int GetMaeKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktMae, IsErlösBeleg);

    private int GetFkKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktFk, IsErlösBeleg);

    private int GetVzKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktVz, IsErlösBeleg);

    private int GetMkpKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktMkp, IsErlösBeleg);

    /// <summary>
    /// For revenue documents the product's cost centre is used, otherwise its cost unit. In both
    /// cases the contract's main product is the fallback. The result can still be null when neither
    /// is set.
    /// </summary>
    private string GetKost(Auftraege Auftrag, Produkte Produkt, bool IsErlösBeleg) => IsErlösBeleg ? Produkt.Kostenstelle ?? Auftrag.Produkt?.Kostenstelle
                                                                                                   : Produkt.Kostentraeger ?? Auftrag.Produkt?.Kostentraeger;

    private string GetMaeKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktMae, IsErlösBeleg);

    private string GetFkKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktFk, IsErlösBeleg);

    private string GetVzKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktVz, IsErlösBeleg);

    private string GetMkpKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktMkp, IsErlösBeleg);

    private bool IsProductPosition(Rechnungspositionen Position, Produkte Produkt)
    {
        // A template position without a product, or a missing contract product, never matches. The
        // matching template line is then skipped and no position is created for that cost type.
        return Position.ProduktID.HasValue && Produkt is not null && Position.ProduktID == Produkt.ID;
    }

    /// <summary>
    /// Each invoice takes its texts, creditor, payment terms and direct-debit account from the
    /// template. Source and context both point to this settlement's ID.
    /// </summary>
    private Rechnungen CreateNewInvoice(RechnungArten Art, AghAbrechnungen Abrechnung, Rechnungen Template, ExecuteTemplateDialogViewModel Settings)
    {
        return new Rechnungen()
        {
            MandantID = IdentityManager.ClientId,
            DatumRe = Settings.ReferenceDate,
            Leistungszeitraum = new ZeitraumType(Settings.PerformancePeriod),
            Art = (int)Art,
            KreditorAdresseID = Template.KreditorAdresseID,
            Titel = Template.Titel,
            Rechnungstext = Template.Rechnungstext,
            Fußtext = Template.Fußtext,
            Status = 0,
            Versandart = Template.Versandart,
            KontextId = Abrechnung.ID,
            KontextArt = 5,
            ZahlungsbedingungID = Template.ZahlungsbedingungID,
            LsKonto = new BankkontoType(Template.LsKonto),
            Quelle = 0,
            QuelleId = Abrechnung.ID,
            QuelleBezeichnung = $"Abrechnung für Monat {Abrechnung.Monat:d2}/{Abrechnung.Jahr}",
        };
    }

    /// <summary>
    /// The copy takes everything from the template line except the order number. Price, quantity,
    /// account and cost centre are overwritten afterwards for the cost types used here.
    /// </summary>
    private Rechnungspositionen CreateNewPosition(Rechnungspositionen TemplatePosition, int PositionOrder)
    {
        return new Rechnungspositionen()
        {
            Art = TemplatePosition.Art,
            Bezeichnung = TemplatePosition.Bezeichnung,
            Buchungsschlüssel = TemplatePosition.Buchungsschlüssel,
            Einheit = TemplatePosition.Einheit,
            Anzahl = TemplatePosition.Anzahl,
            Einzelpreis = TemplatePosition.Einzelpreis,
            Preis = TemplatePosition.Preis,
            KontextArt = TemplatePosition.KontextArt,
            Konto = TemplatePosition.Konto,
            Kostenstelle = TemplatePosition.Kostenstelle,
            MwSt = TemplatePosition.MwSt,
            Positionstext = TemplatePosition.Positionstext,
            ProduktID = TemplatePosition.ProduktID,
            Rabatt = TemplatePosition.Rabatt,
            Reihenfolge = PositionOrder,
            SteuerartID = TemplatePosition.SteuerartID
        };
    }

    /// <summary>
    /// Lump-sum lines always use quantity 1, with the rounded amount as the unit price.
    /// </summary>
    private void ApplyFkData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.AuszahlungFK.GetValueOrDefault(decimal.Zero).RoundFinancial(), 1d, Konto, Kost);

    private void ApplyMkpData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.AuszahlungMKPKalk.GetValueOrDefault(decimal.Zero).RoundFinancial(), 1d, Konto, Kost);

    /// <summary>
    /// The quantity is the participant's hours and the unit price is the hourly rate. Example: 80 h
    /// at 1.50 gives 120.00. Missing hours count as 0.
    /// </summary>
    private void ApplyMaeData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.MaeProStunde.RoundFinancial(), (double)Tn.AuszahlungTnStunden.GetValueOrDefault(), Konto, Kost);

    /// <summary>
    /// Advance payments are entered as a negative unit price, so they reduce the invoice total.
    /// Example: 250.00 already paid becomes a line of 1 × -250.00.
    /// </summary>
    private void ApplyVzData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.VorabAusgezahlt.GetValueOrDefault(decimal.Zero)
                                                                                                                                   .RoundFinancial() * decimal.MinusOne, 1d, Konto, Kost);

    private void ApplyData(Rechnungspositionen Position, decimal Einzelpreis, double Anzahl, int Konto, string Kost)
    {
        Position.Einzelpreis = Einzelpreis;
        Position.Anzahl = Anzahl;
        Position.Konto = Konto;
        // A cost centre already set on the template position takes priority. The derived value
        // only fills an empty or whitespace-only field.
        if (string.IsNullOrWhiteSpace(Position.Kostenstelle))
            Position.Kostenstelle = Kost;
    }

    /// <summary>
    /// The month counts as fully settled only if every participant has at least one final status
    /// flag: paid after return, or one of the not-paid outcomes. One participant without any of
    /// these keeps the month open.
    /// </summary>
    public void UpdateStatus()
    {
        AGHMonatsabrechnungStatus monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Alle_abgerechnet;

        // A settlement with no participants is treated as open, not as settled.
        if (Einträge.Any())
        {
            foreach (AghAbrechnungenTnViewModel ta in Einträge)
            {
                if (!ta.Status.HasFlag(AghAbrechnungTnStatus.Ruecklauf_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.KeinRuecklauf_nicht_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt_AGH_Vertrag_im_Zeitraum_beendet) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt_Absagegrund_stock_risiko))
                {
                    monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Offene_TN_abzurechnen;
                    break;
                }
            }
        }
        else
        {
            monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Offene_TN_abzurechnen;
        }

        // The status is assigned only when it actually changes, so an unchanged value raises no
        // property-change side effects.
        if (Status != monatsAbrechnungStatus)
            Status = monatsAbrechnungStatus;
    }

    private void AttachProfileChangedHandler(AghBillingProfileViewModel x)
    {
        x.PropertyChanged += ProfileSelectionChanged;
    }

    /// <summary>
    /// A participant without recorded times gets an empty entry with their ID, so callers never
    /// receive null.
    /// </summary>
    internal static TnAwZeiten GetTnAwZeiten(TnAwZeiten[] AwTimes, AghAbrechnungenTnViewModel tn)
    {
        return AwTimes.Where(a => a.TvID == tn.TnData.TnvId)
                      .DefaultIfEmpty(new TnAwZeiten()
                      {
                          TvID = tn.TnData.TnvId,
                          Tage = new List<TnAwTag>()
                      })
                      .FirstOrDefault();
    }
}
