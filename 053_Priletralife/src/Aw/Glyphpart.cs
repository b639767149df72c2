/*
 * A span within text, given by a start position and a length.
 */
namespace Priletra.life.Aw;

internal class Glyphpart
{
    public int Start;
    public int Length;

    public Glyphpart(int Start, int Length)
    {
        this.Start = Start;
        this.Length = Length;
    }
}
