/*
 * Turns activity view models into flat objects for printing. TätigkeitenPrintModel maps each
 * TätigkeitViewModel to a TätigkeitPrintModel and keeps the input order. Each TätigkeitPrintModel
 * copies plain texts, the period, the company and the contact person. Enum values are kept both as
 * integers and as display names. An address print model is filled only when the view model's Ka
 * holds the matching address view model type. Otherwise the address stays null, and the company or
 * contact name is also null when that view model is absent.
 */
using System.Linq;
using Priletra.life.Content.Doku.Praktika.ViewModels;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.Managers.Cases;

namespace Priletra.life.Content.Doku.Praktika.Models;

public class TätigkeitenPrintModel
{
    public TätigkeitenPrintModel(TätigkeitViewModel[] items)
    {
        // A null items array throws from Select, while an empty one gives an empty Tätigkeiten
        // array.
        this.Tätigkeiten = items
            .Select(x => new TätigkeitPrintModel(x))
            .ToArray();
    }

    public TätigkeitPrintModel[] Tätigkeiten { get; set; }
}

public class TätigkeitPrintModel
{
    public TätigkeitPrintModel(TätigkeitViewModel item)
    {
        this.Bezeichnung = item.Bezeichnung;
        // Zielzuordnung takes the text of the parent items the activity is assigned to; the
        // activity's own goal goes to Ziel below.
        this.Zielzuordnung = item.ParentItemsDisplayText;
        this.Inhalte = item.Inhalte;
        // Status and Art are stored twice, as the integer enum value and as the enum's display
        // name, so a layout can test the number or print the text.
        this.Status = (int)item.Status;
        this.StatusText = EnumHelper<TätigkeitStatus>.GetDisplayName(item.Status);
        this.Art = (int)item.Art;
        this.ArtText = EnumHelper<PraktikaArtEnum>.GetDisplayName(item.Art);
        this.Zeitraum = new(item.Zeitraum.OriginalItem);
        this.Arbeitszeit = item.Arbeitszeit;
        this.Ziel = item.Ziel;
        this.Beurteilung = item.Beurteilung;
        this.BetriebId = item.BetriebId;
        this.Betrieb = item.Betrieb?.DisplayName;

        if (item.Betrieb?.Ka is FirmenAdresseViewModel BetriebAdresse)
        {
            this.Betriebadresse = new(BetriebAdresse.OriginalItem);
        }

        this.AnsprechpartnerId = item.BetriebAnsprechpartnerId;
        this.Ansprechpartner = item.BetriebAnsprechpartner?.DisplayName;
        if (item.BetriebAnsprechpartner?.Ka is PersonenAdresseViewModel AnsprechpartnerAdresse)
        {
            this.Ansprechpartneradresse = new(AnsprechpartnerAdresse.OriginalItem);
        }

        this.Bemerkungen = item.Bemerkungen;
        this.BerufsfeldText = item.Berufsfeld?.Bezeichnung;

        this.Tn = item.TnDisplayText;
    }

    public string Bezeichnung { get; set; }

    public string Zielzuordnung { get; set; }

    public string Inhalte { get; set; }

    public int Status { get; set; }

    public string StatusText { get; set; }

    public ZeitraumTypePrintModel Zeitraum { get; set; }

    public string Arbeitszeit { get; set; }

    public string Ziel { get; set; }

    public string Beurteilung { get; set; }

    public int? BetriebId { get; set; }

    public string Betrieb { get; set; }

    public FirmenAdressePrintModel Betriebadresse { get; set; }

    public int? AnsprechpartnerId { get; set; }

    public string Ansprechpartner { get; set; }

    public PersonenAdressePrintModel Ansprechpartneradresse { get; set; }

    public string Bemerkungen { get; set; }

    public int Art { get; set; }

    public string ArtText { get; set; }

    public string Tn { get; set; }

    public string BerufsfeldText { get; set; }
}
