// The generated piece of KnownFields, written from its callers: the static fields of the eM@w event elements
// (emaw/ereignis/<Typ>/...) that the per-event static constructors in KnownFields.*.cs fill with their prefill rules.
// A field's name is the element's name; the schema walk reads them by reflection (CreateFieldInformation).
using System;
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    private partial class emaw
    {
        public partial class ereignis
        {
            /// <summary>The schema type of the event (its selector, see OptionalOn("Typ")); a correction is a KorrekturTyp.</summary>
            private static Expression<Func<PossibleEreignis, string>> Typ = typ => typ.BasisTyp == null ? null : EmawTypAttribute.GetEmawTyp(typ.BasisTyp.Value);

            public partial class AGHZusageAATyp
            {
                partial class anmeldedaten
                {
                    partial class kundendaten
                    {
                        partial class regelmaessigearbeitszeit
                        {
                            /// <summary>
                            /// Each field here maps an event to the value of the element with its
                            /// name, so zeitvon stands for
                            /// emaw/ereignis/AGHZusageAATyp/anmeldedaten/kundendaten/regelmaessigearbeitszeit/zeitvon.
                            /// None has an initializer, so each stays null unless a static
                            /// constructor of its class assigns it. As an Expression, a rule can be
                            /// compiled and run or inspected as a tree. The bool one, unlike bool?
                            /// rules elsewhere, can't yield null.
                            /// </summary>
                            internal static Expression<Func<PossibleEreignis, bool>> HatRegelmaessigearbeitszeit;
                            internal static Expression<Func<PossibleEreignis, string>> zeitvon;
                            internal static Expression<Func<PossibleEreignis, string>> zeitbis;
                        }
                    }
                }
                partial class anmeldedaten
                {
                    partial class kontaktbetreuerteam
                    {
                        partial class kommunikation
                        {
                            /// <summary>
                            /// The second partial anmeldedaten merges with the first, so
                            /// kundendaten and kontaktbetreuerteam are siblings in one nested
                            /// class, and these four rules sit in its
                            /// kontaktbetreuerteam/kommunikation.
                            /// </summary>
                            internal static Expression<Func<PossibleEreignis, string>> telefon;
                            internal static Expression<Func<PossibleEreignis, string>> fax;
                            internal static Expression<Func<PossibleEreignis, string>> mobil;
                            internal static Expression<Func<PossibleEreignis, string>> email;
                        }
                    }
                }
            }
            public partial class AnmeldungABHTyp
            {
                partial class abhdaten
                {
                    /// <summary>
                    /// Rules for the elements under abhdaten of AnmeldungABHTyp; all are
                    /// string-valued except the two bool? rules below.
                    /// </summary>
                    internal static Expression<Func<PossibleEreignis, string>> ausbildungsberuf;
                    internal static Expression<Func<PossibleEreignis, string>> ausbildungsbetrieb;
                    internal static Expression<Func<PossibleEreignis, string>> stunden_gesamt;
                    internal static Expression<Func<PossibleEreignis, string>> stunden_foerderbereich;
                    internal static Expression<Func<PossibleEreignis, string>> stunden_lage_verteilung;
                    /// <summary>
                    /// bool? rules may return null as a third outcome besides true and false.
                    /// </summary>
                    internal static Expression<Func<PossibleEreignis, bool?>> soz_paed_betreuung;
                    internal static Expression<Func<PossibleEreignis, bool?>> berufspraktische_inhalte;
                }
                partial class kundendaten
                {
                    partial class _qualifikation
                    {
                        /// <summary>
                        /// The same _qualifikation set recurs under AnmeldungAMPTyp,
                        /// AnmeldungBVBTyp and AnmeldungRehaTyp; as nested classes of different
                        /// events these are distinct types, so each copy needs its own assignment.
                        /// </summary>
                        internal static Expression<Func<PossibleEreignis, bool>> HatQualifikation;
                        internal static Expression<Func<PossibleEreignis, string>> schulabschluss;
                        internal static Expression<Func<PossibleEreignis, string>> noten;
                        internal static Expression<Func<PossibleEreignis, string>> berufsausbildung;
                        internal static Expression<Func<PossibleEreignis, string>> qualifikation;
                    }
                }
                /// <summary>
                /// art and erfordertreaktion are private plain values, not rules: without an
                /// initializer, art stays null and erfordertreaktion false until a static
                /// constructor of the class assigns them.
                /// </summary>
                private static string art;
                /// <summary>
                /// These rules recur with the same names and types in the three Anmeldung classes
                /// below, each held separately.
                /// </summary>
                internal static Expression<Func<PossibleEreignis, string>> bezugsid;
                private static bool erfordertreaktion;
                internal static Expression<Func<PossibleEreignis, string>> massnahmeziel;
                internal static Expression<Func<PossibleEreignis, string>> foerderzielABH;
                internal static Expression<Func<PossibleEreignis, string>> bemerkungcosach;
                internal static Expression<Func<PossibleEreignis, string>> bemerkung;
            }
            public partial class AnmeldungAMPTyp
            {
                /// <summary>
                /// The same seven top-level members as AnmeldungABHTyp, plus the kundendaten
                /// classes below.
                /// </summary>
                private static string art;
                internal static Expression<Func<PossibleEreignis, string>> bezugsid;
                private static bool erfordertreaktion;
                internal static Expression<Func<PossibleEreignis, string>> massnahmeziel;
                internal static Expression<Func<PossibleEreignis, string>> foerderzielABH;
                internal static Expression<Func<PossibleEreignis, string>> bemerkungcosach;
                internal static Expression<Func<PossibleEreignis, string>> bemerkung;
                partial class kundendaten
                {
                    /// <summary>
                    /// referenznr and svnummer appear only under this event's kundendaten; the
                    /// second partial kundendaten below adds _qualifikation to that same class.
                    /// </summary>
                    internal static Expression<Func<PossibleEreignis, string>> referenznr;
                    internal static Expression<Func<PossibleEreignis, string>> svnummer;
                }
                partial class kundendaten
                {
                    partial class _qualifikation
                    {
                        internal static Expression<Func<PossibleEreignis, bool>> HatQualifikation;
                        internal static Expression<Func<PossibleEreignis, string>> schulabschluss;
                        internal static Expression<Func<PossibleEreignis, string>> noten;
                        internal static Expression<Func<PossibleEreignis, string>> berufsausbildung;
                        internal static Expression<Func<PossibleEreignis, string>> qualifikation;
                    }
                }
            }
            public partial class AnmeldungBAETyp
            {
                /// <summary>
                /// The same seven top-level members as AnmeldungABHTyp in another order, without
                /// nested element classes.
                /// </summary>
                internal static Expression<Func<PossibleEreignis, string>> foerderzielABH;
                internal static Expression<Func<PossibleEreignis, string>> bemerkungcosach;
                internal static Expression<Func<PossibleEreignis, string>> bemerkung;
                private static string art;
                internal static Expression<Func<PossibleEreignis, string>> bezugsid;
                private static bool erfordertreaktion;
                internal static Expression<Func<PossibleEreignis, string>> massnahmeziel;
            }
            public partial class AnmeldungBVBTyp
            {
                private static string art;
                internal static Expression<Func<PossibleEreignis, string>> bezugsid;
                private static bool erfordertreaktion;
                internal static Expression<Func<PossibleEreignis, string>> massnahmeziel;
                internal static Expression<Func<PossibleEreignis, string>> foerderzielABH;
                internal static Expression<Func<PossibleEreignis, string>> bemerkungcosach;
                internal static Expression<Func<PossibleEreignis, string>> bemerkung;
                partial class kundendaten
                {
                    partial class _qualifikation
                    {
                        internal static Expression<Func<PossibleEreignis, bool>> HatQualifikation;
                        internal static Expression<Func<PossibleEreignis, string>> schulabschluss;
                        internal static Expression<Func<PossibleEreignis, string>> noten;
                        internal static Expression<Func<PossibleEreignis, string>> berufsausbildung;
                        internal static Expression<Func<PossibleEreignis, string>> qualifikation;
                    }
                }
            }
            public partial class AenderungTeilnehmerdatenTyp
            {
                /// <summary>
                /// Here art has an initializer, evaluated once when the class is first initialized,
                /// for example on the first reflective read of any of its static fields; it holds
                /// the art GetEmawArt gives for AenderungTeilnehmerdaten.
                /// </summary>
                private static string art = EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten);
            }
            public partial class AnmeldungKontaktTyp
            {
                /// <summary>
                /// Initialized the same way from AnmeldungKontakt; static field initializers run
                /// before a static constructor body, so that body can already read art.
                /// </summary>
                private static string art = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungKontakt);
                partial class kundendaten
                {
                    /// <summary>
                    /// Three value kinds: internat is bool? and may yield null, statuswartet always
                    /// gives true or false, and warteterfassungsdatum is DateTime?, so a rule can
                    /// leave the date null.
                    /// </summary>
                    internal static Expression<Func<PossibleEreignis, bool?>> internat;
                    internal static Expression<Func<PossibleEreignis, bool>> statuswartet;
                    internal static Expression<Func<PossibleEreignis, DateTime?>> warteterfassungsdatum;
                }
            }
            public partial class AnmeldungRehaTyp
            {
                /// <summary>
                /// The enum member is spelled AnmeldungREHA while the class is AnmeldungRehaTyp;
                /// art follows the enum, not the class name.
                /// </summary>
                private static string art = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungREHA);
                partial class kundendaten
                {
                    partial class _qualifikation
                    {
                        /// <summary>
                        /// Another distinct _qualifikation type with the same five rules.
                        /// </summary>
                        internal static Expression<Func<PossibleEreignis, bool>> HatQualifikation;
                        internal static Expression<Func<PossibleEreignis, string>> schulabschluss;
                        internal static Expression<Func<PossibleEreignis, string>> noten;
                        internal static Expression<Func<PossibleEreignis, string>> berufsausbildung;
                        internal static Expression<Func<PossibleEreignis, string>> qualifikation;
                    }
                }
            }
            public partial class AGHAbsageAATyp
            {
                partial class anmeldedaten
                {
                    partial class kundendaten
                    {
                        partial class regelmaessigearbeitszeit
                        {
                            /// <summary>
                            /// Same shape as under AGHZusageAATyp but a separate type, so rules
                            /// assigned there don't reach these.
                            /// </summary>
                            internal static Expression<Func<PossibleEreignis, bool>> HatRegelmaessigearbeitszeit;
                            internal static Expression<Func<PossibleEreignis, string>> zeitvon;
                            internal static Expression<Func<PossibleEreignis, string>> zeitbis;
                        }
                    }
                }
                partial class anmeldedaten
                {
                    partial class kontaktbetreuerteam
                    {
                        partial class kommunikation
                        {
                            /// <summary>
                            /// Mirrors the kommunikation rules of AGHZusageAATyp under this event's
                            /// anmeldedaten.
                            /// </summary>
                            internal static Expression<Func<PossibleEreignis, string>> telefon;
                            internal static Expression<Func<PossibleEreignis, string>> fax;
                            internal static Expression<Func<PossibleEreignis, string>> mobil;
                            internal static Expression<Func<PossibleEreignis, string>> email;
                        }
                    }
                }
            }
            public partial class AGHAenderungAnsprechpartnerBetreuerteamTyp
            {
                partial class kontaktbetreuerteam
                {
                    partial class kommunikation
                    {
                        /// <summary>
                        /// Here kontaktbetreuerteam sits directly under the event, without
                        /// anmeldedaten, so telefon stands for
                        /// emaw/ereignis/AGHAenderungAnsprechpartnerBetreuerteamTyp/kontaktbetreuerteam/kommunikation/telefon.
                        /// </summary>
                        internal static Expression<Func<PossibleEreignis, string>> telefon;
                        internal static Expression<Func<PossibleEreignis, string>> fax;
                        internal static Expression<Func<PossibleEreignis, string>> mobil;
                        internal static Expression<Func<PossibleEreignis, string>> email;
                    }
                }
            }
            public partial class AGH__Neu__AnforderungMonatsabrechnungTyp
            {
                /// <summary>
                /// Unlike the rules above, jahr and monat are plain private methods returning
                /// AbrechnungJahr and AbrechnungMonat unchanged.
                /// </summary>
                private static int jahr(PossibleEreignis typ) => typ.AbrechnungJahr;
                /// <summary>
                /// anforderungsart compares earlier events against these two values. An earlier
                /// event whose EreignisArt equals the enum name of
                /// AGHNeuAnforderungMonatsabrechnung and whose XML holds the same jahr and monat
                /// yields "Erinnerung". For example, an earlier request for monat 3 doesn't count
                /// for one for monat 4, which stays "Erstaufforderung". EreignisArt must hold the
                /// enum member's name for the match.
                /// </summary>
                private static int monat(PossibleEreignis typ) => typ.AbrechnungMonat;

                /// <summary>A second request for the same month is a reminder.</summary>
                private static string anforderungsart(PossibleEreignis typ) =>
                    typ.VorherigeEreignisse.Any(e => e.EreignisArt == BAEreignisse.AGHNeuAnforderungMonatsabrechnung.ToString()
                                                     && e.GetXmlData().Root["ereignis"]["jahr"].GetInteger() == typ.AbrechnungJahr
                                                     && e.GetXmlData().Root["ereignis"]["monat"].GetInteger() == typ.AbrechnungMonat)
                        ? "Erinnerung"
                        : "Erstaufforderung";

                /// <summary>
                /// Counts the event's BezugTns entries, so three entries give 3; like Typ it is a
                /// private rule with an initializer, so it is ready as soon as the class is
                /// initialized.
                /// </summary>
                private static Expression<Func<PossibleEreignis, int>> AnzahlTeilnehmer = typ => typ.BezugTns.Length;
            }
        }
    }
}
