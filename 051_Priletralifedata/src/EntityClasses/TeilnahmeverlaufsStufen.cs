/*
 * Holds one stage of a participation: the row points to its Teilnahmeverlauf by TeilnahmeverlaufID
 * and may also point to an order stage, a location and a previous stage, and it carries planned
 * and real periods, a status, flags and a free-form Eigenschaften string. The participation lists
 * its stages in Qualifizierungsstufen. Because the data contract keeps object references, the
 * cycle between a stage and its participation can be serialized. The import name "Abschnitte"
 * falls under the same "Teilnahmen" category that Teilnahmeverlauf uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.ValueTypeClasses;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse OffertstufenRegistrierung
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class TeilnahmeverlaufsStufen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
  {

    #region Konstruktoren

    public TeilnahmeverlaufsStufen()
    {
      // Only the results list starts empty here, so a new stage can take results without a null
      // check; the reference navigations stay null until they are set or loaded.
      Massnahmeergebnisse = new List<Massnahmeergebnisse>();
    }

    [NotMapped] public string ImportName => "Abschnitte";
    [NotMapped] public string ImportCategory => "Teilnahmen";

    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] [Key] public int ID { get; set; }
    /// <summary>
    /// This ID is not nullable, so each stage must belong to a participation; Registrierung is the
    /// matching object reference.
    /// </summary>
    [DataMember] public int TeilnahmeverlaufID { get; set; }

    [DataMember] public int? AuftraegeStufenID { get; set; }

    [DataMember] public string GrundKeineStufe { get; set; }
    [DataMember] public bool IstAktuell { get; set; }
    [DataMember] public ZeitraumType GeplanterZeitraum { get; set; }
    [DataMember] public ZeitraumType RealerZeitraum { get; set; }
    [DataMember] public string Bemerkungen { get; set; }

    /// <summary>
    /// No navigation property goes with this ID in this class, so the previous stage can only be
    /// found by looking up this number.
    /// </summary>
    [DataMember] public int? VorherigeStufeID { get; set; }


    [DataMember] public TechDatenType TechDaten { get; set; }


    [DataMember] public int? StandortID { get; set; }

    [DataMember] public bool IstExtern { get; set; }


    [DataMember] public int Status { get; set; }

    [DataMember] public bool Anrechenbar { get; set; }



    /// <summary>
    /// The string is kept as it is; unlike Teilnahmeverlauf, this class implements only the
    /// non-generic ISupportsEnhancedProperties and keeps no parsed cache.
    /// </summary>
    [DataMember] public string Eigenschaften { get; set; }

    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Offertstufe" zu OffertstufenTemplates
    /// </summary>
    [DataMember, Browsable(false)] public virtual AuftraegeStufen Auftragsstufe { get; set; }
    /// <summary>
    /// Pairs with the nullable StandortID, so a stage without a location leaves this null.
    /// </summary>
    [DataMember, Browsable(false)] public virtual FirmenAdressen Standort { get; set; }
    /// <summary>
    /// Beziehung "Offertstufen" zu Teilnahmeverlauf
    /// </summary>
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Registrierung { get; set; }
    /// <summary>
    /// Beziehung "EreignisID" zu Massnahmeergebnisse
    /// </summary>
    [DataMember] public virtual List<Massnahmeergebnisse> Massnahmeergebnisse { get; set; }
    #endregion
  }
}
