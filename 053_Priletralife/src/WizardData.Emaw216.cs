/*
 * Applies one incoming emaw216 event to an imported customer record and its registration, and sets
 * the status of the new event record. The single method compares the event's exact runtime type
 * against a long if/else chain. A correction event is unwrapped and its replacement event is
 * dispatched through a switch instead. Most branches look up the registration, set flags and dates
 * on the customer, set the registration's status and StatusSeit, and stamp an Ereignis entry into
 * the first EmawDaten record. After any branch, a remark line is added for the event whenever the
 * customer carries a CoSachID, and its direction comes from the status chosen here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Raldero.Infrastructure.Extensions;
using Priletra.emaw.Core.emaw216;
using Priletra.life.Enumerations;
using Priletra.life.Types;
using Priletra.life.UserControls;
using static Priletra.life.Settings;
using emaw216 = Priletra.emaw.Core.emaw216;

namespace Priletra.life;

public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
{
    /// <summary>
    /// Entry point for one emaw216 event. The branch taken depends on emaw.EreignisTyp.
    /// NeuesEreignis is passed by ref so that the Status and other values set here reach the
    /// caller. Aufträge is threaded by ref into every GetRegistrierung call and helper. customer is
    /// taken by value, so a reference a helper assigns through its own ref parameter is visible
    /// only for the rest of this method. memFolder, file, emawLib, LibExtensionId and libTreeNode
    /// are used only by the BeurteilungTyp branch.
    /// </summary>
    private static void IntegrateEmaw216dataInCustomer(Priletra.life.emawUi.IEmawData emaw, ImportTnClass customer, ref Priletra.life.data.EntityClasses.Ereignisse NeuesEreignis, List<Priletra.life.data.EntityClasses.Auftraege> Aufträge, System.IO.DirectoryInfo memFolder, System.IO.FileInfo? @file, OnlineDokumentenBibliothek? emawLib, int? LibExtensionId, TreeNode libTreeNode)
    {
        // The comparison uses Type equality, so only the exact type matches. A subclass of
        // KorrekturTyp would fall through to the later branches or to none.
        if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.KorrekturTyp))
        {
            // ereignisneu carries the replacement event. The switch below tests its runtime type
            // with type patterns, which also match derived types, and the first matching case
            // wins.
            var korrektur = emaw.Ereignis<KorrekturTyp>();
            switch (korrektur.ereignisneu)
            {
                case AnmeldungKontaktTyp anmeldungKontakt:
                    // This mirrors the top-level AnmeldungKontaktTyp branch, but passes the
                    // unwrapped replacement instead of reading the event from emaw.
                    IntegrateEmawAnmeldungKontakt216(emaw, anmeldungKontakt, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AnmeldungTyp anmeldung:
                    IntegrateEmawAnmeldung216(emaw, anmeldung, customer, NeuesEreignis, ref Aufträge);
                    break;
                case SVAnmeldungTyp:
                    // The registration result is discarded, so this call matters only for what it
                    // does to customer or to the Aufträge list passed by ref. No Status is
                    // assigned in this method for this case.
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
                    break;
                case EintrittTyp eintritt:
                    // The corrected entry's beginn value, converted with ToDate, is passed as the
                    // entry date.
                    IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, eintritt.beginn.ToDate());
                    break;
                case NichtantrittTyp:
                    IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AnwesenheitMonatTyp anwesenheitMonat:
                    IntegrateEmawAnwesenheit216(emaw, anwesenheitMonat, customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case PhaseIVerlaengerungTyp:
                    // A corrected PhaseIVerlaengerungTyp also looks up the registration. The
                    // uncorrected branch further down only sets the status.
                    NeuesEreignis.Status = 13;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    break;
                case PhaseIEndeTyp:
                    IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                // These seven types get the same treatment as the matching top-level branch near
                // the end: status 13 and a registration lookup whose result is discarded.
                case MitteilungPraktikumsverguetungTyp or WechselAusbildungsformTyp or WechselAusbildungsformV2Typ or KooperationBetriebTyp or KooperationBetriebV2Typ or WochenFehlzeitTyp or VerlaengerungTyp:
                    NeuesEreignis.Status = 13;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    break;
                case AustrittBNFTyp:
                    // The case pattern binds no variable, so the value is cast explicitly. The
                    // cast cannot fail because this case already matched that type.
                    IntegrateEmawAustrittBnf216(emaw, (AustrittBNFTyp)korrektur.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AustrittBVBTyp:
                    IntegrateEmawAustrittBvb216(emaw, (AustrittBVBTyp)korrektur.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AustrittTyp:
                    IntegrateEmawAustritt216(emaw, (AustrittTyp)korrektur.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                default:
                    // An unhandled corrected type aborts the whole integration. The exception
                    // propagates before the closing remark is written.
                    throw new NotImplementedException("fehlender korrigierter Typ: " + korrektur.ereignisneu.GetType().Name);
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAnmeldungTyp))
        {
            // Status 2 maps to EmawMessageDirection.Received in the remark added at the end of the
            // method. Status 13 maps to Sended, and any other value maps to Unknown.
            NeuesEreignis.Status = 2;
            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;
            // This is the only lookup that passes DefinedTypes.AGH as an extra argument.
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AGH);
            AGHAnmeldungTyp agh = (AGHAnmeldungTyp)emaw.Ereignis<AGHAnmeldungTyp>();
            tn.Status = 4;
            tn.StatusSeit = emaw.EreignisDatum;
            // The code assumes the registration has at least one EmawDaten entry. An empty
            // collection makes the indexer throw.
            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            // The stamped date and ID come from NeuesEreignis, not from emaw.EreignisDatum, so the
            // entry points back to the event record being created.
            daten.Anmeldung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The final false separates this call from the one in the AGHZusageAATyp branch, which
            // passes true for the same helper.
            IntegrateAghAnmeldedaten216(customer, tn, daten, NeuesEreignis.EreignisDatum, agh.anmeldedaten, false);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHZusageTraegerTyp))
        {
            NeuesEreignis.Status = 13;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.ZusageTräger = true;
            customer.ZusageTrägerAm = emaw.EreignisDatum;
            tn.Status = 1;
            tn.StatusSeit = emaw.EreignisDatum;
            // The null-coalescing gives the ConcatString extension a non-null string when no
            // remarks exist yet. Environment.NewLine is passed as the separator.
            tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.ZusageTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            var agh = emaw.Ereignis<AGHZusageTraegerTyp>();
            // This branch stamps ZusageTräger before passing the same daten object to the helper.
            IntegrateAghZusagedaten216(tn, daten, agh);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAbsageTraegerTyp))
        {
            NeuesEreignis.Status = 13;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AbsageTräger = true;
            customer.AbsageTrägerAm = emaw.EreignisDatum;
            tn.Status = 1;
            tn.StatusSeit = emaw.EreignisDatum;
            tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            // Unlike the Zusage branch, the rejection stores no detail data beyond the flag, the
            // remark and the stamp.
            daten.AbsageTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAbsageAATyp))
        {
            // A rejection confirmed by the JC sets Eintritt back to false and returns the
            // registration to status 1.
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.Eintritt = false;
            customer.AbsageAA = true;
            customer.AbsageAAAm = emaw.EreignisDatum;
            tn.Status = 1;
            tn.StatusSeit = emaw.EreignisDatum;
            tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.AbsageAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHZusageAATyp))
        {
            // Confirmation of the approval marks the customer as entered and resets the
            // registration to status 0. The check below may then replace that status with 3.
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.Eintritt = true;
            customer.ZusageAA = true;
            customer.ZusageAAAm = emaw.EreignisDatum;
            tn.Status = 0;
            tn.StatusSeit = emaw.EreignisDatum;
            var agh = emaw.Ereignis<AGHZusageAATyp>();
            tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.ZusageAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // Passing true here, after ZusageAA has been stamped, runs the participation data
            // through the helper a second time in the approval variant.
            IntegrateAghAnmeldedaten216(customer, tn, daten, NeuesEreignis.EreignisDatum, agh.anmeldedaten, true);
            // The property pattern binds only a non-null end date. For example, if the real period
            // ended yesterday, the status becomes 3 with StatusSeit set to that end date. An end
            // of today or later, or no end date, leaves status 0.
            if (tn.Qualifizierungsstufen[0].RealerZeitraum.Bis is { } bis && bis < DateTime.Today)
            {
                tn.Status = 3;
                tn.StatusSeit = tn.Qualifizierungsstufen[0].RealerZeitraum.Bis.Value;
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHNichtantrittVonTraegerTyp))
        {
            NeuesEreignis.Status = 13;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantritt = true;
            customer.AGHNichtantrittAm = emaw.EreignisDatum;

            // No registration status is changed here. Only the customer flags and the
            // NichtantrittTräger stamp record the non-start.
            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.NichtantrittTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHBestaetigungTyp))
        {
            // The customer flags below are set before the event kind is checked, so they stay set
            // even when the else path throws.
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantrittBestätigt = true;
            customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;
            var bestätigung = emaw.Ereignis<AGHBestaetigungTyp>();

            // Only a confirmation that refers to a non-start reported by the provider is handled.
            // Any other referenced event kind throws.
            if (bestätigung.ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
            {
                tn.Status = 1;
                tn.StatusSeit = emaw.EreignisDatum;

                Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
                daten.NichtantrittBestätigung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else
            {
                throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAblehnungTyp))
        {
            // As with the confirmation, the customer flags are set before the event kind is
            // checked.
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantrittAbgelehnt = true;
            customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;
            var bestätigung = emaw.Ereignis<AGHAblehnungTyp>();

            if (bestätigung.ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
            {
                Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
                daten.NichtantrittAblehnung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The rejection reopens the non-start record stamped by the
                // AGHNichtantrittVonTraegerTyp branch by clearing Erledigt and its date. The code
                // assumes that record exists, because it reads NichtantrittTräger without a null
                // check.
                daten.NichtantrittTräger.Erledigt = false;
                daten.NichtantrittTräger.Datum = null;
            }
            else
            {
                throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAenderungTeilnehmerdatenTyp))
        {
            // This branch does no registration lookup and changes only customer.Teilnehmer.
            NeuesEreignis.Status = 2;
            AGHAenderungTeilnehmerdatenTyp Inhalt = emaw.Ereignis<AGHAenderungTeilnehmerdatenTyp>();

            // The name fields are overwritten unconditionally from the event.
            customer.Teilnehmer.Name.Vorname = Inhalt.vorname;
            customer.Teilnehmer.Name.Nachname = Inhalt.name;

            if (Inhalt.adresse is not null)
            {
                bool primäradresse = Inhalt.betreuerdaten is null; // bei möglichem betreuer zuerst mal davon ausgehen dass keine primäradresse

                // The final label string marks the address as coming from a change event. The
                // primary flag follows the rule noted on the line above.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(Inhalt.adresse, null, NeuesEreignis.EreignisDatum, true, primäradresse, "Wohnort (Änderung)"));
                if (!string.IsNullOrEmpty(Inhalt.adressezusatz))
                {
                    // The code relies on the address just added being the last element of
                    // Adressen. The additional delivery line is written onto that entry.
                    var adresse = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(Inhalt.adressezusatz))
                    {
                        adresse.Anschrift.Zustellzusatz = Inhalt.adressezusatz;
                    }
                }
            }
            if (Inhalt.betreuerdaten is not null)
            {
                // The guardian address is always added as primary. So when guardian data is
                // present, it takes the primary role that the residence address gave up above.
                // betreuerkontakt may be null, so its communication data is read with ?.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(Inhalt.betreuerdaten.adresse, Inhalt.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", Inhalt.betreuerdaten.betreuerkontakt));
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAustrittVorzeitigVonJCTyp))
        {
            NeuesEreignis.Status = 2;

            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // Status 2 and Austritt mark the exit as final. The real end date is set only when the
            // event supplies an exit date.
            customer.Austritt = true;
            customer.AustrittVorzeitigAA = true;
            customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;
            AGHAustrittVorzeitigVonJCTyp Inhalt = emaw.Ereignis<AGHAustrittVorzeitigVonJCTyp>();

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.AustrittVorzeitigAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            tn.Status = 2;
            tn.StatusSeit = emaw.EreignisDatum;
            if (Inhalt.austrittsdatum is not null)
            {
                tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = Inhalt.austrittsdatum.ToDate();
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAustrittVorzeitigVonTraegerTyp))
        {
            NeuesEreignis.Status = 13;

            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // A provider's exit request does not change Austritt or the registration status. Those
            // change only when the JC confirms or rejects it in the branches below.
            customer.AustrittVorzeitigTräger = true;
            customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;
            AGHAustrittVorzeitigVonTraegerTyp Inhalt = emaw.Ereignis<AGHAustrittVorzeitigVonTraegerTyp>();

            // Without an exit date the remark reads "Vorzeitiger Austritt beantragt.". With a
            // date, " zum " and the short date are inserted before " beantragt.".
            tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt" + (Inhalt.austrittsdatum is null ? "" : " zum " + Inhalt.austrittsdatum.ToDate().ToShortDateString()) + " beantragt.", Environment.NewLine);
            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.AustrittVorzeitigTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            if (Inhalt.austrittsdatum is not null)
            {
                // The remark above is built before this null check and reads the exit date
                // only when one is present.
                tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = Inhalt.austrittsdatum.ToDate();
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHBestaetigungAustrittTyp))
        {
            NeuesEreignis.Status = 2;

            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // The confirmation sets Austritt and status 2 but leaves the real end date as the
            // request branch set it.
            customer.Austritt = true;
            customer.AustrittVorzeitigBestätigung = true;
            customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.AustrittBestätigung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            tn.Status = 2;
            tn.StatusSeit = emaw.EreignisDatum;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHAblehnungAustrittTyp))
        {
            NeuesEreignis.Status = 2;

            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.Austritt = false;
            customer.AustrittVorzeitigAblehnung = true;
            customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;
            AGHAblehnungAustrittTyp Inhalt = emaw.Ereignis<AGHAblehnungAustrittTyp>();

            // Only the two reasons compared here add a remark. Any other value of begruendung
            // leaves Bemerkungen unchanged.
            if (Inhalt.begruendung == AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum)
            {
                tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
            }
            else if (Inhalt.begruendung == AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt)
            {
                tn.Bemerkungen = (tn.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
            }

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.AustrittAblehnung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AGHVerlaengerungTeilnahmeTyp))
        {
            NeuesEreignis.Status = 2;

            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AGHVerlaengerungTeilnahmeTyp Inhalt = emaw.Ereignis<AGHVerlaengerungTeilnahmeTyp>();
            // The funding end and the planned end of the first qualification stage both take the
            // new extension date.
            tn.FoerderZeitraum.Bis = Inhalt.verlaengerungbis.ToDate();
            tn.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = tn.FoerderZeitraum.Bis;

            // Status 3 is the "ended" state set in the AGHZusageAATyp branch when the real end
            // date has passed. With a new end after today, the registration returns to status 0
            // from its real start date, and the real end is cleared. If the real start is null,
            // GetValueOrDefault yields DateTime.MinValue. Otherwise the registration stays at
            // status 3, and StatusSeit and the real end both move to the new end date.
            if (tn.Status == 3)
            {
                if (tn.FoerderZeitraum.Bis.Value > DateTime.Today)
                {
                    tn.Status = 0;
                    tn.StatusSeit = tn.Qualifizierungsstufen[0].RealerZeitraum.Von.GetValueOrDefault();
                    tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                }
                else
                {
                    tn.StatusSeit = tn.FoerderZeitraum.Bis.Value;
                    tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = tn.StatusSeit;
                }
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungTyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungBeiTraegerTyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungABHTyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungBAETyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungBVBTyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungAMPTyp) ||
                 emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungREHATyp))
        {
            // All seven registration types share one handler and are read through the same generic
            // accessor as AnmeldungTyp.
            IntegrateEmawAnmeldung216(emaw, emaw.Ereignis<AnmeldungTyp>(), customer, NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnmeldungKontaktTyp))
        {
            IntegrateEmawAnmeldungKontakt216(emaw, emaw.Ereignis<AnmeldungKontaktTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AenderungAnsprechpartnerBATyp))
        {
            // The contact person is updated only when the event carries one. Otherwise only the
            // status and the registration lookup take effect.
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AenderungAnsprechpartnerBATyp aenderung = emaw.Ereignis<AenderungAnsprechpartnerBATyp>();
            if (aenderung.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp216(tn, aenderung.ansprechpartnerba);
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AenderungTeilnehmerdatenTyp))
        {
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AenderungTeilnehmerdatenTyp aenderung = emaw.Ereignis<AenderungTeilnehmerdatenTyp>();
            if (aenderung.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp216(tn, aenderung.ansprechpartnerba);
            }
            if (aenderung.teilnehmerdaten is not null)
            {
                // Personal data is written to the customer's Teilnehmer, not to the registration.
                // The event date is passed along.
                IntegrateTeilnehmerdatenTyp216(customer.Teilnehmer, aenderung.teilnehmerdaten, NeuesEreignis.EreignisDatum);
            }
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AnwesenheitMonatTyp))
        {
            IntegrateEmawAnwesenheit216(emaw, emaw.Ereignis<AnwesenheitMonatTyp>(), customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AustrittTyp))
        {
            IntegrateEmawAustritt216(emaw, emaw.Ereignis<AustrittTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AustrittBNFTyp))
        {
            IntegrateEmawAustrittBnf216(emaw, emaw.Ereignis<AustrittBNFTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AustrittBVBTyp))
        {
            IntegrateEmawAustrittBvb216(emaw, emaw.Ereignis<AustrittBVBTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.BeurteilungTyp))
        {
            NeuesEreignis.Status = 13;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // The occasion enum is turned into its display text with GetEmawEnumDescription before
            // being handed to CreateBeurteilung.
            var anlass = emaw.Ereignis<BeurteilungTyp>().anlass.GetEmawEnumDescription();

            CreateBeurteilung(emaw, tn, emaw.EreignisDatum, anlass, memFolder, file, emawLib, libTreeNode, LibExtensionId, NeuesEreignis, customer.Teilnehmer.Name.ToString());
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.MitteilungTyp))
        {
            // Status 1 has no direction mapping, so the closing remark records Unknown. This
            // branch does no registration lookup.
            NeuesEreignis.Status = 1;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.MitteilungPraktikumsverguetungTyp) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.WechselAusbildungsformTyp) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.WechselAusbildungsformV2Typ) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.KooperationBetriebTyp) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.KooperationBetriebV2Typ) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.WochenFehlzeitTyp) ||
            emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.VerlaengerungTyp))
        {
            // The same seven types appear as a single case in the correction switch and are
            // handled the same way there.
            NeuesEreignis.Status = 13;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.RueckmeldungKontaktTyp))
        {
            NeuesEreignis.Status = 13;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.RückmeldungKontakt = true;
            customer.RückmeldungKontaktAm = emaw.EreignisDatum;

            Priletra.life.data.EntityClasses.TeilnehmerEmawDaten daten = tn.EmawDaten[0];
            daten.RueckmeldungKontakt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.EintrittTyp))
        {
            IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<EintrittTyp>().beginn.ToDate());
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.NichtantrittTyp))
        {
            IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.SVAnmeldungTyp))
        {
            // As in the correction switch, no Status is assigned in this method for
            // SVAnmeldungTyp.
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.ZustimmungTyp))
        {
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            ZustimmungTyp inhalt = emaw.Ereignis<ZustimmungTyp>();
            // Consent and rejection differ only in the bool passed with the reason: true here and
            // false in the branch below.
            UpdateBeurteilung(emaw, tn, inhalt.begruendung, true);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.AblehnungTyp))
        {
            NeuesEreignis.Status = 2;
            var tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AblehnungTyp inhalt = emaw.Ereignis<AblehnungTyp>();
            UpdateBeurteilung(emaw, tn, inhalt.begruendung, false);
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.PhaseIVerlaengerungTyp))
        {
            // These three PhaseI branches set only the status. They do no registration lookup and
            // change no customer data.
            NeuesEreignis.Status = 13;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.PhaseIZustimmungTyp))
        {
            NeuesEreignis.Status = 2;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.PhaseIAblehnungTyp))
        {
            NeuesEreignis.Status = 2;
        }
        else if (emaw.EreignisTyp == typeof(Priletra.emaw.Core.emaw216.PhaseIEndeTyp))
        {
            IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }
        // This runs after every branch, including an event type that matches no branch, because
        // the chain has no final else. In that case Status keeps whatever value NeuesEreignis had
        // on entry.
        if (emaw.Kunde.CoSachID.HasValue)
        {
            // NamenZusatz is cut at its first '[' and the part before it is appended to the event
            // kind text. For example, "abc [x]" contributes "abc ". A null or blank suffix adds
            // nothing.
            customer.get_Bemerkungen(emaw.Kunde.CoSachID.Value).Add(emaw.EreignisID, Priletra.life.emawUi.EmawData.ArtToText(emaw.Ereignisart) + (string.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]), emaw.EreignisDatum, NeuesEreignis.Status switch
            {
                2 => Priletra.life.emawUi.EmawMessageDirection.Received,
                13 => Priletra.life.emawUi.EmawMessageDirection.Sended,
                _ => Priletra.life.emawUi.EmawMessageDirection.Unknown
            }, emaw.Bemerkung);
        }
    }
}
