/*
 * Severe disability card data plus a flag whether one was applied for.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class SchwerbehindertenausweisModel
    {
        public AusweisModel Ausweis { get; set; }
        public bool? Ausweisbeantragt { get; set; }
    }
}
