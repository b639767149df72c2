/*
 * Name-value pair for one reference number.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class ReferenznummernModel
    {
        public string Name { get; set; }
        public string Wert { get; set; }
    }
}
