using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse Teilnehmerfilter
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class Teilnehmerfilter : FilterCategoriesBase
  {

    #region Konstruktoren

    /// <summary>
    /// All lists start empty. This type declares no scalar data of its own beyond
    /// FilterCategoriesBase.
    /// </summary>
    public Teilnehmerfilter()
    {
      // Holds the TeilnehmerfilterReg link rows, not the persons themselves. Each row's Kategorie
      // points back here.
      Teilnehmer = new List<TeilnehmerfilterReg>();
      Filterzuordnung = new List<TeilnehmerFilterzuordnung>();
      Zuständigkeiten = new List<TeilnehmerfilterZuständigkeiten>();
      // Two zuständigkeit lists of different types, kept separately.
      ZustaendigkeitenBase = new List<ZustaendigkeitenBase>();
      Beiträge = new List<Beiträge>();
      // Created empty like the other lists, so access rights can be added directly.
      AccessRights = new List<AccessRights>();
    }

    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Registrierungen" zu Teilnahmeverlauf
    /// </summary>
    [DataMember] public virtual List<TeilnehmerfilterReg> Teilnehmer { get; set; }
    /// <summary>
    /// Beziehung "TeilnehmerfilterReg" zu TeilnehmerFilterzuordnung
    /// </summary>
    [DataMember] public virtual List<TeilnehmerFilterzuordnung> Filterzuordnung { get; set; }
    /// <summary>
    /// Beziehung "Teilnehmerkategorie" zu TeilnehmerfilterZuständigkeiten
    /// </summary>
    [DataMember] public virtual List<TeilnehmerfilterZuständigkeiten> Zuständigkeiten { get; set; }
    /// <summary>
    /// Beziehung "Kategorie" zu ZustaendigkeitenBase
    /// </summary>
    [DataMember] public virtual List<ZustaendigkeitenBase> ZustaendigkeitenBase { get; set; }
    /// <summary>
    /// Beziehung "Teilnehmerfilterkategorie" zu Beiträge
    /// </summary>
    [DataMember] public virtual List<Beiträge> Beiträge { get; set; }
    /// <summary>
    /// Beziehung "RecSource" zu AccessRights
    /// </summary>
    [DataMember] public virtual List<AccessRights> AccessRights { get; set; }
    #endregion
  }
}
