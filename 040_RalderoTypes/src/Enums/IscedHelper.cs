/*
 * Converts between two education level enums, ISCEDLevels and Bildungsstand, and between
 * ISCEDLevels and short level texts. Text goes through FromLevelText and then
 * IscedToBildungsstand, whose numeric value serves as the code string; the reverse path parses
 * that number, maps back with BildungsstandToIsced and formats with ToLevelText. Several
 * ISCEDLevels share one Bildungsstand, so a round trip can end on a different ISCEDLevels member.
 */
using System;
using System.Linq;

namespace Raldero.Types.Enums
{
    public static class IscedHelper
    {
        /// <summary>
        /// Pairs such as L240 and L250, or Level4A and Level4B, map to the same value; L00 and
        /// Level0 have no counterpart and throw NotSupportedException, and any value outside the
        /// listed cases throws ArgumentOutOfRangeException.
        /// </summary>
        public static Bildungsstand IscedToBildungsstand(ISCEDLevels Level)
        {
            switch (Level)
            {
                case ISCEDLevels.L00:
                    throw new NotSupportedException();
                case ISCEDLevels.L100:
                    return Bildungsstand.L330;
                case ISCEDLevels.L240:
                case ISCEDLevels.L250:
                    return Bildungsstand.L331;
                case ISCEDLevels.L340:
                case ISCEDLevels.L350:
                    return Bildungsstand.L332;
                case ISCEDLevels.L440:
                case ISCEDLevels.L450:
                    return Bildungsstand.L333;
                case ISCEDLevels.L540:
                case ISCEDLevels.L550:
                    return Bildungsstand.L334;
                case ISCEDLevels.L640:
                case ISCEDLevels.L650:
                    return Bildungsstand.L335;
                case ISCEDLevels.L740:
                    return Bildungsstand.L336;
                case ISCEDLevels.L840:
                    return Bildungsstand.L337;
                case ISCEDLevels.L990:
                    return Bildungsstand.L338;

                case ISCEDLevels.Level0:
                    throw new NotSupportedException();
                case ISCEDLevels.Level1:
                    return Bildungsstand.Level1;
                case ISCEDLevels.Level2:
                    return Bildungsstand.Level2;
                case ISCEDLevels.Level3A:
                    return Bildungsstand.Level3A;
                case ISCEDLevels.Level3B:
                    return Bildungsstand.Level3B;
                case ISCEDLevels.Level4A:
                case ISCEDLevels.Level4B:
                    return Bildungsstand.Level4A;
                case ISCEDLevels.Level5A:
                    return Bildungsstand.Level5A;
                case ISCEDLevels.Level5B:
                    return Bildungsstand.Level5B;
                case ISCEDLevels.Level6:
                    return Bildungsstand.Level6;
                case ISCEDLevels.Level9:
                    return Bildungsstand.Level9;

                default:
                    throw new ArgumentOutOfRangeException(nameof(Level), Level, null);
            }
        }

        /// <summary>
        /// Where two ISCEDLevels share a Bildungsstand, the first of the pair comes back: L331
        /// gives L240, never L250, and Level4A gives Level4A, never Level4B.
        /// </summary>
        public static ISCEDLevels BildungsstandToIsced(Bildungsstand Level)
        {
            switch (Level)
            {
                case Bildungsstand.L330:
                    return ISCEDLevels.L100;
                case Bildungsstand.L331:
                    return ISCEDLevels.L240;
                case Bildungsstand.L332:
                    return ISCEDLevels.L340;
                case Bildungsstand.L333:
                    return ISCEDLevels.L440;
                case Bildungsstand.L334:
                    return ISCEDLevels.L540;
                case Bildungsstand.L335:
                    return ISCEDLevels.L640;
                case Bildungsstand.L336:
                    return ISCEDLevels.L740;
                case Bildungsstand.L337:
                    return ISCEDLevels.L840;
                case Bildungsstand.L338:
                    return ISCEDLevels.L990;

                case Bildungsstand.Level1:
                    return ISCEDLevels.Level1;
                case Bildungsstand.Level2:
                    return ISCEDLevels.Level2;
                case Bildungsstand.Level3A:
                    return ISCEDLevels.Level3A;
                case Bildungsstand.Level3B:
                    return ISCEDLevels.Level3B;
                case Bildungsstand.Level4A:
                    return ISCEDLevels.Level4A;
                case Bildungsstand.Level5A:
                    return ISCEDLevels.Level5A;
                case Bildungsstand.Level5B:
                    return ISCEDLevels.Level5B;
                case Bildungsstand.Level6:
                    return ISCEDLevels.Level6;
                case Bildungsstand.Level9:
                    return ISCEDLevels.Level9;

                default:
                    throw new ArgumentOutOfRangeException(nameof(Level), Level, null);
            }
        }

        /// <summary>
        /// Names starting with Level lose that prefix and stay upper case, so Level3A gives 3A.
        /// Other names starting with L are lower-cased, lose leading l characters and one trailing
        /// zero: L240 gives 240 then 24, L00 gives 0. A value without an enum name makes GetName
        /// return null and the call throw.
        /// </summary>
        public static string ToLevelText(ISCEDLevels Level)
        {
            var dc = Enum.GetName(typeof(ISCEDLevels), Level);
            if (dc.ToUpper().StartsWith("LEVEL"))
            {
                dc = dc.ToUpper().Replace("LEVEL", "");
            }
            else if (dc.ToLower().StartsWith("l"))
            {
                dc = dc.ToLower().TrimStart('l');
                if (dc.Last() == '0')
                {
                    dc = dc.Substring(0,dc.Length-1);
                }
            }
            return dc;
        }

        /// <summary>
        /// Falls back to Level0 when nothing matches; a null text throws. Names are checked in
        /// Enum.GetNames order and the first match wins. A Level name matches when its part after
        /// the prefix equals the upper-cased text, so 3a matches Level3A. An L name matches when
        /// its digits equal the text plus a zero, or the text itself for 00: 24 becomes 240 and
        /// matches L240. Text 0 can match both Level0 and, as 00, L00, so the enum order decides.
        /// </summary>
        public static ISCEDLevels FromLevelText(string LevelText)
        {
            var res = ISCEDLevels.Level0;
            var all = Enum.GetNames(typeof(ISCEDLevels));
            foreach (var dc in all)
            {
                if (dc.ToUpper().StartsWith("LEVEL") && dc.ToUpper().TrimStart("LEVEL".ToCharArray()) == LevelText.ToUpper())
                {
                    res = (ISCEDLevels)Enum.Parse(typeof(ISCEDLevels), "Level" + LevelText.ToUpper());
                    break;
                }
                else if (dc.ToLower().StartsWith("l"))
                {
                    if (dc.ToLower().TrimStart("l".ToCharArray()) == (LevelText=="00"? LevelText.ToLower() : LevelText.ToLower() + "0")  )
                    {
                        res = (ISCEDLevels)Enum.Parse(typeof(ISCEDLevels), "L" + (LevelText == "00" ? LevelText.ToLower() : LevelText.ToLower() + "0"));
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Text that matches nothing becomes Level0 and so throws NotSupportedException in the
        /// mapping step.
        /// </summary>
        public static Bildungsstand FromBamfLevelText(string LevelText)
        {
            return IscedToBildungsstand(FromLevelText(LevelText));
        }

        /// <summary>
        /// Non-numeric text throws ArgumentException. Any integer is cast without checking that
        /// Bildungsstand defines it, and such a value later throws ArgumentOutOfRangeException in
        /// BildungsstandToIsced.
        /// </summary>
        public static Bildungsstand FromBamfCode(string Code)
        {
            if (!int.TryParse(Code, out int icode))
            {
                throw new ArgumentException($"The code {Code} is not valid for Bildungsstand.");
            }
            return (Bildungsstand)icode;
        }

        /// <summary>
        /// Returns the numeric value of the mapped Bildungsstand as decimal text.
        /// </summary>
        public static string GetBamfCode820(string LevelText)
        {
            var lvl=  FromLevelText(LevelText);
            var bildung = IscedToBildungsstand(lvl);
            return ((int)bildung).ToString();
        }

        /// <summary>
        /// Because of the shared mappings the result may differ from the text once passed to
        /// GetBamfCode820: 25 goes to L250 and L331, and comes back as 24.
        /// </summary>
        public static string GetLevelTextFromBamfCode820(string Code)
        {
            var z = FromBamfCode(Code);
            var l= BildungsstandToIsced(z);
            return ToLevelText(l);
        }
    }
}
