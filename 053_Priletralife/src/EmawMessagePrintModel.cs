/*
 * Wraps one loaded event for printing. The constructor stores the event and copies the customer,
 * measure and provider fields into three record values once. The scalar properties read from the
 * stored event each time they are accessed. Because of this, later changes to the event show up in
 * the scalar properties but not in Kunde, Maßnahme or Träger.
 */
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

using Priletra.life;

public class EmawMessagePrintModel
{
    /// <summary>
    /// Hidden from reports, so only the flattened properties and records below appear in output.
    /// </summary>
    [DontShowInReport]
    LoadEmawEreignis Data;

    /// <summary>
    /// Ereignis must not be null, because its fields are read right away to build the records.
    /// </summary>
    public EmawMessagePrintModel(string Name, LoadEmawEreignis Ereignis) {
        Data = Ereignis;
        Bezeichnung = Name;
        // KundeGeschlecht is cast to a nullable Geschlecht, so the record can hold no gender at
        // all.
        Kunde =  new (Data.KundeName,
                      Data.KundeVorname,
                      (Geschlecht?)Data.KundeGeschlecht,
                      Data.KundeBANr,
                      Data.KundeCosachID);
        Maßnahme = new (Data.MassnahmeBezeichnung,
                        Data.MassnahmeCosachID,
                        Data.MassnahmeNr,
                        Data.MaßnahmeLosNr,
                        Data.MaßnahmeLosLfdNr,
                        Data.MaßnahmeLfdNr);
        Träger = new (Data.TraegerBezeichnung,
                      Data.TraegerNr);
    }

    public DateTime Ereignisdatum {
        get => Data.EreignisDatum;
    }

    public string Bezeichnung { get; set; }

    public string EmawVersion {
        get => Data.EmawVersion;
    }

    public string Ereignisart {
        get => Data.EreignisArt;
    }

    public string FehlerBA {
        get => Data.FehlerBA;
    }

    public string Namenszusatz {
        get => Data.Namenszusatz;
    }

    public int Status {
        get => Data.Status;
    }

    public DateTime Übertragungszeit {
        get => Data.Uebertragungszeit;
    }

    public bool HatAnlagen {
        get => Data.HatAnlagen;
    }

    /// <summary>
    /// Inverts the Unsigned flag, so an event whose Unsigned is false reports its attachments as
    /// signed.
    /// </summary>
    public bool AnlagenSigniert {
        get => !Data.Unsigned;
    }
    
    public record struct KundeRecord(
        string Nachname,
        string Vorname,
        Geschlecht? Geschlecht,
        string KundenNr,
        Guid? EmawId);

    public record struct MnRecord(
        string Bezeichnung,
        Guid? EmawId,
        string Nummer,
        int? LosNr,
        int? LosLfdNr,
        int? LfdNr);

    public record struct TrRecord(
        string Bezeichnung,
        string Nummer);
        
    public KundeRecord Kunde { get; }

    public MnRecord Maßnahme { get; }

    public TrRecord Träger { get; }
}
