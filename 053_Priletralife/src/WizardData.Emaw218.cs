/*
 * Folds one received emaw218 event into the imported customer record. The code checks the event's
 * runtime type (emaw.EreignisTyp) and updates customer flags and dates. It also updates the
 * registration returned by customer.GetRegistrierung, the first EmawDaten entry of that
 * registration and its first Qualifizierungsstufe, and sets NeuesEreignis.Status. A correction
 * (KorrekturTyp) is unwrapped, and its new event goes to the same helper methods that handle the
 * plain events. After the branch, when the customer has a CoSachID, the event is logged as a
 * remark. The status set in the branch decides that remark's direction: 2 means received, 13 means
 * sent, anything else unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Enumerations;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life
{
    public partial class WizardData : System.Windows.DependencyObject, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The customer parameter is not ref, yet several helpers receive it by ref. If a helper
        /// replaces it, the later branches and the remark step at the end use the replacement.
        /// Aufträge is passed by ref into every GetRegistrierung call, so those calls can change
        /// the caller's order list.
        /// </summary>
        private static void IntegrateEmaw218dataInCustomer(Priletra.life.emawUi.IEmawData emaw, ImportTnClass customer, ref Priletra.life.data.EntityClasses.Ereignisse NeuesEreignis, List<Priletra.life.data.EntityClasses.Auftraege> Aufträge, DirectoryInfo memFolder, FileInfo file, OnlineDokumentenBibliothek emawLib, int? LibExtensionId, TreeNode libTreeNode)
        {
            //custom items
            if (emaw.EreignisTyp == typeof(emaw218.KorrekturTyp))
            {
                // The correction carries the corrected event in ereignisneu. The switch below
                // handles it just like the matching plain event further down.
                var corrEvent = emaw.Ereignis<emaw218.KorrekturTyp>();

                #region get corrected event
                
                // Type patterns are tried from top to bottom, so the first case whose type matches
                // the runtime object wins. Keep the more specific Austritt cases above AustrittTyp
                // when reordering.
                switch (corrEvent.ereignisneu)
                {
                    // Unlike the Anmeldung helper below, this helper gets the customer, the new
                    // event and the orders all by ref.
                    case emaw218.AnmeldungKontaktTyp tempAnmKontakt:
                        IntegrateEmawAnmeldungKontakt218(emaw, tempAnmKontakt, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.AnmeldungTyp tempAnm:
                        IntegrateEmawAnmeldung218(emaw, tempAnm, customer, NeuesEreignis, ref Aufträge);
                        break;
                    // The result of GetRegistrierung is discarded. Only its effect on customer and
                    // Aufträge matters before the SV registration is integrated.
                    case emaw218.SVAnmeldungTyp:
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                        IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
                        break;
                    case emaw218.EintrittTyp tempEtr:
                        // The start date is taken from the corrected event's beginn and converted
                        // with ToDate, the same way as in the plain EintrittTyp branch.
                        IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, tempEtr.beginn.ToDate());
                        break;
                    case emaw218.NichtantrittTyp:
                        IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.AnwesenheitMonatTyp tempAnwMon:
                        IntegrateEmawAnwesenheit218(emaw, tempAnwMon, customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.PhaseIVerlaengerungTyp:
                        // A corrected PhaseIVerlaengerungTyp also looks up the registration. The
                        // plain PhaseIVerlaengerungTyp branch further down only sets the status.
                        NeuesEreignis.Status = 13;
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                        break;
                    case emaw218.PhaseIEndeTyp:
                        IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.MitteilungPraktikumsverguetungTyp:
                    case emaw218.WechselAusbildungsformTyp:
                    case emaw218.WechselAusbildungsformV2Typ:
                    case emaw218.KooperationBetriebTyp:
                    case emaw218.KooperationBetriebV2Typ:
                    case emaw218.WochenFehlzeitTyp:
                    case emaw218.VerlaengerungTyp:
                        // These seven types match the grouped plain branch further down: status 13
                        // and a registration lookup, with no data changed.
                        NeuesEreignis.Status = 13;
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                        break;
                    case emaw218.AustrittBNFTyp tempAustrBnf:
                        IntegrateEmawAustrittBnf218(emaw, tempAustrBnf, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.AustrittBVBTyp tempAustrBvb:
                        IntegrateEmawAustrittBvb218(emaw, tempAustrBvb, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case emaw218.AustrittTyp tempAustr:
                        IntegrateEmawAustritt218(emaw, tempAustr, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    default:
                        // Any other corrected type aborts the whole integration. A null
                        // ereignisneu matches no type pattern and lands here too, where GetType()
                        // then throws a NullReferenceException instead.
                        throw new NotImplementedException("fehlender korrigierter Typ: " + corrEvent.ereignisneu.GetType().Name);
                }
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAnmeldungTyp))
            {
                #region AGH-Anmeldung integrieren
                // Status 2 makes the closing remark record this event as received.
                NeuesEreignis.Status = 2;

                customer.Anmeldung = true;
                customer.AnmeldungAm = emaw.EreignisDatum;
                // Only this branch requests the registration with DefinedTypes.AGH. The other AGH
                // branches use the default overload.
                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AGH);
                var aghAnmeldung = emaw.Ereignis<emaw218.AGHAnmeldungTyp>();

                registerCp.Status = 4;
                registerCp.StatusSeit = emaw.EreignisDatum;

                // Every AGH branch writes into the first EmawDaten entry, so that list must hold
                // at least one entry or indexing throws.
                var aghData = registerCp.EmawDaten[0];
                // Each AGH step is stored as an Ereignis holding the new event's date and ID,
                // marked Erledigt.
                aghData.Anmeldung = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The last argument is false here and true in the JC-acceptance branch. It is the
                // only difference between the two calls.
                IntegrateAghAnmeldedaten218(customer, registerCp, aghData, NeuesEreignis.EreignisDatum, aghAnmeldung.anmeldedaten, false);
                #endregion AGH-Anmeldung integrieren
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHZusageTraegerTyp))
            {
                #region AGH-Zusage vom Träger integrieren
                // Status 13 makes the closing remark record this event as sent.
                NeuesEreignis.Status = 13;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                customer.ZusageTräger = true;
                customer.ZusageTrägerAm = emaw.EreignisDatum;

                // A provider acceptance puts the registration in status 1 from the event date.
                registerCp.Status = 1;
                registerCp.StatusSeit = emaw.EreignisDatum;
                // Null remarks are treated as an empty string before ConcatString appends the new
                // line of text, with Environment.NewLine as the separator argument.
                registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

                var aghData = registerCp.EmawDaten[0];
                aghData.ZusageTräger = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The acceptance details are read from the event and merged into the registration
                // and its AGH data.
                IntegrateAghZusagedaten218(registerCp, aghData, emaw.Ereignis<emaw218.AGHZusageTraegerTyp>());
                #endregion AGH-Zusage vom Träger integrieren
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAbsageTraegerTyp))
            {
                // This mirrors the provider acceptance: same status 1 and a remark, but no detail
                // data is merged.
                NeuesEreignis.Status = 13;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                customer.AbsageTräger = true;
                customer.AbsageTrägerAm = emaw.EreignisDatum;

                registerCp.Status = 1;
                registerCp.StatusSeit = emaw.EreignisDatum;
                registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

                var aghData = registerCp.EmawDaten[0];
                aghData.AbsageTräger = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAbsageAATyp))
            {
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // A JC rejection clears the customer's Eintritt flag. The JC acceptance below sets
                // it.
                customer.Eintritt = false;
                customer.AbsageAA = true;
                customer.AbsageAAAm = emaw.EreignisDatum;

                registerCp.Status = 1;
                registerCp.StatusSeit = emaw.EreignisDatum;
                registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

                var aghData = registerCp.EmawDaten[0];
                aghData.AbsageAA = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHZusageAATyp))
            {
                #region AGH-Zusage vom Arbeitsamt integrieren
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // Acceptance by the JC marks the customer as entered, and the registration goes to
                // status 0.
                customer.Eintritt = true;
                customer.ZusageAA = true;
                customer.ZusageAAAm = emaw.EreignisDatum;

                registerCp.Status = 0;
                registerCp.StatusSeit = emaw.EreignisDatum;

                var aghZusage = emaw.Ereignis<emaw218.AGHZusageAATyp>();
                registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

                var aghData = registerCp.EmawDaten[0];
                aghData.ZusageAA = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                IntegrateAghAnmeldedaten218(customer, registerCp, aghData, NeuesEreignis.EreignisDatum, aghZusage.anmeldedaten, true);

                // The status is 0 at this point, and a real end date already in the past turns it
                // into 3. For example, if Bis is yesterday, Status becomes 3 with StatusSeit
                // yesterday. If Bis is null, today or later, status 0 stays.
                if (registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis != null && registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis < DateTime.Today)
                {
                    registerCp.Status = 3;
                    registerCp.StatusSeit = (DateTime)registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis;
                }
                #endregion AGH-Zusage vom Arbeitsamt integrieren
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHNichtantrittVonTraegerTyp))
            {
                #region AGH-Nichtatritt durch Träger integrieren
                // Only flags and the AGH step are recorded. The registration status is changed
                // later by the JC's confirmation or rejection.
                NeuesEreignis.Status = 13;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                customer.AGHNichtantritt = true;
                customer.AGHNichtantrittAm = emaw.EreignisDatum;

                var aghData = registerCp.EmawDaten[0];
                aghData.NichtantrittTräger = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHBestaetigungTyp))
            {
                #region AGH-Bestätigung durch Träger integrieren
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // These flags are set before the referenced event is checked, so they are already
                // changed when the throw below happens.
                customer.AGHNichtantrittBestätigt = true;
                customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;

                // A confirmation is only accepted when it answers the provider's AGH non-start message.
                // Any other referenced event throws, so the whole message fails.
                if (emaw.Ereignis<emaw218.AGHBestaetigungTyp>().ereignis.art == emaw218.EreignisArtTyp.AGHNichtantrittVonTraeger)//expected event
                {
                    // A confirmed non-start puts the registration in status 1 from the event date.
                    registerCp.Status = 1;
                    registerCp.StatusSeit = emaw.EreignisDatum;

                    var aghData = registerCp.EmawDaten[0];
                    aghData.NichtantrittBestätigung = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                }
                else
                {
                    throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
                }
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAblehnungTyp))
            {
                #region AGH-Ablehnung durch Träger integrieren
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                customer.AGHNichtantrittAbgelehnt = true;
                customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;

                // Only the provider's AGH non-start message is accepted here as well. The error text is the same
                // as for the confirmation.
                if (emaw.Ereignis<emaw218.AGHAblehnungTyp>().ereignis.art == emaw218.EreignisArtTyp.AGHNichtantrittVonTraeger)//expected event
                {
                    var aghData = registerCp.EmawDaten[0];
                    aghData.NichtantrittAblehnung = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                    // A rejection reopens the provider's non-start step by clearing its Erledigt
                    // flag and date. The registration status stays untouched.
                    aghData.NichtantrittTräger.Erledigt = false;
                    aghData.NichtantrittTräger.Datum = null;
                }
                else
                {
                    throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
                }
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAenderungTeilnehmerdatenTyp))
            {
                // This branch never calls GetRegistrierung. It only changes the participant's
                // personal data.
                NeuesEreignis.Status = 2;
                //update Participant personal data
                emaw218.AGHAenderungTeilnehmerdatenTyp ereignis = emaw.Ereignis<emaw218.AGHAenderungTeilnehmerdatenTyp>();

                // First and last name are assigned as received, without a null check.
                customer.Teilnehmer.Name.Vorname = ereignis.vorname;
                customer.Teilnehmer.Name.Nachname = ereignis.name;

                if (ereignis.adresse != null)
                {
                    // The fifth argument of CreateAdresse is true only when the event carries no
                    // Betreuer data.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.adresse, null, NeuesEreignis.EreignisDatum, true, ereignis.betreuerdaten == null, "Wohnort (Änderung)", null));

                    //adresszusatz vorhanden? ggf anhängen
                    if (!string.IsNullOrEmpty(ereignis.adressezusatz))
                    {
                        // Last() takes the final entry of the address list as the residential
                        // address that was just added.
                        var wohnAdresse = customer.Teilnehmer.Adressen.Last();
                        if (!string.IsNullOrEmpty(ereignis.adressezusatz))
                        {
                            wohnAdresse.Anschrift.Zustellzusatz = ereignis.adressezusatz;
                        }
                    }
                }
                // The Betreuer address is added on its own, whether or not a residential address
                // came with the event.
                if (ereignis.betreuerdaten != null)
                {
                    // betreuerkontakt is optional; without it the entry has no communication data
                    // and no name.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.betreuerdaten.adresse, ereignis.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", ereignis.betreuerdaten.betreuerkontakt));
                }
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAustrittVorzeitigVonJCTyp))
            {
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // The JC's early exit marks the customer as left and sets the registration to
                // status 2 from the event date.
                customer.Austritt = true;
                customer.AustrittVorzeitigAA = true;
                customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;

                var early = emaw.Ereignis<emaw218.AGHAustrittVorzeitigVonJCTyp>();

                var aghData = registerCp.EmawDaten[0];
                aghData.AustrittVorzeitigAA = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                registerCp.Status = 2;
                registerCp.StatusSeit = emaw.EreignisDatum;

                // The real end date changes only when the event names an exit date. Otherwise any
                // earlier value stays.
                if (early.austrittsdatum != null)
                {
                    registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis = early.austrittsdatum.ToDate();
                }
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAustrittVorzeitigVonTraegerTyp))
            {
                NeuesEreignis.Status = 13;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                customer.AustrittVorzeitigTräger = true;
                customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;

                var early = emaw.Ereignis<emaw218.AGHAustrittVorzeitigVonTraegerTyp>();

                // The exit date is optional; without it the remark names no date.
                registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt" + (early.austrittsdatum == null ? "" : " zum " + early.austrittsdatum.ToDate().ToShortDateString()) + " beantragt.", Environment.NewLine);

                var aghData = registerCp.EmawDaten[0];
                aghData.AustrittVorzeitigTräger = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The requested date already becomes the real end. A later JC rejection of the
                // exit clears it again.
                if (early.austrittsdatum != null)
                {
                    registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis = early.austrittsdatum.ToDate();
                }
                //Status der Teilnahme wird wieder über AGHAustrittVorzeitigVonJCTyp gesetzt
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHBestaetigungAustrittTyp))
            {
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // Confirming the exit sets the same status 2 as the JC's own early exit.
                customer.Austritt = true;
                customer.AustrittVorzeitigBestätigung = true;
                customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;

                var aghData = registerCp.EmawDaten[0];
                aghData.AustrittBestätigung = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                registerCp.Status = 2;
                registerCp.StatusSeit = emaw.EreignisDatum;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHAblehnungAustrittTyp))
            {
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                //Status bleibt erhalten
                customer.Austritt = false;
                // A rejection clears the customer's Austritt flag, but the registration status is
                // left as it was.
                customer.AustrittVorzeitigAblehnung = true;
                customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;

                var aghData = registerCp.EmawDaten[0];

                var declineOut = emaw.Ereignis<emaw218.AGHAblehnungAustrittTyp>();
                // Only the two known reasons add a remark. Any other value falls through with no
                // text.
                switch (declineOut.begruendung)
                {
                    case emaw218.AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum:
                        registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
                        break;
                    case emaw218.AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt:
                        registerCp.Bemerkungen = (registerCp.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
                        break;
                }

                aghData.AustrittAblehnung = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The end date that the provider's early-exit request may have set is removed, so
                // the participation runs open again.
                registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AGHVerlaengerungTeilnahmeTyp))
            {
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                var longer = emaw.Ereignis<emaw218.AGHVerlaengerungTeilnahmeTyp>();
                // The new funding end is copied to the planned end of the first qualification
                // stage.
                registerCp.FoerderZeitraum.Bis = longer.verlaengerungbis.ToDate();

                registerCp.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = registerCp.FoerderZeitraum.Bis;
                // Only a registration in status 3 is recalculated. With a new end after today it
                // goes back to status 0 from the real start, and the real end is cleared.
                // Otherwise it stays at 3, and both StatusSeit and the real end move to the new
                // funding end.
                if (registerCp.Status == 3)
                {
                    //laufende Teilnahmen bei denen der Zeitraum gerade zu ende gegangen ist, werden auf Verlängert gesetzt
                    if (registerCp.FoerderZeitraum.Bis.Value > DateTime.Today)
                    {
                        registerCp.Status = 0;
                        // If the real start is null, GetValueOrDefault yields DateTime.MinValue as
                        // the status date.
                        registerCp.StatusSeit = registerCp.Qualifizierungsstufen[0].RealerZeitraum.Von.GetValueOrDefault();
                        registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                    }
                    else
                    {
                        registerCp.StatusSeit = (DateTime)registerCp.FoerderZeitraum.Bis;
                        registerCp.Qualifizierungsstufen[0].RealerZeitraum.Bis = registerCp.StatusSeit;
                    }
                }
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AnmeldungTyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungBeiTraegerTyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungABHTyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungBAETyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungBVBTyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungAMPTyp) ||
                emaw.EreignisTyp == typeof(emaw218.AnmeldungREHATyp))
            {
                // All seven registration types are read through Ereignis<AnmeldungTyp>() and
                // handled by the same helper as a corrected AnmeldungTyp.
                IntegrateEmawAnmeldung218(emaw, emaw.Ereignis<emaw218.AnmeldungTyp>(), customer, NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AnmeldungKontaktTyp))
            {
                IntegrateEmawAnmeldungKontakt218(emaw, emaw.Ereignis<emaw218.AnmeldungKontaktTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AenderungAnsprechpartnerBATyp))
            {
                // The registration is looked up even when the event carries no contact person. The
                // contact is replaced only when one is present.
                NeuesEreignis.Status = 2;
                //update Contactperson
                var corrEvent = emaw.Ereignis<emaw218.AenderungAnsprechpartnerBATyp>();
                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                if (corrEvent.ansprechpartnerba != null)
                {
                    IntegrateKontaktTyp218(registerCp, corrEvent.ansprechpartnerba);
                }
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AenderungTeilnehmerdatenTyp))
            {
                NeuesEreignis.Status = 2;
                //update participant personal data
                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                var corrEvent = emaw.Ereignis<emaw218.AenderungTeilnehmerdatenTyp>();
                // Fallback: contactperson may miss in this event, but needed
                if (corrEvent.ansprechpartnerba != null)
                {
                    IntegrateKontaktTyp218(registerCp, corrEvent.ansprechpartnerba);
                }

                if (corrEvent.teilnehmerdaten != null)
                {
                    // The participant data is merged using the new event's date.
                    IntegrateTeilnehmerdatenTyp218(customer.Teilnehmer, corrEvent.teilnehmerdaten, NeuesEreignis.EreignisDatum);
                }
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AnwesenheitMonatTyp))
            {
                IntegrateEmawAnwesenheit218(emaw, emaw.Ereignis<emaw218.AnwesenheitMonatTyp>(), customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AustrittTyp))
            {
                IntegrateEmawAustritt218(emaw, emaw.Ereignis<emaw218.AustrittTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AustrittBNFTyp))
            {
                IntegrateEmawAustrittBnf218(emaw, emaw.Ereignis<emaw218.AustrittBNFTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AustrittBVBTyp))
            {
                IntegrateEmawAustrittBvb218(emaw, emaw.Ereignis<emaw218.AustrittBVBTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.BeurteilungTyp))
            {
                #region Beurteilung (reason)
                NeuesEreignis.Status = 13;

                // Only this branch passes the folder, file, library, extension ID and tree node
                // on. The reason text comes from the enum description of anlass.
                CreateBeurteilung(emaw, customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge), emaw.EreignisDatum, emaw.Ereignis<emaw218.BeurteilungTyp>().anlass.GetEmawEnumDescription(), memFolder, file, emawLib, libTreeNode, LibExtensionId, NeuesEreignis, TeilnehmerName: customer.Teilnehmer.Name.ToString());
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.MitteilungTyp))
            {
                // Status 1 maps to neither 2 nor 13, so this message is logged with an unknown
                // direction.
                NeuesEreignis.Status = 1;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.MitteilungPraktikumsverguetungTyp) ||
                     emaw.EreignisTyp == typeof(emaw218.WechselAusbildungsformTyp) ||
                     emaw.EreignisTyp == typeof(emaw218.WechselAusbildungsformV2Typ) ||
                     emaw.EreignisTyp == typeof(emaw218.KooperationBetriebTyp) ||
                     emaw.EreignisTyp == typeof(emaw218.KooperationBetriebV2Typ) ||
                     emaw.EreignisTyp == typeof(emaw218.WochenFehlzeitTyp) ||
                     emaw.EreignisTyp == typeof(emaw218.VerlaengerungTyp))
            {
                NeuesEreignis.Status = 13;
                // These types only set status 13 and look up the registration. No data is changed.
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.RueckmeldungKontaktTyp))
            {
                NeuesEreignis.Status = 13;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

                // A contact reply sets the customer flag and the RueckmeldungKontakt step, with
                // status 13.
                customer.RückmeldungKontakt = true;
                customer.RückmeldungKontaktAm = emaw.EreignisDatum;

                var aghData = registerCp.EmawDaten[0];
                aghData.RueckmeldungKontakt = new data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(emaw218.EintrittTyp))
            {
                IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<emaw218.EintrittTyp>().beginn.ToDate());
            }
            else if (emaw.EreignisTyp == typeof(emaw218.NichtantrittTyp))
            {
                IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.SVAnmeldungTyp))
            {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
            }
            else if (emaw.EreignisTyp == typeof(emaw218.ZustimmungTyp))
            {
                #region Zustimmung (Answer on request)
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                var explication = emaw.Ereignis<emaw218.ZustimmungTyp>();

                // The reason text goes to UpdateBeurteilung with true for consent. The rejection
                // branch below passes false.
                UpdateBeurteilung(emaw, registerCp, explication.begruendung, true);
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.AblehnungTyp))
            {
                #region Ablehnung (Answer on request)
                NeuesEreignis.Status = 2;

                var registerCp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                var explication = emaw.Ereignis<emaw218.AblehnungTyp>();

                UpdateBeurteilung(emaw, registerCp, explication.begruendung, false);
                #endregion
            }
            else if (emaw.EreignisTyp == typeof(emaw218.PhaseIVerlaengerungTyp))
            {
                // Unlike the corrected variant, this branch only sets the status and does not look
                // up the registration.
                NeuesEreignis.Status = 13;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.PhaseIZustimmungTyp))
            {
                NeuesEreignis.Status = 2;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.PhaseIAblehnungTyp))
            {
                NeuesEreignis.Status = 2;
            }
            else if (emaw.EreignisTyp == typeof(emaw218.PhaseIEndeTyp))
            {
                IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }

            // This step runs after every branch, including event types that matched none of them,
            // but not after an exception.
            if (emaw.Kunde.CoSachID != null)
            {
                // The remark is keyed by EreignisID. The name suffix is cut at its first '[', so
                // "Text [x]" adds "Text ". A blank suffix adds nothing.
                customer.get_Bemerkungen(emaw.Kunde.CoSachID.Value).Add(emaw.EreignisID, Priletra.life.emawUi.EmawData.ArtToText(emaw.Ereignisart) + (string.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]), emaw.EreignisDatum,
                    NeuesEreignis.Status == 2 ? Priletra.life.emawUi.EmawMessageDirection.Received : NeuesEreignis.Status == 13 ? Priletra.life.emawUi.EmawMessageDirection.Sended : Priletra.life.emawUi.EmawMessageDirection.Unknown,
                    emaw.Bemerkung, null);
            }
        }
    }
}
