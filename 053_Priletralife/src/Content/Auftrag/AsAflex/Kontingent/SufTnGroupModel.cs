/*
 * A group-size bucket whose Ratio is 45 divided by Size: Size 3 gives 15. Size 0 throws a
 * DivideByZeroException.
 */
namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SufTnGroupModel
    {
        public SufTnGroupModel() { }

        public SufTnGroupModel(int Size)
        {
            this.Size = Size;
        }

        public int Size { get; set; }

        public decimal Count { get; set; }

        public decimal Ratio => 45.00M / (decimal)Size;
    }

}
