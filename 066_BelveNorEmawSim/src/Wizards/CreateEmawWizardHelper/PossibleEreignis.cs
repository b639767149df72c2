/*
 * A candidate event that the Massnahme page can create and send, tied to an event type and
 * optionally to a referenced event and participant. It carries the context that the dynamic fields
 * read and write: previous events, billing period and participant data, randomized values and the
 * standard field values below. It forwards the simulation date and send state to its parent page
 * view model. Clone builds a copy for one DynEreignisTyp, and Equals and GetHashCode decide when
 * two candidates stand for the same event, which depends on how the referenced event's answers
 * relate to BasisTyp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Raldero.emaw.dyn.xmlDocument;

using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public class PossibleEreignis : INotifyPropertyChanged
{
    // ReSharper disable once InconsistentNaming
    public bool StdSendenValue = true;
    private readonly EreignisTyp EreignisTyp;
    private readonly MassnahmePageViewModel Parent;
    private Dictionary<string, object> _RandomizedValueBag;
    private bool? _Senden;
    internal Dictionary<string, bool> AbrechnungTnOhneBeanstandung;
    public EmawEreignisViewModel[] VorherigeEreignisse;
    public bool MassnahmeBerichtAngefordert;
    public int AbrechnungMonat;
    public int AbrechnungJahr;

    /// <summary>
    /// BezugEreignis and BezugTn can only be set here, and both default to null.
    /// </summary>
    public PossibleEreignis(MassnahmePageViewModel parent, EreignisTyp ereignisTyp, EmawEreignisViewModel bezugEreignis = null, EmawTeilnahmeViewModel bezugTn = null)
    {
        BezugEreignis = bezugEreignis;
        EreignisTyp = ereignisTyp;
        BezugTn = bezugTn;
        Parent = parent;
    }

    /// <summary>
    /// Root of the first previous event's XML, or XmlElement.XmlEmpty when the list is empty or
    /// yields no XML.
    /// </summary>
    public XmlElement VorherigeEreignisseErstesXmlEreignis => VorherigeEreignisse.FirstOrDefault()?.GetXmlData()?.Root ?? XmlElement.XmlEmpty;

    public XmlElement BezugXmlEreignis => BezugEreignis?.GetXmlData()?.Root ?? XmlElement.XmlEmpty;

    /// <summary>
    /// Asked of the parent on each read, not cached.
    /// </summary>
    public MassnahmeViewModel BezugMassnahme => Parent.GetMassnahme();

    /// <summary>
    /// Both this and BasisTyp come from the event type. Equals and GetHashCode prefer KorrekturTyp
    /// when choosing the reference rule, but match answers against BasisTyp only.
    /// </summary>
    public BAEreignisse? KorrekturTyp => EreignisTyp.KorrekturTyp;

    public BAEreignisse? BasisTyp => EreignisTyp.BasisTyp;

    public EmawTeilnahmeViewModel[] BezugTns { get; set; }
    /// <summary>
    /// Created on first access and kept for the candidate's lifetime.
    /// </summary>
    public Dictionary<string, object> RandomizedValueBag => _RandomizedValueBag ??= [];
    public bool[] BezugTnUse { get; set; }
    public int BezugCount { get; set; }
    public XmlElement[] AbrechnungTnsDaten { get; set; }

    public int BezugId { get; set; }

    /// <summary>
    /// Not stored here: it reads and writes the parent's CurrentDay, so every candidate of the same
    /// page shares the date.
    /// </summary>
    public DateTime SimulationsDatum
    {
        get => Parent.CurrentDay;
        set => Parent.CurrentDay = value;
    }

    public EmawEreignisViewModel BezugEreignis { get; }

    public EmawTeilnahmeViewModel BezugTn { get; }

    /// <summary>
    /// When unset or set to null, it falls back to StdSendenValue. Each set notifies the parent's
    /// send command, property listeners, the parent and the event type, in that order.
    /// </summary>
    public bool? Senden
    {
        get => _Senden ?? StdSendenValue;
        set
        {
            _Senden = value;
            Parent.MultiEmawSendenCommand.Update();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Senden)));
            Parent.RaiseSendenChange();
            EreignisTyp.RaiseSendenChange();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    #region Werte der Standardfelder (KnownFields' schema walk reads and writes them for the known element types)

    /// <summary>Date and time of an event section (eintritt, beginn, austritt).</summary>
    public class Zeitpunkt
    {
        public DateTime? Datum { get; set; }
        public string Uhrzeit { get; set; }
    }

    /// <summary>The working days of a regular working time.</summary>
    public class Arbeitstage
    {
        /// <summary>
        /// Monday to Friday start as working days, and the weekend does not.
        /// </summary>
        public bool Montag { get; set; } = true;
        public bool Dienstag { get; set; } = true;
        public bool Mittwoch { get; set; } = true;
        public bool Donnerstag { get; set; } = true;
        public bool Freitag { get; set; } = true;
        public bool Samstag { get; set; }
        public bool Sonntag { get; set; }
    }

    public class Person
    {
        public Geburt Geburtsdata { get; set; }
    }

    public class Geburt
    {
        public DateTime? Geburtsdatum { get; set; }
    }

    public Arbeitstage ArbeitstageAn { get; set; } = new();
    public Zeitpunkt EreignisEintritt { get; set; }
    public Zeitpunkt EreignisBeginn { get; set; }
    public Zeitpunkt EreignisAustritt { get; set; }
    public DateTime? ereignis_Eintritt_Datum { get; set; }
    public string ereignis_Eintritt_Uhrzeit { get; set; }
    public DateTime? Person_Geburt_Datum { get; set; }
    public Person BezogenePerson { get; set; }
    public MassnahmeViewModel BezugErg { get; set; }
    public decimal? Geldbetrag { get; set; }

    /// <summary>Street (address) or DKZ (occupation).</summary>
    public string Ebene3 { get; set; }

    /// <summary>Occupation name.</summary>
    public string Ebene4 { get; set; }

    /// <summary>Post box.</summary>
    public string Ebene5 { get; set; }
    public string Ebene5Text { get; set; }
    public string Ebene5plz { get; set; }
    public string Hausnummer { get; set; }

    #endregion

    /// <summary>
    /// The copy keeps the parent, event type and referenced event, but keeps the participant only
    /// when the type is a participant event. BezugTnUse goes into a new array, so its flags can
    /// change per copy, while the other arrays, dictionaries and references are shared with the
    /// source. An explicit Senden choice, the randomized values and the standard field values are
    /// not copied, so the copy starts from StdSendenValue.
    /// </summary>
    public PossibleEreignis Clone(DynEreignisTyp typ)
    {
        var possibleEreignis = new PossibleEreignis(Parent,
                                                    EreignisTyp,
                                                    BezugEreignis,
                                                    typ.TnEreignis ? BezugTn : null)
                                   {
            VorherigeEreignisse = VorherigeEreignisse,
            BezugTns = BezugTns,
            BezugTnUse = BezugTnUse?.ToArray(),
            BezugCount = BezugCount,
            AbrechnungTnsDaten = AbrechnungTnsDaten,
            AbrechnungJahr = AbrechnungJahr,
            AbrechnungMonat = AbrechnungMonat,
            MassnahmeBerichtAngefordert = MassnahmeBerichtAngefordert,
            AbrechnungTnOhneBeanstandung = AbrechnungTnOhneBeanstandung,
            StdSendenValue = StdSendenValue
        };
        return possibleEreignis;
    }

    /// <summary>
    /// Sums the hashes of the event type and the participant. When KorrekturTyp ?? BasisTyp is not
    /// a referenced-event type, it adds the caption hash of the first of the referenced event's
    /// five answers whose parameter equals BasisTyp, or 0 when none does or there is no referenced
    /// event. Otherwise it adds the referenced event's hash.
    /// </summary>
    public override int GetHashCode()
    {
        var hashcode = EreignisTyp.GetHashCode()
                       + (BezugTn?.GetHashCode() ?? default);
        // Manche Ereignisse sind a) umbenannt worden, oder
        // b) bestehende Eigenschaften wurden anders genutzt, oder
        // c) neue Eigenschaften als Antwortmöglichkeiten angelegt wurden
        // Hier sollten wir spätestens auf ViewModel Ebene sauber differentiieren
        var value = KorrekturTyp ?? BasisTyp;
        var bz = BezugEreignis;
        if (!value.IsBezugEreignis())
        {
            var erneuteBerechnung =
                    bz?.Answer1Parameter switch
                    {
                        BAEreignisse eins when eins == BasisTyp => bz.Answer1Caption.GetHashCode(),
                        _ => bz?.Answer2Parameter switch
                                 {
                                     BAEreignisse zwei when zwei == BasisTyp => bz.Answer2Caption.GetHashCode(),
                                     _ => bz?.Answer3Parameter switch
                                              {
                                                  BAEreignisse drei when drei == BasisTyp => bz.Answer3Caption.GetHashCode(),
                                                  _ => bz?.Answer4Parameter switch
                                                           {
                                                               BAEreignisse vier when vier == BasisTyp => bz.Answer4Caption.GetHashCode(),
                                                               _ => bz?.Answer5Parameter switch
                                                                        {
                                                                            BAEreignisse funf when funf == BasisTyp => bz.Answer5Caption.GetHashCode(),
                                                                            _ => 0
                                                                        }
                                                           }
                                              }
                                 }
                    };
            hashcode += erneuteBerechnung;
        }
        else
            hashcode += bz?.GetHashCode() ?? default;

        return hashcode;
    }

    /// <summary>
    /// Two candidates are equal only with equal event types, the same participant instance and a
    /// matching reference; for referenced-event types, the referenced events must be the same
    /// instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not PossibleEreignis other || !EreignisTyp.Equals(other.EreignisTyp))
            return false;

        var value = KorrekturTyp ?? BasisTyp;
        var bz = BezugEreignis;
        bool gleicherBezug;
        if (!value.IsBezugEreignis())
        {
            // True when any of the five answers of this candidate's referenced event has a
            // parameter equal to BasisTyp; false when there is no referenced event.
            var passendeAntwort = bz?.Answer1Parameter is BAEreignisse eins && eins == BasisTyp
                                  || bz?.Answer2Parameter is BAEreignisse zwei && zwei == BasisTyp
                                  || bz?.Answer3Parameter is BAEreignisse drei && drei == BasisTyp
                                  || bz?.Answer4Parameter is BAEreignisse vier && vier == BasisTyp
                                  || bz?.Answer5Parameter is BAEreignisse funf && funf == BasisTyp;
            var anderePassendeAntwort = other.BezugEreignis is { } obz
                                        && (obz.Answer1Parameter is BAEreignisse a1 && a1 == other.BasisTyp
                                            || obz.Answer2Parameter is BAEreignisse a2 && a2 == other.BasisTyp
                                            || obz.Answer3Parameter is BAEreignisse a3 && a3 == other.BasisTyp
                                            || obz.Answer4Parameter is BAEreignisse a4 && a4 == other.BasisTyp
                                            || obz.Answer5Parameter is BAEreignisse a5 && a5 == other.BasisTyp);
            // If neither referenced event has an answer leading to BasisTyp, the references are ignored.
            // Otherwise both must point to the same event instance.
            gleicherBezug = !passendeAntwort && !anderePassendeAntwort
                            || other.BezugEreignis is not null && ReferenceEquals(bz, other.BezugEreignis);
        }
        else
            gleicherBezug = ReferenceEquals(bz, other.BezugEreignis);

        // BezugTn is compared by reference, so two distinct participant view models never match
        // even with equal content.
        return gleicherBezug && ReferenceEquals(BezugTn, other.BezugTn);
    }
}
