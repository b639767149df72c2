using System;

namespace Priletra.renvaren.AdapterModels
{
    public interface IAuftrag
    {
        int ID { get; set; }

        /// <summary>
        /// AuftragWithAdresseWrapper answers this from the address, not from the assignment.
        /// </summary>
        string Anzeigename { get; set; }
        string Leistungstitel { get; set; }

        /// <summary>
        /// Zeitraum von --> Datum Beginn
        /// </summary>
        DateTime? ZeitraumVon { get; set; }

        /// <summary>
        /// Zeitraum bis --> Datum ende
        /// </summary>
        DateTime? ZeitraumBis { get; set; }
    }
}
