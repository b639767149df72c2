/*
 * Custody record: court, file number, decision date, custody and support scope, with guardian and
 * reference person held as strings rather than IDs.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class SorgerechtModel
    {
        public string Amtsgericht { get; set; }
        public string Aktenzeichen { get; set; }
        public DateTime? Beschlussdatum { get; set; }
        public string Sorgerecht { get; set; }
        public string BetreuungsUmfang { get; set; }
        public string ZivilrechtlicherBetreuer { get; set; }
        public string Bezugsperson { get; set; }
    }
}
