/*
 * Fills outgoing EMAW events of the ASA kind and collects the sender's confirmation before
 * sending. The first Prepare overload loads the request document named by a message's bezugsid,
 * parses it with EmawData.CreateEmawData, and converts its event from schema 2.12, 2.14, 2.15 or
 * 2.16 into the 2.18 form, or takes it as is for 2.18. The second Prepare overload reads the
 * non-deleted billing participants linked to the request event from db, takes the header values
 * from the billing record of the first participant, and builds one participant entry per row
 * through CreateTnBegleitungsstundenTyp. Whether the order type is AssistenzAzubi2024 decides
 * which schema fields receive the same stored hour values. The two StartAghBestätigungDialog
 * overloads show a dialog through ShowAghBestätigungDialog and write the answers into a
 * confirmation element only when the user confirms with Ok.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Types.Enums;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.Emaw;
using Priletra.life.Emaw.XmlWrapper;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using Priletra.life.Windows.Wizards.EmawWizard.ViewModels;
using Priletra.life.Windows.Wizards.EmawWizard.Views;
using System;
using System.Linq;
using System.Windows;
using emaw212 = Priletra.emaw.Core.emaw212;
using emaw214 = Priletra.emaw.Core.emaw214;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// Interaktionslogik für EmawWizardWindow.xaml
    /// </summary>
    public partial class EmawWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Puts the referenced request event, converted to 2.18 types, into M.ereignis, whatever
        /// schema version the stored request document uses. Every path that does not throw returns
        /// false.
        /// </summary>
        bool Prepare(AsAZustimmungMeldungBegleitungsstundenTyp M)
        {
            // new Guid throws if bezugsid is null or not a valid Guid string, so a malformed
            // reference stops the preparation before any lookup.
            Guid BezugsEreignisId = new Guid(M.bezugsid);

            // The event record supplies DokumentID, the id of the stored request document that is
            // read next.
            Ereignisse EmawAufforderung = GetEreignis(BezugsEreignisId);

            IEmawData emawData;
            // The stream is disposed when the using block ends, so all later reads go through
            // emawData.
            using (var ergebnisStream = Library.GetFileByID(EmawAufforderung.DokumentID).ToStream())
            {
                emawData = EmawData.CreateEmawData(ergebnisStream);
            }

            // use only data from ASABEW
            switch (emawData.Version)
            {
                // Versions 2.12 to 2.16 share one pattern: read the version's own event type, map
                // the support element by name, and copy every field into a new 2.18 event. 2.12
                // and 2.14 always set begleitungselementSpecified to true, while 2.15 and 2.16
                // copy the flag from the source.
                case "2.12":
                    var aufforderungDm212 = emawData.Ereignis<Priletra.emaw.Core.emaw212.AsAMeldungBegleitungsstundenTyp>();
                    // dm218 is a second reference to M, so the assignment to dm218.ereignis at the
                    // end changes the caller's object.
                    var dm218 = M;

                    var dm218Ereignis = new Priletra.emaw.Core.emaw218.AsAMeldungBegleitungsstundenTyp();

                    Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp UnterstuetzungselementDm212;
                    // Only two support element values are mapped. Any other value throws
                    // ArgumentOutOfRangeException and aborts the preparation. For example, the
                    // 2.12 value StuetzuFoerderunterricht becomes the 2.18 value of the same name.
                    switch (aufforderungDm212.begleitungselement)
                    {
                        case Priletra.emaw.Core.emaw212.UnterstuetzungsElementTyp.StuetzuFoerderunterricht:
                            UnterstuetzungselementDm212 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht;
                            break;
                        case Priletra.emaw.Core.emaw212.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung:
                            UnterstuetzungselementDm212 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    dm218Ereignis.begleitungselement = UnterstuetzungselementDm212;
                    // With the XmlSerializer pattern, a value-type member is written only when its
                    // Specified flag is true, so the mapped element is forced into the output.
                    dm218Ereignis.begleitungselementSpecified = true;

                    // A new 2.18 month object is built from the source's month and year. A null
                    // begleitungsmonatbis in the source would throw NullReferenceException here,
                    // and the same holds for begleitungsmonatvon and datum below.
                    dm218Ereignis.begleitungsmonatbis = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm212.begleitungsmonatbis.monat,
                        jahr = aufforderungDm212.begleitungsmonatbis.jahr
                    };

                    dm218Ereignis.begleitungsmonatvon = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm212.begleitungsmonatvon.monat,
                        jahr = aufforderungDm212.begleitungsmonatvon.jahr
                    };

                    dm218Ereignis.begleitungsstundenmonat =
                        aufforderungDm212.begleitungsstundenmonat;

                    dm218Ereignis.bemerkung = aufforderungDm212.bemerkung;
                    // The ids are carried over unchanged, so the converted event keeps pointing at
                    // the same events and the same cosachid as the request.
                    dm218Ereignis.ereignisid = aufforderungDm212.ereignisid;
                    dm218Ereignis.bezugsid = aufforderungDm212.bezugsid;
                    dm218Ereignis.cosachid = aufforderungDm212.cosachid;

                    dm218Ereignis.datum = new DatumTyp
                    {
                        jahr = aufforderungDm212.datum.jahr,
                        monat = aufforderungDm212.datum.monat,
                        tag = aufforderungDm212.datum.tag
                    };

                    dm218Ereignis.mnjahr = aufforderungDm212.mnjahr;

                    // This replaces whatever event M held before the call.
                    dm218.ereignis = dm218Ereignis;
                    break;
                // Same conversion as for 2.12. dm218 and dm218Ereignis are not redeclared because
                // variables declared in one switch section are in scope for the whole switch
                // block.
                case "2.14":
                    var aufforderungDm214 = emawData.Ereignis<Priletra.emaw.Core.emaw214.AsAMeldungBegleitungsstundenTyp>();
                    dm218 = M;

                    dm218Ereignis = new Priletra.emaw.Core.emaw218.AsAMeldungBegleitungsstundenTyp();

                    Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp UnterstuetzungselementDm214;
                    switch (aufforderungDm214.begleitungselement)
                    {
                        case Priletra.emaw.Core.emaw214.UnterstuetzungsElementTyp.StuetzuFoerderunterricht:
                            UnterstuetzungselementDm214 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht;
                            break;
                        case Priletra.emaw.Core.emaw214.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung:
                            UnterstuetzungselementDm214 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    dm218Ereignis.begleitungselement = UnterstuetzungselementDm214;
                    dm218Ereignis.begleitungselementSpecified = true;

                    dm218Ereignis.begleitungsmonatbis = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm214.begleitungsmonatbis.monat,
                        jahr = aufforderungDm214.begleitungsmonatbis.jahr
                    };

                    dm218Ereignis.begleitungsmonatvon = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm214.begleitungsmonatvon.monat,
                        jahr = aufforderungDm214.begleitungsmonatvon.jahr
                    };

                    dm218Ereignis.begleitungsstundenmonat =
                        aufforderungDm214.begleitungsstundenmonat;

                    dm218Ereignis.bemerkung = aufforderungDm214.bemerkung;
                    dm218Ereignis.ereignisid = aufforderungDm214.ereignisid;
                    dm218Ereignis.bezugsid = aufforderungDm214.bezugsid;
                    dm218Ereignis.cosachid = aufforderungDm214.cosachid;

                    dm218Ereignis.datum = new DatumTyp
                    {
                        jahr = aufforderungDm214.datum.jahr,
                        monat = aufforderungDm214.datum.monat,
                        tag = aufforderungDm214.datum.tag
                    };

                    dm218Ereignis.mnjahr = aufforderungDm214.mnjahr;

                    dm218.ereignis = dm218Ereignis;
                    break;
                case "2.15":
                    var aufforderungDm215 = emawData.Ereignis<Priletra.emaw.Core.emaw215.AsAMeldungBegleitungsstundenTyp>();
                    dm218 = M;

                    dm218Ereignis = new Priletra.emaw.Core.emaw218.AsAMeldungBegleitungsstundenTyp();

                    Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp UnterstuetzungselementDm215;
                    switch (aufforderungDm215.begleitungselement)
                    {
                        case Priletra.emaw.Core.emaw215.UnterstuetzungsElementTyp.StuetzuFoerderunterricht:
                            UnterstuetzungselementDm215 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht;
                            break;
                        case Priletra.emaw.Core.emaw215.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung:
                            UnterstuetzungselementDm215 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    dm218Ereignis.begleitungselement = UnterstuetzungselementDm215;
                    // Unlike 2.12 and 2.14, the source's Specified flag is kept. If the source
                    // marks the element as absent, the mapped value is still assigned but is left
                    // out when serialized.
                    dm218Ereignis.begleitungselementSpecified = aufforderungDm215.begleitungselementSpecified;

                    dm218Ereignis.begleitungsmonatbis = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm215.begleitungsmonatbis.monat,
                        jahr = aufforderungDm215.begleitungsmonatbis.jahr
                    };

                    dm218Ereignis.begleitungsmonatvon = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm215.begleitungsmonatvon.monat,
                        jahr = aufforderungDm215.begleitungsmonatvon.jahr
                    };

                    dm218Ereignis.begleitungsstundenmonat =
                        aufforderungDm215.begleitungsstundenmonat;

                    dm218Ereignis.bemerkung = aufforderungDm215.bemerkung;
                    dm218Ereignis.ereignisid = aufforderungDm215.ereignisid;
                    dm218Ereignis.bezugsid = aufforderungDm215.bezugsid;
                    dm218Ereignis.cosachid = aufforderungDm215.cosachid;

                    dm218Ereignis.datum = new DatumTyp
                    {
                        jahr = aufforderungDm215.datum.jahr,
                        monat = aufforderungDm215.datum.monat,
                        tag = aufforderungDm215.datum.tag
                    };

                    dm218Ereignis.mnjahr = aufforderungDm215.mnjahr;

                    dm218.ereignis = dm218Ereignis;
                    break;

                // Identical to the 2.15 branch except for the source types.
                case "2.16":
                    var aufforderungDm216 = emawData.Ereignis<Priletra.emaw.Core.emaw216.AsAMeldungBegleitungsstundenTyp>();
                    dm218 = M;

                    dm218Ereignis = new Priletra.emaw.Core.emaw218.AsAMeldungBegleitungsstundenTyp();

                    Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp UnterstuetzungselementDm216;
                    switch (aufforderungDm216.begleitungselement)
                    {
                        case Priletra.emaw.Core.emaw216.UnterstuetzungsElementTyp.StuetzuFoerderunterricht:
                            UnterstuetzungselementDm216 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StuetzuFoerderunterricht;
                            break;
                        case Priletra.emaw.Core.emaw216.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung:
                            UnterstuetzungselementDm216 = Priletra.emaw.Core.emaw218.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    dm218Ereignis.begleitungselement = UnterstuetzungselementDm216;
                    dm218Ereignis.begleitungselementSpecified = aufforderungDm216.begleitungselementSpecified;

                    dm218Ereignis.begleitungsmonatbis = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm216.begleitungsmonatbis.monat,
                        jahr = aufforderungDm216.begleitungsmonatbis.jahr
                    };

                    dm218Ereignis.begleitungsmonatvon = new BegleitungsstundenMonatTyp
                    {
                        monat = aufforderungDm216.begleitungsmonatvon.monat,
                        jahr = aufforderungDm216.begleitungsmonatvon.jahr
                    };

                    dm218Ereignis.begleitungsstundenmonat =
                        aufforderungDm216.begleitungsstundenmonat;

                    dm218Ereignis.bemerkung = aufforderungDm216.bemerkung;
                    dm218Ereignis.ereignisid = aufforderungDm216.ereignisid;
                    dm218Ereignis.bezugsid = aufforderungDm216.bezugsid;
                    dm218Ereignis.cosachid = aufforderungDm216.cosachid;

                    dm218Ereignis.datum = new DatumTyp
                    {
                        jahr = aufforderungDm216.datum.jahr,
                        monat = aufforderungDm216.datum.monat,
                        tag = aufforderungDm216.datum.tag
                    };

                    dm218Ereignis.mnjahr = aufforderungDm216.mnjahr;

                    dm218.ereignis = dm218Ereignis;
                    break;

                // A 2.18 request already has the target type, so its event object is assigned
                // directly without copying fields.
                case "2.18":
                    var aufforderungDm218 = emawData.Ereignis<Priletra.emaw.Core.emaw218.AsAMeldungBegleitungsstundenTyp>();
                    M.ereignis = aufforderungDm218;
                    break;

                // Any other version string, including a newer one, throws NotSupportedException
                // with the version in the message.
                default:
                    throw new NotSupportedException("Das Bezugsereignis in der EMAW-Version "
                                                    + emawData.Version + " wird nicht (mehr) unterstützt.");
            }

            return false;
        }

        /// <summary>
        /// Fills a new billing event from the stored billing rows for the request event named by
        /// bezugsid. It returns true without touching EreignisNeu when no participant rows exist,
        /// and false after filling it.
        /// </summary>
        bool Prepare(Priletra.emaw.Core.emaw218.AsABegleitungsstundenTyp EreignisNeu)
        {

            // Das Ereignis mit der Aufforderung zur Abrechnung rausfinden
            var AufforderungId = new Guid(EreignisNeu.bezugsid);

            // Alle Abrechnungen mit diesem Bezugsereignis holen ...
            var abrTns = db.AsaAbrechnungenTn
                .Where(x => x.AufforderungEreignisId == AufforderungId &&
                            x.TechDaten.Geloescht == false).OrderBy(x => x.LfdNr).ToArray();

            // Returns before any field is set. EreignisNeu then keeps only what the caller put in
            // it.
            if (!abrTns.Any()) return true;

            // Die erste Tn und deren ASA-Angaben holen ...
            var AbrechnungId = abrTns.First().AbrechnungId;
            // The billing record is taken from the first participant in LfdNr order. The
            // AbrechnungId of the other participants is not compared. Single throws if no billing
            // record, or more than one, has that id.
            var AbrData = db.AsaAbrechnungen.Single(x => x.Id == AbrechnungId);

            // Include loads the Typ navigation together with the order, so GetAuftragstyp has the
            // type available. Single throws if the order is missing.
            var auftrag = db.Auftraege.Include(a => a.Typ)
                .Single(x => x.ID == AbrData.AuftragId);
            // This flag decides which field names receive the hour values, both in the header
            // below and in every participant entry.
            var isAsaFlex2024 = AufträgeManager.GetAuftragstyp(auftrag.Typ) == Auftragstyp.AssistenzAzubi2024;

            // Year and month are written unpadded. For example, a Monat of 1 March 2024 gives
            // begleitungsjahr "2024" and begleitungsmonat "3".
            EreignisNeu.begleitungsjahr = AbrData.Monat.Year.ToString();
            EreignisNeu.begleitungsmonat = AbrData.Monat.Month.ToString();
            EreignisNeu.massnahmejahr = AbrData.Maßnahmejahr;

            // The same SufStunden value goes into unterstuetzungsbudgetvontraeger for
            // AssistenzAzubi2024 orders and into stuetzufoerderunterrichtstunden otherwise. A null
            // value leaves the chosen field null.
            if (isAsaFlex2024)
                EreignisNeu.unterstuetzungsbudgetvontraeger =
                    AbrData.SufStunden is null ? null : new (AbrData.SufStunden.Value);
            else
                EreignisNeu.stuetzufoerderunterrichtstunden =
                    AbrData.SufStunden is null ? null : new (AbrData.SufStunden.Value);

            // The participants keep the LfdNr order of the query, one entry per non-deleted row.
            EreignisNeu.teilnehmer = abrTns
                .Select(x => CreateTnBegleitungsstundenTyp(x, isAsaFlex2024))
                .ToArray();

            return false;

        }

        /// <summary>
        /// Builds one participant entry from a billing row. The personal data is always filled, and
        /// the hour fields depend on the order type.
        /// </summary>
        private TnBegleitungsstundenTyp CreateTnBegleitungsstundenTyp(AsaAbrechnungenTn tn, bool isAsaFlex24)
        {
            // lfdnr and cosachid become their string forms. geburtsdatum stays null when no birth
            // date is stored.
            var result = new TnBegleitungsstundenTyp
            {
                lfdnr = tn.LfdNr.ToString(),
                kundennummer = tn.Kundennummer,
                cosachid = tn.CosachId.ToString(),
                name = tn.Name,
                vorname = tn.Vorname,
                geburtsdatum = tn.Geburtsdatum != null ? new GeburtsDatumTyp(tn.Geburtsdatum.Value) : null
            };

            // AssistenzAzubi2024 orders use three budget fields fed from SbB, SbbAb and SbbAbAg.
            // SbbSozPäd, SbbSozPädAg and SuF are not written on this path.
            if (isAsaFlex24)
            {
                result.verbrauchtesunterstuetzungsbudget =
                    tn.SbB == null ? null : new (tn.SbB.Value);
                result.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudget =
                    tn.SbbAb == null ? null : new (tn.SbbAb.Value);
                result.davonagkontakt =
                    tn.SbbAbAg == null ? null : new (tn.SbbAbAg.Value);
            }
            else
            {
                // Other orders use six fields, each null when its stored value is null. For
                // example, SbB = 12 and SuF = null give stabilisierungbetrieblberufsausbildung 12
                // and no teilnahmeanstuetzufoerderunterricht.
                result.stabilisierungbetrieblberufsausbildung =
                    tn.SbB == null ? null : new (tn.SbB.Value);
                result.davonausbildungsbegleitung =
                    tn.SbbAb == null ? null : new (tn.SbbAb.Value);
                result.ausbildungsbegleitungvomag =
                    tn.SbbAbAg == null ? null : new (tn.SbbAbAg.Value);
                result.davonsozpaedbegleitung =
                    tn.SbbSozPäd == null ? null : new (tn.SbbSozPäd.Value);
                result.sozpaedbegleitungvomag  =
                    tn.SbbSozPädAg == null ? null : new (tn.SbbSozPädAg.Value);
                result.teilnahmeanstuetzufoerderunterricht =
                    tn.SuF == null ? null : new (tn.SuF.Value);
            }

            return result;
        }

        /// <summary>
        /// Fills the four-element confirmation with two yes/no answers and the signer's name. If
        /// the dialog is not closed with Ok, it returns false and the element stays unchanged.
        /// </summary>
        private bool StartAghBestätigungDialog(BestaetigungRichtigkeitAngabe4ElementeTyp bestätigungElement)
        {
            // Wenn der Assi auf eine asabew reagiert, dann muss er ein zu bestätigen,
            // das es sich um eine vollständige Meldung handelt, und dass der Mitteilung
            // des kompetenten Trägers zur Kenntnis genommen wurde

            var viewModel = new AghBestätigungViewModel("Erklärung zur Übermittlung der Monatsabrechnung", true);
            if (!ShowAghBestätigungDialog(viewModel)) return false;

            // Each checkbox becomes J when ticked and N otherwise, so an unticked box is still
            // sent, as N.
            bestätigungElement.ich_bestaetige_die_vollstaendigkeit_und_richtigkeit_der_angaben =
                viewModel.IstRichtig
                    ? BooleanStringTyp.J
                    : BooleanStringTyp.N;

            bestätigungElement.kenntnisnahme_erklaerung_zur_uebermittlung_der_monatsabrechnung =
                viewModel.IstZurKenntnisGenommen
                    ? BooleanStringTyp.J
                    : BooleanStringTyp.N;

            bestätigungElement.signaturberechtigter_name = viewModel.SignaturName;
            bestätigungElement.signaturberechtigter_vorname = viewModel.SignaturVorname;

            return true;
        }

        /// <summary>
        /// Fills the three-element confirmation, which has no acknowledgement flag. Its view model
        /// is created with false as the second argument, where the four-element variant passes
        /// true.
        /// </summary>
        private bool StartAghBestätigungDialog(
            BestaetigungRichtigkeitAngabe3ElementeTyp bestätigungElement
            )
        {
            // Wenn der Maßnahmebericht zu einem abgeschlossenen ASA gesendet wird, dann muss nur
            // bestätigt werden, dass die Angaben korrekt und vollständig sind

            var viewModel = new AghBestätigungViewModel("Bestätigung der Richtigkeit der Angaben", false);
            if (!ShowAghBestätigungDialog(viewModel)) return false;

            bestätigungElement.ich_bestaetige_die_vollstaendigkeit_und_richtigkeit_der_angaben =
                viewModel.IstRichtig
                    ? BooleanStringTyp.J
                    : BooleanStringTyp.N;

            bestätigungElement.signaturberechtigter_name = viewModel.SignaturName;
            bestätigungElement.signaturberechtigter_vorname = viewModel.SignaturVorname;

            return true;
        }

        /// <summary>
        /// Sets the explanation text on the view model, shows the dialog, and reports whether the
        /// user closed it with Ok.
        /// </summary>
        private bool ShowAghBestätigungDialog(AghBestätigungViewModel viewModel)
        {
            // With a billing present, the text comes from a stored event document. Without one, a
            // fixed text is used and the dialog is narrower.
            var hasAbrechnung = Abrechnung != null;

            if (hasAbrechnung)
            {
                // Among the billing's events whose kind is in AghBestätigungsBezugArten, the one
                // with the latest EreignisDatum is chosen. The sort runs in memory after ToArray.
                // If there is no match, the result is null.
                var bestätigungsbezug = Abrechnung.Ereignisse
                    .Where(x => x.Ereignis != null &&
                                AghBestätigungsBezugArten.Contains(x.Ereignis.EreignisArt))
                    .Select(x => x.Ereignis)
                    .ToArray()
                    .OrderByDescending(x => x.EreignisDatum)
                    .FirstOrDefault();

                // If no matching event exists, Bestätigungstext stays as the view model set it.
                if (bestätigungsbezug != null)
                {
                    // The using declaration disposes the stream at the end of this if block, after
                    // the document has been parsed.
                    using var stream = Library.GetFileByID(bestätigungsbezug.DokumentID).ToStream();
                    var emawData = EmawData.CreateEmawData(stream);
                    // The Bemerkung of the chosen document is shown. A null or empty remark falls
                    // back to a fixed notice that no text was sent.
                    if (!string.IsNullOrEmpty(emawData.Bemerkung))
                        viewModel.Bestätigungstext = emawData.Bemerkung;
                    else
                        viewModel.Bestätigungstext =
                            "Es wurde kein Text zur Erklärung von der gE übermittelt.";
                }

            }
            else
            {
               viewModel.Bestätigungstext =
                   "Bestätigen Sie die Vollständigkeit und Richtigkeit der Daten im Maßnahmebericht " +
                   "gemäß den Vorgaben der gE.";
            }

            // The settings object is adjusted before the dialog is shown: 800 wide with a billing,
            // 600 without, and the height is fitted to the content.
            var dialogSettings = Dialog.Settings;
            dialogSettings.Width = hasAbrechnung ? 800 : 600;
            dialogSettings.SizeToContent = SizeToContent.Height;

            var aghBestätigungView = new AghBestätigungView() { DataContext = viewModel };
            var result = Dialog.ShowEditDialog(viewModel.DialogTitle, aghBestätigungView);
            // Only DialogResult.Ok counts as confirmation. Every other result returns false, and
            // the callers then leave their confirmation element untouched.
            return result == Raldero.Components.Dialogs.DialogResult.Ok;
        }
    }
}
