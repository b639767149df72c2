/*
 * Holds one booking record for a DATEV-style export as a flat set of properties, each labelled
 * with a DisplayName and, for some strings, capped by StringLength. The class has no logic of its
 * own. A new instance starts with empty, non-null ArtInhalt lists and with Festschreibung set to
 * Keine. Every other value stays at its type default until a caller sets it. The length caps take
 * effect only where DataAnnotations validation is run on the instance.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.DATEV;

public class SchnittstellenBuchungsdaten : SchnittstellenDaten
{
    /// <summary>
    /// Capacity 8 only preallocates storage and does not limit how many entries the list can hold.
    /// </summary>
    [DisplayName("Beleginfo")]
    public List<ArtInhalt> Beleginfo { get; set; } = new List<ArtInhalt>(8);

    /// <summary>
    /// Capacity 20 is likewise a preallocation, not a maximum.
    /// </summary>
    [DisplayName("Zusatzinfo")]
    public List<ArtInhalt> Zusatzinfo { get; set; } = new List<ArtInhalt>(20);


    /// <summary>
    /// Defaults to Keine rather than null, so a record that never touches it still carries an
    /// explicit value; null appears only if a caller assigns it.
    /// </summary>
    [DisplayName("Festschreibung")]
    public FestschreibungTyp? Festschreibung { get; set; } = FestschreibungTyp.Keine;

    /// <summary>
    /// Property initializers run before this body, so the lists created here replace those. Either
    /// way, both lists start empty and non-null.
    /// </summary>
    public SchnittstellenBuchungsdaten()
    {
        Beleginfo = new List<ArtInhalt>(8);
        Zusatzinfo = new List<ArtInhalt>(20);
    }

    /// <summary>
    /// Holds the amount without a debit/credit sign; the side is carried separately by
    /// SHKennzeichen.
    /// </summary>
    [DisplayName("Umsatz (ohne Soll/Haben-Kz)")]
    public decimal Umsatz { get; set; }

    [DisplayName("Soll/Haben-Kennzeichen")]
    public SollHaben SHKennzeichen { get; set; }

    [DisplayName("WKZ Umsatz")]
    public string WKZ { get; set; }

    /// <summary>
    /// Kurs muss angegeben werden, wenn WKZ ausgefüllt ist.
    /// </summary>
    [DisplayName("Kurs")]
    public decimal? Kurs { get; set; }

    [DisplayName("Basis-Umsatz")]
    public decimal? Basisumsatz { get; set; }

    [DisplayName("WKZ Basis-Umsatz")]
    public string WkzBasisumsatz { get; set; }

    /// <summary>
    /// Konto and Gegenkonto are non-nullable ints, so an unset account reads as 0 rather than null.
    /// </summary>
    [DisplayName("Konto")]
    public int Konto { get; set; }

    /// <summary>
    /// Gegenkonto (ohne BU-Schlüssel)
    /// </summary>
    [DisplayName("Gegenkonto (ohne BU-Schlüssel)")]
    public int Gegenkonto { get; set; }

    [DisplayName("BU-Schlüssel")]
    public string BuSchlüssel { get; set; }

    /// <summary>
    /// Non-nullable, so a record whose date was never set holds DateTime.MinValue.
    /// </summary>
    [DisplayName("Belegdatum")]
    public DateTime Belegdatum { get; set; }

    [DisplayName("Belegfeld 1")]
    public string Belegfeld1 { get; set; }

    [DisplayName("Belegfeld 2")]
    public string Belegfeld2 { get; set; }

    [DisplayName("Skonto")]
    public decimal? Skonto { get; set; }

    [DisplayName("Buchungstext")]
    public string Buchungstext { get; set; }

    [DisplayName("Postensperre")]
    public bool Postensperre { get; set; }

    [DisplayName("Diverse Adressnummer")]
    public string Adressnummer { get; set; }

    [DisplayName("Geschäftspartnerbank")]
    public int? Bank { get; set; }


    [DisplayName("Sachverhalt")]
    public DatenSachverhalte? Sachverhalt { get; set; }

    [DisplayName("Zinssperre")]
    public bool? Zinssperre { get; set; }

    [DisplayName("Beleglink")]
    public string Beleglink { get; set; }

    /// <summary>
    /// StringLength is checked only by DataAnnotations validation. Assigning a longer string
    /// succeeds, and a 9-character value fails only when validated.
    /// </summary>
    [StringLength(8)]
    [DisplayName("KOST1 - Kostenstelle")]
    public string KOST1 { get; set; }


    [StringLength(8)]
    [DisplayName("KOST2 - Kostenstelle")]
    public string KOST2 { get; set; }

    [DisplayName("Kost-Menge")]
    public double? KOSTMenge { get; set; }

    /// <summary>
    /// Allows 15 characters in total for the country prefix and the ID, which the display name
    /// places together in this one field.
    /// </summary>
    [StringLength(15)]
    [DisplayName("EU-Land u. UStID")]
    public string EuUstIdNr { get; set; }

    [DisplayName("EU-Steuersatz")]
    public double? EuMwStSatz { get; set; }

    [StringLength(1)]
    [DisplayName("Abw. Versteuerungsart")]
    public string AbwVersteuerungsart { get; set; }


    [DisplayName("Sachverhalt L+L")]
    public int? SachverhaltLuL { get; set; }


    [DisplayName("Funktionsergänzung L+L")]
    public int? FunktionsergänzungLuL { get; set; }


    [DisplayName("BU 49 Hauptfunktionstyp")]
    public int? Bu49Hauptfunktionstyp { get; set; }


    [DisplayName("BU 49 Hauptfunktionsnummer")]
    public int? Bu49HauptfunktionsNr { get; set; }


    [DisplayName("BU 49 Funktionsergänzung")]
    public int? Bu49Funktionsergänzung { get; set; }

    [DisplayName("Stück")]
    public int? Stück { get; set; }

    [DisplayName("Gewicht")]
    public double? Gewicht { get; set; }

    [DisplayName("Zahlweise")]
    public int? Zahlungsweise { get; set; }

    [DisplayName("Forderungsart")]
    public string Forderungsart { get; set; }

    [DisplayName("Veranlagungsjahr")]
    public int? Veranlagungsjahr { get; set; }

    [DisplayName("Zugeordnete Fälligkeit")]
    public DateTime? ZugeordneteFälligkeit { get; set; }


    [DisplayName("Skontotyp")]
    public int? Skontotyp { get; set; }


    [StringLength(30)]
    [DisplayName("Auftragsnummer")]
    public string Auftragsnummer { get; set; }

    [DisplayName("Buchungstyp")]
    public BuchungBuchungstypen? Buchungstyp { get; set; }

    [DisplayName("Ust-Schlüssel (Anzahlungen)")]
    public int? UstSchlüsselAnzahlungen { get; set; }

    [StringLength(2)]
    [DisplayName("EU-Land (Anzahlungen)")]
    public string EuMitgliedsstaatAnzahlungen { get; set; }


    [DisplayName("Sachverhalt L+L (Anzahlungen)")]
    public int? SachverhaltLuLAnzahlungen { get; set; }


    [DisplayName("EU-Steuersatz (Anzahlungen)")]
    public double? EuSteuersatzAnzahlungen { get; set; }


    [DisplayName("Erlöskonto (Anzahlungen)")]
    public int? ErlöskontoAnzahlungen { get; set; }

    [StringLength(2)]
    [DisplayName("Herkunft-Kz")]
    public string HerkunftKz { get; set; }

    /// <summary>
    /// The 36-character cap matches the hyphenated text form of a GUID, as the display name
    /// suggests.
    /// </summary>
    [StringLength(36)]
    [DisplayName("Buchungs GUID")]
    public string Leerfeld { get; set; }

    [DisplayName("KOST-Datum")]
    public DateTime? KostDatum { get; set; }

    [StringLength(36)]
    [DisplayName("SEPA-Mandatsreferenz")]
    public string Mandatsreferenz { get; set; }

    [DisplayName("Skontosperre")]
    public SkontoSperreTypen? Skontosperre { get; set; }


    [StringLength(76)]
    [DisplayName("Gesellschaftername")]
    public string Gesellschaftername { get; set; }


    [DisplayName("Beteiligtennummer")]
    public int? Beteiligtennummer { get; set; }


    [StringLength(11)]
    [DisplayName("Identifikationsnummer")]
    public string Identifikationsnummer { get; set; }


    [StringLength(20)]
    [DisplayName("Zeichnernummer")]
    public string Zeichnernummer { get; set; }

    [DisplayName("Postensperre bis")]
    public DateTime? PostensperreBis { get; set; }


    [StringLength(30)]
    [DisplayName("Bezeichnung SoBil-Sachverhalt")]
    public string BezeichnungSoBilSachverhalt { get; set; }


    [DisplayName("Kennzeichen SoBil-Buchung")]
    public SoBilBuchungTyp? KennzeichenSoBilBuchung { get; set; }


    [DisplayName("Leistungsdatum")]
    public DateTime? Leistungsdatum { get; set; }


    [DisplayName("Datum Zuordnung Steuerperiode")]
    public DateTime? DatumZuordnungSteuerperiode { get; set; }


    [DisplayName("Fälligkeit")]
    public DateTime? Fälligkeit { get; set; }

    [DisplayName("Generalumkehr")]
    public GeneralumkehrTyp? Generalumkehr { get; set; }


    [DisplayName("Steuersatz")]
    public decimal? Steuersatz { get; set; }

    [StringLength(2)]
    [DisplayName("Land")]
    public string Land { get; set; }
}

/// <summary>
/// Empty abstract base from which both the booking record and the debtor/creditor record derive; it
/// adds no members.
/// </summary>
public abstract class SchnittstellenDaten { }
