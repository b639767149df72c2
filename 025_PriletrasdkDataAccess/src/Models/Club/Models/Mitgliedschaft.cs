/*
 * Membership record combining an optional ID, a validity Zeitraum, a structured NameModel, display
 * and company names, a nullable active flag and a list of further features.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Club.Models
{
    public class Mitgliedschaft
    {
        public int? ID { get; set; }
        public Zeitraum MitgliedsZeitraum { get; set; }
        public NameModel Name { get; set; }
        public string Anzeigename { get; set; }
        public string Firmenname { get; set; }
        public bool? istAktiv { get; set; }
        public IEnumerable<AllgemeinesMerkmalType> WeitereMerkmale { get; set; }
    }
}
