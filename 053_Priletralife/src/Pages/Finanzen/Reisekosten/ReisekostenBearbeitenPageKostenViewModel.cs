/*
 * Backs one editable line of a travel expense list. It wraps a FahrkostenlistenTnPositionen entry
 * and derives up to four quantities and a unit price from several inputs: the cost type, the
 * chosen means of transport, the entry's period, and the parent page's free days, absences and
 * rates. Each quantity and the price has a nullable backing field that acts as a manual override.
 * While that field is null, the getter recomputes through CalculateCount or CalculatePrice, and
 * those methods write the result back into the entry, so reading a property can change stored
 * data. Labels, units and masks come either from a FahrtkostenBerechnungAttribute, read by
 * reflection off the Fahrtkostenarten enum field, or from the list's meal billing mode. Edits to
 * the period arrive through a ZeitraumTypeViewModel callback, which makes bindings re-read only
 * the values that are not overridden.
 */
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using Priletra.life.Content.ViewModels;
using Priletra.life.Entities;
using Priletra.life.Infrastructure;
using Raldero.Types;
using Raldero.Enums;
using Raldero.Types.Attributes;
using Ql.Content.ViewModels;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    /// <summary>
    /// Raising Changed for a derived property makes bindings call its getter again, which
    /// recomputes the value and stores it in the entry as long as no override is set.
    /// </summary>
    public class ReisekostenBearbeitenPageKostenViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Owning page view model. CalculateCount, CalculatePrice and the label properties read its
        /// DbEntry.Fahrkostenliste, FreieTage and Fehlzeiten, so it has to be assigned before any
        /// of them runs.
        /// </summary>
        internal ReisekostenBearbeitenPageViewModel Parent;
        /// <summary>
        /// Metadata for the current means of transport, taken from the attribute on the matching
        /// Fahrtkostenarten field. It is null when no transport is set or no attribute was found,
        /// and then the travel cost labels, units and DateMask come back null.
        /// </summary>
        private FahrtkostenBerechnungAttribute Berechnung;
        /// <summary>
        /// Fallback for the second flight quantity when the entry's Zahl1 is null; it starts at 1
        /// and can be changed from outside.
        /// </summary>
        public double Lastkm = 1;

        public ReisekostenBearbeitenPageKostenViewModel()
        {
            // Drops all manual overrides. The notifications make bindings re-read the getters,
            // which then recompute every value and write it into the entry.
            ReCalcCommand = new(Parameter =>
            {
                _Anzahl1 = null;
                _Anzahl2 = null;
                _Anzahl3 = null;
                _Anzahl4 = null;
                _Einzelpreis = null;
                Changed(nameof(Anzahl1));
                Changed(nameof(Anzahl2));
                Changed(nameof(Anzahl3));
                Changed(nameof(Anzahl4));
                Changed(nameof(Einzelpreis));
            }, null);
        }

        /// <summary>
        /// Discards all overrides and recomputes everything, writing each result into the entry.
        /// </summary>
        public void CalculateValues()
        {
            CalculateValues(Initialisation: false);
        }
        /// <summary>
        /// Counts run before the price because the meal price reads Anzahl1 to Anzahl3 through
        /// their getters. With Initialisation false, every computed value lands in the entry, since
        /// all overrides were just cleared. With true, stored values are compared with the computed
        /// ones instead of being replaced.
        /// </summary>
        private void CalculateValues(bool Initialisation)
        {
            _Anzahl1 = null;
            _Anzahl2 = null;
            _Anzahl3 = null;
            _Anzahl4 = null;
            _Einzelpreis = null;

            CalculateCount(1, Initialisation);
            CalculateCount(2, Initialisation);
            CalculateCount(3, Initialisation);
            CalculateCount(4, Initialisation);
            CalculatePrice(1, Initialisation);
        }

        /// <summary>
        /// Parent is set first and Berechnung is resolved before the entry is assigned, because the
        /// initial calculation reads the parent's list and free days and, for flights, the
        /// transport's DateMask.
        /// </summary>
        internal ReisekostenBearbeitenPageKostenViewModel(ReisekostenBearbeitenPageViewModel Parent, FahrkostenlistenTnPositionen DbEntry)
        {
            this.Parent = Parent;

            if (DbEntry != null)
            {
                if (DbEntry.Beförderungsmittel != null)
                {
                    // The enum member is found by its name. A stored number that is no named
                    // member turns into a numeric string, GetField returns null, and Berechnung
                    // stays null.
                    FieldInfo fi = typeof(Fahrtkostenarten).GetField(((Fahrtkostenarten)DbEntry.Beförderungsmittel).ToString());
                    if (fi != null)
                    {
                        Berechnung = (FahrtkostenBerechnungAttribute)Attribute.GetCustomAttribute(fi, typeof(FahrtkostenBerechnungAttribute));
                    }
                }
            }
            this.DbEntry = DbEntry;

            // Initialisation mode leaves a value derived when the stored number equals the
            // computed one, and caches the computed number in the override field when they differ.
            CalculateValues(Initialisation: true);
        }

        [DontShowInReport]
        public ConditionCommand ReCalcCommand { get; set; }

        FahrkostenlistenTnPositionen dbEntry;
        [DontShowInReport]
        public FahrkostenlistenTnPositionen DbEntry
        {
            get => dbEntry;
            // Each assignment builds a new ZeitraumTypeViewModel over the entry's period with
            // OnZeitraumChanged as its callback; no change notification is raised for Zeitraum
            // itself.
            set
            {
                dbEntry = value;
                this.Zeitraum = new ZeitraumTypeViewModel(this.DbEntry.Zeitraum, OnZeitraumChanged);
            }
        }

        public Priletra.life.Content.ViewModels.ZeitraumTypeViewModel Zeitraum { get; set; }

        /// <summary>
        /// Only values without an override are re-announced, so their getters recompute from the
        /// new period while manually entered values stay. Einzelpreis is included because the meal
        /// price depends on the counts.
        /// </summary>
        private void OnZeitraumChanged()
        {
            if (_Anzahl1 == null)
            {
                Changed(nameof(Anzahl1));
                Changed(nameof(AnzahlEinheit1));
            }
            if (_Anzahl2 == null)
            {
                Changed(nameof(Anzahl2));
                Changed(nameof(AnzahlEinheit2));
            }
            if (_Anzahl3 == null)
            {
                Changed(nameof(Anzahl3));
                Changed(nameof(AnzahlEinheit3));
            }
            if (_Anzahl4 == null)
            {
                Changed(nameof(Anzahl4));
                Changed(nameof(AnzahlEinheit4));
            }
            if (_Einzelpreis == null)
            {
                Changed(nameof(Einzelpreis));
            }
        }

        /// <summary>
        /// Cost type of the entry, or 0 when no entry is set. The label, unit and calculation
        /// switches all branch on it.
        /// </summary>
        public Reisekostenarten Art
        {
            get
            {
                if (DbEntry == null)
                {
                    return 0;
                }
                return (Reisekostenarten)DbEntry.Art;
            }
        }

        /// <summary>
        /// Berechnungsart 1 marks a total that was capped by the daily limit; null or any other
        /// value counts as not capped.
        /// </summary>
        public bool IstGekappt
        {
            get
            {
                if (DbEntry.Berechnungsart == null)
                {
                    return false;
                }
                return DbEntry.Berechnungsart == 1;
            }
        }

        /// <summary>
        /// When capped, Preis1 holds the total before capping and Gesamtpreis the capped one; a
        /// missing value reads as 0.
        /// </summary>
        public decimal GesamtpreisUngekappt
        {
            get
            {
                if (IstGekappt)
                {
                    return DbEntry.Preis1 ?? 0;
                }
                return DbEntry.Gesamtpreis ?? 0;
            }
        }

        public decimal Gesamtpreis
        {
            get
            {
                return DbEntry.Gesamtpreis ?? 0;
            }
        }

        [DontShowInReport]
        public string GesamtpreisToolTip
        {
            get
            {
                if (IstGekappt)
                {
                    // "C2" formats the uncapped total as currency with two decimals in the current
                    // culture.
                    return $"Die Kosten von insg. {DbEntry.Preis1.Value.ToString("C2")} wurden aufgrund des Tageslimits gekappt.";
                }
                return null;
            }
        }


        /// <summary>
        /// DateMask is also read by CalculateCount, where "g" removes the extra inclusive day from
        /// the flight day count.
        /// </summary>
        [DontShowInReport]
        public string DateMask
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        // For travel costs the mask comes from the transport's attribute, so it is
                        // null when no attribute is resolved.
                        return Berechnung?.DateMask;
                    case Reisekostenarten.Verpflegungskosten:
                        switch (Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart)
                        {
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1:
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA:
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2:
                                // All three-part meal modes use "g"; the Pauschal mode and every
                                // other cost type use "d".
                                return "g";
                            default:
                                return "d";
                        }
                    default:
                        return "d";
                }
            }
        }

        [DontShowInReport]
        public string EinheitMask
        {
            // One decimal with the first unit as suffix, for example "#,##0.0 Tage" for meal or
            // overnight costs.
            get => "#,##0.0 " + Einheit1;
        }

        /// <summary>
        /// False when no transport attribute is resolved.
        /// </summary>
        [DontShowInReport]
        public bool IsKMkosten => Berechnung?.IsKMkosten ?? false;



        /// <summary>
        /// A blank unit shows "-". Otherwise the getter reads Anzahl1, which recomputes the count
        /// and writes it to the entry when it is not overridden, and formats it with two decimals.
        /// The other three variants behave the same way.
        /// </summary>
        public string AnzahlEinheit1
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Einheit1))
                {
                    return "-";
                }
                return $"{this.Anzahl1.GetValueOrDefault().ToString("F2")} {Einheit1}";
            }
        }

        public string AnzahlEinheit2
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Einheit2))
                {
                    return "-";
                }
                return $"{this.Anzahl2.GetValueOrDefault().ToString("F2")} {Einheit2}";
            }
        }

        public string AnzahlEinheit3
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Einheit3))
                {
                    return "-";
                }
                return $"{this.Anzahl3.GetValueOrDefault().ToString("F2")} {Einheit3}";
            }
        }

        public string AnzahlEinheit4
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Einheit4))
                {
                    return "-";
                }
                return $"{this.Anzahl4.GetValueOrDefault().ToString("F2")} {Einheit4}";
            }
        }

        /// <summary>
        /// Meal labels 1 to 3 name what CalculateCount produces per mode. In mode A these are days
        /// of 24 h, days of at least 14 h and days of at least 8 h. In D1 and D2 they are full
        /// days, arrival or departure days, and days without an overnight stay.
        /// </summary>
        public string AnzahlText1
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.AnzahlBez1;
                    case Reisekostenarten.Verpflegungskosten:
                        if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1 || Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2)
                        {
                            return "Ganztägig:";
                        }
                        else if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA)
                        {
                            return "Anzahl (24h):";
                        }
                        else
                        {
                            return "Anzahl:";
                        }
                    default:
                        return "Anzahl:";
                }
            }
        }

        /// <summary>
        /// Null in the Pauschal meal mode, where CalculateCount gives only the first quantity.
        /// </summary>
        public string AnzahlText2
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.AnzahlBez2;
                    case Reisekostenarten.Verpflegungskosten:
                        if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1 || Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2)
                        {
                            return "An-/Abreise:";
                        }
                        else if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA)
                        {
                            return "Anzahl (min. 14h):";
                        }
                        return null;
                    default:
                        return null;
                }
            }
        }

        public string AnzahlText3
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.AnzahlBez3;
                    case Reisekostenarten.Verpflegungskosten:
                        if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1 || Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2)
                        {
                            return "o. Übernachtung:";
                        }
                        else if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA)
                        {
                            return "Anzahl (min. 8h):";
                        }
                        return null;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Only travel costs label a fourth quantity; for every other cost type CalculateCount
        /// leaves quantity 4 at 0.
        /// </summary>
        public string AnzahlText4
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.AnzahlBez4;
                    default:
                        return null;
                }
            }
        }



        /// <summary>
        /// An empty unit makes AnzahlEinheit1 show "-" and leaves EinheitMask with only the number
        /// format. Cost types not listed get "".
        /// </summary>
        public string Einheit1
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.Einheit1;
                    case Reisekostenarten.Übernachtungskosten:
                        return "Tage";
                    case Reisekostenarten.Verpflegungskosten:
                        return "Tage";
                    case Reisekostenarten.Parkkosten:
                        return "Stunden";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// In the Pauschal meal mode only the first quantity has a unit, matching the 0 that
        /// CalculateCount returns there for quantities 2 and 3.
        /// </summary>
        public string Einheit2
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.Einheit2;
                    case Reisekostenarten.Verpflegungskosten:
                        if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.Pauschal)
                        {
                            return "";
                        }
                        return "Tage";
                    default:
                        return "";
                }
            }
        }

        public string Einheit3
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.Einheit3;
                    case Reisekostenarten.Verpflegungskosten:
                        if(Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.Pauschal)
                        {
                            return "";
                        }
                        return "Tage";
                    default:
                        return "";
                }
            }
        }

        public string Einheit4
        {
            get
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        return Berechnung?.Einheit4;
                    default:
                        return "";
                }
            }
        }



        public Fahrtkostenarten? Beförderungsmittel
        {
            // Null when no entry is set.
            get => (Fahrtkostenarten?)DbEntry?.Beförderungsmittel;
            set
            {
                if (DbEntry != null)
                {
                    // A null transport is stored as the enum default cast to int, which is 0.
                    DbEntry.Beförderungsmittel = (int)(value ?? default);
                    if (value != null)
                    {
                        // Looked up the same way as in the constructor, so labels, units and
                        // counts follow the new transport at once.
                        FieldInfo fi = typeof(Fahrtkostenarten).GetField(value.ToString());
                        Berechnung = (FahrtkostenBerechnungAttribute)Attribute.GetCustomAttribute(fi, typeof(FahrtkostenBerechnungAttribute));

                        // A flat-rate transport that does have a unit in Einheit1 keeps the stored
                        // quantity unchanged.
                        if (Berechnung.IsPauschale == true)
                        {
                            // Wenn die Einheit1 leer ist, also KM-Kosten, dann Anzahl1 = 1 setzen.
                            if (string.IsNullOrWhiteSpace(Berechnung.Einheit1) == true)
                            {
                                DbEntry.Anzahl = 1;
                            }
                        }
                        else
                        {
                            // A manual quantity is carried into the entry. Without one, the
                            // notification makes the getter recompute Anzahl1 for the new
                            // transport and store it.
                            if (_Anzahl1 != null)
                            {
                                DbEntry.Anzahl = (decimal)_Anzahl1.Value;
                            }
                            else
                            {
                                Changed(nameof(Anzahl1));
                            }
                        }
                    }
                    else
                    {
                        this.Berechnung = null;
                    }
                    // Every label, unit and mask depends on Berechnung, so all are re-announced.
                    // Re-reading the AnzahlEinheit texts also recomputes the non-overridden
                    // quantities behind them whenever a unit is set.
                    Changed(nameof(Beförderungsmittel));
                    Changed(nameof(this.AnzahlEinheit1));
                    Changed(nameof(this.AnzahlEinheit2));
                    Changed(nameof(this.AnzahlEinheit3));
                    Changed(nameof(this.AnzahlEinheit4));
                    Changed(nameof(this.AnzahlText1));
                    Changed(nameof(this.AnzahlText2));
                    Changed(nameof(this.AnzahlText3));
                    Changed(nameof(this.AnzahlText4));
                    Changed(nameof(this.EinheitMask));
                    Changed(nameof(this.IstPauschale));
                    Changed(nameof(this.DateMask));
                    Changed(nameof(this.Einheit1));
                    Changed(nameof(this.Einheit2));
                    Changed(nameof(this.Einheit3));
                    Changed(nameof(this.Einheit4));
                }
            }
        }
        /// <summary>
        /// Meal costs count as flat-rate in every billing mode except Pauschal. Otherwise the
        /// transport attribute decides, and the result is false without one.
        /// </summary>
        public bool IstPauschale
        {
            get
            {
                if (Art == Reisekostenarten.Verpflegungskosten && Parent.DbEntry?.Fahrkostenliste != null && Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart != (int)AbrechnungsartenVerpflegung.Pauschal)
                {
                    return true;
                }
                return Berechnung?.IsPauschale ?? false;
            }
        }

        /// <summary>
        /// Override for the unit price; null means CalculatePrice(1) derives it.
        /// </summary>
        private decimal? _Einzelpreis;
        /// <summary>
        /// Setting null removes the override and stores 0. The following notification makes the
        /// getter derive the price again and write it into the entry.
        /// </summary>
        public decimal? Einzelpreis { get => _Einzelpreis ?? CalculatePrice(1); set { _Einzelpreis = value; DbEntry.Einzelpreis = value ?? 0; Changed(); } }

        /// <summary>
        /// The four quantity overrides map to the entry columns Anzahl, Zahl1, Zahl2 and Zahl3 in
        /// that order; null means derived.
        /// </summary>
        private double? _Anzahl1;
        /// <summary>
        /// Setting null clears the override and stores 0, and the recomputation on the next read
        /// writes the derived count. Einzelpreis is re-announced because the meal price multiplies
        /// the counts.
        /// </summary>
        public double? Anzahl1 { get => _Anzahl1 ?? CalculateCount(1); set { _Anzahl1 = value == null ? new double?() : value; DbEntry.Anzahl = (decimal)(_Anzahl1 ?? 0); Changed(nameof(Anzahl1)); Changed(nameof(this.AnzahlEinheit1)); Changed(nameof(Einzelpreis)); } }

        private double? _Anzahl2;
        public double? Anzahl2 { get => _Anzahl2 ?? CalculateCount(2); set { _Anzahl2 = value == null ? new double?() : value; DbEntry.Zahl1 = (decimal)(_Anzahl2 ?? 0); Changed(nameof(Anzahl2)); Changed(nameof(this.AnzahlEinheit2)); Changed(nameof(Einzelpreis)); } }

        private double? _Anzahl3;
        public double? Anzahl3 { get => _Anzahl3 ?? CalculateCount(3); set { _Anzahl3 = value == null ? new double?() : value; DbEntry.Zahl2 = (decimal)(_Anzahl3 ?? 0); Changed(nameof(Anzahl3)); Changed(nameof(this.AnzahlEinheit3)); Changed(nameof(Einzelpreis)); } }

        private double? _Anzahl4;
        public double? Anzahl4 { get => _Anzahl4 ?? CalculateCount(4); set { _Anzahl4 = value == null ? new double?() : value; DbEntry.Zahl3 = (decimal)(_Anzahl4 ?? 0); Changed(nameof(Anzahl4)); Changed(nameof(this.AnzahlEinheit4)); Changed(nameof(Einzelpreis)); } }

        /// <summary>
        /// Only price 1 is defined. Travel costs take the list's kilometre rate, overnight and
        /// parking costs stay 0, and the result is stored or cached at the end like the counts.
        /// </summary>
        private decimal CalculatePrice(int PreisNr, bool Initialize = false)
        {
            decimal newPreis = 0;
            if (PreisNr == 1)
            {
                switch (Art)
                {
                    case Reisekostenarten.Fahrtkosten:
                        newPreis = Parent.DbEntry.Fahrkostenliste.KmPreis ?? 0;
                        break;
                    case Reisekostenarten.Verpflegungskosten:
                        // Reading the counts through their getters recomputes and stores any count
                        // that is not overridden. Example in mode D1: Anzahl1 1, Anzahl2 2,
                        // Anzahl3 0 with rates 28 and 14 give 28 + 28 + 0 = 56. Mode A takes
                        // VerpflPreis3 for the third count, the other modes VerpflPreis4. The
                        // outer conditional has the lowest precedence, so the Pauschal mode drops
                        // both extra terms.
                        decimal an = (decimal)(Anzahl1 ?? 0);
                        decimal vp = Parent.DbEntry.Fahrkostenliste.VerpflPreis1 ?? 0;
                        var firstpart = (an * vp);
                        var abreisekosten = (Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.Pauschal) ? 0
                            : (decimal)(Anzahl2 ?? 0) * (Parent.DbEntry.Fahrkostenliste.VerpflPreis2 ?? 0)
                            + (decimal)(Anzahl3 ?? 0) * (Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA ?
                                (Parent.DbEntry.Fahrkostenliste.VerpflPreis3 ?? 0) : (Parent.DbEntry.Fahrkostenliste.VerpflPreis4 ?? 0));
                        newPreis = firstpart + abreisekosten;
                        break;
                    case Reisekostenarten.Übernachtungskosten:
                        break;
                    case Reisekostenarten.Parkkosten:
                        break;
                }

                // During initialisation, a computed price equal to the stored one keeps the value
                // derived, while a differing one is cached as an override. Outside initialisation,
                // the entry is updated only when no override exists.
                if (Initialize == true)
                {
                    _Einzelpreis = DbEntry.Einzelpreis == newPreis ? null : newPreis;
                }
                else if (_Einzelpreis == null)
                {
                    DbEntry.Einzelpreis = newPreis;
                }
            }
            else
            {
                // Any price number other than 1 throws.
                throw new System.NotImplementedException("Berechnung weiterer Preise müssen noch eingebaut werden.");
            }
            return newPreis;
        }

        /// <summary>
        /// Returns quantity CountNr (1 to 4) for the current cost type, transport and period, then
        /// caches it or stores it in the matching entry column as described at the end.
        /// </summary>
        private double CalculateCount(int CountNr, bool Initialize = false)
        {
            double newAnzahl = 0;
            switch (Art)
            {
                case Reisekostenarten.Fahrtkosten:
                    switch (Beförderungsmittel)
                    {
                        case Fahrtkostenarten.Flugzeug:
                        case Fahrtkostenarten.Linienflug:
                        case Fahrtkostenarten.Charterflug:
                            switch (CountNr)
                            {
                                case 1:
                                    // A missing or reversed period gives 0 flight days.
                                    if (this.DbEntry?.Zeitraum?.Bis == null || this.DbEntry.Zeitraum.Von == null || this.DbEntry.Zeitraum.Bis < this.DbEntry.Zeitraum.Von)
                                    {
                                        newAnzahl = 0;
                                    }
                                    else
                                    {
                                        TimeSpan diff = this.DbEntry.Zeitraum.Bis.Value - this.DbEntry.Zeitraum.Von.Value;
                                        // Days that fall on a free day or an absence are
                                        // subtracted. Both sources are merged and Distinct() keeps
                                        // a date that is both free and absent from counting twice.
                                        // The window ends with Bis.Date, so a free day right after
                                        // the return day is not counted.
                                        int FehltageBerechnen = Parent.FreieTage
                                                    .Concat(Parent.Fehlzeiten.Select(x => x.DbEntry.Tag))
                                                    .Where(x => x >= this.DbEntry.Zeitraum.Von.Value.Date && x < this.DbEntry.Zeitraum.Bis.Value.Date.AddDays(1))
                                                    .Distinct()
                                                    .Count();
                                        // Example: Mon 08:00 to Wed 20:00 with mask "d" and no
                                        // free days gives 2.5 + 1 = 3.5. The floor of 1 applies
                                        // when free days push the value lower.
                                        newAnzahl = Math.Max(1, diff.TotalDays + (DateMask == "g" ? 0 : 1) - FehltageBerechnen);
                                    }
                                    break;
                                case 2:
                                    // Writing this back later leaves a stored Zahl1 unchanged;
                                    // only a null column takes Lastkm.
                                    newAnzahl = (double?)DbEntry.Zahl1 ?? Lastkm;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // This transport value is not the same as the Reisekostenarten.Parkkosten
                        // cost type further down, which yields 0. Here the first quantity is one
                        // unit and the rest are 0.
                        case Fahrtkostenarten.Parkkosten:
                        case Fahrtkostenarten.ÖffentlicheVerkehrsmittel:
                            if (CountNr == 1)
                            {
                                newAnzahl = 1;
                            }
                            else
                            {
                                newAnzahl = 0;
                            }
                            break;
                        // Every other transport, including none, counts one unit for an unusable
                        // period. Otherwise it takes the raw fractional day difference without the
                        // inclusive extra day, for example Mon 08:00 to Tue 20:00 gives 1.5.
                        default:
                            if (CountNr == 1)
                            {
                                if (this.DbEntry?.Zeitraum?.Bis == null || this.DbEntry.Zeitraum.Von == null || this.DbEntry.Zeitraum.Bis < this.DbEntry.Zeitraum.Von)
                                {
                                    newAnzahl = 1;
                                }
                                else
                                {
                                    newAnzahl = (this.DbEntry.Zeitraum.Bis.Value - this.DbEntry.Zeitraum.Von.Value).TotalDays;
                                }
                            }
                            else
                            {
                                newAnzahl = 0;
                            }
                            break;
                    }
                    break;
                case Reisekostenarten.Verpflegungskosten:
                    {
                        // The billing mode comes from the parent's list. Without it, or without a
                        // valid period, every meal count is 0.
                        if (Parent.DbEntry?.Fahrkostenliste == null || this.DbEntry?.Zeitraum?.Bis == null || this.DbEntry.Zeitraum.Von == null || this.DbEntry.Zeitraum.Bis < this.DbEntry.Zeitraum.Von)
                        {
                            newAnzahl = 0;
                            break;
                        }
                        TimeSpan diff = this.DbEntry.Zeitraum.Bis.Value - this.DbEntry.Zeitraum.Von.Value;
                        switch (Parent.DbEntry.Fahrkostenliste.VerpflAbrechnungsart)
                        {
                            case (int)AbrechnungsartenVerpflegung.Pauschal:
                                if (CountNr != 1)
                                {
                                    newAnzahl = 0;
                                }
                                else
                                {
                                    int FehltageBerechnen = Parent.FreieTage
                                                .Concat(Parent.Fehlzeiten.Select(x => x.DbEntry.Tag))
                                                .Where(x => x >= this.DbEntry.Zeitraum.Von.Value.Date && x < this.DbEntry.Zeitraum.Bis.Value.Date.AddDays(1))
                                                .Distinct()
                                                .Count();
                                    // Inclusive calendar day count minus free days, floored at 0.
                                    // Example: Mon 10:00 to Wed 18:00 gives 2 + 1 = 3.
                                    newAnzahl = Math.Max(0, (this.DbEntry.Zeitraum.Bis.Value.Date - this.DbEntry.Zeitraum.Von.Value.Date).TotalDays + 1 - FehltageBerechnen);
                                }
                                break;
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA:
                                {
                                    // Free days and absences in the whole inclusive window are
                                    // collected once. The checks below use them to skip arrival or
                                    // departure days that are free.
                                    DateTime[] FehltageBerechnen = Parent.FreieTage
                                            .Concat(Parent.Fehlzeiten.Select(x => x.DbEntry.Tag))
                                            .Where(x => x >= this.DbEntry.Zeitraum.Von.Value.Date && x < this.DbEntry.Zeitraum.Bis.Value.Date.AddDays(1))
                                            .Distinct()
                                            .ToArray();
                                    switch (CountNr)
                                    {
                                        case 1:
                                            // Example: Mon 08:00 to Wed 10:00 with no free days
                                            // gives 2 date days. One is dropped because the trip
                                            // began after midnight, leaving 1 full day (Tue). Free
                                            // days anywhere in the window, the return day
                                            // included, are subtracted.
                                            newAnzahl = (this.DbEntry.Zeitraum.Bis.Value.Date - this.DbEntry.Zeitraum.Von.Value.Date).TotalDays - FehltageBerechnen.Length;
                                            if (newAnzahl > 0 && this.DbEntry.Zeitraum.Von.Value > this.DbEntry.Zeitraum.Von.Value.Date && !FehltageBerechnen.Contains(this.DbEntry.Zeitraum.Von.Value.Date))
                                            {
                                                newAnzahl--;
                                            }
                                            break;
                                        case 2:
                                            // A same-day trip counts here only with 14 to under 24
                                            // hours.
                                            if (this.DbEntry.Zeitraum.Von.Value.Date == this.DbEntry.Zeitraum.Bis.Value.Date)
                                            {
                                                if (diff.TotalHours < 24 && diff.TotalHours >= 14)
                                                {
                                                    newAnzahl = 1;
                                                }
                                                else
                                                {
                                                    newAnzahl = 0;
                                                }
                                            }
                                            else
                                            {
                                                // Departure-day hours run from Von to the earlier of
                                                // Bis and the next midnight; return-day hours run
                                                // from the later of Von and Bis's midnight to Bis.
                                                // In the example, Monday gives 16 h and counts,
                                                // while Wednesday gives 10 h and does not.
                                                double an_Anreisetag = (((this.DbEntry.Zeitraum.Bis.Value < this.DbEntry.Zeitraum.Von.Value.AddDays(1).Date) ? this.DbEntry.Zeitraum.Bis.Value : this.DbEntry.Zeitraum.Von.Value.AddDays(1).Date) - this.DbEntry.Zeitraum.Von.Value).TotalHours;
                                                double an_Abreisetag = (this.DbEntry.Zeitraum.Bis.Value - ((this.DbEntry.Zeitraum.Von.Value > this.DbEntry.Zeitraum.Bis.Value.Date) ? this.DbEntry.Zeitraum.Von.Value : this.DbEntry.Zeitraum.Bis.Value.Date)).TotalHours;

                                                newAnzahl = 0;
                                                if (!FehltageBerechnen.Contains(this.DbEntry.Zeitraum.Von.Value.Date) && an_Anreisetag < 24 && an_Anreisetag >= 14)
                                                {
                                                    newAnzahl++;
                                                }
                                                if (!FehltageBerechnen.Contains(this.DbEntry.Zeitraum.Bis.Value.Date) && an_Abreisetag < 24 && an_Abreisetag >= 14)
                                                {
                                                    newAnzahl++;
                                                }
                                            }
                                            break;
                                        case 3:
                                            if (this.DbEntry.Zeitraum.Von.Value.Date == this.DbEntry.Zeitraum.Bis.Value.Date)
                                            {
                                                if (diff.TotalHours < 14 && diff.TotalHours >= 8)
                                                {
                                                    newAnzahl = 1;
                                                }
                                                else
                                                {
                                                    newAnzahl = 0;
                                                }
                                            }
                                            else
                                            {
                                                // Same idea with the band of 8 to under 14 hours.
                                                // The return-day hours are just the time of day of
                                                // Bis, because Bis.Date has a zero time. In the
                                                // example, Wednesday's 10 h counts here, so each end
                                                // day lands in at most one of quantities 2 and 3.
                                                double Reisezeit_Anreisetag = (((this.DbEntry.Zeitraum.Bis.Value < this.DbEntry.Zeitraum.Von.Value.AddDays(1).Date) ? this.DbEntry.Zeitraum.Bis.Value : this.DbEntry.Zeitraum.Von.Value.AddDays(1).Date) - this.DbEntry.Zeitraum.Von.Value).TotalHours;
                                                double Reisezeit_Abreisetag = this.DbEntry.Zeitraum.Bis.Value.TimeOfDay.TotalHours - this.DbEntry.Zeitraum.Bis.Value.Date.TimeOfDay.TotalHours;

                                                newAnzahl = 0;
                                                if (!FehltageBerechnen.Contains(this.DbEntry.Zeitraum.Von.Value.Date) && Reisezeit_Anreisetag < 14 && Reisezeit_Anreisetag >= 8)
                                                {
                                                    newAnzahl++;
                                                }
                                                if (!FehltageBerechnen.Contains(this.DbEntry.Zeitraum.Bis.Value.Date) && Reisezeit_Abreisetag < 14 && Reisezeit_Abreisetag >= 8)
                                                {
                                                    newAnzahl++;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                            // Free days and absences play no part in these modes. Trips under 8
                            // hours count nothing. Same-day trips count only as quantity 3.
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1:
                            case (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2:
                                if (diff.TotalHours < 8)
                                {
                                    newAnzahl = 0;
                                }
                                else if (this.DbEntry.Zeitraum.Von.Value.Date == this.DbEntry.Zeitraum.Bis.Value.Date)
                                {
                                    newAnzahl = (CountNr == 3) ? 1 : 0;
                                }
                                else if (diff.TotalHours < 16 && this.DbEntry.Zeitraum.Von.Value.Hour >= 16 && this.DbEntry.Zeitraum.Bis.Value.Hour < 8)
                                {
                                    newAnzahl = (CountNr == 3) ? 1 : 0;
                                }
                                else
                                {
                                    // Full days are the date difference, less one when the trip
                                    // starts after midnight; quantity 2 counts each end that is
                                    // not exactly at midnight. Mon 09:00 to Wed 17:00 gives 1 and
                                    // 2, and Mon 00:00 to Wed 00:00 gives 2 and 0. Quantity 4 is
                                    // never set in these modes and stays 0.
                                    switch (CountNr)
                                    {
                                        case 1:
                                            newAnzahl = (this.DbEntry.Zeitraum.Bis.Value.Date - this.DbEntry.Zeitraum.Von.Value.Date).TotalDays;
                                            if (newAnzahl > 0 && this.DbEntry.Zeitraum.Von.Value > this.DbEntry.Zeitraum.Von.Value.Date)
                                            {
                                                --newAnzahl;
                                            }
                                            break;
                                        case 2:
                                            newAnzahl = 0;
                                            if (this.DbEntry.Zeitraum.Von.Value > this.DbEntry.Zeitraum.Von.Value.Date)
                                            {
                                                ++newAnzahl;
                                            }
                                            if (this.DbEntry.Zeitraum.Bis.Value > this.DbEntry.Zeitraum.Bis.Value.Date)
                                            {
                                                ++newAnzahl;
                                            }
                                            break;
                                        case 3:
                                            newAnzahl = 0;
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                // Overnight and parking cost types have no derived quantity; all their counts are
                // 0.
                case Reisekostenarten.Übernachtungskosten:
                    break;
                case Reisekostenarten.Parkkosten:
                    break;
            }

            // A count equal to the stored one leaves its override null, so it stays derived. A
            // differing count is cached in the override field, and the entry is not written.
            if (Initialize == true)
            {
                switch (CountNr)
                {
                    case 1:
                        _Anzahl1 = (double?)DbEntry.Anzahl == newAnzahl ? null : newAnzahl;
                        break;
                    case 2:
                        _Anzahl2 = (double?)DbEntry.Zahl1 == newAnzahl ? null : newAnzahl;
                        break;
                    case 3:
                        _Anzahl3 = (double?)DbEntry.Zahl2 == newAnzahl ? null : newAnzahl;
                        break;
                    case 4:
                        _Anzahl4 = (double?)DbEntry.Zahl3 == newAnzahl ? null : newAnzahl;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Outside initialisation, the result goes only into a column whose override is
                // empty, so manual values survive recalculation.
                switch (CountNr)
                {
                    case 1:
                        if (_Anzahl1 == null)
                        {
                            DbEntry.Anzahl = (decimal)newAnzahl;
                        }
                        break;
                    case 2:
                        if (_Anzahl2 == null)
                        {
                            DbEntry.Zahl1 = (decimal)newAnzahl;
                        }
                        break;
                    case 3:
                        if (_Anzahl3 == null)
                        {
                            DbEntry.Zahl2 = (decimal)newAnzahl;
                        }
                        break;
                    case 4:
                        if (_Anzahl4 == null)
                        {
                            DbEntry.Zahl3 = (decimal)newAnzahl;
                        }
                        break;
                }
            }
            return newAnzahl;
        }

        /// <summary>
        /// Sorts the entry's stored numbers into manual overrides and derived values. The stored
        /// values are copied first, because each CalculateCount in the comparisons writes its
        /// result into the entry when no override is active. A stored value that differs is written
        /// back and kept as an override; an equal one clears the override and is recomputed. A
        /// stored 0 is not kept as an override when the computed value is NaN.
        /// </summary>
        protected virtual void RefreshCalc()
        {
            double Anzahl1 = (double)(DbEntry.Anzahl ?? 0);
            // A null stored value counts as different from any computed number. The column is then
            // written back as null and the override field also ends up null.
            double? Anzahl2 = (double?)DbEntry.Zahl1;
            double? Anzahl3 = (double?)DbEntry.Zahl2;
            double? Anzahl4 = (double?)DbEntry.Zahl3;
            decimal Preis1 = DbEntry.Einzelpreis ?? 0;
            if (Anzahl1 != CalculateCount(1) && (Anzahl1 != 0 || double.IsNaN(CalculateCount(1)) == false))
            {
                DbEntry.Anzahl = (decimal)Anzahl1;
                _Anzahl1 = Anzahl1;
            }
            else
            {
                _Anzahl1 = null;
                CalculateCount(1);
            }
            if (Anzahl2 != CalculateCount(2) && (Anzahl2 != 0 || double.IsNaN(CalculateCount(2)) == false))
            {
                DbEntry.Zahl1 = (decimal?)Anzahl2;
                _Anzahl2 = Anzahl2;
            }
            else
            {
                _Anzahl2 = null;
                CalculateCount(2);
            }
            if (Anzahl3 != CalculateCount(3) && (Anzahl3 != 0 || double.IsNaN(CalculateCount(3)) == false))
            {
                DbEntry.Zahl2 = (decimal?)Anzahl3;
                _Anzahl3 = Anzahl3;
            }
            else
            {
                _Anzahl3 = null;
                CalculateCount(3);
            }
            if (Anzahl4 != CalculateCount(4) && (Anzahl4 != 0 || double.IsNaN(CalculateCount(4)) == false))
            {
                DbEntry.Zahl3 = (decimal?)Anzahl4;
                _Anzahl4 = Anzahl4;
            }
            else
            {
                _Anzahl4 = null;
                CalculateCount(4);
            }
            // The counts are settled first, so the meal price compared here already uses them. A
            // differing stored price becomes the override; an equal one is derived again.
            if (Preis1 != CalculatePrice(1))
            {
                DbEntry.Einzelpreis = Preis1;
                _Einzelpreis = Preis1;
            }
            else
            {
                _Einzelpreis = null;
                CalculatePrice(1);
            }
            return;
        }

        protected override bool ChangeTrackingEnabled => false;


        [Obsolete("Nicht mehr verwenden!")]
        public override void Refresh()
        {
            // The base refresh runs first, then RefreshCalc re-sorts the stored values into
            // derived and overridden ones.
            base.Refresh();

            RefreshCalc();
        }
	}
}
