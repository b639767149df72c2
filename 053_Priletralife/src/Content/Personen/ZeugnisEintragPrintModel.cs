/*
 * Copies one certificate entry from its view model into a printable shape.
 */
namespace Priletra.life.Content.Personen
{
    public class ZeugnisEintragPrintModel
    {
        public ZeugnisEintragPrintModel(ZeugnisEintragViewModel data)
        {
            // Null data leaves the text and Wertung fields null but sets an empty Fach, so Fach is
            // never null.
            if (data == null)
            {
                Fach = new ZeugnisFachPrintModel();
                return;
            }

            Eintrag = data.Eintrag;
            Bemerkungen = data.Bemerkungen;
            Wertung = data.Wertung;
            Fach = new ZeugnisFachPrintModel(data.Fach);
        }

        public string Eintrag { get; set; }
        public string Bemerkungen { get; set; }
        public double? Wertung { get; set; }
        public ZeugnisFachPrintModel Fach { get; set; }
    }
}
