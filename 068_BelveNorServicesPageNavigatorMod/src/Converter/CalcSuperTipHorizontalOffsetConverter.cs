/*
 * Computes a horizontal offset for a supertip from two widths, 5 plus the item width minus the
 * supertip width, for a multi-binding. When the third value is a link control, the result is also
 * written directly onto the popup that hosts that control's tooltip.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
namespace BelveNor.Services.PageNavigatorModule.Converter
{

    public class CalcSuperTipHorizontalOffsetConverter : IMultiValueConverter
    {
        private static CalcSuperTipHorizontalOffsetConverter _Instance;
        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public static CalcSuperTipHorizontalOffsetConverter Instance
        {
            get
            {
                return _Instance ?? (_Instance = new CalcSuperTipHorizontalOffsetConverter());
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double x, y;
            if (values[0] is double valueSuperTipWidth)
            {
                x = valueSuperTipWidth;
                if (values[1] is double valueItemWidth)
                {
                    y = valueItemWidth;

                    // IsNormal rejects zero, NaN, infinities and subnormal values, so an
                    // unmeasured width yields 0.
                    if (double.IsNormal(x) && double.IsNormal(y))
                    {
                        // For example, a supertip 200 wide over an item 120 wide gives 5 + 120 -
                        // 200 = -75.
                        double result = 5 + y - x;

                        if (values[2] is LightweightBarItemLinkControl theLinkControl)
                        {
                            if (ToolTipService.GetToolTip(theLinkControl) is BarItemLinkControlToolTip theToolTip)
                            {
                                // The offset is assigned only when it differs, which avoids
                                // redundant property sets.
                                if ((theToolTip.Parent as Popup) is Popup supertipPopup 
                                    && supertipPopup.HorizontalOffset != result)
                                {
                                    supertipPopup.HorizontalOffset = result;
                                }
                            }
                        }

                        // The value is returned even when no popup was found.
                        return result;
                    }
                }
            }


            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            // Only one-way binding is supported, so converting back always throws.
            throw new Exception("Converter funktioniert nur in eine Richtung");
        }
    }
}
