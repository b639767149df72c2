/*
 * Data record of one resource assignment: which resource (RessourceID) is bound to which source
 * (QuelleArt with QuelleID), over an actual and a planned Zeitraum. A new instance starts with
 * Status Vorgemerkt and Anzahl 1, while the Server* and status-time fields start null.
 */
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System;

namespace Priletra.sdk.DataAccess.Models.Ressources.Models
{
    public class RessourceZuweisungsModel
    {
        public int? ID { get; set; } 
        public RessourcenZuweisungQuelleArten? QuelleArt { get; set; }
        public int? QuelleID { get; set; }
        public int? RessourceID { get; set; }
        public Zeitraum Zeitraum { get; set; }
        public Zeitraum ZeitraumGeplant { get; set; }
        public RessourcenZuweisungStatus? Status { get; set; } = RessourcenZuweisungStatus.Vorgemerkt;
        public string WiederholungsInfo { get; set; }   // (optional: "Montag,Dienstag,Mittwoch,Donnerstag,Freitag"), aber selten verwendet
        public int? Anzahl { get; set; } = 1;           // >= 1 => Verwendung objektabhängig
        public string Bezeichnung { get; set; }
        public string Bemerkungen { get; set; }
        public DateTime? LastChanged { get; set; }
        public string ServerHinweis { get; set; } = null;
        public string ServerStatus { get; set; } = null;
        public DateTime? ServerStatusZeit { get; set; } = null;
        /// <summary>
        /// StatusState is a nullable int kept apart from the Status enum, and no link between them
        /// is enforced here.
        /// </summary>
        public int? StatusState { set; get; } = null;
        public DateTime? StatusZeit { get; set; } = null;
    }
}
