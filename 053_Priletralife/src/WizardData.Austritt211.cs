/*
 * Maps emaw 2.1.1 messages onto a participant's registration record: a monthly attendance report,
 * three kinds of exit message and a registration-contact message. Each method first stamps a
 * status on the new event, then fetches the registration through customer.GetRegistrierung and
 * writes the message's fields into it and into the customer. The three exit methods derive the
 * participation status the same way and resolve the end and destination reasons against the shared
 * lookup lists Beendígungsgründe and Verbleibsgründe. They expect the registration to already hold
 * at least one entry in EmawDaten, Massnahmeergebnisse and Qualifizierungsstufen.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Raldero.Types.Enums;
using emawObjects = Priletra.emaw.Core.emaw211;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
{
    #region emaw DM 2.1.1

    /// <summary>
    /// Writes one attendance entry per day of the reported month, skipping days marked keinTermin
    /// and days the message leaves out. The three branches are identical except for the concrete
    /// type of Item. An Item of any other type writes nothing, and a null Item throws.
    /// </summary>
    private static void IntegrateEmawAnwesenheit211(Priletra.life.emawUi.IEmawData emaw, emawObjects.AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        // The attendance and exit messages set status 13 on the event, while the contact message
        // sets 2.
        NeuesEreignis.Status = 13;
        // Only this call passes saveOperations as true; the other methods pass false.
        var Registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, saveOperations: true);
        if (anwesenheit.Item != null)
        {
            var type = anwesenheit.Item.GetType();
            if (type == typeof(emawObjects.AnwesenheitMonat28Oder29Typ))
            {
                var anwesenheitsTage = ((emawObjects.AnwesenheitMonat28Oder29Typ)anwesenheit.Item).tag;
                // The loop bound comes from the calendar, not from the array: jahr "2024" with
                // Monat 2 gives 29 days. int.Parse throws if jahr is not numeric.
                var daysInMonth = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat);

                for (var i = 1; i <= daysInMonth; i++)
                {
                    // Days past the end of the array count as absent. A 28-entry array in a 29-day
                    // month leaves day 29 without an entry, and entries beyond the month's length
                    // are never read.
                    var anwesenheitsTag = anwesenheitsTage.Length >= i ? anwesenheitsTage[i - 1] : null;
                    if (anwesenheitsTag != null)
                    {
                        var anwesenheitsAuspraegung = anwesenheitsTag.auspraegung;
                        // Days marked keinTermin produce no attendance entry.
                        if (anwesenheitsAuspraegung != emawObjects.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            // Passes the value's XML enum description, with true as the second
                            // argument, and builds the date from the reported year, month and loop
                            // day.
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(Registrierung, Enumerations.EnumFunctions.GetXMLEnumDescription(anwesenheitsAuspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                        }
                    }
                }
            }
            else if (type == typeof(emawObjects.AnwesenheitMonat30Typ))
            {
                var anwesenheitsTage = ((emawObjects.AnwesenheitMonat30Typ)anwesenheit.Item).tag;
                var daysInMonth = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat);

                for (var i = 1; i <= daysInMonth; i++)
                {
                    var anwesenheitsTag = anwesenheitsTage.Length >= i ? anwesenheitsTage[i - 1] : null;
                    if (anwesenheitsTag != null)
                    {
                        var anwesenheitsAuspraegung = anwesenheitsTag.auspraegung;
                        if (anwesenheitsAuspraegung != emawObjects.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(Registrierung, Enumerations.EnumFunctions.GetXMLEnumDescription(anwesenheitsAuspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                        }
                    }
                }
            }
            else if (type == typeof(emawObjects.AnwesenheitMonat31Typ))
            {
                var anwesenheitsTage = ((emawObjects.AnwesenheitMonat31Typ)anwesenheit.Item).tag;
                var daysInMonth = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat);

                for (var i = 1; i <= daysInMonth; i++)
                {
                    var anwesenheitsTag = anwesenheitsTage.Length >= i ? anwesenheitsTage[i - 1] : null;
                    if (anwesenheitsTag != null)
                    {
                        var anwesenheitsAuspraegung = anwesenheitsTag.auspraegung;
                        if (anwesenheitsAuspraegung != emawObjects.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(Registrierung, Enumerations.EnumFunctions.GetXMLEnumDescription(anwesenheitsAuspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                        }
                    }
                }
            }
        }
        else
        {
            // A missing Item is treated as a schema mismatch and aborts the import with an
            // exception.
            throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
        }
    }

    /// <summary>
    /// Applies an exit message of the BVB kind. It marks the customer as exited, records the exit
    /// event, derives the participation status and, from hsaziel, an exam result. It also fills the
    /// end reason, destination reason, goal flag, last day and notice remark.
    /// </summary>
    private static void IntegrateEmawAustrittBVB211(Priletra.life.emawUi.IEmawData emaw, emawObjects.AustrittBVBTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        NeuesEreignis.Status = 13;
        var Registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, saveOperations: false);

        // These three customer fields are set the same way by every exit method.
        customer.Austritt = true;
        customer.Austrittsmeldung = true;
        customer.AustrittsmeldungAm = (DateTime?)emaw.EreignisDatum;

        // Overwrites any earlier exit event on the first emaw data entry and marks it done. Throws
        // if EmawDaten is empty.
        Registrierung.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

        Teilnahmestatus TeilnahmeStatus;

        // The two contract-end reasons count as Abgebrochen and every other reason as Beendet.
        switch (austritt.beendigung)
        {
            case emawObjects.BeendigungTyp.ausbildungsbetrieb_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            case emawObjects.BeendigungTyp.arbeitsverhaeltnis_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            default:
                TeilnahmeStatus = Teilnahmestatus.Beendet;
                break;
        }

        // A goal not reached overrides the reason: beendigung with any other value and
        // zielerreicht N still ends as Abgebrochen.
        if (austritt.zielerreicht == emawObjects.BooleanStringTyp.N)
        {
            TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
        }

        // A school-leaving result is stored as exam type 1 with status 4 when acquired and 3 when
        // aimed for but not acquired. Any other value adds no exam result.
        switch (austritt.hsaziel)
        {
            case emawObjects.HSAZielTyp.HSAerworben:
                Registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() { Pruefungsart = 1, Status = 4 });
                break;
            case emawObjects.HSAZielTyp.HSAangestrebtabernichterworben:
                Registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() { Pruefungsart = 1, Status = 3 });
                break;
            default:
                break;
        }
        // True for every hsaziel except HSAnichtangestrebt, including the two values that added an
        // exam result above.
        Registrierung.Massnahmeziele.HSAvorgesehen = (austritt.hsaziel != emawObjects.HSAZielTyp.HSAnichtangestrebt);
        // The enum is stored as its integer value.
        Registrierung.Status = (int)TeilnahmeStatus;
        Registrierung.StatusSeit = emaw.EreignisDatum;

        // Matches the enum's name string against TypEmaw. Single throws when no list entry or more
        // than one entry matches, and First throws when Massnahmeergebnisse is empty, so either
        // case aborts the import.
        Registrierung.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();

        // The destination reason is resolved the same way, with the same exceptions on zero or
        // duplicate matches.
        Registrierung.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

        // The last day is optional. Without it the end of the real period stays as it was.
        if (austritt.letztertag != null)
        {
            Registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
        }

        // True only for J; any other value stores false.
        Registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == emawObjects.BooleanStringTyp.J);
        if (austritt.kuendigung != null)
        {
            // Replaces the remarks of the first qualification stage with both notice dates in the
            // current culture's short date format.
            Registrierung.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }
    }

    /// <summary>
    /// Applies an exit message of the BNF kind. It works the same way as the BVB exit, but records
    /// the training result as exam type 5 and does not set HSAvorgesehen.
    /// </summary>
    private static void IntegrateEmawAustrittBNF211(Priletra.life.emawUi.IEmawData emaw, emawObjects.AustrittBNFTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        NeuesEreignis.Status = 13;
        var Registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, saveOperations: false);

        customer.Austritt = true;
        customer.Austrittsmeldung = true;
        customer.AustrittsmeldungAm = (DateTime?)emaw.EreignisDatum;

        Registrierung.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

        Teilnahmestatus TeilnahmeStatus;

        switch (austritt.beendigung)
        {
            case emawObjects.BeendigungTyp.ausbildungsbetrieb_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            case emawObjects.BeendigungTyp.arbeitsverhaeltnis_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            default:
                TeilnahmeStatus = Teilnahmestatus.Beendet;
                break;
        }

        if (austritt.zielerreicht == emawObjects.BooleanStringTyp.N)
        {
            TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
        }

        // Training result as exam type 5: status 3 when the qualification was reached, 4 when not
        // reached and 2 when participation ended before the final exam. Other values add nothing.
        switch (austritt.ergebnisausbildung)
        {
            case emawObjects.ErgebnisAusbildungTyp.Abschlusserreicht:
                Registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() { Pruefungsart = 5, Status = 3 });
                break;
            case emawObjects.ErgebnisAusbildungTyp.Abschlussnichterreicht:
                Registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() { Pruefungsart = 5, Status = 4 });
                break;
            case emawObjects.ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet:
                Registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() { Pruefungsart = 5, Status = 2 });
                break;
            default:
                break;
        }
        Registrierung.Status = (int)TeilnahmeStatus;
        Registrierung.StatusSeit = emaw.EreignisDatum;

        // As in the other exit methods, Single throws unless exactly one lookup entry matches the
        // enum name.
        Registrierung.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();

        Registrierung.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

        if (austritt.letztertag != null)
        {
            Registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
        }

        Registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == emawObjects.BooleanStringTyp.J);
        if (austritt.kuendigung != null)
        {
            Registrierung.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }
    }

    /// <summary>
    /// Applies a plain exit message: the same customer flags, exit event, status derivation,
    /// reasons, last day and notice remark as the other exit methods, but without any exam result.
    /// </summary>
    private static void IntegrateEmawAustritt211(Priletra.life.emawUi.IEmawData emaw, emawObjects.AustrittTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        NeuesEreignis.Status = 13;
        Teilnahmeverlauf Registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, saveOperations: false);

        customer.Austritt = true;
        customer.Austrittsmeldung = true;
        customer.AustrittsmeldungAm = (DateTime?)emaw.EreignisDatum;

        Registrierung.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

        Teilnahmestatus TeilnahmeStatus;

        switch (austritt.beendigung)
        {
            case emawObjects.BeendigungTyp.ausbildungsbetrieb_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            case emawObjects.BeendigungTyp.arbeitsverhaeltnis_vertragsende:
                TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
                break;
            default:
                TeilnahmeStatus = Teilnahmestatus.Beendet;
                break;
        }

        if (austritt.zielerreicht == emawObjects.BooleanStringTyp.N)
        {
            TeilnahmeStatus = Teilnahmestatus.Abgebrochen;
        }

        Registrierung.Status = (int)TeilnahmeStatus;
        Registrierung.StatusSeit = emaw.EreignisDatum;

        // Throws unless exactly one lookup entry matches.
        Registrierung.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();

        Registrierung.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

        if (austritt.letztertag != null)
        {
            Registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
        }

        Registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == emawObjects.BooleanStringTyp.J);
        if (austritt.kuendigung != null)
        {
            Registrierung.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }
    }

    /// <summary>
    /// Applies a registration-contact message. It sets the contact flag and event, and copies the
    /// employment agency contact person, the participant's home address, the rehabilitation and
    /// boarding flags, the guardian address, the funding period and the waiting-list status.
    /// </summary>
    private static void IntegrateEmawAnmeldungKontakt211(Priletra.life.emawUi.IEmawData emaw, emawObjects.AnmeldungKontaktTyp anmeldung, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        // The contact message sets status 2, unlike the 13 used by the attendance and exit
        // methods.
        NeuesEreignis.Status = 2;
        var Registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, saveOperations: false);

        customer.AnmeldungKontakt = true;
        customer.AnmeldungKontaktAm = emaw.EreignisDatum;
        var EmawDaten = Registrierung.EmawDaten[0];
        EmawDaten.AnmeldungKontakt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

        if (anmeldung.ansprechpartnerba != null)
        {
            // Any salutation other than Frau or Herr is stored as an empty string.
            EmawDaten.ApAnrede = anmeldung.ansprechpartnerba.anrede == emawObjects.AnredeTyp.Frau ? "Frau" : anmeldung.ansprechpartnerba.anrede == emawObjects.AnredeTyp.Herr ? "Herr" : "";
            if (anmeldung.ansprechpartnerba.kommunikation != null)
            {
                EmawDaten.ApTelefon = anmeldung.ansprechpartnerba.kommunikation.telefon;
                EmawDaten.ApEMail = anmeldung.ansprechpartnerba.kommunikation.email;
            }
            // Null parts concatenate as empty strings and Trim removes the leftover space, so
            // vorname null with name "X" gives "X".
            EmawDaten.ApName = (anmeldung.ansprechpartnerba.vorname + " " + anmeldung.ansprechpartnerba.name).Trim();
        }

        if (anmeldung.kundendaten != null)
        {
            // An address entry is created when either the postal address or the communication data
            // is present. The fifth argument is true only when no guardian data is supplied.
            if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null)
            {
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(anmeldung.kundendaten.adresse, anmeldung.kundendaten.kommunikation, NeuesEreignis.EreignisDatum, true, anmeldung.kundendaten.betreuerdaten == null, "Wohnort", null));
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                {
                    // Takes the last entry of the address list, which this code expects to be the
                    // one just added above.
                    var Adr = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                    {
                        Adr.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                    }
                }
            }

            // True only when the flag is specified and not J. An unspecified flag yields false.
            customer.Teilnehmer.Zusatzinfos.RehaFall = ((anmeldung.kundendaten.allgemeinerteilnehmerSpecified == true) && (anmeldung.kundendaten.allgemeinerteilnehmer != emawObjects.BooleanStringTyp.J));
            // Sets form 1 only when the flag is specified and J; otherwise the existing value is
            // kept.
            if ((anmeldung.kundendaten.internatSpecified == true) && (anmeldung.kundendaten.internat == emawObjects.BooleanStringTyp.J))
            {
                customer.Teilnehmer.Zusatzinfos.Unterbringungsform = 1;
            }
            if (anmeldung.kundendaten.betreuerdaten != null)
            {
                // betreuerkontakt is optional; without it the entry has no communication data and
                // no name.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(anmeldung.kundendaten.betreuerdaten.adresse, anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund", anmeldung.kundendaten.betreuerdaten.betreuerkontakt));
            }
            // Both ends of the funding period are taken from the message together.
            if (anmeldung.kundendaten.foerderdauer != null)
            {
                Registrierung.FoerderZeitraum.Von = anmeldung.kundendaten.foerderdauer.von.ToDate();
                Registrierung.FoerderZeitraum.Bis = anmeldung.kundendaten.foerderdauer.bis.ToDate();
            }
            // Waiting-list entries get status 4. StatusSeit starts as the event date and is
            // replaced by the capture date when one is given, which also sets the remark text.
            if (anmeldung.kundendaten.statuswartet == emawObjects.BooleanStringTyp.J)
            {
                Registrierung.Status = 4;
                Registrierung.StatusSeit = emaw.EreignisDatum;
                if (anmeldung.kundendaten.warteterfassungsdatum != null)
                {
                    Registrierung.Bemerkungen = "Auf Warteliste erfasst seit dem " + anmeldung.kundendaten.warteterfassungsdatum.ToDate().ToShortDateString();
                    Registrierung.StatusSeit = anmeldung.kundendaten.warteterfassungsdatum.ToDate();
                }
            }
        }
    }
    #endregion
}
