/*
 * Gathers one participant's school and course data: language skills, years of schooling, ISCED
 * level and a long set of BAMF test, registration and procedure fields. It links to the person, to
 * two carrier companies for first and repeat procedures, and to an external test provider.
 * Academic, vocational and general school records hang below it in three lists of SchuldatenBase
 * subclasses. Each of those records points back through SchuldatenTeilnehmerID and its Schuldaten
 * navigation.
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
  /// Schuldaten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Schuldaten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Schuldaten()
    {
      // All three lists start empty so a new record can take children at once.
      // DataContractSerializer skips constructors, so a deserialized instance has only the lists
      // the data carried.
      this.Akademisch = new List<SchuldatenAkademisch>();
      this.Beruflich = new List<SchuldatenBeruflich>();
      this.Allgemein = new List<SchuldatenAllgemein>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// The child rows' SchuldatenTeilnehmerID is named to match this value.
    /// </summary>
    [DataMember] public int TeilnehmerID { get; set; }
    [DataMember] public string AngabeEinschränkung { get; set; }
    [DataMember] public bool? AngabeKibe { get; set; }
    [DataMember] public double? AnzahlSchuljahre { get; set; }
    [DataMember] public DateTime? BamfAnmeldedatum { get; set; }
    [DataMember] public DateTime? BamfAnmeldedatumWdh { get; set; }
    /// <summary>
    /// Some BAMF flags are plain bools and others are bool?. Only the nullable ones can record "not
    /// stated"; an unset plain flag reads as false.
    /// </summary>
    [DataMember] public bool BamfAntragKostenbefreiung { get; set; }
    [DataMember] public bool BamfEinstufungstestZentralisiert { get; set; }
    [DataMember] public bool? BamfEntgeltUnterhalbGrenze { get; set; }
    [DataMember] public decimal? BamfFahrkostenVorleistung { get; set; }
    [DataMember] public int? BamfKursabschnitt { get; set; }
    [DataMember] public int? BamfKursart { get; set; }
    [DataMember] public bool BamfTestExtern { get; set; }
    [DataMember] public int? BamfTestExternID { get; set; }
    [DataMember] public int? BamfTestStatus { get; set; }
    [DataMember] public bool BamfTestVerzicht { get; set; }
    [DataMember] public DateTime? BamfTestdatum { get; set; }
    [DataMember] public DateTime? BamfTestdatumOkurs { get; set; }
    [DataMember] public bool? BamfTestdatumOkursIstExtern { get; set; }
    [DataMember] public DateTime? BamfTestdatumSprachkurs { get; set; }
    [DataMember] public bool? BamfTestdatumSprachkursIstExtern { get; set; }
    /// <summary>
    /// These ids pair by name with TrägerErstverfahren and TrägerWiederholerverfahren, and
    /// BamfTestExternID pairs with BamfTestTräger. All three are nullable, so each link is
    /// optional.
    /// </summary>
    [DataMember] public int? BamfTrägerErstverfahrenID { get; set; }
    [DataMember] public int? BamfTrägerWiederholerverfahrenID { get; set; }
    [DataMember] public int BamfVerfahren { get; set; }
    [DataMember] public int? BamfZulassungsstatus { get; set; }
    [DataMember] public bool DeutschFremdsprache { get; set; }
    /// <summary>
    /// IscedLevel and Sprachkundigkeit hold at most two characters and SprachkundigkeitExt holds
    /// five, so longer codes fail StringLength validation.
    /// </summary>
    [DataMember, StringLength(2)] public string IscedLevel { get; set; }
    [DataMember] public int? KbTyp { get; set; }
    [DataMember, StringLength(100)] public string Muttersprache { get; set; }
    [DataMember] public bool? Niederschwellig { get; set; }
    [DataMember] public int? Schreibkundigkeit { get; set; }
    [DataMember] public int? Schulpflicht { get; set; }
    [DataMember, StringLength(2)] public string Sprachkundigkeit { get; set; }
    [DataMember, StringLength(5)] public string SprachkundigkeitExt { get; set; }
    [DataMember] public int? TnTyp { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<SchuldatenAkademisch> Akademisch { get; set; }
    [DataMember] public virtual List<SchuldatenBeruflich> Beruflich { get; set; }
    [DataMember, Browsable(false)] public virtual Kontakte BamfTestTräger { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase TrägerErstverfahren { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase TrägerWiederholerverfahren { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember] public virtual List<SchuldatenAllgemein> Allgemein { get; set; }
    #endregion
  }
}
