/*
 * Plain data holder for a participant's identity, carrier, contact and photo-URL fields, linked to
 * a Mitarbeiter manager and a Mandant company.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;

namespace Priletra.note.common.Models
{
    public class Teilnehmer
    {
        public int QL6ID { get; set; }
        public string Träger { get; set; }
        public string TrägerKennung { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Anrede { get; set; }
        public string BAKundenummer { get; set; }
        public string EMail { get; set; }
        public Mitarbeiter Manager { get; set; }
        public Mandant Company { get; set; }
        /// <summary>
        /// Has no default value, so enumerating it before it is assigned fails on null.
        /// </summary>
        public IEnumerable<int> TnvIDs { get; set; }
        public string FotoUrl { get; set; }
    }
}
