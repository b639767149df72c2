/*
 * Shared base for company-like parties, holding identity, display name, remarks and classification
 * enums. It also carries a wide set of lists that link the company to addresses, bank details,
 * bookings, memberships, resources, invoices, school data, contracts and more. Institutionen and
 * Mandanten derive from it, and C# runs this constructor before theirs, so every list declared
 * here already exists when the derived lists are created. Several lists share an element type but
 * are kept apart, so the list an item goes into decides which relationship it takes.
 * Referenznummern is also exposed through ISupportReferenceNumbers.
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

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// FirmenBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FirmenBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportReferenceNumbers
  {
    #region Konstruktoren

    public FirmenBase()
    {
      // Each collection is created here even when it is never used, so a newly built company has
      // no null lists. A deserialized instance skips this constructor, so code handling such
      // instances should still guard against null.
      this.TelefonIndexFirma = new List<AdressenTelefonIndex>();
      this.Arbeitszeiten = new List<Arbeitszeiten>();
      this.AufträgeLeistungsfaktoren = new List<AufträgeLeistungsfaktoren>();
      this.Bankverbindungen = new List<Bankverbindungen>();
      this.Mitgliedsbeiträge = new List<Mitgliedsbeiträge>();
      // FirmenBeziehungen1 and FirmenBeziehungen2 both hold Beziehungen but are separate lists,
      // one for each link from Beziehungen to this company. An item in one does not appear in the
      // other.
      this.FirmenBeziehungen1 = new List<Beziehungen>();
      this.FirmenBeziehungen2 = new List<Beziehungen>();
      this.Buchungen = new List<Buchungen>();
      this.Abteilungen = new List<FirmenAbteilungen>();
      this.Adressen = new List<FirmenAdressen>();
      this.Gesprächsnotizen = new List<KontakteGesprächsnotizen>();
      // Debitor and Kontingente are two separate lists of Kontingente, each for a different
      // relationship to the company.
      this.Debitor = new List<Kontingente>();
      this.Kontingente = new List<Kontingente>();
      this.MaßnahmeergebnisseWeitereEntwicklung = new List<MaßnahmeergebnisseWeitereEntwicklung>();
      // There are three separate Mitgliedschaften lists, one for each way a membership refers to
      // this company. Putting an item into the wrong list ties it through the wrong relationship.
      this.MitgliedschaftenKostenträgerFirma = new List<Mitgliedschaften>();
      this.MitgliedschaftenMandanten = new List<Mitgliedschaften>();
      this.Mitgliedschaften = new List<Mitgliedschaften>();
      this.Firmenrechnungen = new List<Rechnungen>();
      this.Referenznummern = new List<Referenznummern>();
      this.RegisteredCodes = new List<RegisteredCodes>();
      // DebitorRessourcen and Ressourcen likewise hold the same type through different
      // relationships.
      this.DebitorRessourcen = new List<Ressourcen>();
      this.Ressourcen = new List<Ressourcen>();
      this.SchuldatenBamfErstverfahren = new List<Schuldaten>();
      this.SchuldatenBamfWiederholerverfahren = new List<Schuldaten>();
      this.Teilnahmeverlauf = new List<Teilnahmeverlauf>();
      this.Telefonjournal = new List<Telefonjournal>();
      this.UserCodes = new List<UserCodes>();
      this.Vereinsdaten = new List<Vereinsdaten>();
      this.Vorgänge = new List<Vorgänge>();
      this.Verträge = new List<Verträge>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// StringLength validation rejects values longer than 500 characters.
    /// </summary>
    [DataMember, StringLength(500)] public string Anzeigename { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// The enums are nullable, so null means no value is recorded, which is distinct from any enum
    /// member.
    /// </summary>
    [DataMember] public BildungOrganisationsform? BildungOrganisationsform { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public Gesellschaftsform? Gesellschaftsform { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AdressenTelefonIndex> TelefonIndexFirma { get; set; }
    [DataMember] public virtual List<Arbeitszeiten> Arbeitszeiten { get; set; }
    [DataMember] public virtual List<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren { get; set; }
    [DataMember] public virtual List<Bankverbindungen> Bankverbindungen { get; set; }
    [DataMember] public virtual List<Mitgliedsbeiträge> Mitgliedsbeiträge { get; set; }
    [DataMember] public virtual List<Beziehungen> FirmenBeziehungen1 { get; set; }
    [DataMember] public virtual List<Beziehungen> FirmenBeziehungen2 { get; set; }
    [DataMember] public virtual List<Buchungen> Buchungen { get; set; }
    [DataMember] public virtual List<FirmenAbteilungen> Abteilungen { get; set; }
    [DataMember] public virtual List<FirmenAdressen> Adressen { get; set; }
    /// <summary>
    /// Browsable(false) hides this from property grids. FirmenAdressen declares its own Firmenname
    /// and Name, so an address's values are stored apart from the company's.
    /// </summary>
    [DataMember, Browsable(false)] public virtual FirmennameType Firmenname { get; set; }
    [DataMember] public virtual List<KontakteGesprächsnotizen> Gesprächsnotizen { get; set; }
    [DataMember] public virtual List<Kontingente> Debitor { get; set; }
    [DataMember] public virtual List<Kontingente> Kontingente { get; set; }
    [DataMember] public virtual List<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung { get; set; }
    [DataMember] public virtual List<Mitgliedschaften> MitgliedschaftenKostenträgerFirma { get; set; }
    [DataMember] public virtual List<Mitgliedschaften> MitgliedschaftenMandanten { get; set; }
    [DataMember] public virtual List<Mitgliedschaften> Mitgliedschaften { get; set; }
    [DataMember, Browsable(false)] public virtual NameType Name { get; set; }
    /// <summary>
    /// Firmenrechnungen is the company-wide invoice list. It is separate from the Rechnungen list
    /// on each FirmenAdressen.
    /// </summary>
    [DataMember] public virtual List<Rechnungen> Firmenrechnungen { get; set; }
    [DataMember] public virtual List<Referenznummern> Referenznummern { get; set; }
    /// <summary>
    /// This explicit implementation reads Referenznummern on every call, so it returns the same
    /// list object, or null, and not a copy. It can only be reached through an
    /// ISupportReferenceNumbers reference, and NotMapped keeps it out of the persisted mapping.
    /// </summary>
    [NotMapped] List<Referenznummern> ISupportReferenceNumbers.Numbers => this.Referenznummern;
    [DataMember] public virtual List<RegisteredCodes> RegisteredCodes { get; set; }
    [DataMember] public virtual List<Ressourcen> DebitorRessourcen { get; set; }
    [DataMember] public virtual List<Ressourcen> Ressourcen { get; set; }
    [DataMember] public virtual List<Schuldaten> SchuldatenBamfErstverfahren { get; set; }
    [DataMember] public virtual List<Schuldaten> SchuldatenBamfWiederholerverfahren { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    [DataMember] public virtual List<Teilnahmeverlauf> Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<Telefonjournal> Telefonjournal { get; set; }
    [DataMember] public virtual List<UserCodes> UserCodes { get; set; }
    [DataMember] public virtual List<Vereinsdaten> Vereinsdaten { get; set; }
    [DataMember] public virtual List<Vorgänge> Vorgänge { get; set; }
    [DataMember] public virtual List<Verträge> Verträge { get; set; }
    #endregion
  }
}
