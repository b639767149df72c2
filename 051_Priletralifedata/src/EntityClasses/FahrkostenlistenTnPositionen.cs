/*
 * Single cost position of a FahrkostenlistenTn row: a dated item with a kind, transport,
 * calculation mode, quantities and prices. For trips it also holds an origin and a destination,
 * each given both as loose address fields and as an optional AdressenBase reference, plus route
 * data. Reihenfolge orders the positions within the parent, and KalenderEintragID is a plain int
 * with no navigation property.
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
  /// FahrkostenlistenTnPositionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FahrkostenlistenTnPositionen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public FahrkostenlistenTnPositionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Quantity, unit price and total are nullable and independent; nothing in this class derives
    /// Gesamtpreis from Anzahl times Einzelpreis.
    /// </summary>
    [DataMember] public decimal? Anzahl { get; set; }
    [DataMember] public int Art { get; set; }
    [DataMember] public int Beförderungsmittel { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int Berechnungsart { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public DateTime Datum { get; set; }
    /// <summary>
    /// The Destination fields mirror the Origin fields below one for one; country and state are int
    /// codes, while the rest are free text.
    /// </summary>
    [DataMember] public string DestinationAddressLine1 { get; set; }
    [DataMember] public string DestinationAddressLine2 { get; set; }
    [DataMember] public int DestinationCountry { get; set; }
    [DataMember] public string DestinationLocality { get; set; }
    [DataMember] public string DestinationPostalCode { get; set; }
    [DataMember] public string DestinationRegion { get; set; }
    [DataMember] public int DestinationState { get; set; }
    [DataMember] public string DestinationStreet { get; set; }
    [DataMember] public string DestinationStreetNumber { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public decimal? Einzelpreis { get; set; }
    [DataMember] public int FahrkostenlistenTnID { get; set; }
    /// <summary>
    /// Flags is a plain int with no enum type in this class.
    /// </summary>
    [DataMember] public int Flags { get; set; }
    [DataMember] public decimal? Gesamtpreis { get; set; }
    /// <summary>
    /// Marks a round trip; this class does not double any distance or price for it.
    /// </summary>
    [DataMember] public bool HinRueckfahrt { get; set; }
    [DataMember] public int KalenderEintragID { get; set; }
    [DataMember] public string Notizen { get; set; }
    [DataMember] public string OriginAddressLine1 { get; set; }
    [DataMember] public string OriginAddressLine2 { get; set; }
    [DataMember] public int OriginCountry { get; set; }
    [DataMember] public string OriginLocality { get; set; }
    [DataMember] public string OriginPostalCode { get; set; }
    [DataMember] public string OriginRegion { get; set; }
    [DataMember] public int OriginState { get; set; }
    [DataMember] public string OriginStreet { get; set; }
    [DataMember] public string OriginStreetNumber { get; set; }
    [DataMember] public decimal? Preis1 { get; set; }
    [DataMember] public decimal? Preis2 { get; set; }
    [DataMember] public decimal? Preis3 { get; set; }
    /// <summary>
    /// Position order within the parent list; nothing here keeps the values unique or gap-free.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    [DataMember] public string Route { get; set; }
    /// <summary>
    /// A nullable route distance, kept apart from the Route text above and the mode and
    /// optimisation settings below.
    /// </summary>
    [DataMember] public decimal? RouteEntfernung { get; set; }
    [DataMember] public int RouteModus { get; set; }
    [DataMember] public bool RouteOptimierung { get; set; }
    /// <summary>
    /// Optional links to stored addresses; when they are null, only the loose Origin and
    /// Destination fields describe the trip ends.
    /// </summary>
    [DataMember] public int? StartAdresseID { get; set; }
    /// <summary>
    /// The two Frei flags without a prefix go with the origin, and the two Ziel-prefixed ones go
    /// with the destination.
    /// </summary>
    [DataMember] public bool StrassennameFrei { get; set; }
    [DataMember] public bool StrassennummerFrei { get; set; }
    [DataMember] public decimal? Zahl1 { get; set; }
    [DataMember] public decimal? Zahl2 { get; set; }
    [DataMember] public decimal? Zahl3 { get; set; }
    [DataMember] public int? ZielAdresseID { get; set; }
    [DataMember] public bool ZielStrassennameFrei { get; set; }
    [DataMember] public bool ZielStrassennummerFrei { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual FahrkostenlistenTn FahrkostenlistenTn { get; set; }
    /// <summary>
    /// Both address navigations share the type AdressenBase, so only StartAdresseID and
    /// ZielAdresseID tell them apart.
    /// </summary>
    [DataMember, Browsable(false)] public virtual AdressenBase StartAdresse { get; set; }
    [DataMember, Browsable(false)] public virtual AdressenBase ZielAdresse { get; set; }
    #endregion
  }
}
