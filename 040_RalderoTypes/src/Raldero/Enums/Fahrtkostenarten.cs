/*
 * Travel cost kinds. Each of the first nine members carries Display names, a Description, an
 * EnumIcon name and a FahrtkostenBerechnung attribute. That attribute supplies labels and units
 * for up to two quantity inputs, plus the flags IsKMkosten and IsPauschale and an optional
 * DateMask. Kraftfahrzeug 0 through Unfallkosten 7 take implicit values, Sonstiges is 99, and
 * members 100 to 112 carry no attributes.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum Fahrtkostenarten
    {
        /// <summary>
        /// Kraftfahrzeug and Fahrrad are the only members with IsKMkosten set, and both use the
        /// same labels with the units Tage and km.
        /// </summary>
        [Display(Name = "Kraftfahrzeug", ShortName = "Kfz")]
        [Description("Kraftfahrzeug")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "Tage", AnzahlBez2 = "Strecke:", Einheit2 = "km", IsKMkosten = true)]
        [EnumIcon("vehicle-car-small")]
        Kraftfahrzeug = 0,

        [Display(Name = "Öffentliche Verkehrsmittel", ShortName = "ÖPNV")]
        [Description("Öffentliche Verkehrsmittel")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "Fahrkarte(n)")]
        [EnumIcon("vehicle-bus")]
        ÖffentlicheVerkehrsmittel,

        [Display(Name = "Fahrrad", ShortName = "Rad")]
        [Description("Fahrrad")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "Tage", AnzahlBez2 = "Strecke:", Einheit2 = "km", IsKMkosten = true)]
        [EnumIcon("vehicle-bicycle")]
        Fahrrad,

        /// <summary>
        /// IsPauschale is set only on Taxi, Ambulanz and Unfallkosten. Taxi alone pairs it with a
        /// second quantity in km.
        /// </summary>
        [Display(Name = "Taxi/Mietwagen", ShortName = "Taxi/Mietwagen")]
        [Description("Taxi/Mietwagen")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "x", AnzahlBez2 = "Strecke:", Einheit2 = "km", IsPauschale = true)]
        [EnumIcon("vehicle-taxi")]
        Taxi,

        /// <summary>
        /// The Display name and the Description differ here. UI reading Description shows
        /// Krankenwagen, while Display-based UI shows Krankenwagentransport.
        /// </summary>
        [Display(Name = "Krankenwagentransport", ShortName = "Ambulanz")]
        [Description("Krankenwagen")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", IsPauschale = true, DateMask = "g")]
        [EnumIcon("ambulance")]
        Ambulanz,

        [Display(Name = "Gepäckbeförderung", ShortName = "Gepäck")]
        [Description("Gepäckbeförderung")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "x")]
        [EnumIcon("luggage-1")]
        Gepäck,
        
        /// <summary>
        /// DateMask "g" appears only here and on Ambulanz.
        /// </summary>
        [Display(Name = "Straßenbenutzungs-/Parkgebühren", ShortName = "Straßenbenutzungsgebühr")]
        [Description("Straßenbenutzungs-/Parkgebühren")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "x", DateMask = "g")]
        [EnumIcon("road")]
        MautParken,
        
        [Display(Name = "Unfallkosten", ShortName = "Unfallkosten")]
        [Description("Unfallkosten")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", IsPauschale = true)]
        [EnumIcon("traffic-cone-filled")]
        Unfallkosten,

        /// <summary>
        /// 99 sits apart from the 0 to 7 block, leaving room to add new kinds before it without
        /// renumbering.
        /// </summary>
        [Display(Name = "Sonstiges", ShortName = "Sonstiges")]
        [Description("Sonstiges")]
        [FahrtkostenBerechnung(AnzahlBez1 = "Anzahl:", Einheit1 = "x")]
        [EnumIcon("cost")]
        Sonstiges = 99,
        Charterflug = 100,
        Flugzeug = 101,
        Fuß = 102,
        KFZ = 103,
        KFZ_kWh = 104,
        Kraftrad = 105,
        Linienflug = 106,
        Mitfahrt = 107,
        ÖPNP = 108,
        Parkkosten = 109,
        Rad = 110,
        Sonstige = 111,
        Verpflegung = 112
    }
}
