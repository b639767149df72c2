/*
 * Data holder for a channel's id and name.
 */
namespace Priletra.cleverReach.Model
{
    public class Channel
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
