/*
 * One nullable flag per Merkzeichen code; null differs from false, so an unset value can be told
 * apart from an explicit no.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class MerkzeichenModel
    {
        public bool? G { get; set; }
        public bool? aG { get; set; }
        public bool? B { get; set; }
        public bool? H { get; set; }
        public bool? RF { get; set; }
        public bool? BL { get; set; }
        public bool? GL { get; set; }
        public bool? IKL { get; set; }
    }
}
