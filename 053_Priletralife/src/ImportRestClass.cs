/*
 * Finds or creates the order that matches a measure, carrier and procedure branch during import.
 * The constructor searches the caller's order list for an order with a number entry matching all
 * three keys. If none matches, it builds a new order with reference numbers, enabled flags and one
 * number entry, then appends it to that list.
 */
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;

namespace Priletra.life;

public class ImportRestClass
{
    public System.Guid ID { get; set; }
    public string Bezeichnung { get; set; }
    public string MRF { get; set; }
    public string TRF { get; set; }
    public string VZ { get; set; }
    public System.DateTime Datum { get; set; }
    public Auftraege Auftrag;
    public IEmawData Datei;
    public Ereignisse Ereignis;

    public ImportRestClass(MassnahmeTyp Maßnahme, TraegerTyp Träger, string Verfahrenszweig, ref List<Auftraege> Aufträge)
    {
        VZ = Verfahrenszweig;
        // SingleOrDefault gives null when no order matches, which leads to creation below, and
        // throws when more than one order matches.
        Auftrag = Aufträge.Where(a => a.EmawNummern.Where(n => n.VerfahrenszweigNummer == VZ && n.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer &&
                                                               n.Traeger.Traegernummer == Träger.Traegernummer).Any()).SingleOrDefault();
        if (Auftrag == null)
        {
            Auftrag = new Auftraege();
            Auftrag.MandantenID = IdentityManager.ClientId;
            Auftrag.Auftragsdatum = System.DateTime.Now;
            Auftrag.Leistungstitel = Maßnahme.Bezeichnung;
            Auftrag.Anzeigename = Maßnahme.Bezeichnung;
            // Each reference number is set only when the measure supplies it, so missing values
            // add no empty entries.
            if (!string.IsNullOrEmpty(Maßnahme.VergabeNr))
            {
                MainModule.SetReferenzNr(RefNrArten.VergabeNr, Auftrag, Maßnahme.VergabeNr);
            }

            if (Maßnahme.LosNr != null)
            {
                MainModule.SetReferenzNr(RefNrArten.LosNr, Auftrag, Maßnahme.LosNr.ToString());
            }

            if (Maßnahme.LosLfdNr != null)
            {
                MainModule.SetReferenzNr(RefNrArten.LfdLosNr, Auftrag, Maßnahme.LosLfdNr.ToString());
            }

            Auftrag.EmawDaten = new AuftraegeEmawDaten();
            Auftrag.EmawDaten.AutoSendAW = true;
            Auftrag.EmawDaten.AutoSendFZ = true;
            Auftrag.EmawDaten.EmawAktiv = true;
            // The active flag is copied into Konfig only when a configuration object exists.
            if (Auftrag.Konfig != null)
            {
                Auftrag.Konfig.IsEmawActive = true;
            }

            Auftrag.EmawDaten.Verfahrenszweig = VZ;
            Auftrag.EmawNummern.Add(new AuftraegeEmawNummern()
            {
                Massnahme = Maßnahme, Traeger = Träger, VerfahrenszweigNummer = VZ, Status = 0
            });
            // Appending to the shared list lets a later construction with the same keys find this
            // order instead of creating a second one.
            Aufträge.Add(Auftrag);
        }
    }
}
