/*
 * Makes the task table flag its rows as standalone by passing false as the base class's last
 * argument, with and without a shared size group. Its token field name is specific to whoever
 * carries out the tasks.
 */
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using System;

namespace Priletra.life.Ziele
{
    public class ZvStandAloneAufgabenTableRow : ZvAufgabenTableRow
    {
        public ZvStandAloneAufgabenTableRow(string Header, Zielvereinbarung ParentZv, AufgabenLoadObject StdNeueAufgabe, AufgabenLoadObject[] StartValues, int MinHeight = 22, int MaxHeight = 1000) :
            base(Header, ParentZv, StdNeueAufgabe, StartValues, MinHeight, MaxHeight, false)
        {
        }

        public ZvStandAloneAufgabenTableRow(string Header, Zielvereinbarung ParentZv, AufgabenLoadObject StdNeueAufgabe, AufgabenLoadObject[] StartValues, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 1000) :
            base(Header, ParentZv, StdNeueAufgabe, StartValues, SharedSizeGroup, MinHeight, MaxHeight, false)
        {
        }

        /// <summary>
        /// Appends a suffix per Ausfuehrender, for example Tn gives "AufgabenTn" and
        /// PädagogischeMitarbeiter gives "AufgabenLehrkräfte". Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override string TokenFieldName => $"Aufgaben{
            Ausfuehrender switch
            {
                AufgabenArten.Tn => "Tn",
                AufgabenArten.Ausbilder => "Ausbilder",
                AufgabenArten.PädagogischeMitarbeiter => "Lehrkräfte",
                AufgabenArten.SozialPädagogischeMitarbeiter => "SozPäd",
                AufgabenArten.Betreuer => "Betreuer",
                AufgabenArten.Gemeinsam => "Gemeinsam",
                AufgabenArten.Psychologe => "Psychologe",
                AufgabenArten.Therapeut => "Therapeut",
                AufgabenArten.FachPersonal => "FachPers",
                _ => throw new ArgumentOutOfRangeException()
            }
        }";
    }
}
