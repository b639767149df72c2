/*
 * Helpers for the AGH monthly billing view model that build invoices and invoice positions from
 * billing entries and keep the billing status current. Account and cost-centre lookups choose
 * per-product fields depending on whether the document is a revenue document. CreateNewInvoice and
 * CreateNewPosition copy template data. The Apply methods then overwrite price, quantity, account
 * and, when it is blank, the cost centre from one participant entry. UpdateStatus derives the
 * overall status from the participant entries' flags, and GetTnAwZeiten returns attendance times
 * for one participant, or an empty record when there are none.
 */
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
    /// <summary>
    /// Revenue documents use Erlöskonto and all others use Kostenkonto. A null product or an unset
    /// account yields 0.
    /// </summary>
    private int GetKonto(Produkte Produkt, bool IsErlösBeleg) => IsErlösBeleg ? Produkt?.Erlöskonto ?? 0 : Produkt?.Kostenkonto ?? 0;

    /// <summary>
    /// These four wrappers only pick which AGH product of the order is used. Auftrag is
    /// dereferenced, so it must not be null.
    /// </summary>
    private int GetMaeKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktMae, IsErlösBeleg);

    private int GetFkKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktFk, IsErlösBeleg);

    private int GetVzKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktVz, IsErlösBeleg);

    private int GetMkpKonto(Auftraege Auftrag, bool IsErlösBeleg) => GetKonto(Auftrag.AghProduktMkp, IsErlösBeleg);

    /// <summary>
    /// Revenue documents take Kostenstelle and others take Kostentraeger. When the given product or
    /// its value is null, the order's main product is used instead, and the result is null if both
    /// are missing.
    /// </summary>
    private string GetKost(Auftraege Auftrag, Produkte Produkt, bool IsErlösBeleg) => IsErlösBeleg ? Produkt?.Kostenstelle ?? Auftrag.Produkt?.Kostenstelle
                                                                                                   : Produkt?.Kostentraeger ?? Auftrag.Produkt?.Kostentraeger;

    private string GetMaeKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktMae, IsErlösBeleg);

    private string GetFkKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktFk, IsErlösBeleg);

    private string GetVzKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktVz, IsErlösBeleg);

    private string GetMkpKost(Auftraege Auftrag, bool IsErlösBeleg) => GetKost(Auftrag, Auftrag.AghProduktMkp, IsErlösBeleg);

    private bool IsProductPosition(Rechnungspositionen Position, Produkte Produkt)
    {
        // A position without a ProduktID, or a null product, never counts as a match.
        return Position.ProduktID.HasValue && Produkt is not null && Position.ProduktID == Produkt.ID;
    }

    /// <summary>
    /// Date and performance period come from the dialog settings, while creditor, texts, shipping,
    /// payment terms and direct-debit account come from the template. KontextId and QuelleId both
    /// point back to the billing record. For example, Monat 3 is rendered as "03" in the source
    /// label.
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
    /// Copies the template's booking and price fields into a fresh position. Only Reihenfolge is
    /// replaced, with the given order.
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
    /// FK and MKP positions carry quantity 1, with the rounded payout as the unit price. A null
    /// payout becomes 0.
    /// </summary>
    private void ApplyFkData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.AuszahlungFK.GetValueOrDefault(decimal.Zero).RoundFinancial(), 1d, Konto, Kost);

    private void ApplyMkpData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.AuszahlungMKPKalk.GetValueOrDefault(decimal.Zero).RoundFinancial(), 1d, Konto, Kost);

    /// <summary>
    /// Bills hours times rate. For example, a rate of 2.50 and 8 paid hours give Einzelpreis 2.50
    /// and Anzahl 8. Null hours become 0.
    /// </summary>
    private void ApplyMaeData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.MaeProStunde.RoundFinancial(), (double)Tn.AuszahlungTnStunden.GetValueOrDefault(), Konto, Kost);

    /// <summary>
    /// The advance already paid is negated so the position deducts it. For example, 100 paid in
    /// advance gives Einzelpreis -100 with Anzahl 1.
    /// </summary>
    private void ApplyVzData(AghAbrechnungenTnViewModel Tn, Rechnungspositionen Position, int Konto, string Kost) => ApplyData(Position, Tn.VorabAusgezahlt.GetValueOrDefault(decimal.Zero)
                                                                                                                                   .RoundFinancial() * decimal.MinusOne, 1d, Konto, Kost);

    private void ApplyData(Rechnungspositionen Position, decimal Einzelpreis, double Anzahl, int Konto, string Kost)
    {
        Position.Einzelpreis = Einzelpreis;
        Position.Anzahl = Anzahl;
        Position.Konto = Konto;
        // A cost centre already on the position, such as one copied from the template, takes
        // precedence over the derived one.
        if (string.IsNullOrWhiteSpace(Position.Kostenstelle))
            Position.Kostenstelle = Kost;
    }

    public void UpdateStatus()
    {
        // Starts as fully billed. Any entry that lacks all of the closing flags downgrades the
        // status.
        AGHMonatsabrechnungStatus monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Alle_abgerechnet;

        if (Einträge.Any())
        {
            foreach (AghAbrechnungenTnViewModel ta in Einträge)
            {
                // An entry counts as settled if it carries at least one of these five flags.
                if (!ta.Status.HasFlag(AghAbrechnungTnStatus.Ruecklauf_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.KeinRuecklauf_nicht_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt_AGH_Vertrag_im_Zeitraum_beendet) &&
                    !ta.Status.HasFlag(AghAbrechnungTnStatus.Komplett_nicht_bezahlt_Absagegrund_stock_risiko))
                {
                    monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Offene_TN_abzurechnen;
                    // A single open entry decides the result, so the remaining entries are not
                    // checked.
                    break;
                }
            }
        }
        else
        {
            // A billing record with no entries is treated as open, not as fully billed.
            monatsAbrechnungStatus = AGHMonatsabrechnungStatus.Offene_TN_abzurechnen;
        }

        // Assigns only on a real change, so the Status setter runs only when the value differs.
        if (Status != monatsAbrechnungStatus)
            Status = monatsAbrechnungStatus;
    }

    private void AttachProfileChangedHandler(AghBillingProfileViewModel x)
    {
        // Any property change on the profile view model passed in invokes ProfileSelectionChanged.
        x.PropertyChanged += ProfileSelectionChanged;
    }

    internal static TnAwZeiten GetTnAwZeiten(TnAwZeiten[] AwTimes, AghAbrechnungenTnViewModel tn)
    {
        // Matches TvID against the participant's TnvId and takes the first match. Without a match,
        // it returns a new record carrying that id and an empty day list, so callers never receive
        // null.
        return AwTimes.Where(a => a.TvID == tn.TnData.TnvId)
                      .DefaultIfEmpty(new TnAwZeiten()
                      {
                          TvID = tn.TnData.TnvId,
                          Tage = new List<TnAwTag>()
                      })
                      .FirstOrDefault();
    }
}
