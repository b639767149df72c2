/*
 * Copies participant data from the emaw 218 message types onto the application's entities. Names,
 * a residence address, an optional guardian address and the social insurance number go onto a
 * Teilnehmer; the contact's salutation, phone, e-mail and name go onto the first EmawDaten entry
 * of a Teilnahmeverlauf.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Core;

using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.Setup.Helper;
using Priletra.life.Components;
using Priletra.life;

namespace Priletra.life
{
    public partial class WizardData
    {
        private static void IntegrateTeilnehmerdatenTyp218(data.EntityClasses.Teilnehmer Tn, TeilnehmerdatenTyp Teilnehmerdaten, DateTime EreignisDatum)
        {
            Tn.Name.Vorname = Teilnehmerdaten.vorname;
            Tn.Name.Nachname = Teilnehmerdaten.name;

            // The non-short-circuit & evaluates both null checks, so the address block runs
            // whenever the address or the communication data is present.
            if (!(Teilnehmerdaten.adresse == null & Teilnehmerdaten.kommunikation == null))
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.adresse, Teilnehmerdaten.kommunikation, EreignisDatum, true, (Teilnehmerdaten.betreuerdaten == null), ("Wohnort (Änderung)"), null));
                if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                {
                    // The suffix is written to the last entry of Tn.Adressen; with an empty
                    // collection Last() throws.
                    var Adr = (from cust in Tn.Adressen select cust).Last();
                    if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                        Adr.Anschrift.Zustellzusatz = Teilnehmerdaten.adressezusatz;
                }
            }
            if (Teilnehmerdaten.betreuerdaten != null)
            {
                // When betreuerkontakt is null, the ?. operator passes null communication data.
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.betreuerdaten.adresse, Teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, ("Betreuer/Vormund (Änderung)"), Teilnehmerdaten.betreuerdaten.betreuerkontakt));
            }

            // A null or empty number leaves both stored values unchanged.
            if (!string.IsNullOrEmpty(Teilnehmerdaten.sozialversicherungsnummer))
            {
                Tn.Infos.SVNr = Teilnehmerdaten.sozialversicherungsnummer;
                Tn.Infos.Rentenversicherungsnummer = Teilnehmerdaten.sozialversicherungsnummer;
            }
        }

        private static void IntegrateKontaktTyp218(data.EntityClasses.Teilnahmeverlauf Tn, KontaktTyp Kontakt)
        {
            // Only the first EmawDaten entry is written; an empty list throws.
            var emd = Tn.EmawDaten[0];
            emd.ApAnrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "";
            if (Kontakt.kommunikation != null)
            {
                emd.ApTelefon = Kontakt.kommunikation.telefon;
                emd.ApEMail = Kontakt.kommunikation.email;
            }
            // Trim drops the separator when a part is missing, so null vorname with "Meier" yields
            // "Meier".
            emd.ApName = (Kontakt.vorname + " " + Kontakt.name).Trim();
        }
    }
}
