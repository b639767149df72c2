using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;
using System;

namespace Priletra.life
{
    /// <summary>Darstellung als TrackBarEdit. Die Property <see cref="ZoomEdit.ZoomValue"/> stellt den aufkumulierten Zoomfaktor
    /// bestehend aus ZoomValue bzw. ZoomValue x WinZoom dar</summary>
    public class ZoomEdit : TrackBarEdit
    {
        /// <summary>Zoomfaktor für den darunterliegenden Editor (default=1). Die Property <see cref="ZoomValue"/> (also auch <see cref="ZoomText"/>) stellt
        /// den kumulierten Zoomfaktor bestehend aus ZoomValue bzw. ZoomValue x <see cref="WinZoom"/> dar.</summary>
        double _WinZoom = 1;

        public ZoomEdit() : base()
        {
            // Resets the slider position. Position 0 maps to factor 1.
            ResetCommand = new RelayCommand((_) => EditValue = 0.0);
            ChangeZoomCommand = new RelayCommand(Parameter =>
            {
                // Calling this with a null parameter would throw. CanExecute returns false for
                // null to keep it from being invoked that way.
                switch (Parameter.ToString())
                {
                    case "DEC":
                        // Decrements clamp at Minimum.
                        EditValue = Math.Max((double)EditValue - SmallStep, this.Minimum);
                        break;
                    case "INC":
                        // Increments clamp at Maximum.
                        EditValue = Math.Min((double)EditValue + SmallStep, Maximum);
                        break;
                    case "RESET":
                        // Slider position 0 means factor 1 (100%).
                        EditValue = 0.0;
                        break;
                }
            },
                                            Parameter => Parameter switch
                                            {
                                                null => false,
                                                "DEC" => (double)EditValue > this.Minimum,
                                                "INC" => (double)EditValue < Maximum,
                                                _ => true
                                            });
            // Subscribing before EditValue is set below lets the initial assignment reach
            // UpdateZoom.
            EditValueChanged += ZoomBarEditItem_EditValueChanged;
            // EditValue must be a double for the casts in the commands and in the handler. This
            // sets it before anything reads it.
            this.EditValue = 0.0;
            this.LargeStep = 0.5;
            this.SmallStep = 0.2;
            this.Minimum = -10;
            this.Maximum = +10;
            this.TickPlacement = System.Windows.Controls.Primitives.TickPlacement.None;
            this.StyleSettings = new TrackBarZoomStyleSettings();
        }

        /// <summary>Ereignis, welches immer dann ausgelöst wird, wenn sich der Zoom Faktor bzw. Zoom Text verändert</summary>
        public event ZoomChangedEventHandler ZoomChanged;

        /// <summary>Delegate für das Ereignis <see cref="ZoomEdit.ZoomChanged"/>.</summary>
        public delegate void ZoomChangedEventHandler(Object source, EventArgs e);

        // das kleinste x, so dass die Funktion 1+x einen maschinendarstellbaren Wert
        // ungleich 1 ergibt
        private static readonly double Epsilon = System.Math.Pow(10, -15);

        /// <summary>
        /// Same search as in ZoomBarEditItem. A value whose product with its reciprocal is within
        /// 1e-5 of 1 comes back unchanged, and 0 also comes back unchanged because the NaN test
        /// fails.
        /// </summary>
        public static double InversableDouble(double dbl)
        {
            double E, invE;
            double p = 1;

            E = dbl; invE = 1 / dbl;
            if (System.Math.Abs(E * invE - 1) > 0.00001)
            {
                while (System.Math.Abs(E * invE - 1) > 0.00001)
                {
                    E = dbl + p * Epsilon;
                    invE = 1 / E;
                    // Offsets alternate and grow: 1, -1, 2, -2, ... times 1e-15.
                    if (p < 0) { p = 1 - p; } else { p = -p; }
                }
                return E;
            }
            else
                return dbl;
        }

        /// <summary>Ruft auf Änderung des Wertes aus dem TrackbarEdit die Funktion <see cref="UpdateZoom(double)"/> auf. Dies muss wohl explizit sein, da
        /// Änderungen in der Property-Value im XAML-Code aus den Settings nicht die Funktion <see cref="ZoomEdit.UpdateZoom(double)"/> 
        /// aufruft.</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomBarEditItem_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The cast requires EditValue to be a double.
            UpdateZoom((double)EditValue);
        }

        /// <summary>Berechnet <see cref="ZoomValue"/> bzw. <see cref="ZoomText"/> aus dem Wert des Zoomfaktor bzw. Zoomwert. Danach wird das Ereignis
        /// zoomchanged aufgerufen.</summary>
        /// <param name="value"></param>
        private void UpdateZoom(double value)
        {
            double zValue = CalcZoomValue(value);
            ZoomValue = InversableDouble(WinZoom * zValue);
            // Raised before ZoomText is updated, so handlers still see the old text.
            ZoomChanged?.Invoke(this, null);
            // The "0%" format multiplies by 100 and rounds. Example: 1.014 → "101%". WinZoom is
            // not included in the text.
            ZoomText = $"{zValue,0:0%}";
        }

        /// <summary>Konvertiert den aus den Settings der TrackbarEdit-Klasse erhaltenen Zoomfaktor in einen Zoomfaktor gemäß definiertem Wertebereich.</summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double CalcZoomValue(double value)
        {
            // Non-finite input falls back to factor 1.
            if (double.IsInfinity(value) | double.IsNaN(value)) { return 1; }
            // The factor doubles per 10 slider units, so -10..+10 maps to 0.5..2. Example: 5 →
            // 2^0.5 ≈ 1.414.
            return InversableDouble(System.Math.Pow(2, value / 10));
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
                // Changes of 0.00001 or less and non-positive values are ignored, with no
                // recalculation or event.
                if (System.Math.Abs(value - _WinZoom) > 0.00001 & value > 0)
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
        public static readonly System.Windows.DependencyProperty ZoomValueProperty = System.Windows.DependencyProperty.Register("ZoomValue", typeof(double), typeof(ZoomEdit), new System.Windows.PropertyMetadata((double)1.0));

        /// <summary>Property-Definition für die ZoomText Property.</summary>
        public static readonly System.Windows.DependencyProperty ZoomTextProperty =
                                                            System.Windows.DependencyProperty.Register("ZoomText", typeof(string), typeof(ZoomEdit), new System.Windows.PropertyMetadata("100%"));

        /// <summary>Kommando für die Elemente in LifeMenu, die auf BarZoomLevelItem zeigen, das ResetCommand setzt den Wert auf 100% (=1.0).
        /// Der Parameter wird von der aufrufenden ViewModel-Property bestimmt, welches LifeMenu ein BarZoomLevelItem besitzt.</summary>
        public RelayCommand ResetCommand { get; set; }

        /// <summary>Kommando für die Elemente in LifeMenu, die auf BarZoomLevelItem zeigen, das ChangeZoomCommand setzt den Wert um eine SmaillStep (=0.2)
        /// korrespondierender Erhöhung (Param=="INC") oder Erniedrigung (Param=="DEC"). 
        /// Der Parameter wird von der aufrufenden ViewModel-Property bestimmt, welches LifeMenu ein BarZoomLevelItem besitzt.</summary>
        public RelayCommand ChangeZoomCommand { get; set; }
    }
}
