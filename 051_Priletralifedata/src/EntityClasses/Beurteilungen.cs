/*
 * Stores one assessment record. It combines answer values held as short strings, numeric counts,
 * people and organisation-unit labels, dates and periods, with links to two Ereignisse, a Dokument
 * and a Zielvereinbarung. Its free-form Eigenschaften string is turned into a typed
 * BeurteilungEnhancedProperties object by PropertyManager, which is reached through EnhancedProps.
 * EnhancedProps caches that object and parses the string again only when its hash changes. The two
 * cache fields are NotMapped and not DataMembers, so they live only in memory and are never stored
 * or sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// Beurteilungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Beurteilungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<BeurteilungEnhancedProperties>
  {
    #region Konstruktoren

    /// <summary>
    /// Sets nothing up. Every reference property, including Eigenschaften, starts as null, and the
    /// cache fields keep their initial 0 and null.
    /// </summary>
    public Beurteilungen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Primary key through the Key attribute.
    /// </summary>
    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Most answer fields are strings capped at 16 characters. They are plain text, so validation
    /// through data annotations only checks the length, not the allowed values.
    /// </summary>
    [DataMember, StringLength(16)] public string Aengsten { get; set; }
    [DataMember, StringLength(16)] public string Agg { get; set; }
    [DataMember, StringLength(16)] public string Aggression { get; set; }
    [DataMember, StringLength(16)] public string AgressionD { get; set; }
    [DataMember] public bool? Aktiv { get; set; }
    [DataMember, StringLength(16)] public string AlleinStehenD { get; set; }
    /// <summary>
    /// Nullable counts and codes like this one stay null when nothing was entered; 0 is a real
    /// value.
    /// </summary>
    [DataMember] public int? Alter { get; set; }
    [DataMember, StringLength(16)] public string Anerkennung { get; set; }
    [DataMember, StringLength(16)] public string Angst { get; set; }
    [DataMember, StringLength(16)] public string AngstFrueh { get; set; }
    [DataMember, StringLength(16)] public string Angstvorbeugung { get; set; }
    [DataMember, StringLength(16)] public string AngstzustandD { get; set; }
    [DataMember, StringLength(16)] public string AngstzustandFrueh { get; set; }
    [DataMember] public int? Anlass { get; set; }
    [DataMember, StringLength(16)] public string AnlassAndere { get; set; }
    [DataMember, StringLength(16)] public string Ansehen { get; set; }
    /// <summary>
    /// Nullable Guid key for the AntwortEreignis navigation; null means the assessment has no
    /// answer event.
    /// </summary>
    [DataMember] public Guid? AntwortEreignisEreignisID { get; set; }
    /// <summary>
    /// Non-nullable, so it always holds a number and defaults to 0.
    /// </summary>
    [DataMember] public int Antwortschluessel { get; set; }
    [DataMember, StringLength(16)] public string Appetitprobleme { get; set; }
    [DataMember, StringLength(16)] public string ArbEinst { get; set; }
    [DataMember, StringLength(16)] public string ArbFreude { get; set; }
    [DataMember, StringLength(12)] public string Arbeitsbereich { get; set; }
    [DataMember, StringLength(16)] public string Arbeitsklarheit { get; set; }
    [DataMember, StringLength(16)] public string Arbeitsmittel { get; set; }
    [DataMember, StringLength(16)] public string Arbeitsplatz { get; set; }
    [DataMember, StringLength(16)] public string Arbeitsunfaelle { get; set; }
    [DataMember] public int? Assistance { get; set; }
    [DataMember, StringLength(16)] public string Aufstieg { get; set; }
    [DataMember, StringLength(16)] public string Ausgebrannt { get; set; }
    [DataMember, StringLength(16)] public string AusgebranntFrueh { get; set; }
    [DataMember] public bool? Ausgehändigt { get; set; }
    /// <summary>
    /// Stored as DateTimeOffset and so keeps its UTC offset, while most other dates in this class
    /// are plain DateTime.
    /// </summary>
    [DataMember] public DateTimeOffset? AusgehändigtAm { get; set; }
    [DataMember, StringLength(16)] public string AusgrenzungBelch { get; set; }
    [DataMember, StringLength(16)] public string Ausweichen { get; set; }
    [DataMember, StringLength(32)] public string Author { get; set; }
    /// <summary>
    /// Non-nullable DateTime: a record whose period start was never set holds DateTime.MinValue.
    /// BisDatum, VonDatum and Datum are nullable instead.
    /// </summary>
    [DataMember] public DateTime BeginnZeitraum { get; set; }
    [DataMember, StringLength(16)] public string Belohnung { get; set; }
    [DataMember, StringLength(24)] public string Benutzer { get; set; }
    [DataMember, StringLength(16)] public string Besorgnis { get; set; }
    [DataMember, StringLength(16)] public string Betriebsklima { get; set; }
    [DataMember, StringLength(16)] public string Beurteilung { get; set; }
    [DataMember, StringLength(16)] public string Bewertung { get; set; }
    [DataMember] public DateTime? BisDatum { get; set; }
    [DataMember] public int? Burnout { get; set; }
    [DataMember, StringLength(16)] public string BurnoutFrueh { get; set; }
    [DataMember, StringLength(16)] public string Burnoutvorbeugung { get; set; }
    [DataMember] public DateTime? CreationDate { get; set; }
    [DataMember] public int? Datenbasis { get; set; }
    [DataMember] public DateTime? Datum { get; set; }
    [DataMember] public DateTimeOffset? DatumVorgängerLuV { get; set; }
    [DataMember, StringLength(16)] public string DauerhafterDruck { get; set; }
    [DataMember] public int? Depression { get; set; }
    [DataMember, StringLength(16)] public string DepressionFrueh { get; set; }
    [DataMember, StringLength(16)] public string Distanzierung { get; set; }
    [DataMember] public int? DokumentID { get; set; }
    /// <summary>
    /// Unbounded source text for EnhancedProps; changing it is what makes EnhancedProps rebuild its
    /// object.
    /// </summary>
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(16)] public string Einbeziehung { get; set; }
    [DataMember, StringLength(16)] public string Einsamkeit { get; set; }
    [DataMember, StringLength(16)] public string EinsatzbFrueh { get; set; }
    /// <summary>
    /// Forms the period with BeginnZeitraum; nothing here checks that it comes after
    /// BeginnZeitraum.
    /// </summary>
    [DataMember] public DateTime EndeZeitraum { get; set; }
    [DataMember, StringLength(500)] public string Entscheidungsvorschlag { get; set; }
    /// <summary>
    /// Key for the Ereignis navigation; it is separate from AntwortEreignisEreignisID, although
    /// both navigations point to Ereignisse.
    /// </summary>
    [DataMember] public Guid? EreignisEreignisID { get; set; }
    [DataMember, StringLength(16)] public string Erfolgserwartung { get; set; }
    [DataMember] public int? ErgSoKo { get; set; }
    [DataMember, StringLength(16)] public string ErschoepfungFrueh { get; set; }
    [DataMember, StringLength(16)] public string FehlendeErholung { get; set; }
    [DataMember, StringLength(16)] public string FehlendePausen { get; set; }
    [DataMember, StringLength(16)] public string FehlendeZurueckhaltung { get; set; }
    /// <summary>
    /// Numbered generic slots Feld04 to Feld22 share the 16-character limit of the named answer
    /// fields.
    /// </summary>
    [DataMember, StringLength(16)] public string Feld04 { get; set; }
    [DataMember, StringLength(16)] public string Feld05 { get; set; }
    [DataMember, StringLength(16)] public string Feld06 { get; set; }
    [DataMember, StringLength(16)] public string Feld07 { get; set; }
    [DataMember, StringLength(16)] public string Feld08 { get; set; }
    [DataMember, StringLength(16)] public string Feld09 { get; set; }
    [DataMember, StringLength(16)] public string Feld10 { get; set; }
    [DataMember, StringLength(16)] public string Feld11 { get; set; }
    [DataMember, StringLength(16)] public string Feld12 { get; set; }
    [DataMember, StringLength(16)] public string Feld13 { get; set; }
    [DataMember, StringLength(16)] public string Feld14 { get; set; }
    [DataMember, StringLength(16)] public string Feld15 { get; set; }
    [DataMember, StringLength(16)] public string Feld16 { get; set; }
    [DataMember, StringLength(16)] public string Feld17 { get; set; }
    [DataMember, StringLength(16)] public string Feld18 { get; set; }
    [DataMember, StringLength(16)] public string Feld19 { get; set; }
    [DataMember, StringLength(16)] public string Feld20 { get; set; }
    [DataMember, StringLength(16)] public string Feld21 { get; set; }
    [DataMember, StringLength(16)] public string Feld22 { get; set; }
    [DataMember, StringLength(16)] public string Flächennutzung { get; set; }
    [DataMember] public int? Freigeigabe { get; set; }
    [DataMember, StringLength(16)] public string Freizeitbelast { get; set; }
    [DataMember, StringLength(16)] public string FremdeHilfe { get; set; }
    [DataMember, StringLength(16)] public string FreundFamilL { get; set; }
    [DataMember, StringLength(16)] public string Frust { get; set; }
    [DataMember, StringLength(16)] public string Führung { get; set; }
    [DataMember, StringLength(16)] public string Gefaehrdung { get; set; }
    [DataMember, StringLength(16)] public string GefuehlAmEnde { get; set; }
    [DataMember, StringLength(16)] public string Gefuehlswelt { get; set; }
    [DataMember, StringLength(8)] public string Geschlecht { get; set; }
    [DataMember, StringLength(16)] public string Gestaltungsfreiraum { get; set; }
    [DataMember, StringLength(16)] public string Glaeubigkeit { get; set; }
    [DataMember, StringLength(16)] public string Grauender { get; set; }
    [DataMember] public DateTime? Heute { get; set; }
    [DataMember, StringLength(16)] public string Hilflosigkeit { get; set; }
    [DataMember, StringLength(16)] public string HinweisBurnout { get; set; }
    [DataMember, StringLength(16)] public string HinweisMobE { get; set; }
    [DataMember, StringLength(16)] public string Hoffnungslos { get; set; }
    [DataMember] public bool? IgnoreDemografie { get; set; }
    [DataMember, StringLength(16)] public string Interesse { get; set; }
    [DataMember, StringLength(16)] public string InteresseVerloren { get; set; }
    [DataMember, StringLength(16)] public string Interessegefuehl { get; set; }
    [DataMember] public int? Jahr { get; set; }
    [DataMember, StringLength(16)] public string KaumFreizeit { get; set; }
    [DataMember, StringLength(16)] public string KeineLustMehr { get; set; }
    /// <summary>
    /// KeyValue, TextKey and TextValue are free strings with separate limits of 128, 64 and 256
    /// characters.
    /// </summary>
    [DataMember, StringLength(128)] public string KeyValue { get; set; }
    [DataMember, StringLength(16)] public string Koerperlich { get; set; }
    [DataMember, StringLength(16)] public string Kommunikation { get; set; }
    [DataMember, StringLength(16)] public string Konzentrationssch { get; set; }
    [DataMember, StringLength(16)] public string Korperlichev { get; set; }
    [DataMember] public int? KrankenstandArbeitsunfall { get; set; }
    [DataMember] public int? KrankenstandBurnout { get; set; }
    [DataMember] public int? KrankenstandDepression { get; set; }
    [DataMember] public int? KrankenstandErkrankungPhysisch { get; set; }
    [DataMember] public int? KrankenstandErkrankungPsychisch { get; set; }
    [DataMember, StringLength(16)] public string Kranksein { get; set; }
    [DataMember, StringLength(16)] public string Kultur { get; set; }
    [DataMember, StringLength(16)] public string LangeArbeitszeit { get; set; }
    [DataMember, StringLength(16)] public string LangeInsekt { get; set; }
    /// <summary>
    /// Kept as text of up to 32 characters, not as a date type, so sorting or comparing it is
    /// textual.
    /// </summary>
    [DataMember, StringLength(32)] public string LastModified { get; set; }
    [DataMember, StringLength(16)] public string Lebensfreude { get; set; }
    [DataMember, StringLength(16)] public string LeidenSchaft { get; set; }
    [DataMember, StringLength(16)] public string Loyalitat { get; set; }
    /// <summary>
    /// MA, MAm and MAw are required ints and default to 0; nothing here keeps MAm plus MAw equal to
    /// MA.
    /// </summary>
    [DataMember] public int MA { get; set; }
    [DataMember] public int MAm { get; set; }
    [DataMember] public int MAw { get; set; }
    [DataMember, StringLength(16)] public string MinderwertigB { get; set; }
    [DataMember, StringLength(40)] public string Mitarbeiter { get; set; }
    [DataMember, StringLength(40)] public string MitarbeiterEmail { get; set; }
    [DataMember, StringLength(16)] public string MobbingFrueh { get; set; }
    [DataMember] public int? MobbingLeicht { get; set; }
    [DataMember] public int? MobbingMittel { get; set; }
    [DataMember] public int? MobbingSchwer { get; set; }
    [DataMember, StringLength(16)] public string Mobbingfälle { get; set; }
    [DataMember, StringLength(16)] public string Mobbingvorbeugung { get; set; }
    /// <summary>
    /// Guid values such as ModifiedBy, Version and WinId are non-nullable; an unset one is
    /// Guid.Empty.
    /// </summary>
    [DataMember] public Guid ModifiedBy { get; set; }
    [DataMember, StringLength(16)] public string Moeglichkeit { get; set; }
    [DataMember, StringLength(16)] public string Monat { get; set; }
    [DataMember, StringLength(16)] public string Motivation { get; set; }
    [DataMember] public int NN { get; set; }
    [DataMember, StringLength(16)] public string Nachtaufwachen { get; set; }
    [DataMember, StringLength(16)] public string Naturkatastrophen { get; set; }
    [DataMember] public int Nr { get; set; }
    [DataMember, StringLength(16)] public string OP { get; set; }
    [DataMember, StringLength(16)] public string OhneTroest { get; set; }
    /// <summary>
    /// Five unit labels of up to 12 characters each. OrganisationseinheitType below has no length
    /// limit.
    /// </summary>
    [DataMember, StringLength(12)] public string Organisationseinheit1 { get; set; }
    [DataMember, StringLength(12)] public string Organisationseinheit2 { get; set; }
    [DataMember, StringLength(12)] public string Organisationseinheit3 { get; set; }
    [DataMember, StringLength(12)] public string Organisationseinheit4 { get; set; }
    [DataMember, StringLength(12)] public string Organisationseinheit5 { get; set; }
    [DataMember] public string OrganisationseinheitType { get; set; }
    [DataMember, StringLength(16)] public string Organisationsqualität { get; set; }
    [DataMember] public int POID { get; set; }
    [DataMember] public int? PTBS { get; set; }
    [DataMember, StringLength(16)] public string Panik { get; set; }
    /// <summary>
    /// Only a file name of up to 255 characters is stored here, not the file content.
    /// </summary>
    [DataMember, StringLength(255)] public string PdfFileName { get; set; }
    [DataMember, StringLength(16)] public string Perspektive { get; set; }
    [DataMember, StringLength(8)] public string Probleme { get; set; }
    [DataMember, StringLength(128)] public string PsyWarn { get; set; }
    [DataMember, StringLength(128)] public string PsyWarnAk { get; set; }
    [DataMember, StringLength(16)] public string PsyZufrieden { get; set; }
    [DataMember, StringLength(16)] public string PsychischeBelast { get; set; }
    [DataMember, StringLength(16)] public string QPstatus { get; set; }
    [DataMember, StringLength(16)] public string Raumakustik { get; set; }
    [DataMember, StringLength(16)] public string Raumbeleuchtung { get; set; }
    [DataMember, StringLength(16)] public string Raumklima { get; set; }
    [DataMember] public int? Resilienz { get; set; }
    [DataMember, StringLength(16)] public string RuehrigB { get; set; }
    [DataMember, StringLength(16)] public string Schuldgefuehle { get; set; }
    [DataMember, StringLength(16)] public string Schwermut { get; set; }
    [DataMember, StringLength(16)] public string Seelischev { get; set; }
    [DataMember, StringLength(16)] public string Selbstwert { get; set; }
    [DataMember, StringLength(16)] public string SelbstzweifelB { get; set; }
    [DataMember, StringLength(16)] public string Sinnerleben { get; set; }
    [DataMember, StringLength(16)] public string Soll { get; set; }
    [DataMember, StringLength(200)] public string SonstigerAnlass { get; set; }
    [DataMember, StringLength(16)] public string Sorgen { get; set; }
    [DataMember, StringLength(16)] public string SorgenWutD { get; set; }
    [DataMember] public int? Status { get; set; }
    [DataMember, StringLength(20)] public string StressQ { get; set; }
    [DataMember, StringLength(16)] public string Teamarbeit { get; set; }
    [DataMember, StringLength(16)] public string Temperamenten { get; set; }
    [DataMember, StringLength(64)] public string TextKey { get; set; }
    [DataMember, StringLength(256)] public string TextValue { get; set; }
    [DataMember, StringLength(16)] public string Tod { get; set; }
    [DataMember, StringLength(16)] public string Trainig { get; set; }
    [DataMember, StringLength(16)] public string Ueberfaelle { get; set; }
    [DataMember, StringLength(16)] public string Ueberfordert { get; set; }
    [DataMember, StringLength(16)] public string Uebermut { get; set; }
    [DataMember, StringLength(16)] public string Umgebungslaerm { get; set; }
    [DataMember, StringLength(16)] public string UnabhaengigKraft { get; set; }
    [DataMember, StringLength(16)] public string Unfairer { get; set; }
    [DataMember] public int VN { get; set; }
    [DataMember] public int? Versandart { get; set; }
    [DataMember] public Guid Version { get; set; }
    [DataMember] public DateTime? VonDatum { get; set; }
    [DataMember, StringLength(40)] public string Vorgesetzter { get; set; }
    [DataMember, StringLength(40)] public string Vorgesetzter2 { get; set; }
    [DataMember, StringLength(40)] public string Vorgesetzter2Email { get; set; }
    [DataMember, StringLength(40)] public string VorgesetzterEmail { get; set; }
    [DataMember] public Guid WinId { get; set; }
    [DataMember, StringLength(16)] public string Zeitdruck { get; set; }
    [DataMember, StringLength(16)] public string Zeitliches { get; set; }
    [DataMember, StringLength(16)] public string ZielhoeherD { get; set; }
    /// <summary>
    /// Nullable key for the Zielvereinbarung navigation, int-typed like DokumentID.
    /// </summary>
    [DataMember] public int? ZielvereinbarungID { get; set; }
    [DataMember, StringLength(16)] public string ZuFruehEntschieden { get; set; }
    [DataMember, StringLength(16)] public string Zukunftsbrtr { get; set; }
    [DataMember, StringLength(16)] public string Zusammenarbeit { get; set; }
    [DataMember, StringLength(30)] public string Zusatz { get; set; }
    /// <summary>
    /// bool? keeps "not answered" (null) apart from an explicit no.
    /// </summary>
    [DataMember] public bool? Zustimmung { get; set; }
    [DataMember, StringLength(16)] public string Zweifeln { get; set; }
    [DataMember, StringLength(16)] public string ZweifelnFrueh { get; set; }
    [DataMember] public int? Zyklus { get; set; }
    [DataMember] public int f202 { get; set; }
    /// <summary>
    /// Separate from BeginnZeitraum and EndeZeitraum; the shown code doesn't derive either one from
    /// the other.
    /// </summary>
    [DataMember] public ZeitraumType Gültigkeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// Hash of the Eigenschaften value that enhPropsCache was built from, with -1 standing for
    /// null. Its starting value 0 matches no null Eigenschaften, so the first read with
    /// Eigenschaften null always builds.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    /// <summary>
    /// Last object built from Eigenschaften. DataContractSerializer runs neither constructors nor
    /// field initializers, but the default null and 0 after deserialization are the same as these
    /// starting values.
    /// </summary>
    [NotMapped] BeurteilungEnhancedProperties enhPropsCache = null;

    /// <summary>
    /// Gives a typed view of Eigenschaften and avoids parsing it again on every read. The object
    /// returned is shared between reads until Eigenschaften changes.
    /// </summary>
    [NotMapped]
    public BeurteilungEnhancedProperties EnhancedProps
    {
      // Example: with Eigenschaften null, the first read sees 0 != -1, builds, and stores -1.
      // Later reads see -1 == -1 and return the cached object. After Eigenschaften is set to new
      // text, the hash differs and the object is built once more.
      get
      {
        // Compares hash codes rather than the strings themselves, so no copy of the last
        // Eigenschaften text has to be kept. String hash codes can differ between processes in
        // .NET, which is one reason this state is kept only in memory.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          // PropertyManager is handed the whole entity and builds the object from it.
          enhPropsCache = PropertyManager.GetEnhancedProperties<BeurteilungEnhancedProperties>(this);
          // The hash is updated only after a successful build. If GetEnhancedProperties throws,
          // the next read tries again.
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        // Edits made to the returned object don't write back to Eigenschaften through this getter.
        // The hash stays the same, and the same instance keeps being returned.
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Navigations are virtual and hidden from property grids by Browsable(false). Each one matches
    /// one of the nullable keys above.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Ereignisse AntwortEreignis { get; set; }
    [DataMember, Browsable(false)] public virtual Dokumente Dokument { get; set; }
    [DataMember, Browsable(false)] public virtual Ereignisse Ereignis { get; set; }
    [DataMember, Browsable(false)] public virtual Zielvereinbarungen Zielvereinbarung { get; set; }
    #endregion
  }
}
