/*
 * Keeps a list of pairs, each an optional source colour and an action that takes a colour. The
 * single-argument Add stores a null source colour. IsColorToProceed accepts a colour only when it
 * is non-null and not fully transparent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Raldero.Components.SpreadsheetControl
{
    public class ColorReplacementList : List<(Color? SourceColor, Action<Color?> ReplacementAction)>
    {
        public void Add(Color sourceColor, Action<Color?> replacementAction)
        {
            base.Add(((Color?)sourceColor, replacementAction));
        }
        public void Add(Action<Color?> replacementAction)
        {
            base.Add(((Color?)null, replacementAction));
        }

        public static bool IsColorToProceed(Color? color)
        {
            // A null colour counts as alpha 0, so both null and fully transparent colours return
            // false.
            return (color?.A ?? 0) != 0;
        }
    }
}
