/*
 * Holds one chart data point: a numeric Value, its Argument, a WPF Color and a ToolTipHint, all as
 * plain properties that raise no change notification.
 */
using System.Windows.Media;

namespace Priletra.life.drive
{
    public class ChartData
    {
        private double _Value;
        public double Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
            }
        }

        /// <summary>
        /// Typed as object, so the hint can hold text or any other content.
        /// </summary>
        private object _ToolTipHint;
        public object ToolTipHint
        {
            get
            {
                return _ToolTipHint;
            }

            set
            {
                _ToolTipHint = value;
            }
        }

        private Color _Color;
        public Color Color
        {
            get
            {
                return _Color;
            }

            set
            {
                _Color = value;
            }
        }

        private string _Argument;
        public string Argument
        {
            get
            {
                return _Argument;
            }

            set
            {
                _Argument = value;
            }
        }
    }
}
