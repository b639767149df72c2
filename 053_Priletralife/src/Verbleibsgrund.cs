/*
 * Wraps a single reason text in Grund.
 */
namespace Priletra.life
{
    public class Verbleibsgrund
    {
        public string Grund { get; set; }
    }
}
