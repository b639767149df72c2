/*
 * Holds one debtor or creditor master record for a DATEV-style export, with IsDebitor marking
 * which of the two it is. It also carries a list of bank accounts. Validation rules are declared
 * as DataAnnotations: Konto has a numeric range, and most strings carry MaxLength caps that apply
 * only when validation runs. The private EnumMaxLength attribute lets the enum-typed Adressattyp
 * keep a length annotation without failing the length check. Per the display names, Firmenname,
 * Nachname/Vorname and Name serve different Adressattyp values.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.DATEV;

public class SchnittstellenDebitorenKreditoren : SchnittstellenDaten
{
    /// <summary>
    /// Property initializers run first, so this replaces the initial list; either way Bankkonten
    /// starts empty and non-null, and capacity 10 is not a limit.
    /// </summary>
    public SchnittstellenDebitorenKreditoren()
    {
        Bankkonten = new List<BankkontoTyp>(10);
    }

    [DisplayName("Bankkonten")]
    public List<BankkontoTyp> Bankkonten { get; set; } = new List<BankkontoTyp>(10);

    /// <summary>
    /// Has no attributes, so validation never checks it; unset, it reads false, meaning not a
    /// debtor.
    /// </summary>
    public bool IsDebitor { get; set; }

    /// <summary>
    /// Required cannot fail on a non-nullable int because it never holds null. The Range rejects
    /// the default: an unset Konto of 0 fails, while 10000 passes.
    /// </summary>
    [Required]
    [Range(1, 99999999)]
    [Display(Name = "Konto", Description = "Kontonummer")]
    [DisplayName("Konto")]
    public int Konto { get; set; }

    [MaxLength(50)]
    [DisplayName("Name (Adressattyp Unternehmen)")]
    public string Firmenname { get; set; }

    [MaxLength(50)]
    [DisplayName("Unternehmensgegenstand")]
    public string Unternehmensgegenstand { get; set; }

    [MaxLength(30)]
    [DisplayName("Name (Adressattyp natürl. Person)")]
    public string Nachname { get; set; }

    [MaxLength(30)]
    [DisplayName("Vorname (Adressattyp natürl. Person)")]
    public string Vorname { get; set; }

    [MaxLength(50)]
    [DisplayName("Name (Adressattyp keine Angabe)")]
    public string Name { get; set; }

    /// <summary>
    /// The property is a non-nullable enum, so every value reaching this attribute is an Enum and
    /// the check always passes.
    /// </summary>
    [EnumMaxLength(1)]
    [DisplayName("Adressattyp")]
    public Adressattypen Adressattyp { get; set; }

    [MaxLength(15)]
    [DisplayName("Kurzbezeichnung")]
    public string Kurzname { get; set; }

    [MaxLength(2)]
    [DisplayName("EU-Mitgliedstaat")]
    public string EuStaat { get; set; }

    [MaxLength(13)]
    [DisplayName("EU-USt-IdNr.")]
    public string EuUstIdNr { get; set; }

    [MaxLength(30)]
    [DisplayName("Anrede")]
    public string Anrede { get; set; }

    [MaxLength(25)]
    [DisplayName("Titel")]
    public string Titel { get; set; }

    [MaxLength(15)]
    [DisplayName("Adelstitel")]
    public string Adelstitel { get; set; }

    [MaxLength(14)]
    [DisplayName("Namensvorsatz")]
    public string Namensvorsatz { get; set; }

    [DisplayName("Adressart")]
    public AdressartTyp? Adressart { get; set; }

    [MaxLength(36)]
    [DisplayName("Straße")]
    public string Straße { get; set; }

    [MaxLength(10)]
    [DisplayName("Postfach")]
    public string Postfach { get; set; }

    [MaxLength(10)]
    [DisplayName("Postleitzahl")]
    public string Postleitzahl { get; set; }

    [MaxLength(30)]
    [DisplayName("Ort")]
    public string Ort { get; set; }

    [MaxLength(2)]
    [DisplayName("Land")]
    public string Land { get; set; }

    [MaxLength(50)]
    [DisplayName("Versandzusatz")]
    public string Versandzusatz { get; set; }

    [MaxLength(36)]
    [DisplayName("Adresszusatz")]
    public string Adresszusatz { get; set; }

    [MaxLength(30)]
    [DisplayName("Abweichende Anrede")]
    public string AbweichendeAnrede { get; set; }

    [MaxLength(50)]
    [DisplayName("Abweichende Zustellbezeichnung 1")]
    public string AbwZustellbezeichnung1 { get; set; }

    [MaxLength(36)]
    [DisplayName("Abweichende Zustellbezeichnung 2")]
    public string AbwZustellbezeichnung2 { get; set; }

    [DisplayName("Korrespondenzadresse")]
    public int? Korrespondenzadresse { get; set; }

    [DisplayName("Adresse gültig von")]
    public DateTime? AdresseGültigVon { get; set; }

    [DisplayName("Adresse gültig bis")]
    public DateTime? AdresseGültigBis { get; set; }

    [MaxLength(60)]
    [DisplayName("Telefon")]
    public string Telefon { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (Telefon)")]
    public string BemerkungTelefon { get; set; }

    [MaxLength(60)]
    [DisplayName("Telefon Geschäftsleitung")]
    public string TelefonGeschäftsleitung { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (Telefon Geschäftsleitung)")]
    public string BemerkungTelefonGeschäftsleitung { get; set; }

    [MaxLength(60)]
    [DisplayName("E-Mail")]
    public string EMail { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (E-Mail)")]
    public string BemerkungEMail { get; set; }

    [MaxLength(60)]
    [DisplayName("Internet")]
    public string Internet { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (Internet)")]
    public string BemerkungInternet { get; set; }

    [MaxLength(60)]
    [DisplayName("Fax")]
    public string Fax { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (Fax)")]
    public string BemerkungFax { get; set; }

    [MaxLength(60)]
    [DisplayName("Sonstige")]
    public string Sonstige { get; set; }

    [MaxLength(40)]
    [DisplayName("Bemerkung (Sonstige)")]
    public string BemerkungSonstige { get; set; }

    [MaxLength(100)]
    [DisplayName("Briefanrede")]
    public string Briefanrede { get; set; }

    [MaxLength(50)]
    [DisplayName("Grußformel")]
    public string Grußformel { get; set; }

    [MaxLength(15)]
    [DisplayName("Kundennummer")]
    public string Kundennummer { get; set; }

    [MaxLength(20)]
    [DisplayName("Steuernummer")]
    public string Steuernummer { get; set; }

    [DisplayName("Sprache")]
    public SpracheTyp? Sprache { get; set; }

    [MaxLength(40)]
    [DisplayName("Ansprechpartner")]
    public string Ansprechpartner { get; set; }

    [MaxLength(40)]
    [DisplayName("Vertreter")]
    public string Vertreter { get; set; }

    [MaxLength(40)]
    [DisplayName("Sachbearbeiter")]
    public string Sachbearbeiter { get; set; }

    [DisplayName("Lastschrift")]
    public LastschriftTyp? Lastschrift { get; set; }

    /// <summary>
    /// Obsolete only makes the compiler warn at uses. The property still exists and can be set and
    /// read.
    /// </summary>
    [Obsolete("Wurde durch Leerfeld ersetzt")]
    [DisplayName("Verfahren")]
    public VerfahrenTyp? Verfahren { get; set; }

    [DisplayName("Mandantenbank")]
    public int? Mandantenbank { get; set; }

    [DisplayName("Zahlungsträger")]
    public ZahlungsträgerTyp? Zahlungsträger { get; set; }

    [MaxLength(15)]
    [DisplayName("Nummer Fremdsystem")]
    public string NummerFremdsystem { get; set; }

    [DisplayName("Insolvent")]
    public bool? Insolvent { get; set; }

    [DisplayName("Verknüpftes OPOS-Konto")]
    public int? VerknüpftesOPOSKonto { get; set; }

    [MaxLength(50)]
    [DisplayName("Alternativer Suchname")]
    public string AlternativerSuchname { get; set; }

    /// <summary>
    /// Nested private, so only this class can apply it.
    /// </summary>
    private sealed class EnumMaxLengthAttribute : MaxLengthAttribute
    {
        public EnumMaxLengthAttribute(int length) : base(length) { }

        // An enum value has no length to measure, so only other values reach the base check.
        public override bool IsValid(object value) => value is Enum || base.IsValid(value);
    }
}
