/*
 * An attribute that carries a description and a set of AwAutoKeys.
 */
namespace Priletra.life.Aw
{
    public class AwHerkunftAttribute : System.Attribute
    {
        public string Description { get; set; }
        public AwAutoKeys[] Keys { get; set; }
    }
}
