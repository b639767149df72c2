/*
 * Holds an order section's IDs, name, status and two periods; Zeitraum merges the real and the
 * planned period.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class AuftragsabschnittModel
    {
        public int AbschnittID;
        public int TnvAbschnittID;
        public string Name;
        public string Kürzel;
        public AbschnittStatus Status;
        public ZeitraumType Zeitraum
        {
            get
            {
                // Each bound falls back on its own, so a real Von with no real Bis yields the real
                // start and the planned end.
                var von = RealerZeitraum.Von ?? GeplanterZeitraum.Von;
                var bis = RealerZeitraum.Bis ?? GeplanterZeitraum.Bis;

                return new ZeitraumType(von, bis);
            }
        }
        public ZeitraumType RealerZeitraum { get; set; }
        public ZeitraumType GeplanterZeitraum { get; set; }
    }
}
