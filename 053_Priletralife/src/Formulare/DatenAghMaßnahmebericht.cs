/*
 * Holds five settable values for one report: Leistungstitel, Zeitraum, AghNummer, the Standort
 * address entity and the Teilnehmer count. It has no logic or validation.
 */
namespace Priletra.life.Formulare
{
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;

    internal class DatenAghMaßnahmebericht
    {
        public string Leistungstitel { get; set; }

        public ZeitraumType Zeitraum { get; set; }

        public string AghNummer { get; set; }

        public FirmenAdressen Standort { get; set; }

        public int Teilnehmer { get; set; }
    }
}
