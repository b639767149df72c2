/*
 * Combines an order or a person with an address into one object that satisfies both interfaces at
 * once, so code expecting either view can use the same instance. Each wrapper keeps the two
 * references it is given and forwards every property get and set to one of them, holding no data
 * of its own. Changes made through a wrapper therefore land on the wrapped objects. IAdressenBase
 * declares a separate address shape that neither wrapper implements.
 */
using Priletra;
using Priletra.renvaren.AdapterModels;
using System;

namespace Priletra.renvaren.AdapterModels
{
    internal class AuftragWithAdresseWrapper : IAuftrag, IAdresse
    {
        private IAuftrag Auftrag;
        private IAdresse Adresse;

        /// <summary>
        /// Both arguments are stored as given, with no null checks; a null one only surfaces as a
        /// NullReferenceException when a property routed to it is first read or written.
        /// </summary>
        public AuftragWithAdresseWrapper(IAuftrag Auftrag, IAdresse Adresse)
        {
            this.Auftrag = Auftrag;
            this.Adresse = Adresse;
        }

        public int ID { get => Auftrag.ID; set => Auftrag.ID = value; }
        public string Leistungstitel { get => Auftrag.Leistungstitel; set => Auftrag.Leistungstitel = value; }
        public DateTime? ZeitraumVon { get => Auftrag.ZeitraumVon; set => Auftrag.ZeitraumVon = value; }
        public DateTime? ZeitraumBis { get => Auftrag.ZeitraumBis; set => Auftrag.ZeitraumBis = value; }

        /// <summary>
        /// Anzeigename exists on both IAuftrag and IAdresse, and this single property implements
        /// both, so it always reads and writes the address, never the order's own Anzeigename.
        /// </summary>
        public string Anzeigename { get => Adresse.Anzeigename; set => Adresse.Anzeigename = value; }
        public string Strasse { get => Adresse.Strasse; set => Adresse.Strasse = value; }
        public string Plz { get => Adresse.Plz; set => Adresse.Plz = value; }
        public string Ort { get => Adresse.Ort; set => Adresse.Ort = value; }
        public string Telefon { get => Adresse.Telefon; set => Adresse.Telefon = value; }
        public string EMail { get => Adresse.EMail; set => Adresse.EMail = value; }

        public string Telefax { get => Adresse.Telefax; set => Adresse.Telefax = value; }
    }

    internal class PersonWithAdresseWrapper : IPerson, IAdresse
    {
        private IPerson Person;
        private IAdresse Adresse;

        public PersonWithAdresseWrapper(IPerson Person, IAdresse Adresse)
        {
            this.Person = Person;
            this.Adresse = Adresse;
        }

        /// <summary>
        /// ID comes from the person, not the address.
        /// </summary>
        public int ID { get => Person.ID;  set => Person.ID = value; }
        public string Titel { get => Person.Titel; set => Person.Titel = value; }
        public string Anrede { get => Person.Anrede; set => Person.Anrede = value; }
        public string Vorname { get => Person.Vorname; set => Person.Vorname = value; }
        public string Nachname { get => Person.Nachname; set => Person.Nachname = value; }
        public int? Geschlecht { get => Person.Geschlecht; set => Person.Geschlecht = value; }
        public string Geburtsort { get => Person.Geburtsort; set => Person.Geburtsort = value; }
        public DateTime? Geburtsdatum { get => Person.Geburtsdatum; set => Person.Geburtsdatum = value; }

        public string Anzeigename { get => Adresse.Anzeigename; set => Adresse.Anzeigename = value; }
        public string Strasse { get => Adresse.Strasse; set => Adresse.Strasse = value; }
        public string Plz { get => Adresse.Plz; set => Adresse.Plz = value; }
        public string Ort { get => Adresse.Ort; set => Adresse.Ort = value; }
        public string Telefon { get => Adresse.Telefon; set => Adresse.Telefon = value; }
        public string EMail { get => Adresse.EMail; set => Adresse.EMail = value; }

        public string Telefax { get => Adresse.Telefax; set => Adresse.Telefax = value; }
    }

    /// <summary>
    /// Uses Telefon1 and EMail1 instead of Telefon and EMail, so the wrappers' properties would not
    /// satisfy it.
    /// </summary>
    interface IAdressenBase
    {
        string Strasse { get; set; }
        string Plz { get; set; }
        string Ort { get; set; }
        string Telefon1 { get; set; }
        string EMail1 { get; set; }
        string Telefax { get; set; }
    }
}
