/*
 * A client (Mandant) is a FirmenBase that owns most of the application's configuration and
 * business data. Its constructor creates roughly seventy lists covering access rights, templates,
 * lookups, staff, members, participants, invoices, deadlines and more, on top of the lists
 * FirmenBase creates first. Other entities tie back through a MandantID or MandantenID key and a
 * Mandant navigation, as Fälle, Geräte, GästeReg and Formularvorlagen do. The scalar fields add
 * legal registration and tax-exemption details. KA is computed on every read from the inherited
 * Adressen list with FirstOrDefault. If Adressen holds three addresses and only the second and
 * third are flagged IstKorrespondenzanschrift, KA returns the second; if Adressen is null, the ?.
 * operator yields null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// Mandanten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Mandanten : FirmenBase
  {
    #region Konstruktoren

    public Mandanten()
    {
      // Every list starts empty so a new client can be filled before it is saved. The base-class
      // lists, Adressen among them, are already set because C# runs the FirmenBase constructor
      // first. After deserialization neither constructor runs, which is why KA guards Adressen
      // with ?.
      this.AccessRights = new List<AccessRights>();
      this.Aktivierung = new List<Aktivierung>();
      this.Angebote = new List<Angebote>();
      this.Anwesenheitsschluessel = new List<AnwesenheitsschluesselMandanten>();
      this.Auftraege = new List<Auftraege>();
      this.Ausschreibungen = new List<Ausschreibungen>();
      // Bankingaufträge holds Banktransaktionen. The property name and the element type differ, so
      // search by the type when tracing this relationship.
      this.Bankingaufträge = new List<Banktransaktionen>();
      this.Beendigungsgründe = new List<Beendigungsgruende>();
      this.Beiträge = new List<Beiträge>();
      this.Berichtsprofile = new List<Berichtsprofile>();
      this.Berufsfelder = new List<Berufsfelder>();
      this.BuchungExportStapel = new List<BuchungExportStapel>();
      this.Config = new List<Config>();
      this.Dokumententypen = new List<Dokumententypen>();
      this.Dokumentkategorien = new List<Dokumentkategorien>();
      this.EinträgeThemen = new List<EinträgeThemen>();
      this.EntryCategories = new List<EntryCategories>();
      this.EmawEreignisse = new List<Ereignisse>();
      this.Exporte = new List<Export>();
      this.Fälle = new List<Fälle>();
      this.Fahrkostenlisten = new List<Fahrkostenlisten>();
      this.Feiertage = new List<Feiertage>();
      this.FilterCategories = new List<FilterCategoriesBase>();
      this.Filterfelder = new List<Filterfelder>();
      this.Formularvorlagen = new List<Formularvorlagen>();
      this.Fristen = new List<Frist>();
      this.Fristenarten = new List<Fristenart>();
      this.Fristenregeln = new List<Fristenregel>();
      this.GästeReg = new List<GästeReg>();
      this.Geldtransferlisten = new List<Geldtransferlisten>();
      this.GeldtransferlistenProfile = new List<GeldtransferlistenProfile>();
      // Geraete is the reverse side of Geräte.MandantenID.
      this.Geraete = new List<Geräte>();
      this.Kompetenzen = new List<Kompetenzen>();
      this.Kontakte = new List<Kontakte>();
      this.Kostenpauschalen = new List<Kostenpauschalen>();
      this.Lehrmittel = new List<Lehrmittel>();
      this.Lehrpläne = new List<Lehrpläne>();
      this.Leistungsarten = new List<Leistungsarten>();
      this.MandantAccess = new List<MandantAccess>();
      // BgMitglieder and MitgliedInBg both hold MandantenBgRegistration but are separate lists,
      // each reached through a different link from the registration to a client. An item added to
      // one does not appear in the other.
      this.BgMitglieder = new List<MandantenBgRegistration>();
      this.MitgliedInBg = new List<MandantenBgRegistration>();
      this.Mitarbeiter = new List<Mitarbeiter>();
      this.Mitglieder = new List<Mitglieder>();
      this.PageConfiguration = new List<PageConfiguration>();
      this.Positionen = new List<Positionen>();
      this.Produktgruppens = new List<Produktgruppen>();
      this.ProfilingVorlagen = new List<ProfilingVorlagen>();
      // This Rechnungen list is separate from the inherited Firmenrechnungen and from
      // FirmenAdressen.Rechnungen. Each invoice shows up only in the list whose relationship links
      // it.
      this.Rechnungen = new List<Rechnungen>();
      this.Rechnungskonfig = new List<Rechnungskonfig>();
      this.RechnungsvorlageGruppen = new List<RechnungsvorlageGruppen>();
      this.Referenznummerarten = new List<Referenznummerarten>();
      this.Ressourcenarten = new List<Ressourcenarten>();
      this.RibbonConfiguration = new List<RibbonConfiguration>();
      this.Saisonzeiten = new List<Saisonzeiten>();
      this.Schulabschlüsse = new List<Schulabschluesse>();
      this.Sendeaufträge = new List<Sendeaufträge>();
      this.Sozialanalyseprofile = new List<Sozialanalyseprofile>();
      this.Steuerarten = new List<Steuerarten>();
      this.Teams = new List<Teams>();
      this.Teilnehmer = new List<Teilnehmer>();
      // TeilnehmerFilterzuordnung also exists on FirmenAdressen. One mapping entry can be reached
      // from a client and from an address through separate links.
      this.TeilnehmerFilterzuordnung = new List<TeilnehmerFilterzuordnung>();
      // TelefonjournalMandant is a separate list from the inherited Telefonjournal, although both
      // hold Telefonjournal.
      this.TelefonjournalMandant = new List<Telefonjournal>();
      this.TnListenProfile = new List<TnListenProfile>();
      this.UnterrichteKategorien = new List<UnterrichteKategorien>();
      this.Verbleibsgründe = new List<Verbleibsgruende>();
      this.Vertragsarten = new List<Vertragsarten>();
      this.VitaCheckVorlagen = new List<VitaCheckVorlagen>();
      this.VorgängeKontaktarten = new List<VorgängeKontaktarten>();
      this.VorgängeStatus = new List<VorgängeStatus>();
      // This list holds the same Wirtschaftsjahre type that Haushalt.Wirtschaftsjahr points to.
      this.Wirtschaftsjahre = new List<Wirtschaftsjahre>();
      this.Zeiterfassungsarten = new List<Zeiterfassungsarten>();
      this.Zeugnisvorlagen = new List<ZeugnisseVorlagen>();
      this.Zustaendigkeiten = new List<Zustaendigkeiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// StringLength validation rejects values longer than 11 characters.
    /// </summary>
    [DataMember, StringLength(11)] public string FreistellungGültigkeitsart { get; set; }
    /// <summary>
    /// Freistellungsbescheid is three-state, so null means not recorded, which is distinct from
    /// false. The flag, its date and Freistellungszeitraum are stored independently, and nothing
    /// here checks that they agree.
    /// </summary>
    [DataMember] public bool? Freistellungsbescheid { get; set; }
    [DataMember] public DateTime? FreistellungsbescheidDatum { get; set; }
    [DataMember, StringLength(200)] public string Geschäftszweck { get; set; }
    [DataMember] public DateTime? Gründungsdatum { get; set; }
    /// <summary>
    /// IstBg and IstInterneBg are independent booleans, and this class enforces no combination of
    /// them.
    /// </summary>
    [DataMember] public bool IstBg { get; set; }
    [DataMember] public bool IstInterneBg { get; set; }
    /// <summary>
    /// These numbers are nullable, so null means none is assigned, which is distinct from 0.
    /// </summary>
    [DataMember] public int? SeltaniaDBNr { get; set; }
    [DataMember] public int? SeltaniaKundenNr { get; set; }
    [DataMember, StringLength(200)] public string Registergericht { get; set; }
    [DataMember, StringLength(50)] public string Registernummer { get; set; }
    [DataMember] public ZeitraumType Freistellungszeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AccessRights> AccessRights { get; set; }
    [DataMember] public virtual List<Aktivierung> Aktivierung { get; set; }
    [DataMember] public virtual List<Angebote> Angebote { get; set; }
    [DataMember] public virtual List<AnwesenheitsschluesselMandanten> Anwesenheitsschluessel { get; set; }
    [DataMember] public virtual List<Auftraege> Auftraege { get; set; }
    [DataMember] public virtual List<Ausschreibungen> Ausschreibungen { get; set; }
    [DataMember] public virtual List<Banktransaktionen> Bankingaufträge { get; set; }
    [DataMember] public virtual List<Beendigungsgruende> Beendigungsgründe { get; set; }
    /// <summary>
    /// Beiträge is separate from the inherited Mitgliedsbeiträge list, which has a different
    /// element type.
    /// </summary>
    [DataMember] public virtual List<Beiträge> Beiträge { get; set; }
    [DataMember] public virtual List<Berichtsprofile> Berichtsprofile { get; set; }
    [DataMember] public virtual List<Berufsfelder> Berufsfelder { get; set; }
    [DataMember] public virtual List<BuchungExportStapel> BuchungExportStapel { get; set; }
    [DataMember] public virtual List<Config> Config { get; set; }
    [DataMember] public virtual List<Dokumententypen> Dokumententypen { get; set; }
    [DataMember] public virtual List<Dokumentkategorien> Dokumentkategorien { get; set; }
    [DataMember] public virtual List<EinträgeThemen> EinträgeThemen { get; set; }
    [DataMember] public virtual List<EntryCategories> EntryCategories { get; set; }
    [DataMember] public virtual List<Ereignisse> EmawEreignisse { get; set; }
    [DataMember] public virtual List<Export> Exporte { get; set; }
    [DataMember] public virtual List<Fälle> Fälle { get; set; }
    [DataMember] public virtual List<Fahrkostenlisten> Fahrkostenlisten { get; set; }
    [DataMember] public virtual List<Feiertage> Feiertage { get; set; }
    /// <summary>
    /// FilterCategories holds FilterCategoriesBase, so it can contain any derived category type.
    /// Code reading it may need to check the runtime type.
    /// </summary>
    [DataMember] public virtual List<FilterCategoriesBase> FilterCategories { get; set; }
    [DataMember] public virtual List<Filterfelder> Filterfelder { get; set; }
    [DataMember] public virtual List<Formularvorlagen> Formularvorlagen { get; set; }
    [DataMember] public virtual List<Frist> Fristen { get; set; }
    [DataMember] public virtual List<Fristenart> Fristenarten { get; set; }
    [DataMember] public virtual List<Fristenregel> Fristenregeln { get; set; }
    [DataMember] public virtual List<GästeReg> GästeReg { get; set; }
    [DataMember] public virtual List<Geldtransferlisten> Geldtransferlisten { get; set; }
    [DataMember] public virtual List<GeldtransferlistenProfile> GeldtransferlistenProfile { get; set; }
    [DataMember] public virtual List<Geräte> Geraete { get; set; }
    [DataMember] public virtual List<Kompetenzen> Kompetenzen { get; set; }
    [DataMember] public virtual List<Kontakte> Kontakte { get; set; }
    [DataMember] public virtual List<Kostenpauschalen> Kostenpauschalen { get; set; }
    [DataMember] public virtual List<Lehrmittel> Lehrmittel { get; set; }
    [DataMember] public virtual List<Lehrpläne> Lehrpläne { get; set; }
    [DataMember] public virtual List<Leistungsarten> Leistungsarten { get; set; }
    [DataMember] public virtual List<MandantAccess> MandantAccess { get; set; }
    [DataMember] public virtual List<MandantenBgRegistration> BgMitglieder { get; set; }
    [DataMember] public virtual List<MandantenBgRegistration> MitgliedInBg { get; set; }
    [DataMember] public virtual List<Mitarbeiter> Mitarbeiter { get; set; }
    [DataMember] public virtual List<Mitglieder> Mitglieder { get; set; }
    [DataMember] public virtual List<PageConfiguration> PageConfiguration { get; set; }
    [DataMember] public virtual List<Positionen> Positionen { get; set; }
    [DataMember] public virtual List<Produktgruppen> Produktgruppens { get; set; }
    [DataMember] public virtual List<ProfilingVorlagen> ProfilingVorlagen { get; set; }
    [DataMember] public virtual List<Rechnungen> Rechnungen { get; set; }
    [DataMember] public virtual List<Rechnungskonfig> Rechnungskonfig { get; set; }
    [DataMember] public virtual List<RechnungsvorlageGruppen> RechnungsvorlageGruppen { get; set; }
    [DataMember] public virtual List<Referenznummerarten> Referenznummerarten { get; set; }
    [DataMember] public virtual List<Ressourcenarten> Ressourcenarten { get; set; }
    [DataMember] public virtual List<RibbonConfiguration> RibbonConfiguration { get; set; }
    [DataMember] public virtual List<Saisonzeiten> Saisonzeiten { get; set; }
    [DataMember] public virtual List<Schulabschluesse> Schulabschlüsse { get; set; }
    [DataMember] public virtual List<Sendeaufträge> Sendeaufträge { get; set; }
    [DataMember] public virtual List<Sozialanalyseprofile> Sozialanalyseprofile { get; set; }
    [DataMember] public virtual List<Steuerarten> Steuerarten { get; set; }
    [DataMember] public virtual List<Teams> Teams { get; set; }
    [DataMember] public virtual List<Teilnehmer> Teilnehmer { get; set; }
    [DataMember] public virtual List<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung { get; set; }
    [DataMember] public virtual List<Telefonjournal> TelefonjournalMandant { get; set; }
    [DataMember] public virtual List<TnListenProfile> TnListenProfile { get; set; }
    [DataMember] public virtual List<UnterrichteKategorien> UnterrichteKategorien { get; set; }
    [DataMember] public virtual List<Verbleibsgruende> Verbleibsgründe { get; set; }
    [DataMember] public virtual List<Vertragsarten> Vertragsarten { get; set; }
    [DataMember] public virtual List<VitaCheckVorlagen> VitaCheckVorlagen { get; set; }
    [DataMember] public virtual List<VorgängeKontaktarten> VorgängeKontaktarten { get; set; }
    [DataMember] public virtual List<VorgängeStatus> VorgängeStatus { get; set; }
    [DataMember] public virtual List<Wirtschaftsjahre> Wirtschaftsjahre { get; set; }
    [DataMember] public virtual List<Zeiterfassungsarten> Zeiterfassungsarten { get; set; }
    [DataMember] public virtual List<ZeugnisseVorlagen> Zeugnisvorlagen { get; set; }
    /// <summary>
    /// Zustaendigkeiten holds the concrete Zustaendigkeiten type, while
    /// Institutionen.TeilnehmerZustaendigkeiten holds ZustaendigkeitenBase.
    /// </summary>
    [DataMember] public virtual List<Zustaendigkeiten> Zustaendigkeiten { get; set; }
    #endregion

    /// <summary>The correspondence address (KA) among the client's addresses; null when none is marked.</summary>
    [NotMapped] public FirmenAdressen KA => Adressen?.FirstOrDefault(x => x.IstKorrespondenzanschrift);
  }
}
