/*
 * Builds prefill expressions for three bvbdaten fields of an AnmeldungBVB event from the event's
 * earlier history. Each expression first looks for an earlier event that either has the same art
 * or is a Korrektur whose Namenszusatz starts with the AnmeldungBVB designation. If no such event
 * exists, the value is chosen at random through the shared PrefillRnd. Otherwise the value is read
 * from the first matching event's XML under ereignis, the "ereignisneu" selection and bvbdaten.
 * Because && binds tighter than ||, a Korrektur counts only when it also has the AnmeldungBVB
 * prefix.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungBVBTyp : emaw.ereignis
                {
                    partial class bvbdaten
                    {
                        /// <summary>
                        /// With no matching earlier event, PrefillRnd.Next(6) yields an index from
                        /// 0 to 5, one per entry, so all six texts are equally likely. The Any and
                        /// First predicates are identical, so First always finds a match whenever
                        /// Any did.
                        /// </summary>
                        static Expression<Func<PossibleEreignis, string>> foerderbedarf =
                            typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))
                            ? new[] { "Allgemeiner Förderbedarf", "Berufliche Orientierung, Aufnahme einer Beschäftigung, Regelmäßige und aktive Teilnahme", "Bewerbungscoaching (Förderbedarf)", "Bewerbungsmanagement", "individuellen Förderbedarf", "Unterstützung bei den Bewerbungsaktivitäten" }[PrefillRnd.Next(6)]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["bvbdaten"]["foerderbedarf"].GetString();
                        /// <summary>
                        /// Unlike the two string fields, there is no random branch here; the flag
                        /// is read from the first matching earlier event, or null if there is none.
                        /// </summary>
                        static Expression<Func<PossibleEreignis, bool?>> komplexerfoerderbedarf =
                            typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))
                            ? (bool?)null
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["bvbdaten"]["komplexerfoerderbedarf"].GetBool();
                        /// <summary>
                        /// Next(6) yields 0 to 5, Math.Min turns this into 0, 1, 2, 3, 3, 3, and %
                        /// 3 turns that into 0, 1, 2, 0, 0, 0. So "EA" is picked in four of six
                        /// cases, and "GS" and "UQ" in one each. For example, a draw of 5 becomes
                        /// 3, then 0, which gives "EA".
                        /// </summary>
                        static Expression<Func<PossibleEreignis, string>> massnahmeeinstieg =
                            typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))
                            ? new[] { "EA", "GS", "UQ" }[Math.Min(PrefillRnd.Next(6), 3) % 3]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
                                || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["bvbdaten"]["massnahmeeinstieg"].GetString();
                    }
                }
            }
        }
    }
}
