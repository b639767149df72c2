/*
 * Container for printing two certificate arrays and one single certificate.
 */
namespace Priletra.life.Content.Personen
{
    public class ZeugnissePrintModel
    {
        public ZeugnisPrintModel[] Zeugnisse { get; set; }
        public ZeugnisPrintModel[] AuswahlZeugnisse { get; set; }
        public ZeugnisPrintModel Zeugnis { get; set; }
    }
}
