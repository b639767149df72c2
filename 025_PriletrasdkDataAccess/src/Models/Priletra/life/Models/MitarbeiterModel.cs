/*
 * Employee as a PersonModel extended by client ID, exit reason and teacher flag.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class MitarbeiterModel : PersonModel
    {
        public int? MandantID { get; set; }
        public string Ausstiegsgrund { get; set; }
        public bool? IstLehrkraft { get; set; }
    }
}
