/*
 * Defines the value objects that formula environments hold. EnvironmentTeilnehmerType and
 * EnvironmentAuftragType extend DynamicEnvironmentBaseType, and each constructor declares one
 * string dynamic field per reference number name. Those names come either from
 * Listings.ReferenzNrArten entries not marked TechDaten.Geloescht or from names the caller passes,
 * optionally with initial values. Nested objects come from property initializers, so every
 * constructor leaves them non-null, and derived name values are computed on read and throw on
 * assignment.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure.Entities;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.FormelEnvironment
{
    public class EnvironmentTeilnehmerType : DynamicEnvironmentBaseType
    {
        public EnvironmentTeilnehmerNameType Name { get; set; } = new EnvironmentTeilnehmerNameType();
        public EnvironmentAdresseType Adresse { get; set; } = new EnvironmentAdresseType();
        public EnvironmentTeilnehmerVermitteltType Vermittelt { get; set; } = new EnvironmentTeilnehmerVermitteltType();

        private IEnumerable<FormelAnwesenheit> _Anwesenheitsdaten;
        /// <summary>
        /// Property initializers such as Name, Adresse, Vermittelt and Auftrag run before this
        /// body, as they do for the other constructors. Each call enumerates
        /// Listings.ReferenzNrArten again, and the declared fields read null until they are set.
        /// </summary>
        public EnvironmentTeilnehmerType()
        {
            // Names pass through AsVariableName before addField. Two entries that yield the same
            // name collapse into one field, because addField with the same type only overwrites.
            foreach (var refnr in Listings.ReferenzNrArten.Where(r => !r.TechDaten.Geloescht && r.IstPerson))
            {
                addField(refnr.Bezeichnung.AsVariableName(), typeof(string));
            }
        }

        public EnvironmentTeilnehmerAuftragType Auftrag { get; set; } = new EnvironmentTeilnehmerAuftragType();

        /// <summary>
        /// Declares the given names as string fields with null values without consulting Listings.
        /// A null sequence makes the foreach throw.
        /// </summary>
        public EnvironmentTeilnehmerType(IEnumerable<string> RefNummern)
        {
            foreach (var refnr in RefNummern)
            {
                addField(refnr.AsVariableName(), typeof(string));
            }
        }

        /// <summary>
        /// Item1 supplies the field name and Item2 its initial value. When two tuples yield the
        /// same variable name, the later Item2 wins, because addField overwrites a repeated name of
        /// equal type.
        /// </summary>
        public EnvironmentTeilnehmerType(IEnumerable<Tuple<string, string>> RefNummern)
        {
            foreach (var refnr in RefNummern)
            {
                addField(refnr.Item1.AsVariableName(), typeof(string), refnr.Item2);
            }
        }

        /// <summary>
        /// Starts null and no constructor sets it. The setter keeps the sequence reference as
        /// given, so a deferred LINQ query is evaluated again on each enumeration.
        /// </summary>
        public IEnumerable<FormelAnwesenheit> Anwesenheitsdaten
        {
            get { return _Anwesenheitsdaten; }
            set
            { 
                _Anwesenheitsdaten = value; 
            }
        }

        public bool Männlich { get; set; }
        public bool Weiblich { get; set; }
        public DateTime? Geburtsdatum { get; set; }

        public decimal? Fahrtkostenvorleistung { get; set; }

    }

    
    public class EnvironmentTeilnehmerNameType : EnvironmentBaseType
    {
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        /// <summary>
        /// Joins Vorname and Nachname with one space and leaves out a null part, returning null
        /// only when both are null. For example, "A" and "B" give "A B", while "A" and null give
        /// "A".
        /// </summary>
        public string VornameNachname
        {
            get {
                if (Vorname == null)
                {
                    if (Nachname == null) return null;
                    return Nachname;
                }
                else
                {
                    if (Nachname == null) return Vorname;
                    else return Vorname + " " + Nachname;
                }
            }
            // The setter exists, but every assignment throws NotSupportedException.
            set { throw new NotSupportedException(); }
        }
        /// <summary>
        /// Uses the same null handling as VornameNachname, but puts Nachname first with a comma:
        /// Vorname "A" and Nachname "B" give "B, A".
        /// </summary>
        public string NachnameVorname
        {
            get
            {
                if (Vorname == null)
                {
                    if (Nachname == null) return null;
                    return Nachname;
                }
                else
                {
                    if (Nachname == null) return Vorname;
                    else return Nachname + ", " + Vorname;
                }
            }
            set { throw new NotSupportedException(); }
        }

    }

    public class EnvironmentTeilnehmerVermitteltType : EnvironmentBaseType
    {
        public bool Vermittelt { get; set; }
        public DateTime? VermitteltDatum { get; set; }
        public bool VermitteltInMassnahme { get; set; }
        public bool VermitteltInAusbildung { get; set; }
        public bool VermitteltInBeruf { get; set; }

    }
    public class EnvironmentTeilnehmerAuftragType : EnvironmentBaseType
    {
        public EnvironmentZeitraumType Teilnahmezeitraum { get; set; } = new EnvironmentZeitraumType();
        public EnvironmentZeitraumType Förderzeitraum { get; set; } = new EnvironmentZeitraumType();
        public bool Selbstzahler { get; set; }
        public EnvironmentTeilnehmerAuftragsStatusType Status { get; set; } = new EnvironmentTeilnehmerAuftragsStatusType();
        public string? DebitorNr { get; set; }
        public string? KreditorNr { get; set; }
    }

    public class EnvironmentTeilnehmerAuftragsStatusType : EnvironmentBaseType
    {
        public bool AktivImIntervall { get; set; }
        public bool InAktivImIntervall { get; set; }
        public bool WartendImIntervall { get; set; }
        public bool AbgebrochenImIntervall { get; set; }
        public bool BeendetImIntervall { get; set; }

    }


    /// <summary>
    /// Mirrors EnvironmentTeilnehmerType's three constructors, but the parameterless one keeps only
    /// ReferenzNrArten entries with IstAuftrag. Each new instance reads Listings again.
    /// </summary>
    public class EnvironmentAuftragType : DynamicEnvironmentBaseType
    {
        public EnvironmentAuftragType()
        {
            foreach (var refnr in Listings.ReferenzNrArten.Where(r => !r.TechDaten.Geloescht && r.IstAuftrag))
            {
                addField(refnr.Bezeichnung.AsVariableName(), typeof(string));
            }
        }
        public EnvironmentAuftragType(IEnumerable<string> RefNummern)
        {
            foreach (var refnr in RefNummern)
            {
                addField(refnr.AsVariableName(), typeof(string));
            }
        }

        public EnvironmentAuftragType(IEnumerable<Tuple<string, string>> RefNummern)
        {
            foreach (var refnr in RefNummern)
            {
                addField(refnr.Item1.AsVariableName(), typeof(string), refnr.Item2);
            }
        }

        public EnvironmentAdresseType Durchführungsort { get; set; } = new EnvironmentAdresseType();
        public EnvironmentZeitraumType Durchführungszeitraum { get; set; } = new EnvironmentZeitraumType();
        public string Anzeigename { get; set; }
        public string Name { get; set; }
        public EnvironmentAuftragProduktType Produkt { get; set; } = new EnvironmentAuftragProduktType();
        public EnvironmentAuftragTeilnehmerType Teilnehmer { get; set; } = new EnvironmentAuftragTeilnehmerType();
    }

    public class EnvironmentAuftragProduktType : EnvironmentBaseType
    {
        public string Produktgruppe { get; set; }
        public string Name { get; set; }
        public string Kostenstelle {  get; set; }
    }

    public class EnvironmentAuftragTeilnehmerType : EnvironmentBaseType
    {
        public int Anzahl { get; set; }
        public int AnzahlAktiv { get; set; }
        public int AnzahlBeendet { get; set; }
        public int AnzahlAbgebrochen { get; set; }
        public double? MaximalErlaubt { get; set; }
        public double? MinimalErlaubt { get; set; }

    }

    public class EnvironmentGTListeType : EnvironmentBaseType
    {
        public int Status { get; set; }
        public string Bezeichnung { get; set; }
        public EnvironmentZeitraumType Zeitraum { get; set; } = new EnvironmentZeitraumType();
    }
    /// <summary>
    /// The attendance values are internal fields with no constructor, so only code in the same
    /// assembly can fill or read them.
    /// </summary>
    public class FormelAnwesenheit
    {
        internal string Symbol;
        internal int PlanMinuten;
        internal int AwMinuten;
        internal int FehlMinuten;
        internal DateTime Datum;
    }
}
