/*
 * Plan entry of a Mandant with Kategorie, Lernziel, its reference numbers and a RelativerZeitraum;
 * the empty constructor leaves every member null.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class Lehrplan
    {
        public int? ID { get; set; }
        public int? MandantID { get; set; }

        public string Kategorie { get; set; }

        public string Lernziel { get; set; }

        public IEnumerable<ReferenznummernModel> Referenznummern { get; set; }

        public RelativerZeitraum Zeitraum { get; set; }


        public Lehrplan()
        {
        }
    }
}
