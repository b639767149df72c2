/*
 * Wraps one membership-fee record for display and editing, turning its linked member, billing
 * party, payment terms and numeric status into text for binding. Each getter reads straight from
 * the wrapped record, falling back to placeholders while the record or its links are null.
 * Writable properties push edits into the record and raise change notifications, and replacing the
 * record calls Refresh.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Raldero.Components.UI;

namespace Priletra.life;

public class MitgliedsbeitragViewModel : ViewModelBase
{
    private Mitgliedsbeiträge _DbEntryBeitrag;

    public MitgliedsbeitragViewModel(Mitgliedsbeiträge DbEntry) 
    {
        DbEntryBeitrag = DbEntry;
    }

    public Mitgliedsbeiträge DbEntryBeitrag
    {
        get
        {
            return _DbEntryBeitrag;
        }
        set
        {
            _DbEntryBeitrag = value;
            // Refresh runs after every replacement, since every other property is derived from
            // this record.
            Refresh();
        }
    }

    public string Mitglied
    {
        get
        {
            // A missing record or membership reads as still loading; a person member wins over a
            // company, and with neither the result is null.
            if (DbEntryBeitrag == null || DbEntryBeitrag.Mitgliedschaft == null)
            {
                return "wird geladen...";
            }
            else if (DbEntryBeitrag != null && DbEntryBeitrag.Mitgliedschaft.MitgliedPerson != null)
            {
                return DbEntryBeitrag.Mitgliedschaft.MitgliedPerson.Name.ToString(NameType.NameFormat.AnredeTitelNachname);
            }
            else if (DbEntryBeitrag != null && DbEntryBeitrag.Mitgliedschaft.MitgliedFirma != null)
            {
                return DbEntryBeitrag.Mitgliedschaft.MitgliedFirma.Anzeigename;
            }
            return null;
        }
    }

    public string Beitragsart
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            if (DbEntryBeitrag.Beitragsart == null) { return "wird geladen..."; }
            return DbEntryBeitrag.Beitragsart.Bezeichnung;
        }
    }

    public ZeitraumType Zeitraum
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            return DbEntryBeitrag.Zeitraum;
        }
    }

    public ZeitraumType Beitragszeitraum
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            return DbEntryBeitrag.Beitragszeitraum;
        }
    }

    public decimal Betrag
    {
        get
        {
            // Reads as zero without a record; the setter writes straight through and needs a
            // record assigned first.
            if (DbEntryBeitrag == null) { return 0.00M; }
            return DbEntryBeitrag.Betrag;
        }
        set
        {
            DbEntryBeitrag.Betrag = value;
            Changed(nameof(Betrag));
        }
    }

    public string Sollstellung
    {
        get
        {
            // When both billing parties are set, the company name is shown rather than the person.
            if (DbEntryBeitrag == null || (DbEntryBeitrag.SollstellungFirma == null && DbEntryBeitrag.SollstellungPerson == null)) { return null; }
            else if (DbEntryBeitrag.SollstellungFirma != null)
            {
                return DbEntryBeitrag.SollstellungFirma.Anzeigename;
            }
            return DbEntryBeitrag.SollstellungPerson.Name.ToString(NameType.NameFormat.AnredeTitelNachname);
        }
    }

    public string Zahlweise
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            // Three distinct fallbacks: null with no record, empty text with no membership, and a
            // fixed notice when no payment terms are stored.
            if (DbEntryBeitrag.Mitgliedschaft == null) { return "" ;}
            if (DbEntryBeitrag.Mitgliedschaft.Zahlungsbedingung == null) { return "keine hinterlegt"; }
            return DbEntryBeitrag.Mitgliedschaft.Zahlungsbedingung.Bezeichnung;
        }
    }

    public string Bemerkungen
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            return DbEntryBeitrag.Bemerkungen;
        }
        set
        {
            DbEntryBeitrag.Bemerkungen = value;
            Changed(nameof(Bemerkungen));
        }
    } 

    public MitgliedsbeiträgeStatus Status
    {
        get
        {
            // Without a record the status reports BerechnenOK, while StatusTooltip still returns
            // null for that case.
            if (DbEntryBeitrag == null) { return MitgliedsbeiträgeStatus.BerechnenOK; }
            return (MitgliedsbeiträgeStatus)DbEntryBeitrag.Status;
                    
        }
        set
        {
            DbEntryBeitrag.Status = (int)value;
            Changed(nameof(Status));
            // The tooltip is derived from Status, so it must be re-announced too.
            Changed(nameof(StatusTooltip));
        }
    }

    public string StatusTooltip
    {
        get
        {
            if (DbEntryBeitrag == null) { return null; }
            switch (Status)
            {
                case MitgliedsbeiträgeStatus.BerechnenOK:
                    return "Beitrag berechnet";
                case MitgliedsbeiträgeStatus.Geändert:
                    return "Beitrag manuell korrigiert";
                case MitgliedsbeiträgeStatus.SollstellungÜbergeben:
                    return "Beitrag in Soll gestellt";
                // Stored integers outside the three known values end up here, for example a raw
                // value that matches no enum member.
                default:
                    return "Status unbekannt";
            }
        }
    }

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
