/*
 * Serializable definition of a configurable field: its label, internal name, data type, sort
 * positions, grouping, visibility, default value and a set of flags marking which kinds of records
 * it applies to. Values entered for the field live in separate link entities, one list per record
 * kind, and each of those entities points back here through its Filterfeld member.
 * FilterfelderGruppen rows also tie the field to FilterCategoriesBase categories. The client
 * reference is optional through a nullable MandantID.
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
  /// Filterfelder
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Filterfelder : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Creates all twelve collections empty so callers can add entries without null checks; a new
    /// collection property needs its own line here, and instances built by DataContractSerializer
    /// bypass this constructor entirely.
    /// </summary>
    public Filterfelder()
    {
      this.FilterfelderAdressen = new List<FilterfelderAdressen>();
      this.FilterfelderAufträge = new List<FilterfelderAufträge>();
      this.Eintraege = new List<FilterfelderEintraege>();
      this.FilterfelderGruppen = new List<FilterfelderGruppen>();
      this.FilterfelderKontakte = new List<FilterfelderKontakte>();
      this.FilterfelderMitgliedschaften = new List<FilterfelderMitgliedschaften>();
      this.Ressourcenarten = new List<FilterfelderRessourcenarten>();
      this.TnEintraege = new List<FilterfelderTn>();
      this.FilterfelderKurse = new List<FilterfelderUnterrichte>();
      this.Vertragsmerkmale = new List<FilterfelderVerträge>();
      this.FilterfelderVorgängeArbeitsschritte = new List<FilterfelderVorgängeArbeitsschritte>();
      this.FilterfelderVorgänge = new List<FilterfelderVorgänge>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public int Datentyp { get; set; }
    /// <summary>
    /// Nullable, so it has three states: true, false and not set.
    /// </summary>
    [DataMember] public bool? DatentypIsLink { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Feldname and Kurzname are limited to 50 characters, Bezeichnung and Gruppierung to 200.
    /// </summary>
    [DataMember, StringLength(50)] public string Feldname { get; set; }
    /// <summary>
    /// Feldsortierung and Gruppensortierung are independent integers; nothing here ties a field's
    /// position to its group's position.
    /// </summary>
    [DataMember] public int Feldsortierung { get; set; }
    [DataMember] public bool FreieEingabe { get; set; }
    [DataMember] public int Gruppensortierung { get; set; }
    [DataMember, StringLength(200)] public string Gruppierung { get; set; }
    [DataMember] public bool InFilterSichtbar { get; set; }
    [DataMember] public bool InListenSichtbar { get; set; }
    [DataMember] public string InterneBemerkungen { get; set; }
    /// <summary>
    /// These flags are independent booleans, so one field can be marked for several record kinds at
    /// once, or for none.
    /// </summary>
    [DataMember] public bool IstAnsprechpartnerfilter { get; set; }
    [DataMember] public bool IstAuftragsfilter { get; set; }
    [DataMember] public bool IstFallfilter { get; set; }
    [DataMember] public bool IstFirmenAdressfilter { get; set; }
    [DataMember] public bool IstGruppenfilter { get; set; }
    [DataMember] public bool IstKontaktefilter { get; set; }
    [DataMember] public bool IstMitarbeiterfilter { get; set; }
    [DataMember] public bool IstMitgliederfilter { get; set; }
    [DataMember] public bool IstMitgliedschaftsfilter { get; set; }
    [DataMember] public bool IstPersonenAdressfilter { get; set; }
    [DataMember] public bool IstPersonenfilter { get; set; }
    [DataMember] public bool IstRessourcenartFilter { get; set; }
    [DataMember] public bool IstTeilnehmerfilter { get; set; }
    [DataMember] public bool IstUnterrichtsfilter { get; set; }
    [DataMember] public bool IstVerträgefilter { get; set; }
    [DataMember] public bool IstVorgängeArbeitsschrittefilter { get; set; }
    [DataMember] public bool IstVorgängefilter { get; set; }
    [DataMember, StringLength(50)] public string Kurzname { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public string Nutzungshinweis { get; set; }
    /// <summary>
    /// Stored as text whatever the Datentyp value is.
    /// </summary>
    [DataMember] public string Standardwert { get; set; }
    [DataMember] public int Typ { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FilterfelderAdressen> FilterfelderAdressen { get; set; }
    [DataMember] public virtual List<FilterfelderAufträge> FilterfelderAufträge { get; set; }
    /// <summary>
    /// Several list names differ from their element types: Eintraege holds FilterfelderEintraege,
    /// Ressourcenarten holds FilterfelderRessourcenarten, TnEintraege holds FilterfelderTn,
    /// FilterfelderKurse holds FilterfelderUnterrichte and Vertragsmerkmale holds
    /// FilterfelderVerträge.
    /// </summary>
    [DataMember] public virtual List<FilterfelderEintraege> Eintraege { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    /// <summary>
    /// The same FilterfelderGruppen type also fills FilterCategoriesBase.FilterfelderGruppen, so
    /// these rows pair fields and categories many-to-many.
    /// </summary>
    [DataMember] public virtual List<FilterfelderGruppen> FilterfelderGruppen { get; set; }
    [DataMember] public virtual List<FilterfelderKontakte> FilterfelderKontakte { get; set; }
    [DataMember] public virtual List<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften { get; set; }
    [DataMember] public virtual List<FilterfelderRessourcenarten> Ressourcenarten { get; set; }
    [DataMember] public virtual List<FilterfelderTn> TnEintraege { get; set; }
    [DataMember] public virtual List<FilterfelderUnterrichte> FilterfelderKurse { get; set; }
    [DataMember] public virtual List<FilterfelderVerträge> Vertragsmerkmale { get; set; }
    [DataMember] public virtual List<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte { get; set; }
    [DataMember] public virtual List<FilterfelderVorgänge> FilterfelderVorgänge { get; set; }
    #endregion
  }
}
