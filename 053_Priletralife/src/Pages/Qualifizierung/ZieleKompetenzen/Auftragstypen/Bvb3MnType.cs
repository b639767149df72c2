/*
 * Defines the BvB3 measure type as a variant of Bvb1MnType that changes only its order type and
 * its list of task performers. It keeps everything else from the base. Each performer entry pairs
 * an AufgabenArten value with its display label and with the StartLuv and VerlaufLuv types.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class Bvb3MnType<TLuvType>(Zielvereinbarung zv) : Bvb1MnType<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        /// <summary>
        /// Overrides the base value, so code that reads AuftragstypMT sees BvB3_Mn for this
        /// variant.
        /// </summary>
        internal override Auftragstyp AuftragstypMT => Auftragstyp.BvB3_Mn;

        /// <summary>
        /// Nine entries, in display order; the set differs from BvbMnType, for example by adding
        /// Psychologe and PädagogischeMitarbeiter.
        /// </summary>
        internal override (AufgabenArten, string, Type[])[] Ausführende =>
        [
            (AufgabenArten.Person, "Aufgaben der teilnehmenden Person", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Bildungsbegleiter, "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management" ,[typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Ausbilder, "Ausbilderin/ Ausbilder", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Lehrkraft, "Lehrkraft", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Sozialpädagoge, "Sozialpädagogin/ Sozialpädagoge", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Psychologe, "Psychologin/ Psychologe", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.WeiteresFachpersonal, "Weiteres Fachpersonal", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.PädagogischeMitarbeiter, "Päd. Mitarbeiterin / Mitarbeiter in Lernort Wohnen", [typeof(StartLuv), typeof(VerlaufLuv)]), 
            (AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)]),
        ];
    }
}
