/*
 * Static selector, predicate and mapping helpers for the participation-history wizard. They work
 * on participation records (Teilnahmeverlauf), their stages, results, responsibilities and
 * participant models (TnModel). The mappers build StufenwechselStufe entries whose label and
 * period fall back from the real period to the planned one and then to the assignment stage's
 * period. Paired helpers such as HatAuftrag/AuftragIDVon or HatZweitenWert/ZweiterWert only work
 * in that order, because the value reader throws when the tested value is missing. Apart from two
 * helpers that reset the global cursor and the splash screen, no state is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#nullable enable

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    partial class WizardOperations
    {
        /// <summary>
        /// Keeps the record and display name and adds three picks. The first is the first result
        /// whose TeilnahmeverlaufAbschnittID is null, the same test as IstGesamtergebnis. The other
        /// two are the last stage with status 0 and the last with status 4, taken in the order the
        /// stages are enumerated. Each pick is null when nothing matches.
        /// </summary>
        public static (Teilnahmeverlauf tv, Massnahmeergebnisse massnahmeergebnis, string Anzeigename, TeilnahmeverlaufsStufen aktiveStufe, TeilnahmeverlaufsStufen stornierteStufe) PrepareTnVerlaufsstufenForDisplay((Teilnahmeverlauf tv, List<Massnahmeergebnisse> Massnahmeergebnisse, string Anzeigename, IEnumerable<TeilnahmeverlaufsStufen> Qualifizierungsstufen) t)
        {
            return (
                t.tv,
                t.Massnahmeergebnisse.FirstOrDefault(x => x.TeilnahmeverlaufAbschnittID == null),
                t.Anzeigename,
                t.Qualifizierungsstufen.Where(stufe => stufe.Status == 0).LastOrDefault(),
                t.Qualifizierungsstufen.Where(stufe => stufe.Status == 4).LastOrDefault()
            );
        }

        public static (Teilnahmeverlauf tv, TeilnahmeverlaufsStufen aktuelleStufe, TeilnahmeverlaufsStufen warteStufe, TeilnahmeverlaufsStufen letzteAktiveStufe) WarteStufeUndLetzteAktiveStufeForDisplay(
             (Teilnahmeverlauf tv, TeilnahmeverlaufsStufen aktuelleStufe, TeilnahmeverlaufsStufen warteStufe) flö)
        {
            // Among status-0 stages, any stage other than the current and waiting one sorts first,
            // because OrderByDescending puts true before false. Among those, stages without a real
            // start come first. Example: current A, B with a real start and C without one gives C.
            // If only A has status 0, A is returned anyway. Ties keep their original order because
            // the sort is stable.
            return (
                flö.tv, 
                flö.aktuelleStufe, 
                flö.warteStufe, 
                flö.tv.Qualifizierungsstufen.Where(stufe => stufe.Status == 0).OrderByDescending(stufe => IstVorrangigeStufe(flö, stufe)).ThenByDescending(stufe => !stufe.RealerZeitraum.Von.HasValue).FirstOrDefault()
            );
        }

        // The last active stage is looked for among the stages other than the current and the waiting one.
        internal static bool IstVorrangigeStufe((Teilnahmeverlauf tv, TeilnahmeverlaufsStufen aktuelleStufe, TeilnahmeverlaufsStufen warteStufe) flö, TeilnahmeverlaufsStufen stufe)
        {
            return stufe != flö.aktuelleStufe && stufe != flö.warteStufe;
        }

        /// <summary>
        /// Filter to use before ZweiterWert, which reads Item2.Value and throws
        /// InvalidOperationException when Item2 is null.
        /// </summary>
        internal static bool HatZweitenWert((int, int?) x)
        {
            return x.Item2.HasValue;
        }

        internal static int ZweiterWert((int, int?) x)
        {
            return x.Item2.Value;
        }

        internal static int Identitaet(int id)
        {
            return id;
        }

        internal static int DataItemID((int ID, int dokuID) DataItem)
        {
            return DataItem.ID;
        }

        internal static (int id, int dokuID) ErsteDokuIDJeGruppe(int id, IEnumerable<(int ID, int dokuID)> Group)
        {
            // Yields the group's first dokuID, or 0 when the group is empty. Example: key 5 with
            // [(5,12),(5,30)] gives (5,12), and key 5 with no items gives (5,0).
            return (id, Group.Select(x => x.dokuID).DefaultIfEmpty(0).FirstOrDefault());
        }

        internal static bool HatAuftrag((Teilnahmeverlauf tv, NameType Name, string Anzeigename) x)
        {
            // Filter for AuftragIDVon, which throws on a record without an assignment.
            return x.tv.AuftragID.HasValue;
        }

        internal static int AuftragIDVon((Teilnahmeverlauf tv, NameType Name, string Anzeigename) x)
        {
            return x.tv.AuftragID.Value;
        }

        internal static string AnzeigenameVon((Teilnahmeverlauf tv, NameType Name, string Anzeigename) x)
        {
            return x.Anzeigename;
        }

        internal static Teilnahmeverlauf TeilnahmeverlaufVon((Teilnahmeverlauf tv, NameType Name, string Anzeigename) x)
        {
            return x.tv;
        }

        internal static Teilnahmeverlauf TeilnahmeverlaufVon((Teilnahmeverlauf tv, IEnumerable<TeilnahmeverlaufsStufen> Qualifizierungsstufen) x)
        {
            return x.tv;
        }

        internal static bool IstGueltigeAuftragsstufe(TeilnahmeverlaufsStufen s)
        {
            // Precondition for AuftragIDDerStufe: only stages that are not deleted and have a
            // loaded Auftragsstufe can be read there without a null dereference.
            return !s.TechDaten.Geloescht && s.Auftragsstufe != null;
        }

        internal static int AuftragIDDerStufe(TeilnahmeverlaufsStufen s)
        {
            return s.Auftragsstufe.AuftraegeID;
        }

        internal static DateTime? RealerBeginn(TeilnahmeverlaufsStufen x)
        {
            return x.RealerZeitraum.Von;
        }

        internal static DateTime? RealesEnde(TeilnahmeverlaufsStufen x)
        {
            return x.RealerZeitraum.Bis;
        }

        internal static DateTime? GeplanterBeginn(TeilnahmeverlaufsStufen x)
        {
            return x.GeplanterZeitraum.Von;
        }

        internal static DateTime? GeplantesEnde(TeilnahmeverlaufsStufen x)
        {
            return x.GeplanterZeitraum.Bis;
        }

        internal static bool IstNichtGeloescht(TeilnahmeverlaufsStufen x)
        {
            return !x.TechDaten.Geloescht;
        }

        internal static bool IstGesamtergebnis(Massnahmeergebnisse x)
        {
            // A result without a section ID counts as the overall result, the same rule
            // PrepareTnVerlaufsstufenForDisplay uses.
            return !x.TeilnahmeverlaufAbschnittID.HasValue;
        }

        internal static bool IstVPStufe(TeilnahmeverlaufsStufen x)
        {
            // The && short-circuits, so Auftragsstufe is read only when a stage ID is set. It must
            // then be loaded, or the Kuerzel access throws.
            return x.AuftraegeStufenID.HasValue && x.Auftragsstufe.Kuerzel == "VP";
        }

        internal static DateTime? Beginn(TeilnahmeverlaufsStufen x)
        {
            // The real start wins; the planned start is used only when the real one is null.
            return x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von;
        }

        internal static TnEditModel.StufenwechselStufe ToStufenwechselStufe(TeilnahmeverlaufsStufen x)
        {
            // The label period uses only real and planned dates. Example: a stage with a real
            // start, no real end and a planned end shows the real start, then the planned end.
            // With neither end known it shows "keine Angabe". ToShortDateString formats by the
            // current culture.
            DateTime? von = x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von;
            DateTime? bis = x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis;
            // Zeitraum adds a third fallback, the assignment stage's own period. It can therefore
            // hold dates where the label shows "keine Angabe". Stages without an assignment stage
            // are labelled with GrundKeineStufe.
            return new TnEditModel.StufenwechselStufe
            {
                ID = x.ID,
                AuftragsStufeID = x.AuftraegeStufenID,
                Bezeichnung = (x.Auftragsstufe?.Bezeichnung ?? x.GrundKeineStufe) + " (" + (von?.ToShortDateString() ?? "keine Angabe") + "-" + (bis?.ToShortDateString() ?? "keine Angabe") + ")",
                Kürzel = x.Auftragsstufe?.Kuerzel,
                Zeitraum = new ZeitraumType
                {
                    Von = x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von ?? x.Auftragsstufe?.Zeitraum?.Von,
                    Bis = x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis ?? x.Auftragsstufe?.Zeitraum?.Bis
                }
            };
        }

        /// <summary>
        /// Entries from this overload have no ID, so IstNeueStufe treats them as new. The period
        /// appears in the label in ZeitraumType's string form.
        /// </summary>
        internal static TnEditModel.StufenwechselStufe ToNeueStufenwechselStufe((int ID, string Bezeichnung, ZeitraumType Zeitraum, string Kuerzel) stufe)
        {
            return new TnEditModel.StufenwechselStufe
            {
                AuftragsStufeID = stufe.ID,
                Bezeichnung = stufe.Bezeichnung + $" ({stufe.Zeitraum}) -neu",
                Kürzel = stufe.Kuerzel,
                Zeitraum = stufe.Zeitraum
            };
        }

        internal static bool IstOffeneBestehendeStufe(TnEditModel.StufenwechselStufe x)
        {
            // True for a stored stage, one with an ID that is tied to an assignment stage, whose
            // period lacks a start, an end or both.
            return x.ID.HasValue && x.AuftragsStufeID.HasValue && (!x.Zeitraum.Von.HasValue || !x.Zeitraum.Bis.HasValue);
        }

        internal static bool IstInterneBetreuung(TeilnehmerZustaendigkeiten b)
        {
            Zustaendigkeiten zustaendigkeit = b.Zustaendigkeit;
            // A null InternArt counts as 0 and so fails the test against 1. A missing
            // Zustaendigkeit also yields false.
            return zustaendigkeit != null && zustaendigkeit.IstIntern && b.Zustaendigkeit.InternArt.GetValueOrDefault() == 1;
        }

        internal static int? MitarbeiterIDVon(TeilnehmerZustaendigkeiten b)
        {
            return b.MitarbeiterID;
        }

        internal static bool IstNeueStufe(TnEditModel.StufenwechselStufe stufe)
        {
            // Stored stages carry their database ID. Entries built by ToNeueStufenwechselStufe
            // leave it null.
            return !stufe.ID.HasValue;
        }

        internal static AuftragAbschnittModel ToAuftragAbschnittModel(TnEditModel.StufenwechselStufe stufe)
        {
            return new AuftragAbschnittModel
            {
                ID = stufe.AuftragsStufeID,
                Bezeichnung = stufe.Bezeichnung.Substring(0, stufe.Bezeichnung.Length - 6)
            };
        }

        internal static TnEditModel.tvdata ToTvData(Teilnahmeverlauf v)
        {
            // Auftragname stays null when the record has no Auftrag.
            return new TnEditModel.tvdata
            {
                ID = v.ID,
                FolgeVonID = v.FolgeVonID,
                Status = v.Status,
                Zeitraum = v.Zeitraum,
                Auftragname = v.Auftrag?.Anzeigename
            };
        }

        internal static bool IstAPStufe(TnEditModel.StufenwechselStufe x)
        {
            return x.Kürzel == "AP";
        }

        internal static DateTime? BeginnDerStufe(TnEditModel.StufenwechselStufe x)
        {
            return x.Zeitraum.Von;
        }

        internal static bool IstStornierteStufe(TeilnahmeverlaufsStufen x)
        {
            // The non-short-circuit & evaluates both sides, so TechDaten is read for every stage,
            // not only for those with status 4.
            return x.Status == 4 & !x.TechDaten.Geloescht;
        }

        internal static void CursorZuruecksetzen()
        {
            // Setting Mouse.OverrideCursor to null ends the application-wide cursor override, so
            // element cursors apply again.
            Mouse.OverrideCursor = null;
        }

        internal static void SplashScreenBeenden()
        {
            MainModule.DeactivateSplashScreen();
        }

        internal static TnModel ToTnModel((int ID, NameType Name, int? Geschlecht) tn)
        {
            // Builds a participant model with no participation, assignment, documentation, type or
            // carer IDs. The status is Geplant with StatusSeit at DateTime.MinValue, both periods
            // are empty and every flag is false. Only the ID, the name and the gender come from
            // the input.
            return new TnModel
            {
                TnID = tn.ID,
                TvID = null,
                AuftragID = null,
                Name = tn.Name,
                DokuID = null,
                FoerderZeitraum = new ZeitraumType(),
                Zeitraum = new ZeitraumType(),
                EmawAktiv = false,
                Status = Teilnahmestatus.Geplant,
                StatusSeit = DateTime.MinValue,
                IsAGH = false,
                IsAutoAw = false,
                TypID = null,
                Geschlecht = tn.Geschlecht,
                HasActiveTyp = false,
                HasAGHAbrechnung = false,
                BetreuerID = null,
                NeedsAGHAustritt = false,
                NeedsRueckmeldungKontakt = false,
                CanSendRueckmeldungKontakt = false,
                NeedsEintrittNichtAntritt = false,
                AktAuftragStufeID = null,
                PhaseI = false,
                PhaseIEnded = false
            };
        }

        internal static bool IstEmawInaktiv(TnModel x)
        {
            return !x.EmawAktiv;
        }

        internal static bool IstEmawAktiv(TnModel x)
        {
            return x.EmawAktiv;
        }

        internal static bool IstInPhaseI(TnModel x)
        {
            return x.PhaseI && !x.PhaseIEnded;
        }

        internal static TnEditModel.StufenwechselStufe ToStufenwechselStufe((int ID, int? AuftraegeStufenID, ZeitraumType RealerZeitraum, ZeitraumType GeplanterZeitraum, ZeitraumType aZeitraum, string Bezeichnung, string GrundKeineStufe, string Kuerzel) x)
        {
            DateTime? von = x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von;
            DateTime? bis = x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis;
            // Unlike the entity overload, the label uses Bezeichnung only when AuftraegeStufenID
            // is set and otherwise uses GrundKeineStufe. aZeitraum is the third fallback for the
            // period.
            return new TnEditModel.StufenwechselStufe
            {
                ID = x.ID,
                AuftragsStufeID = x.AuftraegeStufenID,
                Bezeichnung = $"{(x.AuftraegeStufenID.HasValue ? x.Bezeichnung : x.GrundKeineStufe)} ({von?.ToShortDateString() ?? "keine Angabe"}-{bis?.ToShortDateString() ?? "keine Angabe"})",
                Kürzel = x.Kuerzel,
                Zeitraum = new ZeitraumType
                {
                    Von = x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von ?? x.aZeitraum?.Von,
                    Bis = x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis ?? x.aZeitraum?.Bis
                }
            };
        }

        internal static DateTime? BeginnDesAbschnitts(AuftragAbschnittModel x)
        {
            return x.Zeitraum.Von;
        }

        internal static string BezeichnungDesAbschnitts(AuftragAbschnittModel x)
        {
            return x.Bezeichnung;
        }

        internal static TnEditModel.StufenwechselStufe ToNeueStufenwechselStufe(AuftragAbschnittModel x)
        {
            return new TnEditModel.StufenwechselStufe
            {
                AuftragsStufeID = x.ID,
                Bezeichnung = $"{x.Bezeichnung} ({x.Zeitraum}) - neu",
                Kürzel = x.Kuerzel,
                Zeitraum = x.Zeitraum
            };
        }

        internal static TnEditModel.StufenwechselStufe ToStufenwechselStufe(AuftragAbschnittModel x)
        {
            return new TnEditModel.StufenwechselStufe
            {
                AuftragsStufeID = x.ID,
                Bezeichnung = $"{x.Bezeichnung} ({x.Zeitraum})",
                Kürzel = x.Kuerzel,
                Zeitraum = x.Zeitraum
            };
        }

        internal static bool HatAuftrag(TnModel x)
        {
            return x.AuftragID.HasValue;
        }

        internal static int AuftragIDVon(TnModel x)
        {
            return x.AuftragID.Value;
        }

        internal static int? AuftragsStufeIDVon(TeilnahmeverlaufsStufen x)
        {
            return x.AuftraegeStufenID;
        }

        internal static bool HatWert(int? x)
        {
            return x.HasValue;
        }

        internal static int? AktAuftragStufeIDVon(TnModel x)
        {
            return x.AktAuftragStufeID;
        }

        internal static bool HatTyp(TnModel x)
        {
            return x.TypID.HasValue;
        }

        internal static int? TypIDVon(TnModel x)
        {
            return x.TypID;
        }

        internal static int TypIDOderStandard(TnModel x)
        {
            // A missing type yields 0.
            return x.TypID.GetValueOrDefault();
        }

        internal static int GeschlechtOderStandard(TnModel x)
        {
            // A missing gender yields 2.
            return x.Geschlecht.GetValueOrDefault(2);
        }

        internal static int? AuftragIDOderNull(TnModel x)
        {
            return x.AuftragID;
        }

        internal static bool IstAutoAw(TnModel x)
        {
            return x.IsAutoAw;
        }

        internal static bool IstPhaseI(TnModel x)
        {
            return x.PhaseI;
        }

        internal static bool IstAktiv(TnModel x)
        {
            return x.Status == Teilnahmestatus.Aktiv;
        }

        internal static bool IstNichtAktivOderOhneAktivenTyp(TnModel x)
        {
            // True for any status other than Aktiv, and also for an active participant without an
            // active type.
            return x.Status != Teilnahmestatus.Aktiv || !x.HasActiveTyp;
        }

        internal static bool IstAusgetreten(TnModel x)
        {
            return x.Status == Teilnahmestatus.Beendet || x.Status == Teilnahmestatus.Abgebrochen;
        }

        /// <summary>
        /// Inaktiv is the only status handled here that is neither ended nor planned, and it
        /// returns false.
        /// </summary>
        internal static bool IstAusgetretenOderGeplant(TnModel x)
        {
            return x.Status == Teilnahmestatus.Beendet || x.Status == Teilnahmestatus.Abgebrochen || x.Status == Teilnahmestatus.Geplant;
        }

        internal static bool IstLaufend(TnModel x)
        {
            // Running means Geplant, Aktiv or Inaktiv, the complement of IstAusgetreten for
            // these five statuses.
            return x.Status == Teilnahmestatus.Geplant || x.Status == Teilnahmestatus.Aktiv || x.Status == Teilnahmestatus.Inaktiv;
        }

        internal static bool HatAGHAbrechnungOderIstNichtAusgetreten(TnModel x)
        {
            // && binds tighter than ||, so this means HasAGHAbrechnung, or a status that is
            // neither Abgebrochen nor Beendet.
            return x.HasAGHAbrechnung || x.Status != Teilnahmestatus.Abgebrochen && x.Status != Teilnahmestatus.Beendet;
        }

        internal static bool KannKeineRueckmeldungSenden(TnModel x)
        {
            // The status check is the same set as IstLaufend, combined with the inability to send
            // the feedback contact.
            return !x.CanSendRueckmeldungKontakt && (x.Status == Teilnahmestatus.Geplant || x.Status == Teilnahmestatus.Aktiv || x.Status == Teilnahmestatus.Inaktiv);
        }

        internal static bool IstUnterbrochen(TnModel x)
        {
            return x.Status == Teilnahmestatus.Inaktiv;
        }

        internal static bool IstNichtUnterbrochen(TnModel x)
        {
            return x.Status != Teilnahmestatus.Inaktiv;
        }

        internal static bool IstGeplant(TnModel x)
        {
            return x.Status == Teilnahmestatus.Geplant;
        }

        internal static bool HatKeineAGHAbrechnung(TnModel x)
        {
            return !x.HasAGHAbrechnung;
        }

        internal static bool HatBetreuer(TnModel x)
        {
            return x.BetreuerID.HasValue;
        }

        internal static int? BetreuerIDVon(TnModel x)
        {
            return x.BetreuerID;
        }
    }
}
