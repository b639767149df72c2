/*
 * Card data: an open-ended validity flag or end date, GdB and GdS as nullable doubles,
 * equal-status and presence flags, a validity Zeitraum and pass number.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AusweisModel
    {
        public bool? UnbefristedGültig { get; set; }
        public DateTime? GültigBis { get; set; }
        public double? BehinderungGdB { get; set; }
        public double? BehinderungGdS { get; set; }
        public bool? BehinderungGleichstellung { get; set; }
        public bool? BehinderungVorhanden { get; set; }
        public ValueTypes.Zeitraum BehinderungGültigkeit { get; set; }
        public string Passnummer { get; set; }
    }
}
