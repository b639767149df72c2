/*
 * Structured person name with a single-line display form.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class NameModel
    {
        public string Anrede { get; set; }
        public string Titel { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }

        public override string ToString()
        {
            // Anrede is left out and null parts concatenate as empty, so null, "Anna", "Berg"
            // yields "Anna Berg" after Trim.
            return (Titel + " " + Vorname + " " + Nachname).Trim();
        }
    }
}
