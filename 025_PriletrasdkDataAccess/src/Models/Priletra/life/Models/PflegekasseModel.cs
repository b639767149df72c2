/*
 * Long-term care insurance entry: active flag, validity period and care level as a nullable int.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class PflegekasseModel
    {
        public bool? Akitv { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
        public int? Pflegestufe { get; set; }
    }
}
