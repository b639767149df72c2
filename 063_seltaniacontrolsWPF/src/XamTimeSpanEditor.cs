/*
 * Holds the input and command parts of an editor control whose Mode decides whether one or two
 * text parts, Part_Von and Part_Bis, are in use. Gaining focus or a mouse click switches the
 * control into edit mode and moves keyboard focus and the caret into the part the user aimed at.
 * Losing focus validates the text once. ClosePopupCommand closes a popup chosen by a string key
 * and gives focus back to the matching part.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Raldero.Infrastructure.Core;

namespace seltania.controlsWPF
{
    public partial class XamTimeSpanEditor : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// In DateFromOnly and TimeFromOnly a click always targets Part_Von; the other modes split
        /// the control at its horizontal midpoint.
        /// </summary>
        public enum Mode { DateSpan, TimeSpan, DateFromOnly, TimeFromOnly, DateTimeFrom };

        #region Mouse/Keyboard Handlers
        private void XamTimeSpanEditor_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            IsInEditMode = true;

            // Focus is forwarded only when the control itself, not a child, received it, and the
            // caret then goes to the start of Part_Von.
            if (Keyboard.FocusedElement == this)
            {
                if (Part_Von != null)
                {
                    Part_Von.CaretIndex = 0;
                    Keyboard.Focus(Part_Von);
                }
            }
        }
        private void XamTimeSpanEditor_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Validation runs only if edit mode was entered, so a repeated lost-focus without a
            // new gain does not validate again.
            if (IsInEditMode == true)
            {
                validateText();
            }
            IsInEditMode = false;
        }
        private void XamTimeSpanEditor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The caret is only placed on the click that first brings focus into the control.
            if (IsKeyboardFocusWithin == false)
            {
                IsInEditMode = true;

                if (Modus == Mode.DateFromOnly ||
                    Modus == Mode.TimeFromOnly)
                {
                    Keyboard.Focus(Part_Von);

                    // The click X is taken relative to the part: left of it sets the caret to 0,
                    // past its right edge to index 10, otherwise the nearest character under the
                    // point is used.
                    double w = e.GetPosition(Part_Von).X;
                    if (w > 0)
                    {
                        if (w < Part_Von.ActualWidth)
                        {
                            Part_Von.CaretIndex = Part_Von.GetCharacterIndexFromPoint(new Point(w, 0), true);
                        }
                        else
                        {
                            Part_Von.CaretIndex = 10;
                        }
                    }
                    else
                    {
                        Part_Von.CaretIndex = 0;
                    }
                }
                else
                {
                    // For example, on a 200 px wide control a click at X=120 lies past the
                    // midpoint of 100 and goes to Part_Bis.
                    if (e.GetPosition(this).X > ActualWidth / 2)
                    {
                        Keyboard.Focus(Part_Bis);

                        double w = e.GetPosition(Part_Bis).X;
                        if (w > 0)
                        {
                            if (w < Part_Bis.ActualWidth)
                            {
                                Part_Bis.CaretIndex = Part_Bis.GetCharacterIndexFromPoint(new Point(w, 0), true);
                            }
                            else
                            {
                                Part_Bis.CaretIndex = 10;
                            }
                        }
                        else
                        {
                            Part_Bis.CaretIndex = 0;
                        }
                    }
                    else
                    {
                        Keyboard.Focus(Part_Von);
                        double w = e.GetPosition(Part_Von).X;
                        if (w > 0)
                        {
                            if (w < Part_Von.ActualWidth)
                            {
                                Part_Von.CaretIndex = Part_Von.GetCharacterIndexFromPoint(new Point(w, 0), true);
                            }
                            else
                            {
                                Part_Von.CaretIndex = 10;
                            }
                        }
                        else
                        {
                            Part_Von.CaretIndex = 0;
                        }
                    }
                }
            }
            // The event is marked handled in every case, so it does not bubble past this control.
            e.Handled = true;
        }
        #endregion

        #region Popup Function
        public RelayCommand ClosePopupCommand { get; set; }
        private void ClosePopup(object o)
        {
            // Parameters that are not strings are ignored; the key is lower-cased, so "From"
            // works, and unknown keys do nothing.
            if (o is string)
            {
                String str;
                str = o?.ToString().ToLower() ?? "";

                switch (str)
                {
                    case "from":
                        {
                            // The callback receives false, and focus goes back to Part_Von only
                            // when that part exists.
                            Popup_Von_Show?.Invoke(false);

                            if (Part_Von != null) Keyboard.Focus(Part_Von);
                            break;
                        }
                    case "to":
                        {
                            Popup_Bis_Show?.Invoke(false);
                            if (Part_Bis != null) Keyboard.Focus(Part_Bis);
                            break;
                        }
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void Changed(String Propertyname)
        {
            // The name is raised as given; nothing checks that it names a real property.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Propertyname));
            }
        }
        #endregion
    }
}
