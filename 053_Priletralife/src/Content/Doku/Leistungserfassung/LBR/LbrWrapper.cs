/*
 * Holds shared LBR constants: the code limit read by LbrEditViewModel and two compiled,
 * case-insensitive regexes for insurance numbers and e-mail addresses. ValidateRequest returns an
 * empty array for any input.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;


using static Priletra.life.Extra.LbrService;

using Ql.XRepo.Extra.extra;
using Ql.XRepo.Extra.extra13;
using Ql.XRepo.Extra.extra13.LBR;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrWrapper
    {
        /// <summary>
        /// Once LbrEditViewModel.LbrCodes holds this many codes, combining is forced.
        /// </summary>
        public const int MaxLbrCodes = 100;

        /// <summary>
        /// Named groups split a match into BRNRAD, Geburtsdatum, AnfangGeburtsname, Seriennummer
        /// and Pruefziffer; the first serial digit 0-4 or 5-9 selects which sub-group matches.
        /// </summary>
        public static Regex RvNummerRegEx = new("(?<BRNRAD>[04][2-489]|[15][0-9]|[26][013-689]|[37][89]|40|8[0129]|70)[^0-3]*(?<Geburtsdatum>(?:(?:(?:0[1-9]|[12][0-9])02)|(?:(?:0[1-9]|[12][0-9]|30)(?:0[469]|11))|(?:(?:0[1-9]|[12][0-9]|3[01])(?:0[13578]|1[02])))[0-9]{2})[^A-z]*(?<AnfangGeburtsname>[A-z])[^0-9]*(?<Seriennummer>(?<SeriennummerMaennlich>[0-4][0-9])|(?<SeriennummerWeiblichUnbestimmt>[5-9][0-9]))[^0-9]*(?<Pruefziffer>[0-9])", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex LbrEMailREgEx = new("[_a-z0-9-]+(\\.[_a-z0-9-]+)*@[a-z0-9-]+(\\.[a-z0-9-]+)*(\\.[a-z]{2,4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public ValidationResult[] ValidateRequest(LBRFORM data)
        {
            ValidationResult result = new ValidationResult(true, "");

            return [];
        }

    }
}
