/*
 * Versorgungsamt entry: office name with nested disability card, aids and marker-flag models.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class VersorgungsamtModel
    {
        public string Institut { get; set; }
        public SchwerbehindertenausweisModel Schwerbehindertenausweis { get; set; }
        public HilfsmittelModel Hilfsmittel { get; set; }
        public MerkzeichenModel Merkzeichen { get; set; }
    }
}
