/*
 * Prefills and validates the data of EMAW event types in the wizard window. The Prepare overloads
 * run per event type. Exit and entry events get today's date. Document-sending events either load
 * the unsent, undeleted reports or forms into BerichteVs, or tell the user there is none and end
 * the dialog. On a page change, the ValidateAndFinish dispatcher picks an overload from the
 * runtime type of EmawTyp.ereignis. These overloads either add the chosen document as a PDF
 * attachment to EreignisDbEntity, or check required fields and dates, cancelling the page change
 * through e.Cancel on failure. Bericht, Formular, ActBericht and BerichteVs carry the selection
 * from the Prepare phase to the ValidateAndFinish phase.
 */
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Priletra.life.Types;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Windows;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Controls;
using System.Windows;

using System.Linq;
using Priletra.life.Types.Enums;
using static Raldero.Infrastructure.Extensions.EnumExtensions;
using Raldero.Types.Enums;
using Raldero.Types.Enums.Attributes;
using Raldero.Types.Serializer;
using Raldero.Components.Dialogs;
using Raldero.Components.Dialogs.Filesystem;
using DevExpress.Data.Filtering;
using Raldero.Components.Wizard;
using Priletra.life;

namespace Priletra.life.emawUi
{
    using Formulare = Priletra.life.data.EntityClasses.Formulare;
    public partial class EmawWizardWindow : ThemedWindow
    {
        #region Vorbelegungsmethoden

        /// <summary>
        /// Sets the last day to today. Year, month and day are written with plain ToString, so
        /// month and day carry no leading zero (month 3 becomes "3", not "03"). Like the other date
        /// overloads it always returns false.
        /// </summary>
        bool Prepare(AustrittBNFTyp e)
        {
            e.letztertag = new DatumTyp { jahr = Today.Year.ToString(), monat = Today.Month.ToString(), tag = Today.Day.ToString() };

            return false;
        }

        /// <summary>
        /// Same prefill of the last day as for AustrittBNFTyp, for the BVB exit event.
        /// </summary>
        bool Prepare(AustrittBVBTyp e)
        {
            e.letztertag = new DatumTyp { jahr = Today.Year.ToString(), monat = Today.Month.ToString(), tag = Today.Day.ToString() };

            return false;
        }

        /// <summary>
        /// Same prefill of the last day with today's date for the general exit event.
        /// </summary>
        bool Prepare(AustrittTyp e)
        {
            e.letztertag = new DatumTyp { jahr = Today.Year.ToString(), monat = Today.Month.ToString(), tag = Today.Day.ToString() };

            return false;
        }

        /// <summary>
        /// For entry events the start date, not a last day, is prefilled with today, using the same
        /// unpadded string form.
        /// </summary>
        bool Prepare(EintrittTyp e)
        {
            e.beginn = new DatumTyp { jahr = Today.Year.ToString(), monat = Today.Month.ToString(), tag = Today.Day.ToString() };

            return false;
        }

        /// <summary>
        /// A report is picked by the user only when none was preset (Bericht is null). In that case
        /// the unsent, undeleted training contracts of this participation are bound to BerichteVs.
        /// If none exist, a message is shown: with NoTypeSet the method returns true and leaves
        /// DialogResult alone, otherwise DialogResult is set to false. A preset report clears the
        /// list source, since AddAttachmentBericht then uses Bericht directly.
        /// </summary>
        bool Prepare(AusbildungsvertragVonTraegerTyp e)
        {
            if (Bericht == null)
            {
                var av = GetBerichte(Berichtsarten.Ausbildungsvertrag);
                if (av.Any())
                {
                    BerichteVs.Source = av;
                }
                else
                {
                    Msg.Show("EMAW-Assistent", "Kein Ausbildungsvertrag zum Senden vorhanden.", "Es ist keine passender Ausbildungsvertrag vorhanden. Gesendet werden können nur Berichte der Art \"Ausbildungsvertrag\", die nicht den Status \"gesendet\" haben.", MsgButtons.OK);

                    if (NoTypeSet)
                        return true;

                    // Setting DialogResult to false closes the window; the method still goes on to
                    // return false.
                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
            }
            return false;
        }

        /// <summary>
        /// Same flow as the first contract version, for the V2 contract event, querying the same
        /// report kind.
        /// </summary>
        bool Prepare(AusbildungsvertragVonTraegerV2Typ e)
        {
            if (Bericht == null)
            {
                var av = GetBerichte(Berichtsarten.Ausbildungsvertrag);
                if (av.Any())
                {
                    BerichteVs.Source = av;
                }
                else
                {
                    Msg.Show("EMAW-Assistent", "Kein Ausbildungsvertrag zum Senden vorhanden.", "Es ist keine passender Ausbildungsvertrag vorhanden. Gesendet werden können nur Berichte der Art \"Ausbildungsvertrag\", die nicht den Status \"gesendet\" haben.", MsgButtons.OK);

                    if (NoTypeSet)
                        return true;

                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
            }
            return false;
        }
        /// <summary>
        /// Same pattern for participation-relevant documents. A preset Bericht is also placed in
        /// ActBericht.ObjectInstance, so the cast in AddAttachmentBericht finds it whether it was
        /// preset or picked.
        /// </summary>
        bool Prepare(UebermittlungTeilnehmerDokumenteTyp e)
        {
            if (Bericht == null)
            {
                var av = GetBerichte(Berichtsarten.TeilnahmerelevantesDokument);
                if (av.Any())
                {
                    BerichteVs.Source = av;
                }
                else
                {
                    Msg.Show("EMAW-Assistent", "Kein Dokument zum Senden vorhanden.", "Es ist keine passendes teilnahmerelevantes Dokument vorhanden. Gesendet werden können nur Berichte der Art \"teilnahmerelevantes Dokument\", die nicht den Status \"gesendet\" haben.", MsgButtons.OK);

                    if (NoTypeSet)
                        return true;

                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
                ActBericht.ObjectInstance = Bericht;
            }
            return false;
        }
        /// <summary>
        /// Returns reports of the given kind for the current participation (TnvId) that are neither
        /// marked deleted in TechDaten nor already sent. ToArray runs the query once, so Any and
        /// the binding work on the same result.
        /// </summary>
        Berichte[] GetBerichte(Berichtsarten Art)
        {
            return db.Berichte.OfType<Berichte>()
                .Where(b => b.TeilnahmeverlaufID == TnvId && b.TechDaten.Geloescht == false && b.Art == (int)Art && b.Status != (int)Berichtsstatus.gesendet)
                .ToArray();
        }
        /// <summary>
        /// Selects forms by the order (AuftragId) rather than by participation, and by no kind at
        /// all. Only deleted or already sent forms are left out.
        /// </summary>
        Formulare[] GetFormulare()
        {
            return db.Formulare.OfType<Formulare>()
                .Where(b => b.AuftragID == AuftragId && b.TechDaten.Geloescht == false && b.Status != (int)Raldero.Types.Enums.FormularStatus.Gesendet)
                .ToArray();
        }
        /// <summary>
        /// Works like the report overloads but on forms of the order. The Formulare array is bound
        /// to the same BerichteVs source, and a preset Formular goes into
        /// ActBericht.ObjectInstance.
        /// </summary>
        bool Prepare(UebermittlungMassnahmeDokumenteTyp e)
        {
            if (Formular == null)
            {
                var av = GetFormulare();
                if (av.Any())
                {
                    BerichteVs.Source = av;
                }
                else
                {
                    Msg.Show("EMAW-Assistent", "Kein Dokument zum Senden vorhanden.", "Es ist keine passendes Dokument vorhanden. Gesendet werden können nur Formulare der Art \"maßnahmerelevantes Dokument\", die nicht den Status \"gesendet\" haben.", MsgButtons.OK);

                    if (NoTypeSet)
                        return true;

                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
                ActBericht.ObjectInstance = Formular;
            }
            return false;
        }
        bool Prepare(BeurteilungTyp beurteilungTyp)
        {
            if (Bericht == null)
            {
                // Same filter as GetBerichte with the kind Beurteilung, written out inline.
                Berichte[] av = db.Berichte.OfType<Berichte>().Where(b => b.TeilnahmeverlaufID == TnvId && b.TechDaten.Geloescht == false && b.Art == (int)Berichtsarten.Beurteilung && b.Status != (int)Berichtsstatus.gesendet).ToArray();

                if (av.Any())
                {
                    BerichteVs.Source = av;
                }
                else
                {
                    Msg.Show("EMAW-Assistent", "Kein Bericht zum Senden vorhanden.", "Es ist keine passende Beurteilung vorhanden. Gesendet werden können nur Berichte von der Art \"Beurteilung\", die nicht den Status \"gesendet\" haben.", MsgButtons.OK);

                    if (NoTypeSet)
                        return true;

                    DialogResult = false;
                }
            }
            else
            {
                BerichteVs.Source = null;
            }
            return false;
        }

        #endregion

        #region Berichte und Anlagen

        /// <summary>
        /// The overload is chosen from the runtime type of EmawTyp.ereignis; the ereignis argument
        /// is not read. Each case narrows the type and calls the matching overload. For an event
        /// type with no case, nothing runs and e.Cancel keeps its value.
        /// </summary>
        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, EreignisTyp ereignis)
        {
            switch (EmawTyp.ereignis)
            {
                case AGHZusageTraegerTyp agh: ValidateAndFinish(e, agh); break;
                case AGHAbsageTraegerTyp agh: ValidateAndFinish(e, agh); break;
                case AGHMonatsabrechnungTyp agh: ValidateAndFinish(e, agh); break;
                case AGHNeuMonatsabrechnungTyp agh: ValidateAndFinish(e, agh); break;
                case AGHKorrekturMonatsabrechnungTyp agh: ValidateAndFinish(e, agh); break;
                case AGHNeuKorrekturMonatsabrechnungTyp agh: ValidateAndFinish(e, agh); break;
                case RueckmeldungKontaktTyp agh: ValidateAndFinish(e, agh); break;
                case FragebogenESFTyp agh: ValidateAndFinish(e, agh); break;
                case WechselAusbildungsformTyp agh: ValidateAndFinish(e, agh); break;
                case WechselAusbildungsformV2Typ agh: ValidateAndFinish(e, agh); break;
                case KooperationBetriebTyp agh: ValidateAndFinish(e, agh); break;
                case KooperationBetriebV2Typ agh: ValidateAndFinish(e, agh); break;
                case AGHMassnahmeberichtTyp agh: ValidateAndFinish(e, agh); break;
                case BeurteilungTyp agh: ValidateAndFinish(e, agh); break;
                // Both contract versions go to overloads that only add the selected report as an
                // attachment.
                case AusbildungsvertragVonTraegerTyp avv: ValidateAndFinish(e, avv); break;
                case AusbildungsvertragVonTraegerV2Typ avv: ValidateAndFinish(e, avv); break;
                case NachweisFoerderzielbereichTyp agh: ValidateAndFinish(e, agh); break;
                case UebermittlungTeilnehmerDokumenteTyp agh: ValidateAndFinish(e, agh); break;
                case UebermittlungMassnahmeDokumenteTyp agh: ValidateAndFinish(e, agh); break;
                case EintrittTyp agh: ValidateAndFinish(e, agh); break;
                case VerlaengerungTyp agh: ValidateAndFinish(e, agh); break;
                case PhaseIVerlaengerungTyp agh: ValidateAndFinish(e, agh); break;
                case PhaseIEndeTyp agh: ValidateAndFinish(e, agh); break;
                case AustrittTyp agh: ValidateAndFinish(e, agh); break;
                case AustrittBNFTyp agh: ValidateAndFinish(e, agh); break;
                case AustrittBVBTyp agh: ValidateAndFinish(e, agh); break;
                case MitteilungTyp agh: ValidateAndFinish(e, agh); break;
                case MitteilungPraktikumsverguetungTyp agh: ValidateAndFinish(e, agh); break;
                case BestaetigungAufstockungPlatzkapazitaetTyp agh: ValidateAndFinish(e, agh); break;
                case AsAAblehnungAenderungStundenanzahlTyp agh: ValidateAndFinish(e, agh); break;
            }
        }

        /// <summary>
        /// For the contract, participant document and NachweisFoerderzielbereich events, no field
        /// is checked. The only step is attaching the report, which can still cancel the page
        /// change.
        /// </summary>
        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AusbildungsvertragVonTraegerV2Typ er)
        {
            AddAttachmentBericht(e);
        }

        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AusbildungsvertragVonTraegerTyp er)
        {
            AddAttachmentBericht(e);
        }

        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, UebermittlungTeilnehmerDokumenteTyp er)
        {
            AddAttachmentBericht(e);
        }


        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, NachweisFoerderzielbereichTyp er)
        {
            AddAttachmentBericht(e);
        }

        /// <summary>
        /// Uses the preset Bericht, else the entry selected in ActBericht. If ObjectInstance is not
        /// a Berichte, the as-cast yields null and the page change is cancelled. Signiert is true
        /// when EMAW signing is off, so such attachments count as signed from the start. The name
        /// is passed through TrimString with 100 before storing.
        /// </summary>
        void AddAttachmentBericht(WizardSelectedPageChangeEventArgs e)
        {
            var bericht = Bericht ?? ActBericht.ObjectInstance as Priletra.life.data.EntityClasses.Berichte;
            if (bericht != null)
            {
                EreignisDbEntity.Anlagen.Add(new EreignisseAnlagen
                {
                    Gesendet = false,
                    Signiert = !App.DbSettings.EmawSignatureEnabled,
                    Bezeichnung = bericht.Bezeichnung.TrimString(100),
                    DokumentID = bericht.DokumentID,
                    DokumentTyp = "PDF"
                });
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Tries the preset Formular, then a Formulare in ActBericht, then
        /// AdditionalAghBerichtFile, in that order. Only when all three are missing is the page
        /// change cancelled.
        /// </summary>
        void AddAttachmentFormular(WizardSelectedPageChangeEventArgs e)
        {
            var formular = Formular ?? ActBericht.ObjectInstance as Priletra.life.data.EntityClasses.Formulare;
            if (formular != null)
            {
                EreignisDbEntity.Anlagen.Add(new EreignisseAnlagen
                {
                    Gesendet = false,
                    Signiert = !App.DbSettings.EmawSignatureEnabled,
                    Bezeichnung = formular.Bezeichnung.TrimString(100),
                    DokumentID = formular.DokumentID,
                    DokumentTyp = "PDF"
                });
            }
            else
                if (AdditionalAghBerichtFile != null)
            {
                // AdditionalAghBerichtFile is read through Value only after the null check above,
                // so this branch never touches an empty value.
                EreignisDbEntity.Anlagen.Add(new EreignisseAnlagen
                {
                    Gesendet = false,
                    Signiert = !App.DbSettings.EmawSignatureEnabled,
                    Bezeichnung = AdditionalAghBerichtFile.Value.Bericht.TrimString(100),
                    DokumentID = AdditionalAghBerichtFile.Value.ReportId,
                    DokumentTyp = "PDF"
                });
            }
            else
                e.Cancel = true;
        }

        #endregion

        #region Sonstige

        /// <summary>
        /// Each of the two contingents is checked on its own. When its change flag is Specified,
        /// the hour count must convert to more than zero. When it is not, the hours are set to null
        /// so no leftover number is sent. The first failure does not return, so both messages can
        /// appear in one pass.
        /// </summary>
        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AsAAblehnungAenderungStundenanzahlTyp M)
        {
            if (M.stabilisierungberufaufstockungreduzierungSpecified)
            {
                if (M.stabilisierungberufstundenanzahl.ToDecimal() <= 0)
                {
                    Msg.Show(Strings.EmawSchnittstelle, "SbB-Kontingent fehlerhaft", "Wenn Sie angeben, dass das Kontingent aufgestockt oder reduziert werden soll, muss auch eine Stundenzahl größer Null angegeben werden.");
                    e.Cancel = true;
                }
            }
            else
            {
                // Clears the hours whenever no increase or reduction was chosen, even if the user
                // typed a number.
                M.stabilisierungberufstundenanzahl = null;
            }

            if (M.stuetzfoerderunterrichtaufstockungreduzierungSpecified)
            {
                if (M.stuetzfoerderunterrichtstundenanzahl.ToDecimal() <= 0)
                {
                    Msg.Show(Strings.EmawSchnittstelle, "SbB-Kontingent fehlerhaft", "Wenn Sie angeben, dass das Kontingent aufgestockt oder reduziert werden soll, muss auch eine Stundenzahl größer Null angegeben werden.");
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                M.stuetzfoerderunterrichtstundenanzahl = null;
            }
        }

        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, BestaetigungAufstockungPlatzkapazitaetTyp M)
        {
            // e.Cancel is a property and C# cannot pass a property by ref, so it goes through a
            // local. The local starts from the current value, and DatumCheck's result is copied
            // back.
            bool cancelF = e.Cancel;
            DatumCheck(M.fuerzeitraumvonbis.von, "Zeitraum von Datum", ref cancelF);
            e.Cancel = cancelF;

            bool cancelT = e.Cancel;
            DatumCheck(M.fuerzeitraumvonbis.bis, "Zeitraum bis Datum", ref cancelT);
            e.Cancel = cancelT;

            // The order check runs only when both date checks passed, so ToDate is never reached
            // after a failed DatumCheck. Equal start and end dates pass.
            if (!e.Cancel && M.fuerzeitraumvonbis.bis.ToDate() < M.fuerzeitraumvonbis.von.ToDate())
            {
                Msg.Show(Strings.EmawSchnittstelle, "Zeitraum fehlerhaft", "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben Sie einen gültigen Zeitraum an, bevor Sie fortfahren.");
                e.Cancel = true;
            }

            // gesamtanzahlneu is only checked for presence. Empty or whitespace-only text fails,
            // while any other text, numeric or not, passes.
            if (!e.Cancel && string.IsNullOrWhiteSpace(M.gesamtanzahlneu))
            {
                Msg.Show(Strings.EmawSchnittstelle, "Tn-Anzahl fehlerhaft", "Die Teilnehmeranzahl wurde nicht angegeben. Dies ist ein Pflichtfeld. Geben Sie die Teilnehmeranzahl an, bevor Sie fortfahren.");
                e.Cancel = true;
            }
        }

        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, MitteilungPraktikumsverguetungTyp M)
        {
            // Same local-variable pattern as for the capacity confirmation, with shorter labels
            // for the two dates.
            bool cancelF = e.Cancel;
            DatumCheck(M.fuerzeitraumvonbis.von, "Zeitraum von", ref cancelF);
            e.Cancel = cancelF;

            bool cancelT = e.Cancel;
            DatumCheck(M.fuerzeitraumvonbis.bis, "Zeitraum bis", ref cancelT);
            e.Cancel = cancelT;

            // A period whose end equals its start is accepted; only an end before the start
            // cancels.
            if (!e.Cancel && M.fuerzeitraumvonbis.bis.ToDate() < M.fuerzeitraumvonbis.von.ToDate())
            {
                Msg.Show(Strings.EmawSchnittstelle, "Zeitraum fehlerhaft", "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben Sie einen gültigen Zeitraum an.");
                e.Cancel = true;
            }

            // Normalises the amount to two decimals using the current culture, e.g. "12.5" becomes
            // "12.50" under an invariant-like culture. This is skipped when the step was cancelled
            // above or the value does not parse.
            if (!e.Cancel && double.TryParse(M.praktikumsverguetung, out var verguetung))
                M.praktikumsverguetung = verguetung.ToString("N2");
        }

        /// <summary>
        /// The occasion is the only required field. Null, empty or whitespace-only text shows the
        /// message and cancels the page change.
        /// </summary>
        void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, MitteilungTyp M)
        {
            if (string.IsNullOrWhiteSpace(M.anlass))
            {
                Msg.Show(Strings.EmawSchnittstelle, "Anlass fehlt", "Der Anlass der Mitteilung fehlt. Dies ist ein Pflichtfeld.<br/><br/>Geben Sie den Anlass ein, bevor Sie fortfahren.");
                e.Cancel = true;
            }
        }

        #endregion
    }
}
