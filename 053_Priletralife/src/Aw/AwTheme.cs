/*
 * Two theme classes that each expose static pens and brushes for the attendance grid. Each class
 * has its own copies, and the settable ones stay null until assigned. In both themes,
 * BemerkungenFill is a fixed pure-blue brush and BemerkungenBorder a 1-unit pen drawn with it.
 */
using System.Windows.Media;

namespace Priletra.life.Aw
{
    public class AwThemeLight : AwTheme
    {
        public static Pen AnwesenheitsGridBorder { get; set; }
        public static Brush RowHeaderForeground { get; set; }
        public static Brush RowHeaderBackground { get; set; }
        public static Brush ArbeitstagBackground { get; set; }
        public static Brush WochenendeBackground { get; set; }
        public static Brush AusserhalbFörderzeitraum { get; set; }
        public static Brush Schreibgeschützt { get; set; }
        public static Brush SummaryBackground { get; set; }
        public static Brush SummaryForeground { get; set; }
        /// <summary>
        /// Static initialisers run in textual order, so this brush must stay above
        /// BemerkungenBorder. Otherwise the pen would be built with a null brush.
        /// </summary>
        public static SolidColorBrush BemerkungenFill { get; } = new SolidColorBrush(Color.FromRgb(0, 0, 255));
        public static Pen BemerkungenBorder { get; } = new Pen(BemerkungenFill, 1);
    }

    public class AwThemeDark : AwTheme
    {
        public static Pen AnwesenheitsGridBorder { get; set; }
        public static Brush RowHeaderForeground { get; set; }
        public static Brush RowHeaderBackground { get; set; }
        public static Brush ArbeitstagBackground { get; set; }
        public static Brush WochenendeBackground { get; set; }
        public static Brush AusserhalbFörderzeitraum { get; set; }
        public static Brush Schreibgeschützt { get; set; }
        public static Brush SummaryBackground { get; set; }
        public static Brush SummaryForeground { get; set; }
        /// <summary>
        /// Same ordering rule as in the light theme: the border pen below takes this brush.
        /// </summary>
        public static SolidColorBrush BemerkungenFill { get; } = new SolidColorBrush(Color.FromRgb(0, 0, 255));
        public static Pen BemerkungenBorder { get; } = new Pen(BemerkungenFill, 1);
    }
}
