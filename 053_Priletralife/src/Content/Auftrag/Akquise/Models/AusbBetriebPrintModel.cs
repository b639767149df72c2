/*
 * Builds the print model of a training company. It copies the contact's names and remarks, keeps
 * only addresses not flagged deleted, and picks the main and correspondence addresses from them. A
 * missing, doubled or ambiguous address is rejected with an exception that gives the address
 * count.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.data.ValueTypeClasses.NameType;
using Raldero.Types.Enums;
using Priletra.life.Printing.PrintModels;
using System;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    public class AusbBetriebPrintModel
    {
        /// <summary>
        /// The contact and its company name must be set.
        /// </summary>
        public AusbBetriebPrintModel(AusbBetriebModel ausbBetrieb)
        {
            Anzeigename = ausbBetrieb.Kontakt.Anzeigename;
            Bemerkungen = ausbBetrieb.Kontakt.Bemerkungen;
            Firmenname_Name1 = ausbBetrieb.Kontakt.Firmenname.Name1;
            Firmenname_Name2 = ausbBetrieb.Kontakt.Firmenname.Name2;
            
            // With no address list, the addresses, HA and KA stay null and nothing is checked.
            if (ausbBetrieb.Adressen != null)
            {
                Adressen = ausbBetrieb.Adressen.Where(x => !x.TechDaten.Geloescht).Select(x => new AdressePrintModel(x)).ToArray();

                try
                {
                    // Single throws unless exactly one remaining address carries each flag. One
                    // address may carry both flags and then serves as both.
                    HA = Adressen.Single(x => x.IstHauptanschrift);
                    KA = Adressen.Single(x => x.IstKorrespondenzanschrift);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The new exception keeps the original as its inner exception, and the message
                    // states how many addresses remained after the deleted ones were filtered out.
                    throw new Exception($"Ein Kontakt muss eine Haupt- und eine Korrespondenzanschrift besitzen. Dies ist bei Kontakt Id {Id} nicht der Fall. Dieser Kontakt verfügt über {Adressen.Count()} Adressen gesamt.", ex);
                }
                
            }
        }

        public int Id { get; set; }
        public string Anzeigename { get; set; }
        public string Bemerkungen { get; set; }
        public string Firmenname_Name1 { get; set; }
        public string Firmenname_Name2 { get; set; }
        public AdressePrintModel[] Adressen { get; set; }
        public AdressePrintModel HA { get; set; }
        public AdressePrintModel KA { get; set; }
    }
}
