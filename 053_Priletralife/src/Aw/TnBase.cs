/*
 * Property bag for one Tn record: identity keys, dates, reference numbers and contact data for
 * several related parties, plus lists of attendance entries and texts. It has no logic, and no
 * member checks related fields or keeps them in step.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Aw;

/// <summary>
/// Base class for TnWoche, which adds a fixed seven-day grid, so every field here also appears on
/// each TnWoche.
/// </summary>
public class TnBase
{
    public int LfdNr { get; set; }
    public int TnId { get; set; }
    public int PersonId { get; set; }
    public int? AuftragId { get; set; }
    public int? DebitorId { get; set; }
    /// <summary>
    /// Statistik and Legende have no initializer, so they are null until assigned, unlike
    /// Anwesenheiten and Texte below; check them before enumerating.
    /// </summary>
    public IEnumerable<TnStatistik> Statistik { get; set; }
    public List<Legende> Legende { get; set; }
    /// <summary>
    /// Name holds a plain string and NameTyp a structured NameType; both exist side by side and
    /// nothing here derives one from the other.
    /// </summary>
    public string? Name { get; set; }
    public NameType NameTyp { get; set; }
    public string? ausgewaehlte_Nr { get; set; }
    public string? SvNr { get; set; }
    public string? Verbleibsgrund { get; set; }
    public string? Beendigungsgrund { get; set; }

    /// <summary>
    /// Auftrag (text), AuftragId and Auftragsdaten are separate members; setting one leaves the
    /// others unchanged.
    /// </summary>
    public string? Auftrag { get; set; }
    /// <summary>
    /// These four dates are non-nullable, so an unset one reads as DateTime.MinValue rather than
    /// null; the planned variants EinstiegGeplant and AustiegGeplant further down can be null.
    /// </summary>
    public DateTime Einstieg { get; set; }
    public DateTime Austieg { get; set; }
    public DateTime Foerderbeginn { get; set; }
    public DateTime Foerderende { get; set; }
    public DateTime? Geburtsdatum { get; set; }
    /// <summary>
    /// The eleven Nr_ fields from Nr_BAKundenNr to Nr_SteuerNr reappear with the same suffixes
    /// under AuftraggeberAnsprechpartner and MaßnahmebetreuungAnsprechpartner, so the three groups
    /// stay parallel only if they are changed together.
    /// </summary>
    public string? Nr_BAKundenNr { get; set; }
    public string? Nr_KundenNr { get; set; }
    public string? Nr_BamfAz { get; set; }
    public string? Nr_Aktenzeichen { get; set; }
    public string? Nr_DebitorNr { get; set; }
    public string? Nr_KreditorNr { get; set; }
    public string? Nr_Personalnummer { get; set; }
    public string? Nr_AbhAz { get; set; }
    public string? Nr_BvaAz { get; set; }
    public string? Nr_TgsAz { get; set; }
    public string? Nr_SteuerNr { get; set; }
    public AdressenType? AdresseHA { get; set; }
    public AdressenType? AdresseKA { get; set; }
    /// <summary>
    /// Zust_PBetreuer has a name and two addresses but, unlike the other parties, no Nr_ fields.
    /// </summary>
    public NameType? Zust_PBetreuer { get; set; }
    public AdressenType? Zust_PBetreuer_AdresseHA { get; set; }
    public AdressenType? Zust_PBetreuer_AdresseKA { get; set; }
    /// <summary>
    /// Auftraggeber and Maßnahmebetreuung share a ten-field number set, including AANr,
    /// Betriebsnummer, GkvNr and UstNr, that differs from the person-style set above: it has no
    /// BAKundenNr, Personalnummer, AbhAz, BvaAz or TgsAz.
    /// </summary>
    public string? Auftraggeber { get; set; }
    public AdressenType? Auftraggeber_AdresseHA { get; set; }
    public AdressenType? Auftraggeber_AdresseKA { get; set; }
    public string? Auftraggeber_Nr_Aktenzeichen { get; set; }
    public string? Auftraggeber_Nr_AANr { get; set; }
    public string? Auftraggeber_Nr_BamfAz { get; set; }
    public string? Auftraggeber_Nr_Betriebsnummer { get; set; }
    public string? Auftraggeber_Nr_KundenNr { get; set; }
    public string? Auftraggeber_Nr_DebitorNr { get; set; }
    public string? Auftraggeber_Nr_KreditorNr { get; set; }
    public string? Auftraggeber_Nr_GkvNr { get; set; }
    public string? Auftraggeber_Nr_UstNr { get; set; }
    public string? Auftraggeber_Nr_SteuerNr { get; set; }
    public NameType? AuftraggeberAnsprechpartner { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_BAKundenNr { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_KundenNr { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_BamfAz { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_Aktenzeichen { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_DebitorNr { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_KreditorNr { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_Personalnummer { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_AbhAz { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_BvaAz { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_TgsAz { get; set; }
    public string? AuftraggeberAnsprechpartner_Nr_SteuerNr { get; set; }
    public string? Maßnahmebetreuung { get; set; }
    public AdressenType? Maßnahmebetreuung_AdresseHA { get; set; }
    public AdressenType? Maßnahmebetreuung_AdresseKA { get; set; }
    public string? Maßnahmebetreuung_Nr_Aktenzeichen { get; set; }
    public string? Maßnahmebetreuung_Nr_AANr { get; set; }
    public string? Maßnahmebetreuung_Nr_BamfAz { get; set; }
    public string? Maßnahmebetreuung_Nr_Betriebsnummer { get; set; }
    public string? Maßnahmebetreuung_Nr_KundenNr { get; set; }
    public string? Maßnahmebetreuung_Nr_DebitorNr { get; set; }
    public string? Maßnahmebetreuung_Nr_KreditorNr { get; set; }
    public string? Maßnahmebetreuung_Nr_GkvNr { get; set; }
    public string? Maßnahmebetreuung_Nr_UstNr { get; set; }
    public string? Maßnahmebetreuung_Nr_SteuerNr { get; set; }
    public NameType? MaßnahmebetreuungAnsprechpartner { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_BAKundenNr { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_KundenNr { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_BamfAz { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_Aktenzeichen { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_DebitorNr { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_KreditorNr { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_Personalnummer { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_AbhAz { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_BvaAz { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_TgsAz { get; set; }
    public string? MaßnahmebetreuungAnsprechpartner_Nr_SteuerNr { get; set; }
    public Auftraege? Auftragsdaten { get; set; }
    public Produkte? AuftragProdukt { get; set; }
    public DateTime? EinstiegGeplant { get; set; }
    public DateTime? AustiegGeplant { get; set; }
    public int? Status { get; set; }
    /// <summary>
    /// Anwesenheiten and Texte start as empty lists, so code may add to them or loop over them
    /// without a null check, as long as no one assigns null.
    /// </summary>
    public List<TnAw> Anwesenheiten { get; set; } = new List<TnAw>();
    public List<TnText> Texte { get; set; } = new List<TnText>();

}
