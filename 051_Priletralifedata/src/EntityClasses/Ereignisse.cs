/*
 * Event record for a Mandanten row. It stores the event kind, date, status, transfer time, file
 * names and customer and measure details. It links to a Dokumente row, attachments, forms, and
 * billing and assessment rows. EnhancedProps turns the Eigenschaften string into a typed
 * EreignisseEnhancedProperties object, caches the result and rebuilds it only when the string's
 * hash changes.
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
  /// Ereignisse
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Ereignisse : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<EreignisseEnhancedProperties>
  {
    #region Konstruktoren

    public Ereignisse()
    {
      // Every collection starts empty, so related rows can be added directly. The two pairs of
      // lists with the same element type are separate relationships.
      this.AghAbrechnungenEreignisse = new List<AghAbrechnungenEreignisse>();
      this.AsaAbrechnungenTnAntwort = new List<AsaAbrechnungenTn>();
      this.AsaAbrechnungenTnAufforderung = new List<AsaAbrechnungenTn>();
      this.BeurteilungenAntwort = new List<Beurteilungen>();
      this.Beurteilung = new List<Beurteilungen>();
      this.Anlagen = new List<EreignisseAnlagen>();
      this.Formulare = new List<Formulare>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// A Guid identifier; this class puts no [Key] attribute on it.
    /// </summary>
    [DataMember] public Guid EreignisID { get; set; }
    [DataMember, StringLength(10)] public string Benutzer { get; set; }
    [DataMember] public Guid? BezugID { get; set; }
    [DataMember, StringLength(100)] public string DateinameQuit { get; set; }
    [DataMember, StringLength(100)] public string DateinameXml { get; set; }
    [DataMember, StringLength(100)] public string DateinameZip { get; set; }
    [DataMember] public int DokumentID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(10)] public string EmawVersion { get; set; }
    [DataMember, StringLength(64)] public string EreignisArt { get; set; }
    [DataMember] public DateTime EreignisDatum { get; set; }
    [DataMember, StringLength(500)] public string FehlerBA { get; set; }
    [DataMember, StringLength(36)] public string KundeCosachID { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember, StringLength(50)] public string MassnahmeNr { get; set; }
    [DataMember, StringLength(73)] public string MaßnahmeIdAndTnIdCalculated { get; set; }
    [DataMember, StringLength(200)] public string Namenszusatz { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember, StringLength(200)] public string TraegerBezeichnung { get; set; }
    [DataMember, StringLength(50)] public string TraegerNr { get; set; }
    [DataMember] public DateTime Uebertragungszeit { get; set; }
    [DataMember] public KundeTyp Kunde { get; set; }
    [DataMember] public MassnahmeTyp Maßnahme { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// Hash of Eigenschaften at the last parse. It starts at 0, so a first read with a null string
    /// (hash -1) always parses; it is not a DataMember and so is not serialized.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    /// <summary>
    /// The last parsed result. Like the hash above, it is not a DataMember, so it is not part of
    /// the serialized contract.
    /// </summary>
    [NotMapped] EreignisseEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public EreignisseEnhancedProperties EnhancedProps
    {
      get
      {
        // A null Eigenschaften maps to -1. Example: the first read with null finds 0 != -1, so it
        // parses and stores -1; a second read finds -1 == -1 and returns the cached object. A new
        // string with a different hash causes a reparse on the next read.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<EreignisseEnhancedProperties>(this);
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        // Returns the shared cached instance; this getter does not write changes back into
        // Eigenschaften.
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AghAbrechnungenEreignisse> AghAbrechnungenEreignisse { get; set; }
    [DataMember] public virtual List<AsaAbrechnungenTn> AsaAbrechnungenTnAntwort { get; set; }
    [DataMember] public virtual List<AsaAbrechnungenTn> AsaAbrechnungenTnAufforderung { get; set; }
    [DataMember] public virtual List<Beurteilungen> BeurteilungenAntwort { get; set; }
    [DataMember] public virtual List<Beurteilungen> Beurteilung { get; set; }
    [DataMember] public virtual List<EreignisseAnlagen> Anlagen { get; set; }
    [DataMember, Browsable(false)] public virtual Dokumente Dokument { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<Formulare> Formulare { get; set; }
    #endregion
  }
}
