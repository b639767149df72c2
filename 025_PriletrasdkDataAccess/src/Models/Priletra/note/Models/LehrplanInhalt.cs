/*
 * One content item tied to a BausteinTnID, with Kategorie, Bezeichnung and Details text and a
 * nullable Reihenfolge number.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class LehrplanInhalt
    {
        public int? ID { get; set; }
        public int? BausteinTnID { get; set; }

        public string Kategorie { get; set; }

        public string Bezeichnung { get; set; }

        public string Details { get; set; }

        public int? Reihenfolge { get; set; }
    }
}
