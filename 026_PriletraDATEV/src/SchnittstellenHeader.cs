/*
 * Describes the header of a DATEV-format export file as properties with DataAnnotations rules and
 * display names. Formatversion is computed from Datenkategorie and has no setter, so choosing the
 * category fixes the version. Several fields have defaults: EXTF, version 700, the creation time,
 * account length 4 and Festschreibung Keine. Berater and Mandant start at 0, and their ranges
 * reject that value until they are set. The Reserviert properties are read-only and always return
 * an empty string, keeping those numbered fields present but blank.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.DATEV;

public class SchnittstellenHeader
{
    /// <summary>
    /// Required never fails on a non-nullable enum. An unset category holds the enum's zero value.
    /// </summary>
    [Required]
    [Display(Name = "Datenkategorie", Description = "Datenkategorie")]
    public Datenkategorien Datenkategorie { get; set; }

    [Required]
    [Display(Name = "Formatname", Description = "Formatname")]
    public Formatnamen Formatname { get; set; }

    [Required]
    [Range(1, 999)]
    [Display(Name = "Formatversion", Description = "Formatversion")]
    public int Formatversion
    {
        get
        {
            if (Datenkategorie == Datenkategorien.Buchungsstapel)
                return 9;
            else if (Datenkategorie == Datenkategorien.WiederkehrendeBuchungen)
                return 3;
            else if (Datenkategorie == Datenkategorien.Buchungstextkonstanten)
                return 1;
            else if (Datenkategorie == Datenkategorien.Sachkontenbeschriftungen)
                return 2;
            else if (Datenkategorie == Datenkategorien.KontoNotizen)
                return 1;
            else if (Datenkategorie == Datenkategorien.DebitorenKreditoren)
                return 5;
            else if (Datenkategorie == Datenkategorien.Textschlüssel)
                return 2;
            else if (Datenkategorie == Datenkategorien.Zahlungsbedingungen)
                return 2;
            else if (Datenkategorie == Datenkategorien.DiverseAdressen)
                return 2;
            else if (Datenkategorie == Datenkategorien.BuchungssätzeAnlagenbuchführung)
                return 1;
            else if (Datenkategorie == Datenkategorien.FilialenAnlagenbuchführung)
                return 1;
            else
                return 0;

        }
    }

    [Display(Name = "Erzeugt", Description = "Erzeugt am")]
    public DateTime? Importiert { get; set; }

    /// <summary>
    /// The match must cover the whole string, so "DE" passes while "de" or "DEU" fails. A null or
    /// empty value is not rejected by this attribute.
    /// </summary>
    [RegularExpression("[A-Z]{2}")]
    [Display(Name = "Herkunft", Description = "Herkunft")]
    public string Herkunft { get; set; }

    [StringLength(25)]
    [Display(Name = "Exportiert von", Description = "Exportiert von")]
    public string ExportiertVon { get; set; }

    [StringLength(25)]
    [Display(Name = "Importiert von", Description = "Importiert von")]
    public string ImportiertVon { get; set; }

    /// <summary>
    /// An unset value of 0 fails, as does 999; 1000 up to 9999999 passes.
    /// </summary>
    [Required]
    [Range(1000, 9999999)]
    [Display(Name = "Berater-Nr.", Description = "Von DATEV vergebene Beraternummer")]
    public int Berater { get; set; }

    /// <summary>
    /// An unset value of 0 fails; 1 through 99999 passes.
    /// </summary>
    [Required]
    [Range(1, 99999)]
    [Display(Name = "Mandanten-Nr.", Description = "Vom Schnittstellenpartner vergebene Mandantennummer")]
    public int Mandant { get; set; }

    /// <summary>
    /// Range is given in dates and spans every calendar day that DateTime can hold;
    /// Required is what rejects null here.
    /// </summary>
    [Required]
    [Range(typeof(DateTime), "0001-01-01", "9999-12-31")]
    [Display(Name = "Beginn des Wirtschaftsjahres", Description = "Der Tag, an dem das Wirtschaftsjahr beginnt.")]
    public DateTime? WjBeginn { get; set; }

    [Display(Name = "Datum von", Description = "Datum von")]
    public DateTime? DatumVon { get; set; }

    [Display(Name = "Datum bis", Description = "Datum bis")]
    public DateTime? DatumBis { get; set; }

    [Display(Name = "Bezeichnung", Description = "Bezeichnung für den Buchungsstapel")]
    public string Bezeichnung { get; set; }

    [Display(Name = "Diktatkürzel", Description = "Diktatkürzel des Benutzers, der den Buchungsstapel erzeugt hat")]
    public string Diktatkürzel { get; set; }

    [Display(Name = "Buchungstyp", Description = "Buchungstyp Finanzbuchführung oder Jahresabschluss")]
    public Buchungstypen? Buchungstyp { get; set; }

    [Display(Name = "Rechnungslegungstyp", Description = "Rechnungslegungstyp")]
    public Rechnungslegungstypen? Rechnungslegungstyp { get; set; }

    [StringLength(3)]
    [Display(Name = "WKZ", Description = "Währungskennzeichen")]
    public string WKZ { get; set; }

    /// <summary>
    /// Read-only and always empty, so this position is output blank and cannot be set.
    /// </summary>
    [Display(Name = "Reserviert", Description = "Reserviert Feld 23")]
    public string Reserviert23 => string.Empty;

    [Display(Name = "Derivatskennzeichen", Description = "Derivatskennzeichen")]
    public string Derivatskennzeichen { get; set; }

    [Display(Name = "Reserviert", Description = "Reserviert Feld 25")]
    public string Reserviert25 => string.Empty;

    [Display(Name = "Reserviert", Description = "Reserviert Feld 26")]
    public string Reserviert26 => string.Empty;

    [StringLength(2)]
    [Display(Name = "SKR", Description = "Sachkontenrahmen")]
    public string SKR { get; set; }

    [Display(Name = "Branchenlösungs-Id", Description = "Branchenlösungs-Id")]
    public int? BranchenLösungsId { get; set; }

    [Display(Name = "Reserviert", Description = "Reserviert Feld 29")]
    public string Reserviert29 => string.Empty;

    [Display(Name = "Reserviert", Description = "Reserviert Feld 30")]
    public string Reserviert30 => string.Empty;

    [StringLength(16)]
    [Display(Name = "Anwendungsinformation", Description = "Anwendungsinformation")]
    public string Anwendungsinformation { get; set; }

    [Required]
    [Display(Name = "DATEV-Format-KZ", Description = "DATEV-Format-Kennzeichen")]
    public FormatKennzeichen FormatKZ { get; set; } = FormatKennzeichen.EXTF;

    /// <summary>
    /// On an int, the pattern is matched against the number's text, so 700 becomes "700" and
    /// passes. The pattern and Range(100, 999) accept the same values.
    /// </summary>
    [Required]
    [RegularExpression(@"[0-9]{3}")]
    [DataType("Zahl")]
    [Range(100, 999)]
    [Display(Name = "Version", Description = "Versionsnummer des Headers")]
    public int Version { get; set; } = 700;

    /// <summary>
    /// Set from the local clock when the header is constructed, not when it is written out.
    /// </summary>
    [Display(Name = "Erzeugt", Description = "Erzeugt am")]
    public DateTime Erzeugt { get; set; } = DateTime.Now;

    [Required]
    [Range(1, 99999)]
    [Display(Name = "Sachkontennummernlänge", Description = "Sachkontennummernlänge")]
    public int Sachkontennummernlänge { get; set; } = 4;

    /// <summary>
    /// Defaults to Keine, the same default the booking record uses for its own Festschreibung.
    /// </summary>
    [Display(Name = "Festschreibung",
        Description =
            "Um die Vorschriften der GoBD einzuhalten und eine automatische Festschreibung durch Kanzlei-Rechnungswesen beim Import zu vermeiden sollte ein Festschreibekennzeichen mitgegeben werden.")]
    public FestschreibungTyp? Festschreibung { get; set; } = FestschreibungTyp.Keine;
}
