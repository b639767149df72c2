/*
 * Returns three parallel arrays for the ListLabel color schemes: fixed internal names, display
 * names loaded from the core's string resources, and color definitions. Index i in each array
 * refers to the same scheme.
 */
using System;
using System.ComponentModel;
using evrilix.Reporting.AdhocDesign.Utils;

// uses strings that do not need to be localized
#pragma warning disable RS0030

namespace evrilix.Reporting.AdhocDesign.Designs
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public static class DesignHelper
    {
        /// <summary>
        /// Resource ids follow this base: scheme i is loaded from base + 1 + i.
        /// </summary>
        private const int IDS_COLORSCHEME_TRANSLATIONLIST = 32060;

        public static Tuple<string[], string[], string[]> GetLlColorSchemes(LlCore llCore)
        {
            // 28 names. Their order must match colorSchemes and the resource ids.
            var names = new[]
            {
                "Classic", "UnderWater", "Forester", "Artichoke", "DiscoPop",
                "IntoTheGreen",  "RetroForever", "CityCruiser", "Antarctica",
                "OldTimes",  "InTheJungle", "Poolside",  "SummerDay",
                "HotAirBalloon", "GrayScale", "Green", "Red", "Blue", "Summermist",
                "Hibernation", "Oceanographer", "Remix", "SandyDesert", "DeciduousTree",
                "evrilix", "evrilixBlue", "evrilixGreen", "evrilixColorWheel"
            };

            // Each entry lists ten colon-separated hex colors, then a '-' and one more color. The
            // array must keep the same length and order as names.
            var colorSchemes = new[]
            {
                "#ff3300:#0066cc:#66cc33:#ffcc00:#ff794b:#9999ff:#b4dcb4:#ffdb9d:#ff9933:#6666cc-#ffffff",
                "#3d73a2:#48a3d0:#fa6d5c:#ee353d:#4d396a:#6e5e9b:#4d5697:#2f68b5:#99b3d8:#bcd3f4-#dceef0",
                "#ffa245:#f7f7b2:#feffeb:#e0e3b3:#a0a82a:#677a53:#77915a:#89ab65:#9cbf77:#b5de8a-#ffffff",
                "#4d1224:#6b2e5d:#76998e:#84acad:#51747d:#677a53:#77915a:#89ab65:#9cbf77:#b5de8a-#ffffff",
                "#7ac0be:#edff74:#ed544e:#222946:#bbe31f:#4e5b03:#1c4972:#fff4c1:#880303:#491109-#ffffff",
                "#67824b:#779c4f:#89b957:#9ccd68:#b5ee79:#6fa090:#7cb3b5:#487986:#d3f2dd:#b7e9e5-#f1fff6",
                "#c3e8e8:#ffd000:#ffe500:#ffff00:#ebff00:#cbf409:#bce012:#a7c225:#7c8b33:#4c5230-#ffffff",
                "#636464:#a5a5a5:#f8767d:#b3db65:#57546a:#8a8d84:#3a4831:#a19106:#e2c1b9:#b03025-#ffffff",
                "#2791f4:#69b1f4:#f1f8ff:#d9e7f8:#ffff05:#a3fffd:#929292:#7c0d41:#1e5192:#99ccff-#dbedff",
                "#336699:#993333:#999966:#666699:#339999:#cc9933:#9999cc:#cc9999:#cccc99:#9999cc-#ffffff",
                "#66ff00:#66cc00:#669900:#336600:#669966:#99cc99:#ccffcc:#ccffff:#66cccc:#009999-#ffffff",
                "#54a3ca:#6db8db:#81d5d7:#a4f7d4:#d9fcd6:#acdfa7:#08c3d0:#128089:#00647d:#2adda1-#ffffff",
                "#add7e3:#a7c3d1:#a5aac7:#9b7a99:#875f77:#ffe6b3:#eebe5d:#f2a711:#a6b266:#66ccc7-#f0f9ff",
                "#760f22:#ca061a:#fa6217:#fecd4a:#69bdd9:#ced7d4:#f6dfb3:#89a664:#804d88:#516997-#f4feff",
                "#cccccc:#999999:#666666:#333333:#7c7c7c:#959595:#acacac:#c2c2c2:#d5d5d5:#eeeeee-#ffffff",
                "#0c4901:#165c0a:#27721a:#37832b:#4c9540:#5fa653:#76b76b:#86c17c:#9fd297:#c5e3c1-#ffffff",
                "#560003:#740006:#8c0007:#ae0006:#c21219:#d2262d:#df4249:#e6575d:#f1777b:#f5afb0-#ffffff",
                "#003551:#004366:#005d8c:#0f6d9f:#2580b0:#3892c0:#53a5cf:#66b1d7:#84c3e4:#b6d9ee-#ffffff",
                "#4f924f:#56a756:#99cc99:#ff9933:#ffcc33:#cc9999:#9999cc:#6699cc:#66cccc:#e8ff89-#ffffff",
                "#a2a28c:#ffff99:#91c4c0:#b1e6e1:#78c5c5:#cccc99:#a9a972:#ffcf9e:#ff9933:#ff6600-#ffffff",
                "#5a6388:#ced5f6:#8b94bc:#f2e4fa:#b3b4f1:#cfeef6:#abd3ef:#89ace9:#cbb4f1:#947ec2-#ffffff",
                "#f0fae7:#73a68b:#bdd7c9:#c9e6ef:#7fbccf:#cadea5:#e0efce:#a68521:#de842c:#de622c-#ffffff",
                "#666666:#f5f5f5:#3d4b80:#b8e3f7:#ce6100:#ffe5ad:#ff8808:#ffbf43:#ef5b00:#3e93b5-#ffffff",
                "#593500:#956100:#b2aa59:#f7b910:#ffe783:#fdf1cb:#f8d267:#98ac91:#416c51:#014a1c-#ffffff",
                "#bcdda1:#9ac949:#87a565:#eb5d81:#4b98b8:#5bb3d5:#abd6e2:#999999:#666666:#cccccc-#fbfbfb",
                "#005a96:#0073b4:#0096dc:#00aaf0:#00befa:#0ad2fa:#6edcff:#7de1ff:#96ebff:#646464-#c8c8c8",
                "#1b5e20:#2e7d32:#388e3c:#43a047:#4caf50:#66bb6a:#81c784:#a5d6a7:#c8e6c9:#646464-#c8c8c8",
                "#e94858:#f3a32a:#f1e784:#82bf6e:#3cb4cb:#8c659a:#19476e:#c1c1c1:#967660:#191919-#dcdcdc",
            };

            // Get translated names of color schemes from DLL
            var translatedNames = new string[names.Length];
            // The loop count is taken from names, so both arrays must stay the same length.
            for (int i = 0; i < translatedNames.Length; i++)
            {
                // Example: i = 0 loads id 32061 and i = 27 loads id 32088.
                string translatedString = llCore.LoadString(IDS_COLORSCHEME_TRANSLATIONLIST + 1 + i);
                // Keeps the text after the first '=', so "key=Name" gives "Name". When no '=' is
                // present, IndexOf returns -1 and the whole string is kept.
                translatedNames[i] = translatedString.Substring(translatedString.IndexOf('=') + 1);
            }

            return new Tuple<string[], string[], string[]>(names, translatedNames, colorSchemes);
        }
    }
}
