using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Raldero.Components.Commands;
using System;

namespace Priletra.life
{
    /// <summary>BarEditItem als Darstellung eines ZoomEdit. Die Property ZoomBarEditItem.ZoomValue stellt den aufkumulierten Zoomfaktor
    /// bestehend aus ZoomValue bzw. ZoomValue x WinZoom dar.</summary>
    public class ZoomBarEditItem : BarEditItem
    {
        /// <summary>Zoomfaktor für den darunterliegenden Editor (default=1). Die Property <see cref="ZoomValue"/> (also auch <see cref="ZoomText"/>) stellt
        /// den kumulierten Zoomfaktor bestehend aus ZoomValue bzw. ZoomValue x <see cref="WinZoom"/> dar.</summary>
        double _WinZoom = 1;

        public ZoomBarEditItem()
        {
            // Resets the slider position, not the factor. Position 0 yields factor 1.
            ResetCommand = new RelayCommand((_) => EditValue = 0.0);
            ChangeZoomCommand = new RelayCommand(Parameter =>
            {
                // Unrecognised parameters do nothing, although CanExecute reports true for them.
                switch (Parameter?.ToString())
                {
                    case "DEC":
                        // Decrements clamp at Settings.Minimum, so repeated DEC stops at the lower
                        // bound instead of overshooting.
                        EditValue = Math.Max((double)EditValue - Settings.SmallStep, Settings.Minimum);
                        break;
                    case "INC":
                        // Increments clamp at Settings.Maximum in the same way.
                        EditValue = Math.Min((double)EditValue + Settings.SmallStep, Settings.Maximum);
                        break;
                    case "RESET":
                        // Slider value 0 corresponds to factor 2^0 = 1, i.e. 100%.
                        EditValue = 0.0;
                        break;
                }
            },
                                            Parameter => Parameter switch
                                            {
                                                null => false,
                                                "DEC" => (double)EditValue > Settings.Minimum,
                                                "INC" => (double)EditValue < Settings.Maximum,
                                                _ => true
                                            });
            EditValue = 0.0;
            EditValueChanged += ZoomBarEditItem_EditValueChanged;
            // Range ±10 with SmallStep 0.2 gives 100 small steps, each multiplying the zoom by
            // about 1.4%.
            EditSettings = new TrackBarEditSettings
            {
                LargeStep = 0.5,
                SmallStep = 0.2,
                Minimum = -10,
                Maximum = +10,
                TickPlacement = System.Windows.Controls.Primitives.TickPlacement.None,
                StyleSettings = new TrackBarZoomStyleSettings()
            };
        }

        /// <summary>Ereignis, welches immer dann ausgelöst wird, wenn sich der Zoom Faktor bzw. Zoom Text verändert</summary>
        public event ZoomChangedEventHandler ZoomChanged;

        /// <summary>Delegate für das Ereignis <see cref="ZoomChanged"/>.</summary>
        public delegate void ZoomChangedEventHandler(Object source, EventArgs e);

        // das kleinste x, so dass die Funktion 1+x einen maschinendarstellbaren Wert
        // ungleich 1 ergibt
        private static readonly double Epsilon = Math.Pow(10, -15);

        /// <summary>
        /// Returns dbl unchanged whenever dbl times its reciprocal lies within 1e-5 of 1. Otherwise
        /// it tries dbl + p*Epsilon with p = 1, -1, 2, -2, ... until that holds. For 0 the product
        /// is NaN, the test is false, and 0 is returned.
        /// </summary>
        public static double InversableDouble(double dbl)
        {
            double E, invE;
            double p = 1;

            E = dbl; invE = 1 / dbl;
            if (Math.Abs(E * invE - 1) > 0.00001)
            {
                while (Math.Abs(E * invE - 1) > 0.00001)
                {
                    E = dbl + p * Epsilon;
                    invE = 1 / E;
                    // This alternates the offset sign and widens it each round: 1 → -1 → 2 → -2 →
                    // 3.
                    if (p < 0) { p = 1 - p; } else { p = -p; }
                }
                return E;
            }
            else
                return dbl;
        }

        /// <summary>Ruft auf Änderung des Wertes aus dem TrackbarEdit die Funktion <see cref="UpdateZoom(double)"/> auf. Dies muss wohl explizit sein, da
        /// Änderungen in der Property-Value im XAML-Code aus den Settings nicht die Funktion <see cref="UpdateZoom(double)"/> 
        /// aufruft.</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ZoomBarEditItem_EditValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // EditValue must hold a double here, otherwise the cast throws.
            UpdateZoom((double)EditValue);
        }

        /// <summary>Berechnet <see cref="ZoomValue"/> bzw. <see cref="ZoomText"/> aus dem Wert des Zoomfaktor bzw. Zoomwert. Danach wird das Ereignis
        /// zoomchanged aufgerufen.</summary>
        /// <param name="value"></param>
        private void UpdateZoom(double value)
        {
            double zValue = CalcZoomValue(value);
            // ZoomValue includes WinZoom, while ZoomText below shows only the slider factor.
            ZoomValue = InversableDouble(WinZoom * zValue);
            // The event fires before ZoomText is assigned, so handlers reading ZoomText still see
            // the previous text.
            if (ZoomChanged != null) { ZoomChanged(this, null); }
            ZoomText = $"{zValue,0:0%}";
        }

        /// <summary>Konvertiert den aus den Settings der TrackbarEdit-Klasse erhaltenen Zoomfaktor in einen Zoomfaktor gemäß definiertem Wertebereich.</summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double CalcZoomValue(double value)
        {
            // Infinite or NaN slider values map to the neutral factor 1 rather than propagating
            // into ZoomValue.
            if (Double.IsInfinity(value) | double.IsNaN(value))
            {
                return 1;
            }

            // Every 10 slider units double the factor. With the range -10..+10 the result is
            // 0.5..2. Example: 0 → 1, 10 → 2, -10 → 0.5, and one SmallStep of 0.2 → 2^0.02 ≈
            // 1.014.
            return InversableDouble(Math.Pow(2, value / 10));
        }

        /// <summary>Zoomfaktor für den darunterliegenden Editor (default=1) wird in Settings[ ].TickValue aus XAML gesetzt.</summary>
        public double ZoomValue
        {
            get { return (double)GetValue(ZoomValueProperty); }
            set { SetValue(ZoomValueProperty, value); }
        }

        /// <summary>Winzoom steht für den Zoom, welcher vom Fenstermanagement über das Settings genutzt wird. Die Property <see cref="ZoomValue"/>
        /// (also auch <see cref="ZoomText"/>) stellt den kumulierten Zoomfaktor bestehend <see cref="WinZoom"/> x aus <see cref="ZoomValue"/> dar.</summary>
        public double WinZoom
        {
            private get { return _WinZoom; }
            set
            {
                // Changes of 0.001 or less and non-positive values are ignored, so no
                // recalculation or event follows.
                if (Math.Abs(value - _WinZoom) > 0.001 & value > 0)
                {
                    _WinZoom = value;
                    UpdateZoom((double)EditValue);
                }
            }
        }

        /// <summary>Zoomfaktor in Prozent als Textbezeichnung des Propertys ist als BindingQuelle im XAML-Coe zu kennen.</summary>
        public string ZoomText
        {
            get { return GetValue(ZoomTextProperty) == null ? null : GetValue(ZoomTextProperty).ToString(); }
            set { SetValue(ZoomTextProperty, value); }
        }

        /// <summary>Property-Definition für die ZoomValue Property.</summary>
        public static readonly System.Windows.DependencyProperty ZoomValueProperty = System.Windows.DependencyProperty.Register("ZoomValue", typeof(double), typeof(ZoomBarEditItem), new System.Windows.PropertyMetadata((double)1.0));

        /// <summary>Property-Definition für die ZoomText Property.</summary>
        public static readonly System.Windows.DependencyProperty ZoomTextProperty =
                                                            System.Windows.DependencyProperty.Register("ZoomText", typeof(string), typeof(ZoomBarEditItem), new System.Windows.PropertyMetadata("100%"));

        /// <summary>
        /// Returns null if EditSettings is replaced by another type, which the step commands would
        /// then dereference.
        /// </summary>
        public TrackBarEditSettings Settings => EditSettings as TrackBarEditSettings;

        /// <summary>Kommando für die Elemente in LifeMenu, die auf BarZoomLevelItem zeigen, das ResetCommand setzt den Wert auf 100% (=1.0).
        /// Der Parameter wird von der aufrufenden ViewModel-Property bestimmt, welches LifeMenu ein BarZoomLevelItem besitzt.</summary>
        public RelayCommand ResetCommand { get; set; }

        /// <summary>Kommando für die Elemente in LifeMenu, die auf BarZoomLevelItem zeigen, das ChangeZoomCommand setzt den Wert um eine SmaillStep (=0.2)
        /// korrespondierender Erhöhung (Param=="INC") oder Erniedrigung (Param=="DEC"). 
        /// Der Parameter wird von der aufrufenden ViewModel-Property bestimmt, welches LifeMenu ein BarZoomLevelItem besitzt.</summary>
        public RelayCommand ChangeZoomCommand { get; set; }
    }
}
