/*
 * Derives the window's SendType from the event kind stored in EmawTyp.ereignis.art by translating
 * each listed EreignisArtTyp value into a matching EmawSendTypes member. The method only writes
 * SendType and only reads EmawTyp. When EmawTyp or its ereignis is missing, or the kind has no
 * arm, SendType keeps whatever value it already had. Because the result depends on EmawTyp, it
 * yields a mapped value only if EmawTyp is assigned before it is called.
 */
using Raldero.Components.Windows;
using Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi
{
    public partial class EmawWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Returns nothing; the outcome is the side effect on SendType, so callers read that member
        /// afterwards instead of a return value.
        /// </summary>
        private void DetectSendType()
        {
            // The null-conditional stops at a null EmawTyp before ereignis is touched, so both
            // missing cases return here without throwing and leave SendType unchanged.
            if (EmawTyp?.ereignis == null)
                return;

            // Most arms map to an EmawSendTypes member of the same name, e.g. art = AustrittBVB
            // sets SendType to EmawSendTypes.AustrittBVB. Two arms differ: AnwesenheitMonat maps
            // to Anwesenheit, and NachweisFoerderzielbereich maps to NachweisFörderzielbereich,
            // spelled with an umlaut. The discard arm assigns SendType to itself, so an unlisted
            // kind leaves the earlier value in place, such as Eintritt staying Eintritt, instead
            // of throwing the runtime exception that a switch expression with no matching arm
            // would.
            SendType = EmawTyp.ereignis.art switch
            {
                EreignisArtTyp.Eintritt => EmawSendTypes.Eintritt,
                EreignisArtTyp.AGHZusageTraeger => EmawSendTypes.AGHZusageTraeger,
                EreignisArtTyp.AGHAbsageTraeger => EmawSendTypes.AGHAbsageTraeger,
                EreignisArtTyp.AGHAustrittVorzeitigVonTraeger => EmawSendTypes.AGHAustrittVorzeitigVonTraeger,
                EreignisArtTyp.AGHNichtantrittVonTraeger => EmawSendTypes.AGHNichtantrittVonTraeger,
                EreignisArtTyp.AGHMassnahmebericht => EmawSendTypes.AGHMassnahmebericht,
                EreignisArtTyp.AGHMonatsabrechnung => EmawSendTypes.AGHMonatsabrechnung,
                EreignisArtTyp.AGHKorrekturMonatsabrechnung => EmawSendTypes.AGHKorrekturMonatsabrechnung,
                EreignisArtTyp.AGHNeuMonatsabrechnung => EmawSendTypes.AGHNeuMonatsabrechnung,
                EreignisArtTyp.AGHNeuKorrekturMonatsabrechnung => EmawSendTypes.AGHNeuKorrekturMonatsabrechnung,
                EreignisArtTyp.AnwesenheitMonat => EmawSendTypes.Anwesenheit,
                EreignisArtTyp.Austritt => EmawSendTypes.Austritt,
                EreignisArtTyp.AustrittBNF => EmawSendTypes.AustrittBNF,
                EreignisArtTyp.AustrittBVB => EmawSendTypes.AustrittBVB,
                EreignisArtTyp.BestaetigungAufstockungPlatzkapazitaet => EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet,
                EreignisArtTyp.Beurteilung => EmawSendTypes.Beurteilung,
                EreignisArtTyp.AusbildungsvertragVonTraeger => EmawSendTypes.AusbildungsvertragVonTraeger,
                EreignisArtTyp.AusbildungsvertragVonTraegerV2 => EmawSendTypes.AusbildungsvertragVonTraegerV2,
                EreignisArtTyp.UebermittlungMassnahmeDokumente => EmawSendTypes.UebermittlungMassnahmeDokumente,
                EreignisArtTyp.UebermittlungTeilnehmerDokumente => EmawSendTypes.UebermittlungTeilnehmerDokumente,
                EreignisArtTyp.AblehnungAufstockungPlatzkapazitaet => EmawSendTypes.AblehnungAufstockungPlatzkapazitaet,
                EreignisArtTyp.Mitteilung => EmawSendTypes.Mitteilung,
                EreignisArtTyp.MitteilungPraktikumsverguetung => EmawSendTypes.MitteilungPraktikumsverguetung,
                EreignisArtTyp.Nichtantritt => EmawSendTypes.Nichtantritt,
                EreignisArtTyp.RueckmeldungKontakt => EmawSendTypes.RueckmeldungKontakt,
                EreignisArtTyp.FragebogenESF => EmawSendTypes.FragebogenESF,
                EreignisArtTyp.WechselAusbildungsform => EmawSendTypes.WechselAusbildungsform,
                EreignisArtTyp.WechselAusbildungsformV2 => EmawSendTypes.WechselAusbildungsformV2,
                EreignisArtTyp.KooperationBetrieb => EmawSendTypes.KooperationBetrieb,
                EreignisArtTyp.KooperationBetriebV2 => EmawSendTypes.KooperationBetriebV2,
                EreignisArtTyp.Verlaengerung => EmawSendTypes.Verlaengerung,
                EreignisArtTyp.PhaseIVerlaengerung => EmawSendTypes.PhaseIVerlaengerung,
                EreignisArtTyp.PhaseIEnde => EmawSendTypes.PhaseIEnde,
                EreignisArtTyp.AsABegleitungsstunden => EmawSendTypes.AsABegleitungsstunden,
                EreignisArtTyp.AsAAblehnungAenderungStundenanzahl => EmawSendTypes.AsAAblehnungAenderungStundenanzahl,
                EreignisArtTyp.AsAZustimmungAenderungStundenanzahl => EmawSendTypes.AsAZustimmungAenderungStundenanzahl,
                EreignisArtTyp.AsAAblehnungMeldungBegleitungsstunden => EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden,
                EreignisArtTyp.AsAZustimmungMeldungBegleitungsstunden => EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden,
                EreignisArtTyp.AsAAenderungStundenFoerderdauer => EmawSendTypes.AsAAenderungStundenFoerderdauer,
                EreignisArtTyp.Unterbrechungszeitraum => EmawSendTypes.Unterbrechungszeitraum,
                EreignisArtTyp.NachweisFoerderzielbereich => EmawSendTypes.NachweisFörderzielbereich,
                _ => SendType
            };
        }
    }
}
