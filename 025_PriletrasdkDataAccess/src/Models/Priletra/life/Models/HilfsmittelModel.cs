/*
 * Aids used by a person as nullable flags; prosthesis and other aids each pair a flag with a
 * free-text detail field.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class HilfsmittelModel
    {
        public bool? Gehhilfe { get; set; }
        public bool? Hörhilfe { get; set; }
        public bool? Sehhilfe { get; set; }
        public bool? Prothese { get; set; }
        public string ProtheseDetails { get; set; }
        public bool? AndereHilfsmittel { get; set; }
        public string AndereHilfsmittelDetails { get; set; }
    }
}
