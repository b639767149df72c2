/*
 * Plain data holder for a statement: year, number and name.
 */
namespace Priletra.life
{
    public class Kontoauszug
    {
        public int Jahr { get; set; }

        public int Nummer { get; set; }

        public string Name { get; set; }
    }
}
