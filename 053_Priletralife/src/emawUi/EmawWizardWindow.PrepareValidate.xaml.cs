/*
 * Prepares the wizard for the EMAW event held in EmawTyp.ereignis before it is validated, and
 * guards this with a check of the EMAW send version stored in the database settings.
 * PrepareValidateEreignis skips everything for fixed events, then runs CheckEmawSendVersion, and
 * only after that picks the Prepare overload matching the event's runtime type. The overloads
 * either do nothing, preset date fields on the event, or load the participant's matching reports
 * into BerichteVs for selection, ending the dialog when none exist. CheckEmawSendVersion may
 * prompt the user and writes the program's version into the shared settings, so calling it changes
 * database state.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi
{
    /// <summary>
    ///     Interaktionslogik für EmawWizardWindow.xaml
    /// </summary>
    public partial class EmawWizardWindow
    {
        /// <summary>
        /// Empty overloads like this one and the next three return false, so no preset is applied
        /// and the wizard goes on normally.
        /// </summary>
        private bool Prepare(UnterbrechungszeitraumTyp ereignis)
        {
            return false;
        }

        private bool Prepare(WechselAusbildungsformTyp ereignis)
        {
            return false;
        }
        private bool Prepare(WechselAusbildungsformV2Typ ereignis)
        {
            return false;
        }

        private bool Prepare(KooperationBetriebTyp ereignis)
        {
            return false;
        }

        private bool Prepare(KooperationBetriebV2Typ ereignis)
        {
            // Without a preselected Bericht the user must choose one, so the candidates are the
            // participant's reports of Art 6 or 7 that are not deleted and whose Status is not 2.
            if (Bericht == null)
            {
                // ToArray runs the query once, so Any and the view source work on the same loaded
                // array instead of querying twice.
                Berichte[] berichte = db.Berichte.OfType<Berichte>().Where(b => b.TeilnahmeverlaufID == TnvId && b.TechDaten.Geloescht == false && (b.Art == 6 || b.Art == 7) && b.Status != 2).ToArray();
                if (berichte.Any())
                {
                    BerichteVs.Source = berichte;
                }
                else
                {
                    Msg.Show("EMAW-Assistent",
                             "Kein Bericht zum Senden vorhanden.",
                             @"Es ist kein passender Kooperationsvertrag oder Bescheinigung der Ausbildungseignung vorhanden. Gesendet werden können nur Berichte dieser Arten, die nicht den Status ""gesendet"" haben.",
                             MsgButtons.OK, MsgIcons.Information);
                    // True becomes CheckFailed in PrepareValidateEreignis; it is returned only
                    // when NoTypeSet, otherwise DialogResult is set to false, which closes a
                    // window opened with ShowDialog.
                    if (NoTypeSet) return true;
                    DialogResult = false;
                }
            }
            else
            {
                // A Bericht is already given, so the selection list is cleared and no other report
                // can be chosen.
                BerichteVs.Source = null;
            }
            return false; //Keine Ausnahme
        }

        private bool Prepare(NachweisFoerderzielbereichTyp ereignis)
        {
            if (Bericht == null)
            {
                // Same flow as the V2 cooperation case, but only reports of Art 8 qualify.
                Berichte[] berichte = db.Berichte.OfType<Berichte>().Where(b => b.TeilnahmeverlaufID == TnvId && b.TechDaten.Geloescht == false && (b.Art == 8) && b.Status != 2).ToArray();
                if (berichte.Any())
                {
                    BerichteVs.Source = berichte;
                }
                else
                {
                    Msg.Show("EMAW-Assistent",
                             "Kein Bericht zum Senden vorhanden.",
                             @"Es ist kein passender Nachweis zum Förderzielbereich vorhanden. Gesendet werden können nur Berichte dieser Art, die nicht den Status ""gesendet"" haben.",
                             MsgButtons.OK, MsgIcons.Information);
                    if (NoTypeSet) return true;
                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
            }
            return false; //Keine Ausnahme
        }

        private bool Prepare(PhaseIEndeTyp ereignis)
        {
            // The event passed in is the same object as EmawTyp.ereignis, so Changed on it
            // notifies listeners that this property now holds today's date.
            ereignis.letztertag = Today;
            EmawTyp.ereignis.Changed("letztertag");
            return false;
        }

        private bool Prepare(PhaseIVerlaengerungTyp e)
        {
            // Presets the end to one month after today and raises the matching change
            // notification.
            e.bis = Today.AddMonths(1);
            EmawTyp.ereignis.Changed("bis");
            return false; //Keine Ausnahme
        }

        private bool Prepare(VerlaengerungTyp e)
        {
            // Here the date is wrapped in a DatumTyp and no Changed call follows.
            e.bis = new DatumTyp(Today.AddMonths(1));
            return false; //Keine Ausnahme
        }

        /// <summary>
        /// Returns (Prepare result, false) for most event types, (true, true) when the version
        /// check is declined, and (false, false) for fixed or unlisted events.
        /// </summary>
        private (bool CheckFailed, bool CheckPassed) PrepareValidateEreignis()
        {
            // Returning before CheckEmawSendVersion means editing a fixed event neither prompts
            // nor writes the send version.
            if (EmawEreignisFixed) return (false, false); // Keine Sonderbehandlung für editierte Ereignisse. (Vorbewerteter Berichtstyp beim Ändern ist falsch!)

            // Declining the version update yields (true, true) and no Prepare overload runs.
            if (!CheckEmawSendVersion()) return (true, true);

            // Only the AGH overloads taking ref set this; tuple elements are evaluated left to
            // right, so in (Prepare(e, ref result), result) Prepare has already run when result is
            // read.
            bool result = false;
            // The first case whose type matches wins, and the pattern binds the event as its
            // concrete type so the matching overload is chosen.
            switch (EmawTyp.ereignis)
            {
                case BeurteilungTyp e: return (Prepare(e), false);

                case AusbildungsvertragVonTraegerTyp e: return (Prepare(e), false);
                case AusbildungsvertragVonTraegerV2Typ e2: return (Prepare(e2), false);
                case UebermittlungTeilnehmerDokumenteTyp e2: return (Prepare(e2), false); 
                case UebermittlungMassnahmeDokumenteTyp e2: return (Prepare(e2), false);

                case EintrittTyp e: return (Prepare(e), false);
                case AustrittTyp e: return (Prepare(e), false);
                case AustrittBNFTyp e: return (Prepare(e), false);
                case AustrittBVBTyp e: return (Prepare(e), false);

                case AGHZusageTraegerTyp e: return (Prepare(e), false);
                case AGHAbsageTraegerTyp e: return (Prepare(e), false);

                case AGHAustrittVorzeitigVonTraegerTyp e: return (Prepare(e), false);

                case AGHMassnahmeberichtTyp e: return (Prepare(e, ref result), result);
                case AGHMonatsabrechnungTyp e: return (Prepare(e, ref result), result);
                case AGHKorrekturMonatsabrechnungTyp e: return (Prepare(e), false);

                case AGHNeuMonatsabrechnungTyp e: return (Prepare(e, ref result), result);
                case AGHNeuKorrekturMonatsabrechnungTyp e: return (Prepare(e, ref result), result);

                case BestaetigungAufstockungPlatzkapazitaetTyp e: return (Prepare(e), false);
                case AblehnungAufstockungPlatzkapazitaetTyp e: return (Prepare(e), false);

                case AsAAblehnungAenderungStundenanzahlTyp e: return (Prepare(e), false);
                case AsAAblehnungMeldungBegleitungsstundenTyp e: return (Prepare(e), false);
                case AsAZustimmungAenderungStundenanzahlTyp e: return (Prepare(e), false);
                case AsAZustimmungMeldungBegleitungsstundenTyp e: return (Prepare(e), false);
                case AsAAenderungStundenFoerderdauerTyp e: return (Prepare(e), false);

                case VerlaengerungTyp e: return (Prepare(e), false);

                case PhaseIVerlaengerungTyp e: return (Prepare(e), false);

                case PhaseIEndeTyp e: return (Prepare(e), false);

                case AsABegleitungsstundenTyp e: return (Prepare(e), false);

                case WechselAusbildungsformTyp e: return (Prepare(e), false);
                case WechselAusbildungsformV2Typ e: return (Prepare(e), false);
                case KooperationBetriebTyp e: return (Prepare(e), false);
                case KooperationBetriebV2Typ e: return (Prepare(e), false);
                case NachweisFoerderzielbereichTyp e: return (Prepare(e), false);

                case UnterbrechungszeitraumTyp e: return (Prepare(e), false);

                default: return (false, false);  //Vorbelegung wird nicht benötigt.
            }
        }

        /// <summary>
        /// Prüft die Versionen (Programm und verwendete EMAW-Version) jeweils in der Datenbank (App.DbSettings) und hier im Programm (Priletra.emaw.Core.emaw218.Info.EmawVersion)
        /// </summary>
        private bool CheckEmawSendVersion()
        {
            //Konfiguration aus der Datenbank (global) nachladen. Sonst ist das alles inkonsistent!
            App.DbSettings.Reload();

            // Example: program version 2.0 and stored "1.0" parse, 1.0 < 2.0, so the user is
            // prompted and on consent "2.0" is stored.
            string emawVersionActual = Priletra.emaw.Core.emaw218.Info.EmawVersion.ToString();
            string emawVersionConfigured = App.DbSettings.EmawSendVersion;

            bool isEmawVersionActualValid = Version.TryParse(emawVersionActual, out Version emawVersionActualValue);
            // An empty or whitespace stored version counts as failed, so the first send against
            // such a database always asks.
            bool checkFailed = string.IsNullOrWhiteSpace(emawVersionConfigured);

            if (!checkFailed && isEmawVersionActualValid)
            {
                // A stored value that Version.TryParse rejects, such as a single number like "3",
                // skips this comparison and causes no prompt, yet is overwritten further down.
                if (Version.TryParse(emawVersionConfigured, out Version emawVersionConfiguredValue) && emawVersionConfiguredValue < emawVersionActualValue)
                {
                    checkFailed = true;
                }
            }

            if (checkFailed)
            {
                // Only No aborts; Yes or any other dialog result continues to the version write.
                if (Msg.Show("EMAW-Assistent", "EMAW-Update erforderlich", "Das Senden einer Nachricht mit dieser Version von Priletra.life erfordert die Umstellung auf die EMAW-Version " + emawVersionActual + ". Diese Version muss anschließend von allen Benutzern eingesetzt werden. Das heißt, dass alle Benutzer mindestens Priletra.life 18.1 installiert haben müssen.<br/><br/>Diese Umstellung ist unumkehrbar.<br/><br/>Wollen Sie den Vorgang fortsetzen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.No) return false;
            }

            // A newer version already stored in the database is kept as it is.
            if (isEmawVersionActualValid && Version.TryParse(emawVersionConfigured, out Version emawVersionStoredValue) && emawVersionStoredValue > emawVersionActualValue) return true;

            // This line is reached whenever the check is not declined and the stored version is not
            // newer, so the database version is written and saved even when nothing changed. After
            // this, every user is bound to at least this version.
            App.DbSettings.EmawSendVersion = emawVersionActual;
            // The assignment alone only changes the in-memory settings; Save persists it to the
            // database.
            App.DbSettings.Save();

            // True lets PrepareValidateEreignis go on to the event-specific preparation.
            return true;
        }
    }
}
