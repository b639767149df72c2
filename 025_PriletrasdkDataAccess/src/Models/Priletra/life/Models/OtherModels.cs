/*
 * Group responsibility reduced to a single name.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class GruppenZuständigkeit
    {
        public string Name { get; set; }
    }
}
