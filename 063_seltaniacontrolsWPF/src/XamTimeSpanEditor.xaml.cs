/*
 * Drives keyboard editing for a masked date or time entry split into two text parts, Part_Von and
 * Part_Bis. Their texts keep fixed field positions, dd.MM.yyyy for dates and HH:mm for times, with
 * '_' marking an empty digit. Modus decides the layout: DateSpan puts dates in both, TimeSpan
 * times in both, DateTimeFrom a date then a time, and the FromOnly modes use Part_Von alone. One
 * key handler steps, blanks, checks and hands over fields depending on focus and caret, calling
 * checkDay, checkMonth, checkYear, checkHour, checkMinute and validateText, and ends by calling
 * Changed for HasFrom and HasTo unless it returned early or threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;

namespace seltania.controlsWPF {
    public partial class XamTimeSpanEditor : Control, INotifyPropertyChanged {

        /// <summary>
        /// Runs only while IsInEditMode is set and both parts exist; in every other case control
        /// falls straight to the HasFrom and HasTo notifications at the end. Each recognised key
        /// rewrites the focused part's Text as one whole string and then places CaretIndex itself,
        /// because field positions are fixed: in a date the day sits at 0-1, the month at 3-4 and
        /// the year at 6-9, in a time the hour at 0-1 and the minute at 3-4.
        /// </summary>
        private void XamTimeSpanEditor_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Both parts are required because the branches below read Text, CaretIndex and focus
            // from Part_Von and Part_Bis alike, even in the FromOnly modes, where End and Delete
            // can still move focus to Part_Bis.
            if (this.IsInEditMode && (Part_Von != null) && (Part_Bis != null)) {
                // The two popup delegates are called with null and act as gates: the key is
                // processed only if each one is missing or returns false. Because of the nesting,
                // Popup_Bis_Show is not invoked when Popup_Von_Show already returned true.
                if (Popup_Von_Show == null || !Popup_Von_Show(null)) {
                    if (Popup_Bis_Show == null || !Popup_Bis_Show(null)) {
                        // End jumps to the end of the to-part in every mode, the FromOnly modes
                        // included; 10 is the length of a dd.MM.yyyy text. e.Handled is left
                        // false, so the key keeps its normal routing afterwards.
                        if (e.Key == Key.End) {
                            Keyboard.Focus(Part_Bis);
                            Part_Bis.CaretIndex = 10;
                        }
                        else if (e.Key == Key.Home) {
                            // Home mirrors End: focus goes to the from-part with the caret before
                            // its first digit, and the key is not marked handled either.
                            Keyboard.Focus(Part_Von);
                            Part_Von.CaretIndex = 0;
                        }

                        else if (e.Key == Key.Up) {
                            // Up adds one to the field under the caret of the focused part. The
                            // caret picks the field: below 3 is the first field, below 6 the
                            // second, anything else the year. Afterwards the caret is parked at
                            // the end of that field, index 2, 5 or 10, so repeated presses keep
                            // stepping the same field.
                            if (Part_Von.IsKeyboardFocused) {
                                int caretPos = Part_Von.CaretIndex;
                                // Part_Von holds dd.MM.yyyy in DateSpan, DateFromOnly and
                                // DateTimeFrom, and HH:mm in TimeSpan and TimeFromOnly; any other
                                // Modus value throws.
                                switch (Modus) {

                                    case Mode.DateSpan:
                                    case Mode.DateFromOnly:
                                    case Mode.DateTimeFrom:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                // Each field is read with its '_' placeholders
                                                // removed before IntegerParse, so a half-typed '_5'
                                                // counts as 5; the branches below treat a result of
                                                // 0 as a field that is not filled yet.
                                                var day = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                // With month and year both known, the day wraps at
                                                // the real month length: 28.02.2023 becomes
                                                // 01.02.2023 because DaysInMonth(2023, 2) is 28,
                                                // whereas 28.02.2024 becomes 29.02.2024.
                                                if (month > 0 && year > 0) {
                                                    if (day < DateTime.DaysInMonth(year, month)) Part_Von.Text = (day + 1).ToString("00") + Part_Von.Text.Substring(2);
                                                    else Part_Von.Text = "01" + Part_Von.Text.Substring(2);
                                                }
                                                else if (day > 0) {
                                                    // Without a complete month and year the day still
                                                    // counts up but only wraps after 31, so 31.__.____
                                                    // becomes 01.__.____. An empty or zero day falls to
                                                    // the final else and takes today's day of the month.
                                                    if (day < 31) Part_Von.Text = (day + 1).ToString("00") + Part_Von.Text.Substring(2);
                                                    else Part_Von.Text = "01" + Part_Von.Text.Substring(2);
                                                }
                                                else Part_Von.Text = DateTime.Today.Day.ToString("00") + Part_Von.Text.Substring(2);
                                                // Because Text was replaced as a whole, the caret
                                                // target is recorded explicitly as 2, right after
                                                // the day digits.
                                                caretPos = 2;
                                                break;
                                            // Month field: the month advances and the day is kept
                                            // inside the new month, so 31.01.2023 becomes
                                            // 28.02.2023 since DaysInMonth(2023, 2) is 28, while
                                            // 15.01.2023 simply becomes 15.02.2023. An empty day
                                            // is written as 01.
                                            case int n when n < 6:
                                                switch (Modus) {
                                                    case Mode.DateSpan:
                                                    case Mode.DateFromOnly:
                                                    case Mode.DateTimeFrom:
                                                        var day2 = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                        var month2 = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year2 = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (month2 > 0) {
                                                            // Months 1 to 11 advance; 12 falls to the else
                                                            // below, which writes 01 and keeps day and year
                                                            // untouched, so 31.12.2023 becomes 31.01.2023.
                                                            if (month2 < 12) {
                                                                // With a year present, everything from index 5 on,
                                                                // the second dot and the year, is carried over
                                                                // unchanged around the new month.
                                                                if (year2 > 0) {
                                                                    if (day2 == 0) Part_Von.Text = "01." + (month2 + 1).ToString("00") + Part_Von.Text.Substring(5);
                                                                    else if (day2 < DateTime.DaysInMonth(year2, month2 + 1)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + (month2 + 1).ToString("00") + Part_Von.Text.Substring(5);
                                                                    else Part_Von.Text = DateTime.DaysInMonth(year2, month2 + 1).ToString("00") + "." + (month2 + 1).ToString("00") + Part_Von.Text.Substring(5);
                                                                }
                                                                else {
                                                                    // An empty year is replaced by the current year so
                                                                    // that DaysInMonth gets a valid year, and the whole
                                                                    // tail after the month is rebuilt with it.
                                                                    year2 = DateTime.Today.Year;
                                                                    if (day2 == 0) Part_Von.Text = "01." + (month2 + 1).ToString("00") + "." + year2.ToString("0000");
                                                                    else if (day2 < DateTime.DaysInMonth(year2, month2 + 1)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + (month2 + 1).ToString("00") + "." + year2.ToString("0000");
                                                                    else Part_Von.Text = DateTime.DaysInMonth(year2, month2 + 1).ToString("00") + "." + (month2 + 1).ToString("00") + "." + year2.ToString("0000");
                                                                }
                                                            }
                                                            else Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01" + Part_Von.Text.Substring(5);
                                                        }
                                                        else if (year2 > 0) {
                                                            // Month empty but year present: the current month is
                                                            // filled in and the day clamped to that month in the
                                                            // typed year; an empty day again becomes 01.
                                                            if (day2 == 0) Part_Von.Text = "01." + DateTime.Today.Month.ToString("00") + Part_Von.Text.Substring(5);
                                                            else if (day2 < DateTime.DaysInMonth(year2, DateTime.Today.Month)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + DateTime.Today.Month.ToString("00") + Part_Von.Text.Substring(5);
                                                            else Part_Von.Text = DateTime.DaysInMonth(year2, DateTime.Today.Month).ToString("00") + "." + DateTime.Today.Month.ToString("00") + Part_Von.Text.Substring(5);
                                                        }
                                                        else {
                                                            // Neither month nor year present: both come from
                                                            // today. For example 31.__.____ pressed in a June of
                                                            // year Y becomes 30.06.Y, because DaysInMonth(Y, 6)
                                                            // is 30.
                                                            year2 = DateTime.Today.Year;
                                                            if (day2 == 0) Part_Von.Text = "01." + DateTime.Today.Month.ToString("00") + "." + year2.ToString("0000");
                                                            else if (day2 < DateTime.DaysInMonth(year2, DateTime.Today.Month)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + DateTime.Today.Month.ToString("00") + "." + year2.ToString("0000");
                                                            else Part_Von.Text = DateTime.DaysInMonth(year2, DateTime.Today.Month).ToString("00") + "." + DateTime.Today.Month.ToString("00") + "." + year2.ToString("0000");
                                                        }
                                                        break;
                                                    default: throw new InvalidOperationException("Unknown Modus");
                                                }
                                                // Caret 5 lands right after the month digits.
                                                caretPos = 5;
                                                break;
                                            default:
                                                switch (Modus) {
                                                    case Mode.DateSpan:
                                                    case Mode.DateFromOnly:
                                                    case Mode.DateTimeFrom:
                                                        var day3 = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                        var month3 = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year3 = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        // Year field: a known year goes up by one.
                                                        // Substring(2, 4) is the '.MM.' middle, so the month
                                                        // and both dots survive between a possibly changed
                                                        // day and the new year. An empty year replaces the
                                                        // whole text with
                                                        // DateTime.Today.ToShortDateString(), whose layout
                                                        // follows the current culture.
                                                        if (year3 > 0) {
                                                            if (month3 > 0) {
                                                                // With a month present the day is clamped to that
                                                                // month in the following year: 29.02.2024 becomes
                                                                // 28.02.2025 because DaysInMonth(2025, 2) is 28. An
                                                                // empty day is written as 01.
                                                                if (day3 == 0) Part_Von.Text = "01" + Part_Von.Text.Substring(2, 4) + (year3 + 1).ToString("0000");
                                                                else if (day3 < DateTime.DaysInMonth(year3 + 1, month3)) Part_Von.Text = Part_Von.Text.Substring(0, 6) + (year3 + 1).ToString("0000");
                                                                else Part_Von.Text = DateTime.DaysInMonth(year3 + 1, month3).ToString("00") + Part_Von.Text.Substring(2, 4) + (year3 + 1).ToString("0000");
                                                            }
                                                            else {
                                                                // Without a month the date is set to January of the
                                                                // next year, keeping a typed day; an empty day
                                                                // becomes 01, so __.__.2023 turns into 01.01.2024.
                                                                if (day3 == 0) Part_Von.Text = "01.01." + (year3 + 1).ToString("0000");
                                                                else Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01." + (year3 + 1).ToString("0000");
                                                            }
                                                        }
                                                        else Part_Von.Text = DateTime.Today.ToShortDateString();
                                                        break;
                                                    default: throw new InvalidOperationException("Unknown Modus");
                                                }
                                                // Index 10 is both the end of the year and the end
                                                // of a dd.MM.yyyy text.
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    // For HH:mm the hour wraps modulo 24 and the minute modulo 60.
                                    case Mode.TimeSpan:
                                    case Mode.TimeFromOnly:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var hour = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                // A nonzero hour goes up by one and 23 wraps to 00;
                                                // an hour of 0 or an empty hour becomes 01.
                                                if (hour > 0) Part_Von.Text = ((hour + 1) % 24).ToString("00") + Part_Von.Text.Substring(2);
                                                else Part_Von.Text = "01" + Part_Von.Text.Substring(2);
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                var min = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                // Minutes follow the same pattern: 59 wraps to 00
                                                // and 0 or empty becomes 01. Everything after index
                                                // 5 is dropped, which for HH:mm is nothing.
                                                if (min > 0) Part_Von.Text = Part_Von.Text.Substring(0, 3) + ((min + 1) % 60).ToString("00");
                                                else Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01";
                                                caretPos = 5;
                                                break;
                                            default:
                                                // Beyond the minutes there is no field, so no text
                                                // changes and only the caret target 10 is recorded.
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    default: throw new InvalidOperationException("Unknown Modus");
                                }
                                // The caret is restored to the end of the edited field after the
                                // text rewrite; it is written only when it actually differs.
                                if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                            }
                            else {
                                // This else handles every state in which Part_Von lacks keyboard
                                // focus, not only a focused Part_Bis, and works on Part_Bis's
                                // caret and text.
                                int caretPos = Part_Bis.CaretIndex;
                                // Part_Bis holds a date in DateSpan and HH:mm in TimeSpan and
                                // DateTimeFrom; the FromOnly modes have no end value, and Up only
                                // moves the caret there.
                                switch (Modus) {
                                    case Mode.DateSpan:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var day = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                // The day rules equal those of Part_Von: real month
                                                // length when month and year are known, wrap after
                                                // 31 otherwise, today's day when empty.
                                                if (month > 0 && year > 0) {
                                                    if (day < DateTime.DaysInMonth(year, month)) Part_Bis.Text = (day + 1).ToString("00") + Part_Bis.Text.Substring(2);
                                                    else Part_Bis.Text = "01" + Part_Bis.Text.Substring(2);
                                                }
                                                else if (day > 0) {
                                                    if (day < 31) Part_Bis.Text = (day + 1).ToString("00") + Part_Bis.Text.Substring(2);
                                                    else Part_Bis.Text = "01" + Part_Bis.Text.Substring(2);
                                                }
                                                else Part_Bis.Text = DateTime.Today.Day.ToString("00") + Part_Bis.Text.Substring(2);
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                // The to-part's month steps on its own, unlike
                                                // Part_Von: 12 wraps to 01, an empty month becomes
                                                // today's month, and the day is left as typed, so
                                                // 15.01.2023 becomes 15.02.2023.
                                                var month2 = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                if (month2 > 0) {
                                                    if (month2 < 12) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + (month2 + 1).ToString("00") + Part_Bis.Text.Substring(5);
                                                    else Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "01" + Part_Bis.Text.Substring(5);
                                                }
                                                else Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + DateTime.Today.Month.ToString("00") + Part_Bis.Text.Substring(5);
                                                caretPos = 5;
                                                break;
                                            default:
                                                // The year steps by one, or becomes the current year
                                                // when empty; day and month are left alone.
                                                var year2 = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                if (year2 > 0) Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + (year2 + 1).ToString("0000");
                                                else Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + DateTime.Today.Year.ToString("0000");
                                                // Index 10 parks the caret at the end of the year.
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    // A time to-part, as in TimeSpan and DateTimeFrom, uses the
                                    // same modulo-24 and modulo-60 steps as the from-part.
                                    case Mode.TimeSpan:
                                    case Mode.DateTimeFrom:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var hour = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                // Example: 23:15 at caret 1 becomes 00:15; an empty
                                                // hour __:15 becomes 01:15.
                                                if (hour > 0) Part_Bis.Text = ((hour + 1) % 24).ToString("00") + Part_Bis.Text.Substring(2);
                                                else Part_Bis.Text = "01" + Part_Bis.Text.Substring(2);
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                var min = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                // Example: 08:59 at caret 4 becomes 08:00 and the
                                                // caret goes to 5.
                                                if (min > 0) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + ((min + 1) % 60).ToString("00");
                                                else Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "01";
                                                caretPos = 5;
                                                break;
                                            default:
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    case Mode.DateFromOnly:
                                    case Mode.TimeFromOnly:
                                        // Without a to-value the caret is only snapped to the end
                                        // of the field it is in: 2, 5 or 10.
                                        if (caretPos < 3) caretPos = 2;
                                        else if (caretPos < 6) caretPos = 5;
                                        else caretPos = 10;
                                        break;
                                    default: throw new InvalidOperationException("Unknown Modus");
                                }
                                // The caret is set unconditionally here, after every branch of the
                                // to-part switch.
                                Part_Bis.CaretIndex = caretPos;
                            }
                        }

                        else if (e.Key == Key.Down) {
                            // Down mirrors Up: the field under the caret goes down by one in the
                            // focused part, and the caret again ends at 2, 5 or 10.
                            if (Part_Von.IsKeyboardFocused) {
                                int caretPos = Part_Von.CaretIndex;
                                switch (Modus) {

                                    case Mode.DateSpan:
                                    case Mode.DateFromOnly:
                                    case Mode.DateTimeFrom:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var day = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                // A day above 1 simply decreases, 15 becoming 14.
                                                if (day > 1) Part_Von.Text = (day - 1).ToString("00") + Part_Von.Text.Substring(2);
                                                else {
                                                    // From day 1 or an empty day the code jumps to the
                                                    // last day of the month currently shown, not of the
                                                    // previous month: 01.03.2024 becomes 31.03.2024
                                                    // since DaysInMonth(2024, 3) is 31.
                                                    var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                    var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                    if (month > 1) {
                                                        // An empty year is first replaced by the current
                                                        // year so DaysInMonth can be evaluated, and the year
                                                        // digits are rewritten with it.
                                                        if (year == 0) {
                                                            year = DateTime.Today.Year;
                                                            Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Von.Text.Substring(2, 4) + year.ToString("0000");
                                                        }
                                                        else Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Von.Text.Substring(2);
                                                    }
                                                    else {
                                                        // With a month of 0, 1 or empty, the month is
                                                        // replaced by today's month and the day by that
                                                        // month's length: 01.01.2023 pressed in March
                                                        // becomes 31.03.2023.
                                                        month = DateTime.Today.Month;
                                                        if (year > 0) Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + "." + month.ToString("00") + Part_Von.Text.Substring(5);
                                                        else {
                                                            year = DateTime.Today.Year;
                                                            // With an empty year as well, the whole date is
                                                            // built from today's month and year, so __.__.____
                                                            // pressed in February of a leap year gives 29.02
                                                            // followed by that year.
                                                            Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + "." + month.ToString("00") + "." + year.ToString("0000");
                                                        }
                                                    }
                                                }
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                var day2 = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                var month2 = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                var year2 = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                // Months above 1 step back with the day clamped to
                                                // the shorter month: 31.03.2023 becomes 28.02.2023
                                                // because DaysInMonth(2023, 2) is 28; an empty year
                                                // is first set to the current year.
                                                if (month2 > 1) {
                                                    if (year2 == 0) {
                                                        year2 = DateTime.Today.Year;
                                                        if (day2 < DateTime.DaysInMonth(year2, month2 - 1)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + (month2 - 1).ToString("00") + "." + year2.ToString("0000");
                                                        else Part_Von.Text = DateTime.DaysInMonth(year2, month2 - 1).ToString("00") + "." + (month2 - 1).ToString("00") + "." + year2.ToString("0000");
                                                    }
                                                    else if (day2 < DateTime.DaysInMonth(year2, month2 - 1)) Part_Von.Text = Part_Von.Text.Substring(0, 3) + (month2 - 1).ToString("00") + Part_Von.Text.Substring(5);
                                                    else Part_Von.Text = DateTime.DaysInMonth(year2, month2 - 1).ToString("00") + "." + (month2 - 1).ToString("00") + Part_Von.Text.Substring(5);
                                                }
                                                else if (year2 > 2) Part_Von.Text = Part_Von.Text.Substring(0, 3) + "12" + Part_Von.Text.Substring(5);
                                                else {
                                                    // From January or an empty month the month becomes
                                                    // 12: a year above 2 is kept unchanged, otherwise
                                                    // the previous calendar year is written, so
                                                    // __.__.____ becomes __.12. followed by last year.
                                                    year2 = DateTime.Today.Year - 1;
                                                    Part_Von.Text = Part_Von.Text.Substring(0, 3) + "12." + year2.ToString("0000");
                                                }
                                                caretPos = 5;
                                                break;
                                            default:
                                                // Year field going down; all three parts are read
                                                // because the day may need clamping.
                                                var day3 = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                var month3 = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                var year3 = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                if (month3 > 0) {
                                                    // With a month and an empty year, year3 is first set
                                                    // to last year and the value written is year3 - 1,
                                                    // so the result lies two years before the current
                                                    // year; the day is clamped to that month and an
                                                    // empty day becomes 01.
                                                    if (year3 == 0) {
                                                        year3 = DateTime.Today.Year - 1;
                                                        if (day3 == 0) Part_Von.Text = "01" + Part_Von.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                        else if (day3 < DateTime.DaysInMonth(year3 - 1, month3)) Part_Von.Text = Part_Von.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                        else Part_Von.Text = DateTime.DaysInMonth(year3 - 1, month3).ToString("00") + Part_Von.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                    }
                                                    else {
                                                        // A known year drops by one with the day clamped to
                                                        // the month one year earlier: 29.02.2024 becomes
                                                        // 28.02.2023, and 15.06.2024 becomes 15.06.2023.
                                                        if (day3 == 0) Part_Von.Text = "01" + Part_Von.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                        else if (day3 < DateTime.DaysInMonth(year3 - 1, month3)) Part_Von.Text = Part_Von.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                        else Part_Von.Text = DateTime.DaysInMonth(year3 - 1, month3).ToString("00") + Part_Von.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                    }
                                                }
                                                else if (year3 > 2) Part_Von.Text = Part_Von.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                else {
                                                    // Without a month, a year above 2 decreases by one,
                                                    // and an empty or smaller year becomes last year;
                                                    // day and month text stay as typed.
                                                    year3 = DateTime.Today.Year - 1;
                                                    Part_Von.Text = Part_Von.Text.Substring(0, 6) + year3.ToString("0000");
                                                }
                                                // Caret 10 is the end of the year.
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    // In the time modes Down subtracts one by adding the modulus
                                    // minus one, which avoids negative values.
                                    case Mode.TimeSpan:
                                    case Mode.TimeFromOnly:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var hour = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                // Example: 05 becomes 04, 01 becomes 00, and 0 or
                                                // empty becomes 23.
                                                if (hour > 0) Part_Von.Text = ((hour + 23) % 24).ToString("00") + Part_Von.Text.Substring(2);
                                                else Part_Von.Text = "23" + Part_Von.Text.Substring(2);
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                var min = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                // Example: 30 becomes 29, 01 becomes 00, and 0 or
                                                // empty becomes 59.
                                                if (min > 0) Part_Von.Text = Part_Von.Text.Substring(0, 3) + ((min + 59) % 60).ToString("00");
                                                else Part_Von.Text = Part_Von.Text.Substring(0, 3) + "59";
                                                caretPos = 5;
                                                break;
                                            default:
                                                // No field lies past the minutes; only the caret
                                                // target changes.
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    default: throw new InvalidOperationException("Unknown Modus");
                                }
                                if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                            }
                            else {
                                // The to-part branch runs whenever Part_Von is not focused.
                                int caretPos = Part_Bis.CaretIndex;
                                switch (Modus) {
                                    case Mode.DateSpan:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                // Day handling for a to-date is the same as for the
                                                // from-date, including the jump to the last day of
                                                // the shown month from day 1.
                                                var day = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                if (day > 1) Part_Bis.Text = (day - 1).ToString("00") + Part_Bis.Text.Substring(2);
                                                else {
                                                    var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                    var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                    if (month > 1) {
                                                        if (year == 0) {
                                                            year = DateTime.Today.Year;
                                                            Part_Bis.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Bis.Text.Substring(2, 4) + year.ToString("0000");
                                                        }
                                                        else Part_Bis.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Bis.Text.Substring(2);
                                                    }
                                                    else {
                                                        month = DateTime.Today.Month;
                                                        if (year > 0) Part_Bis.Text = DateTime.DaysInMonth(year, month).ToString("00") + "." + month.ToString("00") + Part_Bis.Text.Substring(5);
                                                        else {
                                                            year = DateTime.Today.Year;
                                                            Part_Bis.Text = DateTime.DaysInMonth(year, month).ToString("00") + "." + month.ToString("00") + "." + year.ToString("0000");
                                                        }
                                                    }
                                                }
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                // Month handling equals the from-part: step back
                                                // with the day clamped, or 12 with the year kept
                                                // when it is above 2, or 12 with last year
                                                // otherwise.
                                                var day2 = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                var month2 = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                var year2 = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                if (month2 > 1) {
                                                    if (year2 == 0) {
                                                        year2 = DateTime.Today.Year;
                                                        if (day2 < DateTime.DaysInMonth(year2, month2 - 1)) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + (month2 - 1).ToString("00") + "." + year2.ToString("0000");
                                                        else Part_Bis.Text = DateTime.DaysInMonth(year2, month2 - 1).ToString("00") + "." + (month2 - 1).ToString("00") + "." + year2.ToString("0000");
                                                    }
                                                    else if (day2 < DateTime.DaysInMonth(year2, month2 - 1)) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + (month2 - 1).ToString("00") + Part_Bis.Text.Substring(5);
                                                    else Part_Bis.Text = DateTime.DaysInMonth(year2, month2 - 1).ToString("00") + "." + (month2 - 1).ToString("00") + Part_Bis.Text.Substring(5);
                                                }
                                                else if (year2 > 2) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "12" + Part_Bis.Text.Substring(5);
                                                else {
                                                    year2 = DateTime.Today.Year - 1;
                                                    Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "12." + year2.ToString("0000");
                                                }
                                                caretPos = 5;
                                                break;
                                            default:
                                                var day3 = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                var month3 = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                var year3 = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                // Year handling for the to-date compares the day
                                                // with DaysInMonth(year3, month3), the month in the
                                                // year before the step, and then writes year3 - 1:
                                                // 31.01.2024 becomes 31.01.2023. With an empty year,
                                                // year3 first becomes last year and the written year
                                                // is the one before it.
                                                if (month3 > 0) {
                                                    if (year3 == 0) {
                                                        year3 = DateTime.Today.Year - 1;
                                                        if (day3 == 0) Part_Bis.Text = "01" + Part_Bis.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                        else if (day3 < DateTime.DaysInMonth(year3, month3)) Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                        else Part_Bis.Text = DateTime.DaysInMonth(year3, month3).ToString("00") + Part_Bis.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                    }
                                                    else {
                                                        if (day3 == 0) Part_Bis.Text = "01" + Part_Bis.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                        else if (day3 < DateTime.DaysInMonth(year3, month3)) Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                        else Part_Bis.Text = DateTime.DaysInMonth(year3, month3).ToString("00") + Part_Bis.Text.Substring(2, 4) + (year3 - 1).ToString("0000");
                                                    }
                                                }
                                                else if (year3 > 2) Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + (year3 - 1).ToString("0000");
                                                else {
                                                    // Without a month, the year drops by one when above
                                                    // 2 and otherwise becomes last year.
                                                    year3 = DateTime.Today.Year - 1;
                                                    Part_Bis.Text = Part_Bis.Text.Substring(0, 6) + year3.ToString("0000");
                                                }
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    // A to-time steps down exactly like the from-time.
                                    case Mode.TimeSpan:
                                    case Mode.DateTimeFrom:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                var hour = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                // Example: 00:45 at caret 0 becomes 23:45.
                                                if (hour > 0) Part_Bis.Text = ((hour + 23) % 24).ToString("00") + Part_Bis.Text.Substring(2);
                                                else Part_Bis.Text = "23" + Part_Bis.Text.Substring(2);
                                                caretPos = 2;
                                                break;
                                            case int n when n < 6:
                                                var min = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                if (min > 0) Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + ((min + 59) % 60).ToString("00");
                                                else Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "59";
                                                caretPos = 5;
                                                break;
                                            default:
                                                caretPos = 10;
                                                break;
                                        }
                                        break;
                                    case Mode.DateFromOnly:
                                    case Mode.TimeFromOnly:
                                        // In the FromOnly modes the caret is only snapped to the
                                        // end of its field.
                                        if (caretPos < 3) caretPos = 2;
                                        else if (caretPos < 6) caretPos = 5;
                                        else caretPos = 10;
                                        break;
                                    default: throw new InvalidOperationException("Unknown Modus");
                                }
                                // Text was rewritten as a whole, so the caret is restored to the
                                // end of the edited field.
                                if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                            }
                        }

                        else if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Tab) {
                            // Comma, period and Tab close the current field: it is passed to the
                            // matching check method and the caret moves to the start of the next
                            // field, or into the other part after the last field.
                            if (Part_Von.IsKeyboardFocused) {
                                int caretPos = Part_Von.CaretIndex;
                                switch (Modus) {
                                    case Mode.DateSpan:
                                    case Mode.DateFromOnly:
                                    case Mode.DateTimeFrom:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                // A property cannot be passed by ref, so the text is
                                                // copied into a local, checked by checkDay and
                                                // written back in one assignment.
                                                string newText = Part_Von.Text;
                                                checkDay(ref newText);
                                                Part_Von.Text = newText;
                                                // Caret 3 is the first month digit, past the '.' at
                                                // index 2.
                                                caretPos = 3;
                                                break;
                                            case int n when n < 6:
                                                string newText2 = Part_Von.Text;
                                                // The month goes through checkMonth the same way,
                                                // via a local copy.
                                                checkMonth(ref newText2);
                                                Part_Von.Text = newText2;
                                                // Caret 6 is the first year digit.
                                                caretPos = 6;
                                                break;
                                            default:
                                                string newText3 = Part_Von.Text;
                                                // The year goes through checkYear before the caret
                                                // moves to the end.
                                                checkYear(ref newText3);
                                                Part_Von.Text = newText3;
                                                caretPos = 10;
                                                // After the year, DateSpan and DateTimeFrom continue
                                                // at index 0 of Part_Bis. DateFromOnly returns
                                                // instead: the key stays unhandled, the caret is not
                                                // moved and the HasFrom and HasTo notifications at
                                                // the end are skipped.
                                                if (Modus == Mode.DateSpan || Modus == Mode.DateTimeFrom) {
                                                    Keyboard.Focus(Part_Bis);
                                                    Part_Bis.CaretIndex = 0;
                                                }
                                                else return;
                                                break;
                                        }
                                        break;
                                    case Mode.TimeSpan:
                                    case Mode.TimeFromOnly:
                                        switch (caretPos) {
                                            case int n when n < 3:
                                                string newText4 = Part_Von.Text;
                                                // For a time the first field is checked as an hour.
                                                checkHour(ref newText4);
                                                Part_Von.Text = newText4;
                                                // Caret 3 is the first minute digit, past the ':' at
                                                // index 2.
                                                caretPos = 3;
                                                break;
                                            case int n when n < 6:
                                                string newText5 = Part_Von.Text;
                                                checkMinute(ref newText5);
                                                Part_Von.Text = newText5;
                                                caretPos = 6;
                                                // After the minutes TimeSpan moves on to Part_Bis at
                                                // index 0; TimeFromOnly returns, leaving the key
                                                // unhandled and skipping the closing notifications.
                                                if (Modus == Mode.TimeSpan) {
                                                    Keyboard.Focus(Part_Bis);
                                                    Part_Bis.CaretIndex = 0;
                                                }
                                                else if (Modus == Mode.TimeFromOnly) return;
                                                break;
                                            // An HH:mm text has no field at index 6 or beyond, so
                                            // a caret there throws an InvalidOperationException
                                            // naming the mode and caret.
                                            default: throw new InvalidOperationException("Modus:" + Modus.ToString() + " mit Länge >= " + caretPos.ToString());
                                        }
                                        break;
                                    default: throw new InvalidOperationException("Unknown Modus");
                                }
                                if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                            }
                            else {
                                int caretPos = Part_Bis.CaretIndex;
                                // For the to-part the caret is switched on first and the mode
                                // second; the FromOnly modes throw in every arm because they have
                                // no end value.
                                switch (caretPos) {
                                    case int n when n < 3:
                                        switch (Modus) {
                                            case Mode.DateFromOnly:
                                            case Mode.TimeFromOnly: throw new InvalidOperationException("Modus:" + Modus.ToString() + " besitzt keine Endzeit");
                                            case Mode.DateSpan:
                                                // In DateSpan the to-part is a date, so the first
                                                // field is a day.
                                                string newText = Part_Bis.Text;
                                                checkDay(ref newText);
                                                Part_Bis.Text = newText;
                                                caretPos = 3;
                                                break;
                                            case Mode.TimeSpan:
                                            case Mode.DateTimeFrom:
                                                // TimeSpan and DateTimeFrom keep a time in Part_Bis,
                                                // so the first field is an hour.
                                                string newText2 = Part_Bis.Text;
                                                checkHour(ref newText2);
                                                Part_Bis.Text = newText2;
                                                caretPos = 3;
                                                break;
                                            default: throw new InvalidOperationException("Unknown Modus");
                                        }
                                        break;
                                    case int n when n < 6:
                                        switch (Modus) {
                                            case Mode.DateFromOnly:
                                            case Mode.TimeFromOnly: throw new InvalidOperationException("Modus:" + Modus.ToString() + " besitzt keine Endzeit");
                                            case Mode.DateSpan:
                                                string newText3 = Part_Bis.Text;
                                                // Second field of a to-date: the month.
                                                checkMonth(ref newText3);
                                                Part_Bis.Text = newText3;
                                                caretPos = 6;
                                                break;
                                            case Mode.TimeSpan:
                                            case Mode.DateTimeFrom:
                                                string newText4 = Part_Bis.Text;
                                                // Second field of a to-time: the minutes.
                                                checkMinute(ref newText4);
                                                Part_Bis.Text = newText4;
                                                caretPos = 6;
                                                break;
                                            default: throw new InvalidOperationException("Unknown Modus");
                                        }
                                        break;
                                    default:
                                        switch (Modus) {
                                            case Mode.DateFromOnly:
                                            case Mode.TimeFromOnly: throw new InvalidOperationException("Modus:" + Modus.ToString() + " besitzt keine Endzeit");
                                            case Mode.TimeSpan:
                                            // Only DateSpan has a third field, the year; for a
                                            // time to-part, caret 6 or beyond throws with mode and
                                            // caret in the message.
                                            case Mode.DateTimeFrom: throw new InvalidOperationException("Modus:" + Modus.ToString() + " mit Länge >= " + caretPos.ToString());
                                            case Mode.DateSpan:
                                                string newText5 = Part_Bis.Text;
                                                checkYear(ref newText5);
                                                Part_Bis.Text = newText5;
                                                caretPos = 10;
                                                break;
                                            default: throw new InvalidOperationException("Unknown Modus");
                                        }
                                        break;
                                }
                                if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                            }
                            // The separator key is consumed so no comma, period or Tab reaches the
                            // text part and focus stays in the control, apart from the early
                            // returns above.
                            e.Handled = true;
                        }

                        else if (e.Key == Key.Back) {
                            // Backspace in the to-part applies only in the modes that have one.
                            if (Modus == Mode.DateSpan || Modus == Mode.TimeSpan || Modus == Mode.DateTimeFrom) {
                                if (Part_Bis.IsKeyboardFocused) {
                                    int caretPos = Part_Bis.CaretIndex;
                                    // With a selection every digit inside it becomes '_' while
                                    // separators are copied through, so field positions never
                                    // move: selecting 02.20 in 01.02.2023 gives 01.__.__23.
                                    if (Part_Bis.SelectionLength > 0) {
                                        StringBuilder sb = new StringBuilder();
                                        sb.Append(Part_Bis.Text.Substring(0, Part_Bis.SelectionStart));
                                        for (int i = Part_Bis.SelectionStart; i <= Part_Bis.SelectionStart + Part_Bis.SelectionLength - 1; i++) {
                                            if (char.IsDigit(Part_Bis.Text[i])) sb.Append("_");
                                            else sb.Append(Part_Bis.Text[i]);
                                        }
                                        sb.Append(Part_Bis.Text.Substring(Part_Bis.SelectionStart + Part_Bis.SelectionLength));
                                        Part_Bis.Text = sb.ToString();
                                        e.Handled = true;
                                    }
                                    else {
                                        while (caretPos > 0 && (caretPos == 3 || caretPos == 6 || Part_Bis.Text[caretPos - 1].ToString() == "_")) caretPos -= 1;
                                        // The caret first walks left over separators and over
                                        // digits that are already '_'; at 3 or 6 it steps across
                                        // the dot before it. From caret 5 in 12.0_.2023 it stops
                                        // at 4, since index 3 holds 0.
                                        if (caretPos > 6) { // Jahr auf Position mit von rechts mit _
                                            // Inside the year the digit before the caret is
                                            // removed and the later year digits slide left with
                                            // '_' appended: caret 8 on 01.02.2023 gives 01.02.223_
                                            // and the caret moves to 7.
                                            Part_Bis.Text = Part_Bis.Text.Substring(0, caretPos - 1) + Part_Bis.Text.Substring(caretPos) + "_";
                                            caretPos -= 1;
                                        }
                                        else if (caretPos > 0) { // Monat oder Tag auf Position mit _ von rechts
                                            // In day, month, hour or minute the digit before the
                                            // caret is replaced by '_' in place: caret 4 on
                                            // 12.05.2023 gives 12._5.2023 with the caret at 3, and
                                            // caret 5 on 12:34 gives 12:3_.
                                            if ((caretPos ==3) || caretPos == 6) caretPos -= 1;
                                            Part_Bis.Text = Part_Bis.Text.Substring(0, caretPos - 1) + "_" + Part_Bis.Text.Substring(caretPos);
                                            caretPos -= 1;
                                        }
                                        else {
                                            // Once the walk reaches index 0 nothing is left to
                                            // remove in the to-part, so Backspace continues at the
                                            // end of Part_Von.
                                            Keyboard.Focus(Part_Von);
                                            Part_Von.CaretIndex = Part_Von.Text.Length;
                                        }
                                    }
                                    // Backspace in the to-part is always consumed so the text part
                                    // never shortens the mask.
                                    e.Handled = true;
                                    if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                                }
                            }
                            // This test is not an else of the to-part branch, so it runs whenever
                            // Part_Von has keyboard focus at this point, which can include right
                            // after the branch above focused it.
                            if (Part_Von.IsKeyboardFocused) {
                                int caretPos = Part_Von.CaretIndex;
                                // The selection case turns digits into '_' exactly as for the
                                // to-part.
                                if (Part_Von.SelectionLength > 0) {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append(Part_Von.Text.Substring(0, Part_Von.SelectionStart));
                                    for (int i = Part_Von.SelectionStart; i <= Part_Von.SelectionStart + Part_Von.SelectionLength - 1; i++) {
                                        if (char.IsDigit(Part_Von.Text[i])) sb.Append("_");
                                        else sb.Append(Part_Von.Text[i]);
                                    }
                                    sb.Append(Part_Von.Text.Substring(Part_Von.SelectionStart + Part_Von.SelectionLength));
                                    Part_Von.Text = sb.ToString();
                                }
                                else {
                                    while (caretPos > 0 && (caretPos == 3 || caretPos == 6 || Part_Von.Text[caretPos - 1].ToString() == "_")) caretPos -= 1;
                                    // The from-part applies the same walk, year shift and in-place
                                    // blanking, but at index 0 nothing further happens.
                                    if (caretPos > 6) { // Jahr auf Position mit von rechts mit _
                                        Part_Von.Text = Part_Von.Text.Substring(0, caretPos - 1) + Part_Von.Text.Substring(caretPos) + "_";
                                        caretPos -= 1;
                                    }
                                    else if (caretPos > 0) { // Monat oder Tag auf Position mit _ von rechts
                                        Part_Von.Text = Part_Von.Text.Substring(0, caretPos - 1) + "_" + Part_Von.Text.Substring(caretPos);
                                        caretPos -= 1;
                                    }
                                }
                                // Backspace in the from-part is always consumed.
                                e.Handled = true;
                                if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                            }
                        }

                        else if (e.Key == Key.Delete) {
                            // Delete removes the digit at the caret and pulls the rest of its
                            // field left, padding with '_', so field boundaries never move; a
                            // selection is blanked as with Backspace.
                            if (Part_Von.IsKeyboardFocused) {
                                int caretPos = Part_Von.CaretIndex;
                                if (Part_Von.SelectionLength > 0) {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append(Part_Von.Text.Substring(0, Part_Von.SelectionStart));
                                    for (int i = Part_Von.SelectionStart; i <= Part_Von.SelectionStart + Part_Von.SelectionLength -1; i++) {
                                        if (char.IsDigit(Part_Von.Text[i])) sb.Append("_");
                                        else sb.Append(Part_Von.Text[i]);
                                    }
                                    sb.Append(Part_Von.Text.Substring(Part_Von.SelectionStart + Part_Von.SelectionLength));
                                    Part_Von.Text = sb.ToString();
                                }
                                else {
                                    if (caretPos < Part_Von.Text.Length) {
                                        // Day or hour: taken only while the field from the caret
                                        // on holds something besides '_'. Index 1 - caret picks
                                        // the remaining digit: caret 0 on 12.05.2023 gives
                                        // 2_.05.2023, caret 1 gives 1_.05.2023.
                                        if (caretPos < 2 && Part_Von.Text.Substring(caretPos, 2 - caretPos).Replace("_", "").Length > 0) {
                                            Part_Von.Text = Part_Von.Text[1 - caretPos].ToString() + "_" + Part_Von.Text.Substring(2);
                                        }
                                        else if (caretPos < 5 && Part_Von.Text.Substring(caretPos, 5 - caretPos).Replace("_", "").Replace(":", "").Length > 0) {
                                            // Month or minute: the caret is raised to 3 at least,
                                            // and index 7 - caret picks the digit that survives,
                                            // so caret 3 on 12.05.2023 gives 12.5_.2023 and caret
                                            // 4 gives 12.0_.2023.
                                            if (caretPos < 3) caretPos = 3;
                                            Part_Von.Text = Part_Von.Text.Substring(0, 3) + Part_Von.Text[7 - caretPos].ToString() + "_" + Part_Von.Text.Substring(5);
                                        }
                                        else if (caretPos < 10) {
                                            // A text longer than 6 is a date: from the first year
                                            // digit on, the digit at the caret is dropped and '_'
                                            // appended, so caret 6 on 01.02.2023 gives 01.02.023_.
                                            if (Part_Von.Text.Length > 6) {
                                                if (caretPos < 6) caretPos = 6;
                                                Part_Von.Text = Part_Von.Text.Substring(0, caretPos) + Part_Von.Text.Substring(caretPos +1, 9 - caretPos) + "_"; 
                                            }
                                            else {
                                                // A shorter text is HH:mm with nothing left after
                                                // the caret, so focus moves to index 0 of Part_Bis;
                                                // this step does not look at Modus.
                                                caretPos = Part_Von.Text.Length;
                                                Keyboard.Focus(Part_Bis);
                                                Part_Bis.CaretIndex = 0;
                                            }
                                        }
                                        else Part_Von.Text = Part_Von.Text.Substring(0, caretPos) + "_" + Part_Von.Text.Substring(caretPos + 1);
                                    }
                                    else if (Modus == Mode.DateSpan || Modus == Mode.TimeSpan || Modus == Mode.DateTimeFrom) {
                                        // With the caret at the very end, Delete carries on into
                                        // the to-part in modes that have one.
                                        Keyboard.Focus(Part_Bis);
                                        Part_Bis.CaretIndex = 0;
                                    }
                                }
                                // The caret is put back after the rebuilt text, on the position
                                // the branch chose.
                                if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                            }
                            if (Modus == Mode.DateSpan || Modus == Mode.TimeSpan || Modus == Mode.DateTimeFrom) {
                            // The to-part uses the same Delete rules, except that an exhausted
                            // time keeps focus and just moves the caret to the end. Like
                            // Backspace, this is not an else, so it can run right after the
                            // from-part handed focus over.
                            if (Part_Bis.IsKeyboardFocused) {
                                int caretPos = Part_Bis.CaretIndex;
                                if (Part_Bis.SelectionLength > 0) {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append(Part_Bis.Text.Substring(0, Part_Bis.SelectionStart));
                                    for (int i = Part_Bis.SelectionStart; i <= Part_Bis.SelectionStart + Part_Bis.SelectionLength - 1; i++) {
                                        if (char.IsDigit(Part_Bis.Text[i])) sb.Append("_");
                                        else sb.Append(Part_Bis.Text[i]);
                                    }
                                    sb.Append(Part_Bis.Text.Substring(Part_Bis.SelectionStart + Part_Bis.SelectionLength));
                                    Part_Bis.Text = sb.ToString();
                                }
                                else {
                                    if (caretPos < Part_Bis.Text.Length) {
                                        if (caretPos < 2 && Part_Bis.Text.Substring(caretPos, 2 - caretPos).Replace("_", "").Length > 0) {
                                            Part_Bis.Text = Part_Bis.Text[1 - caretPos].ToString() + "_" + Part_Bis.Text.Substring(2);
                                        }
                                        else if (caretPos < 5 && Part_Bis.Text.Substring(caretPos, 5 - caretPos).Replace("_", "").Replace(":", "").Length > 0) {
                                            if (caretPos < 3) caretPos = 3;
                                            Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + Part_Bis.Text[7 - caretPos].ToString() + "_" + Part_Bis.Text.Substring(5);
                                        }
                                        else if (caretPos < 10) {
                                            if (Part_Bis.Text.Length > 6) {
                                                if (caretPos < 6) caretPos = 6;
                                                // Example: caret 8 on 01.02.2023 gives 01.02.203_.
                                                Part_Bis.Text = Part_Bis.Text.Substring(0, caretPos) + Part_Bis.Text.Substring(caretPos + 1, 9 - caretPos) + "_";
                                            }
                                            else caretPos = Part_Bis.Text.Length;
                                        }
                                        else Part_Bis.Text = Part_Bis.Text.Substring(0, caretPos) + "_" + Part_Bis.Text.Substring(caretPos + 1);
                                    }
                                }
                                if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                             }
                            }
                            // Delete is always consumed, so the text part never removes characters
                            // and the mask length stays fixed.
                            e.Handled = true;
                        }

                        else if (e.Key == Key.Space) {
                            // Space skips right over '_' digits and the separators at 2 and 5,
                            // then blanks the next digit: caret 1 on 1_.05.2023 stops at 3 and
                            // yields 1_._5.2023 with the caret at 4. The caret is read from
                            // Part_Von before any focus check.
                            int caretPos = Part_Von.CaretIndex;
                            if (Part_Von.IsKeyboardFocused) {
                                while (caretPos < Part_Von.Text.Length && (Part_Von.Text[caretPos].ToString() == "_" || caretPos == 2 || caretPos == 5)) caretPos ++;
                                // When the from-part runs out, focus moves to the start of
                                // Part_Bis in the modes that have one.
                                if (Modus == Mode.DateSpan || Modus == Mode.TimeSpan || Modus == Mode.DateTimeFrom) {
                                    if (caretPos >= Part_Von.Text.Length) {
                                        Keyboard.Focus(Part_Bis);
                                        Part_Bis.CaretIndex = 0;
                                    }
                                }

                            }
                            // Checked after the move above, so when focus has just passed to
                            // Part_Bis the same press can go on to blank its first filled digit.
                            if ((Modus == Mode.DateSpan || Modus == Mode.TimeSpan || Modus == Mode.DateTimeFrom) && Part_Bis.IsKeyboardFocused) {
                                caretPos = Part_Bis.CaretIndex;
                                while (caretPos < Part_Bis.Text.Length && (Part_Bis.Text[caretPos].ToString() == "_" || caretPos == 2 || caretPos == 5)) caretPos++;
                                // At the end of the to-part only the caret is set; nothing moves
                                // on.
                                if (caretPos < Part_Bis.Text.Length) {
                                    Part_Bis.Text = Part_Bis.Text.Substring(0, caretPos) + "_" + Part_Bis.Text.Substring(caretPos + 1);
                                    Part_Bis.CaretIndex = caretPos + 1;
                                }
                                else {
                                    if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                                }
                            }
                            else {
                                // This else also covers the case where neither part is focused,
                                // then working on Part_Von with its caret.
                                if (caretPos < Part_Von.Text.Length) {
                                    Part_Von.Text = Part_Von.Text.Substring(0, caretPos) + "_" + Part_Von.Text.Substring(caretPos + 1);
                                    Part_Von.CaretIndex = caretPos + 1;
                                }
                                else {
                                    if (Part_Von.CaretIndex != caretPos) Part_Von.CaretIndex = caretPos;
                                }
                            }
                            // Space is consumed so no blank character ever enters the mask.
                            e.Handled = true;
                        }

                        else {
                            // All other keys go through per-mode digit rules. Most rules only
                            // prepare neighbouring digits or the caret and leave e.Handled false,
                            // so the key continues its normal routing; rules that rewrite the
                            // field themselves mark it handled.
                            switch (Modus) {
                                case Mode.DateTimeFrom:
                                    // At the end of the date (caret 10) any key except Left,
                                    // Backspace or PageUp carries over to index 0 of the time in
                                    // Part_Bis.
                                    if (Part_Von.IsKeyboardFocused && Part_Von.CaretIndex == 10 && !(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                        Keyboard.Focus(Part_Bis);
                                        Part_Bis.CaretIndex = 0;
                                        // caret is where Part_Bis's caret ends: 1 after a digit
                                        // that starts the hour, 0 for any other key.
                                        var caret = 1;
                                        // Right and PageDown only move focus and are consumed.
                                        if (new List<Key> { Key.Right, Key.Next }.Contains(e.Key)) e.Handled = true;
                                        else if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                            // Hour tens can only be 0 to 2, so for 3 to 9 an
                                            // existing tens digit other than 0 is replaced by 0
                                            // and the caret put at 1; 1_:00 becomes 0_:00.
                                            if (Part_Bis.Text[0] != '_' && Part_Bis.Text[0] != '0') Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                        }
                                        else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                            // A 2 becomes the tens digit. When the units digit is
                                            // 5 to 9 (hour 25 or more), the old tens digit moves
                                            // into the units if it is '_' or 0 to 4, or the units
                                            // are cleared: 37:00 becomes 23:00 and 95:00 becomes
                                            // 2_:00.
                                            if (!"_01234".Contains(Part_Bis.Text[1].ToString())) {
                                                if ("_01234".Contains(Part_Bis.Text[0].ToString())) Part_Bis.Text = "2" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                else Part_Bis.Text = "2_" + Part_Bis.Text.Substring(2);
                                            }
                                            else Part_Bis.Text = "2" + Part_Bis.Text.Substring(1);
                                            e.Handled = true;
                                        }
                                        else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                            // A 1 fits before any units digit; when the units are
                                            // empty the old tens digit moves into them, so 5_:00
                                            // becomes 15:00.
                                            if (Part_Bis.Text[1].ToString() == "_") Part_Bis.Text = "1" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                            else Part_Bis.Text = "1" + Part_Bis.Text.Substring(1);
                                            e.Handled = true;
                                        }
                                        else caret = 0;
                                        if (Part_Bis.CaretIndex != caret) Part_Bis.CaretIndex = caret;
                                        // The date is checked with checkYear only when the key
                                        // started an hour or was consumed, and its caret is kept
                                        // at 10.
                                        if (caret > 0 || e.Handled) {
                                            string newText = Part_Von.Text;
                                            checkYear(ref newText);
                                            Part_Von.Text = newText;
                                            if (Part_Von.CaretIndex != 10) Part_Von.CaretIndex = 10;
                                        }
                                    }

                                    else if (Part_Bis.IsKeyboardFocused && Part_Bis.CaretIndex == 0 && new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key)) {
                                        // Left, Backspace or PageUp at the start of the time goes
                                        // back to the end of the date, and the hour just left is
                                        // run through checkHour.
                                        Keyboard.Focus(Part_Von);
                                        Part_Von.CaretIndex = 10;
                                        e.Handled = true;
                                        string newText = Part_Bis.Text;
                                        checkHour(ref newText);
                                        Part_Bis.Text = newText;
                                    }

                                    else {
                                        if (Part_Von.IsKeyboardFocused) {
                                            // Rules for the date in Part_Von, chosen by the caret
                                            // index before the key takes effect.
                                            var caretIndex = Part_Von.CaretIndex;
                                            switch (caretIndex) {
                                                case 0:
                                                    // Day tens can only be 0 to 3, so a 4 to 9 gets a
                                                    // leading 0 and the caret moves to 1: typing 5 on
                                                    // 1_.02.2023 first leaves 0_.02.2023.
                                                    if (new List<Key> { Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Von.Text[0] != '0') Part_Von.Text = "0" + Part_Von.Text.Substring(1);
                                                        Part_Von.CaretIndex = 1;
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        // A 2 forms 2x with the existing units digit; if
                                                        // that exceeds the known month's length the units
                                                        // are cleared: typing 2 before 9 in February 2023
                                                        // gives 2_ because DaysInMonth(2023, 2) is 28.
                                                        var day = IntegerParse("2" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (day > 0 && month > 0 && year > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                            Part_Von.Text = "2_" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 1;
                                                            e.Handled = true;
                                                         }
                                                     }
                                                    else if (new List<Key> { Key.D3, Key.NumPad3 }.Contains(e.Key)) {
                                                        // A 3 is tested against the known month. In
                                                        // February, with fewer than 30 days, the day becomes
                                                        // 03 and the caret jumps to the month at 3; in a
                                                        // 30-day month a units digit above 0 is cleared, so
                                                        // 31 in April becomes 3_.
                                                        var day = IntegerParse("3" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (month > 0 && year > 0) {
                                                            if (day > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                                if (DateTime.DaysInMonth(year, month) < 30) {
                                                                    Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                    Part_Von.CaretIndex = 3;
                                                                    e.Handled = true;
                                                                }
                                                                else if (30 + int.Parse(Part_Von.Text.Substring(1, 1)) > DateTime.DaysInMonth(year, month)) {
                                                                    Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                                    Part_Von.CaretIndex = 1;
                                                                    e.Handled = true;
                                                                }
                                                            }
                                                            else if (DateTime.DaysInMonth(year, month) < 30) {
                                                                Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 3;
                                                                e.Handled = true;
                                                            }
                                                        }
                                                        else if ("_01".Contains(Part_Von.Text[5].ToString())) { }
                                                        else {
                                                            // Reached when month or year is unknown and the
                                                            // character at index 5 is not '_', '0' or '1': the
                                                            // units digit is cleared so the 3 starts a fresh
                                                            // day.
                                                            Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 1;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    break;
                                                case 1:
                                                    // At the units position after a tens 3, any of 2 to
                                                    // 9 would give 32 to 39, so the day becomes 03, the
                                                    // month tens 0 and the caret moves to 4: typing 5 on
                                                    // 3_.__.____ gives 03.0_.____.
                                                    if (Part_Von.Text.StartsWith("3")) {
                                                        if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                            Part_Von.Text = "03.0" + Part_Von.Text.Substring(4);
                                                            Part_Von.CaretIndex = 4;
                                                        }
                                                        else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                            // A 1 after 3 forms 31; when the known month is
                                                            // shorter, the day becomes 03 and the caret moves to
                                                            // the month.
                                                            var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                            var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                            if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 31) {
                                                                Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 3;
                                                            }
                                                        }
                                                    }
                                                    else if (Part_Von.Text.StartsWith("2") && new List<Key> { Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // A 9 after 2 forms 29; when the known month has
                                                        // fewer than 29 days, as February outside leap
                                                        // years, the day becomes 02 with 0 as month tens and
                                                        // the caret at 4.
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 29) {
                                                            Part_Von.Text = "02.0" + Part_Von.Text.Substring(4);
                                                            Part_Von.CaretIndex = 4;
                                                        }
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    // At the first separator, moving forward runs
                                                    // checkDay when the caret is at 2 or the day still
                                                    // has '_'; Left, Backspace or PageUp runs checkMonth
                                                    // when the caret is at 3 or the month still has '_'.
                                                    var newCaretIndex = Part_Von.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Von.CaretIndex == 2 || Part_Von.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkDay(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Von.CaretIndex == 3 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkMonth(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    // A month tens digit can only be 0 or 1, so 2 to 9
                                                    // is taken as the month units: a filled tens digit
                                                    // becomes 0 and the day is clamped to that month,
                                                    // using DaysInMonth(2000, month) when the year is
                                                    // empty, which allows 29 in February. Typing 4 at
                                                    // caret 3 on 31.__.2023 gives 30.__.2023.
                                                    if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Von.Text[3] != '0' && Part_Von.Text[3] != '_') Part_Von.Text = Part_Von.Text.Substring(0, 3) + "0" + Part_Von.Text.Substring(4);
                                                        var day = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                        // The month number is the last character of the key
                                                        // name, the digit in both D4 and NumPad4.
                                                        var month = IntegerParse(e.Key.ToString().Last().ToString());
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (year > 0 && day > DateTime.DaysInMonth(year, month)) Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Von.Text.Substring(2);
                                                        else if (year == 0 && day > DateTime.DaysInMonth(2000, month)) Part_Von.Text = DateTime.DaysInMonth(2000, month).ToString("00") + Part_Von.Text.Substring(2);
                                                        newCaretIndex = 4;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        // A 1 as month tens with a units digit of 3 to 9
                                                        // would exceed 12, so the units are cleared and the
                                                        // key consumed: typing 1 before _5 gives 1_.
                                                        if (!"_012".Contains(Part_Von.Text[4].ToString())) {
                                                            Part_Von.Text = Part_Von.Text.Substring(0, 3) + "1_" + Part_Von.Text.Substring(5);
                                                            newCaretIndex = 4;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                                    break;
                                                case 4:
                                                    // With 1 as month tens, a units digit 3 to 9 would
                                                    // give 13 to 19, so the month becomes 01 and the
                                                    // caret jumps to the year at 6.
                                                    if (Part_Von.Text[3] == '1' && new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01" + Part_Von.Text.Substring(5);
                                                        Part_Von.CaretIndex = 6;
                                                    }
                                                    break;
                                                case 5:
                                                case 6:
                                                        // At the second separator, moving forward runs
                                                        // checkMonth when the caret is at 5 or the month has
                                                        // '_'; moving back runs checkYear when the caret is
                                                        // at 6 or the year has '_'.
                                                        var newCaretIndex2 = Part_Von.CaretIndex;
                                                        if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                            if (Part_Von.CaretIndex == 5 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                                string newText = Part_Von.Text;
                                                                checkMonth(ref newText);
                                                                Part_Von.Text = newText;
                                                            }
                                                        }
                                                        if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                            if (Part_Von.CaretIndex == 6 || Part_Von.Text.Substring(6, 4).Contains("_")) {
                                                                string newText = Part_Von.Text;
                                                                checkYear(ref newText);
                                                                Part_Von.Text = newText;
                                                            }
                                                        }
                                                        if (Part_Von.CaretIndex != newCaretIndex2) Part_Von.CaretIndex = newCaretIndex2;
                                                        break;
                                            }
                                        }

                                        else {
                                            // Part_Bis holds the time in this mode, so hour and
                                            // minute rules apply.
                                            var caretIndex = Part_Bis.CaretIndex;
                                            switch (caretIndex) {
                                                case 0:
                                                    // Caret 1 is the default target after a digit that
                                                    // started the hour; keys other than 1 to 9 reset it
                                                    // to 0.
                                                    int newCaretIndex = 1;
                                                    if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // For 3 to 9 an existing tens digit other than 0 is
                                                        // replaced by 0, since no hour starts with 3 or
                                                        // more.
                                                        if (Part_Bis.Text[0] != '_' && Part_Bis.Text[0] != '0') Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        // Same tens-digit rule for 2 as on carry-over from
                                                        // the date: 37:00 becomes 23:00.
                                                        if (!"_01234".Contains(Part_Bis.Text[1].ToString())) {
                                                            if ("_01234".Contains(Part_Bis.Text[0].ToString())) Part_Bis.Text = "2" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                            else Part_Bis.Text = "2_" + Part_Bis.Text.Substring(2);
                                                        }
                                                        else Part_Bis.Text = "2" + Part_Bis.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        if (Part_Bis.Text[1].ToString() == "_") Part_Bis.Text = "1" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                        else Part_Bis.Text = "1" + Part_Bis.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else newCaretIndex = 0;
                                                    if (Part_Bis.CaretIndex != newCaretIndex) Part_Bis.CaretIndex = newCaretIndex;
                                                    break;
                                                case 1:
                                                    // Only a tens digit 2 needs checks here; units 0 to
                                                    // 4 pass. A 5 would give 25, so the hour becomes 02
                                                    // and the caret moves to the minutes; 6 to 9 reset
                                                    // the whole time to 02:0_ with the caret at 4,
                                                    // dropping minutes typed before.
                                                    if (!Part_Bis.Text.StartsWith("2")) break;
                                                    if (new List<Key> { Key.D5, Key.NumPad5 }.Contains(e.Key)) {
                                                        Part_Bis.Text = "02" + Part_Bis.Text.Substring(2);
                                                        Part_Bis.CaretIndex = 3;
                                                    }
                                                    else if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Bis.Text = "02:0_";
                                                        Part_Bis.CaretIndex = 4;
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    newCaretIndex = Part_Bis.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // At the separator, moving forward runs checkHour
                                                        // when the caret is at 2 or the hour has '_'; moving
                                                        // back runs checkMinute when the caret is at 3 or
                                                        // the minutes have '_'.
                                                        if (Part_Bis.CaretIndex == 2 || Part_Bis.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkHour(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Bis.CaretIndex == 3 || Part_Bis.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkMinute(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    // Minute tens only go up to 5, so 6 to 9 here are
                                                    // taken as minute units: index 3 becomes 0 and the
                                                    // caret goes to 4.
                                                    if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Bis.Text[3].ToString() != "0") Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "0" + Part_Bis.Text.Substring(4);
                                                        newCaretIndex = 4;
                                                    }
                                                    if (Part_Bis.CaretIndex != newCaretIndex) Part_Bis.CaretIndex = newCaretIndex;
                                                    break;
                                                // Positions 4 and 5 in the time need no special
                                                // rule.
                                                default: break;
                                            }
                                        }
                                    }
                                    break;

                                // DateSpan applies the date rules to both parts, so Part_Bis gets
                                // day, month and year handling instead of hours and minutes.
                                case Mode.DateSpan:
                                    if (Part_Von.IsKeyboardFocused && Part_Von.CaretIndex == 10 && !(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                        // At the end of the from-date any key other than Left,
                                        // Backspace or PageUp carries over to the start of the
                                        // to-date.
                                        Keyboard.Focus(Part_Bis);
                                        Part_Bis.CaretIndex = 0;
                                        if (new List<Key> { Key.Right, Key.Next }.Contains(e.Key)) e.Handled = true;
                                        else if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                            // A 3 is left alone when the to-date's known month has
                                            // 30 or more days; the method then returns, skipping
                                            // the checkYear below and the closing HasFrom and
                                            // HasTo notifications.
                                            if (new List<Key> { Key.D3, Key.NumPad3 }.Contains(e.Key)) {
                                                var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) >= 30)
                                                    return;
                                            }
                                            // Otherwise the to-day tens is set to 0 and the caret
                                            // to 1, so a 3 in a shorter or unknown month and any 4
                                            // to 9 become the day units.
                                            Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                            Part_Bis.CaretIndex = 1;
                                        }
                                        // Unlike DateTimeFrom, the from-year is checked for every
                                        // key that carries over, Right and PageDown included.
                                        string newText = Part_Von.Text;
                                        checkYear(ref newText);
                                        Part_Von.Text = newText;
                                        if (Part_Von.CaretIndex != 10) Part_Von.CaretIndex = 10;
                                    }

                                    else if (Part_Bis.IsKeyboardFocused && Part_Bis.CaretIndex == 0 && new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key)) {
                                        // Going back from the start of the to-date returns to the
                                        // end of the from-date and runs checkDay on the to-date.
                                        Keyboard.Focus(Part_Von);
                                        Part_Von.CaretIndex = 10;
                                        e.Handled = true;
                                        string newText = Part_Bis.Text;
                                        checkDay(ref newText);
                                        Part_Bis.Text = newText;
                                    }

                                    else {
                                        if (Part_Von.IsKeyboardFocused) {
                                            // The from-date rules here are identical to those of
                                            // DateTimeFrom, digit for digit.
                                            var caretIndex = Part_Von.CaretIndex;
                                            switch (caretIndex) {
                                                case 0:
                                                    if (new List<Key> { Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // Example: typing 7 on 2_.05.2023 at caret 0 first
                                                        // turns it into 0_.05.2023 and moves the caret to 1.
                                                        if (Part_Von.Text[0] != '0') Part_Von.Text = "0" + Part_Von.Text.Substring(1);
                                                        Part_Von.CaretIndex = 1;
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        var day = IntegerParse("2" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        // Example: 2 before 0 in February 2024 forms 20,
                                                        // which fits, so nothing is changed and the key
                                                        // stays unhandled.
                                                        if (day > 0 && month > 0 && year > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                            Part_Von.Text = "2_" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 1;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    else if (new List<Key> { Key.D3, Key.NumPad3 }.Contains(e.Key)) {
                                                        var day = IntegerParse("3" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        if (month > 0 && year > 0) {
                                                            if (day > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                                // Example: typing 3 before 1 in June 2023 forms 31;
                                                                // DaysInMonth(2023, 6) is 30 and 30 + 1 exceeds it,
                                                                // so the day becomes 3_.
                                                                if (DateTime.DaysInMonth(year, month) < 30) {
                                                                    Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                    Part_Von.CaretIndex = 3;
                                                                    e.Handled = true;
                                                                }
                                                                else if (30 + int.Parse(Part_Von.Text.Substring(1, 1)) > DateTime.DaysInMonth(year, month)) {
                                                                    Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                                    Part_Von.CaretIndex = 1;
                                                                    e.Handled = true;
                                                                }
                                                            }
                                                            else if (DateTime.DaysInMonth(year, month) < 30) {
                                                                Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 3;
                                                                e.Handled = true;
                                                            }
                                                        }
                                                        else if ("_01".Contains(Part_Von.Text[5].ToString())) { }
                                                        else {
                                                            Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 1;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    break;
                                                case 1:
                                                    if (Part_Von.Text.StartsWith("3")) {
                                                        if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                            // Typing 4 after 3_ gives 03.0 and puts the caret at
                                                            // 4 on the month units.
                                                            Part_Von.Text = "03.0" + Part_Von.Text.Substring(4);
                                                            Part_Von.CaretIndex = 4;
                                                        }
                                                        else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                            var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                            var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                            // Example: 31 in November 2023, where DaysInMonth is
                                                            // 30, becomes 03 and the caret moves to 3.
                                                            if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 31) {
                                                                Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 3;
                                                            }
                                                        }
                                                    }
                                                    else if (Part_Von.Text.StartsWith("2") && new List<Key> { Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        // Example: 29 in February 2023 becomes 02 with month
                                                        // tens 0 and the caret at 4, since DaysInMonth(2023,
                                                        // 2) is 28.
                                                        if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 29) {
                                                            Part_Von.Text = "02.0" + Part_Von.Text.Substring(4);
                                                            Part_Von.CaretIndex = 4;
                                                        }
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    var newCaretIndex = Part_Von.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // checkDay runs when leaving the day forward; a
                                                        // complete day at caret 3 is left unchecked.
                                                        if (Part_Von.CaretIndex == 2 || Part_Von.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkDay(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Von.CaretIndex == 3 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkMonth(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Von.Text[3] != '0' && Part_Von.Text[3] != '_') Part_Von.Text = Part_Von.Text.Substring(0, 3) + "0" + Part_Von.Text.Substring(4);
                                                        var day = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                        var month = IntegerParse(e.Key.ToString().Last().ToString());
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        // Example: typing 2 for the month at caret 3 on
                                                        // 30.__.2024 clamps the day to 29 because
                                                        // DaysInMonth(2024, 2) is 29.
                                                        if (year > 0 && day > DateTime.DaysInMonth(year, month)) Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Von.Text.Substring(2);
                                                        else if (year == 0 && day > DateTime.DaysInMonth(2000, month)) Part_Von.Text = DateTime.DaysInMonth(2000, month).ToString("00") + Part_Von.Text.Substring(2);
                                                        newCaretIndex = 4;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        // Example: typing 1 before _9 turns the month into
                                                        // 1_ and consumes the key.
                                                        if (!"_012".Contains(Part_Von.Text[4].ToString())) {
                                                            Part_Von.Text = Part_Von.Text.Substring(0, 3) + "1_" + Part_Von.Text.Substring(5);
                                                            newCaretIndex = 4;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                                    break;
                                                case 4:
                                                    // Example: with month tens 1, typing 5 gives 01 as
                                                    // the month and sends the caret to the year.
                                                    if (Part_Von.Text[3] == '1' && new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01" + Part_Von.Text.Substring(5);
                                                        Part_Von.CaretIndex = 6;
                                                    }
                                                    break;
                                                case 5:
                                                case 6:
                                                    var newCaretIndex2 = Part_Von.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // Moving forward past the second dot checks the
                                                        // month; moving back checks the year.
                                                        if (Part_Von.CaretIndex == 5 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkMonth(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Von.CaretIndex == 6 || Part_Von.Text.Substring(6, 4).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkYear(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if (Part_Von.CaretIndex != newCaretIndex2) Part_Von.CaretIndex = newCaretIndex2;
                                                    break;
                                            }
                                        }
                                        else {
                                            // Part_Bis is a date in DateSpan, so it gets the same
                                            // day, month and year rules as Part_Von, apart from
                                            // the '_' check below.
                                            var caretIndex = Part_Bis.CaretIndex;
                                            switch (caretIndex) {
                                                case 0:
                                                    if (new List<Key> { Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // Unlike the from-date rule, a '_' in the day tens
                                                        // is kept, so only an existing digit other than 0
                                                        // there is turned into 0.
                                                        if (Part_Bis.Text[0] != '_' && Part_Bis.Text[0] != '0') Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                                        Part_Bis.CaretIndex = 1;
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        var day = IntegerParse("2" + Part_Bis.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                        // Example: 2 before 9 in a February of 28 days
                                                        // clears the units to 2_ and keeps the caret at 1.
                                                        if (day > 0 && month > 0 && year > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                            Part_Bis.Text = "2_" + Part_Bis.Text.Substring(2);
                                                            Part_Bis.CaretIndex = 1;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    else if (new List<Key> { Key.D3, Key.NumPad3 }.Contains(e.Key)) {
                                                        var day = IntegerParse("3" + Part_Bis.Text.Substring(1, 1).Replace("_", ""));
                                                        var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                        if (month > 0 && year > 0) {
                                                            if (day > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                                // For February the day becomes 03 and the caret
                                                                // jumps to the month.
                                                                if (DateTime.DaysInMonth(year, month) < 30) {
                                                                    Part_Bis.Text = "03" + Part_Bis.Text.Substring(2);
                                                                    Part_Bis.CaretIndex = 3;
                                                                    e.Handled = true;
                                                                }
                                                                else if (30 + int.Parse(Part_Bis.Text.Substring(1, 1)) > DateTime.DaysInMonth(year, month)) {
                                                                    Part_Bis.Text = "3_" + Part_Bis.Text.Substring(2);
                                                                    Part_Bis.CaretIndex = 1;
                                                                    e.Handled = true;
                                                                }
                                                            }
                                                            else if (DateTime.DaysInMonth(year, month) < 30) {
                                                                Part_Bis.Text = "03" + Part_Bis.Text.Substring(2);
                                                                Part_Bis.CaretIndex = 3;
                                                                e.Handled = true;
                                                            }
                                                        }
                                                        else if ("_01".Contains(Part_Bis.Text[5].ToString())) { }
                                                        else {
                                                            // Unknown month or year, and the character at index
                                                            // 5 not '_', '0' or '1': the units are cleared.
                                                            Part_Bis.Text = "3_" + Part_Bis.Text.Substring(2);
                                                            Part_Bis.CaretIndex = 1;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    break;
                                                case 1:
                                                    if (Part_Bis.Text.StartsWith("3")) {
                                                        if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                            // Example: 3_ followed by 8 gives 03.0 and the caret
                                                            // on the month units.
                                                            Part_Bis.Text = "03.0" + Part_Bis.Text.Substring(4);
                                                            Part_Bis.CaretIndex = 4;
                                                        }
                                                        else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                            var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                            var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                            if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 31) {
                                                                Part_Bis.Text = "03" + Part_Bis.Text.Substring(2);
                                                                Part_Bis.CaretIndex = 3;
                                                            }
                                                        }
                                                    }
                                                    else if (Part_Bis.Text.StartsWith("2") && new List<Key> { Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        var month = IntegerParse(Part_Bis.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                        // 29 in a known month shorter than 29 days becomes
                                                        // 02 with month tens 0.
                                                        if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 29) {
                                                            Part_Bis.Text = "02.0" + Part_Bis.Text.Substring(4);
                                                            Part_Bis.CaretIndex = 4;
                                                        }
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    var newCaretIndex = Part_Bis.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // Leaving the to-day forward runs checkDay when the
                                                        // caret is at 2 or the day is incomplete.
                                                        if (Part_Bis.CaretIndex == 2 || Part_Bis.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkDay(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Bis.CaretIndex == 3 || Part_Bis.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkMonth(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    // Month units typed at the separator: the day is
                                                    // clamped to that month, using DaysInMonth(2000,
                                                    // month) when the year is empty.
                                                    if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Bis.Text[3] != '0' && Part_Bis.Text[3] != '_') Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "0" + Part_Bis.Text.Substring(4);
                                                        var day = IntegerParse(Part_Bis.Text.Substring(0, 2).Replace("_", ""));
                                                        var month = IntegerParse(e.Key.ToString().Last().ToString());
                                                        var year = IntegerParse(Part_Bis.Text.Substring(6, 4).Replace("_", ""));
                                                        if (year > 0 && day > DateTime.DaysInMonth(year, month)) Part_Bis.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Bis.Text.Substring(2);
                                                        else if (year == 0 && day > DateTime.DaysInMonth(2000, month)) Part_Bis.Text = DateTime.DaysInMonth(2000, month).ToString("00") + Part_Bis.Text.Substring(2);
                                                        newCaretIndex = 4;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        // A 1 before month units 3 to 9 clears them and
                                                        // consumes the key.
                                                        if (!"_012".Contains(Part_Bis.Text[4].ToString())) {
                                                            Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "1_" + Part_Bis.Text.Substring(5);
                                                            newCaretIndex = 4;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    if (Part_Bis.CaretIndex != newCaretIndex) Part_Bis.CaretIndex = newCaretIndex;
                                                    break;
                                                case 4:
                                                    // Month tens 1 with units 3 to 9 resets the month to
                                                    // 01 and jumps to the year.
                                                    if (Part_Bis.Text[3] == '1' && new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "01" + Part_Bis.Text.Substring(5);
                                                        Part_Bis.CaretIndex = 6;
                                                    }
                                                    break;
                                                case 5:
                                                case 6:
                                                    var newCaretIndex2 = Part_Bis.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // Forward past the second dot checks the month,
                                                        // backward checks the year.
                                                        if (Part_Bis.CaretIndex == 5 || Part_Bis.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkMonth(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Bis.CaretIndex == 6 || Part_Bis.Text.Substring(6, 4).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkYear(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if (Part_Bis.CaretIndex != newCaretIndex2) Part_Bis.CaretIndex = newCaretIndex2;
                                                    break;
                                            }
                                        }
                                    }
                                    break;

                                case Mode.DateFromOnly:
                                        // DateFromOnly has only Part_Von, so its caret is used
                                        // without a focus check and nothing is handed to Part_Bis
                                        // at index 10.
                                        var caretIndex2 = Part_Von.CaretIndex;
                                        switch (caretIndex2) {
                                            case 0:
                                                if (new List<Key> { Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                    // As in the to-date rule, a '_' in the day tens is
                                                    // kept.
                                                    if (Part_Von.Text[0] != '_' && Part_Von.Text[0] != '0') Part_Von.Text = "0" + Part_Von.Text.Substring(1);
                                                    Part_Von.CaretIndex = 1;
                                                }
                                                else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                    var day = IntegerParse("2" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                    var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                    var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                    // Example: 2 before 1 in any known month forms 21,
                                                    // which always fits, so nothing changes.
                                                    if (day > 0 && month > 0 && year > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                        Part_Von.Text = "2_" + Part_Von.Text.Substring(2);
                                                        Part_Von.CaretIndex = 1;
                                                        e.Handled = true;
                                                    }
                                                }
                                                else if (new List<Key> { Key.D3, Key.NumPad3 }.Contains(e.Key)) {
                                                    var day = IntegerParse("3" + Part_Von.Text.Substring(1, 1).Replace("_", ""));
                                                    var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                    var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                    // Known month and year: the same three-way decision
                                                    // as in the other date modes.
                                                    if (month > 0 && year > 0) {
                                                        if (day > 0 && day > DateTime.DaysInMonth(year, month)) {
                                                            if (DateTime.DaysInMonth(year, month) < 30) {
                                                                Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 3;
                                                                e.Handled = true;
                                                            }
                                                            else if (30 + int.Parse(Part_Von.Text.Substring(1, 1)) > DateTime.DaysInMonth(year, month)) {
                                                                Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                                Part_Von.CaretIndex = 1;
                                                                e.Handled = true;
                                                            }
                                                        }
                                                        else if (DateTime.DaysInMonth(year, month) < 30) {
                                                            Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 3;
                                                            e.Handled = true;
                                                        }
                                                    }
                                                    else if ("_01".Contains(Part_Von.Text[1].ToString())) { }
                                                    else {
                                                        // Here the fallback tests the day units at index 1:
                                                        // with an unknown month or year and units other than
                                                        // '_', '0' or '1', a typed 3 clears the units, so 3
                                                        // before 5 gives 3_.
                                                        Part_Von.Text = "3_" + Part_Von.Text.Substring(2);
                                                        Part_Von.CaretIndex = 1;
                                                        e.Handled = true;
                                                    }
                                                }
                                                break;
                                            case 1:
                                                if (Part_Von.Text.StartsWith("3")) {
                                                    // A tens digit 3 followed by 2 to 9 gives 03 and 0
                                                    // as month tens, caret at 4.
                                                    if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Von.Text = "03.0" + Part_Von.Text.Substring(4);
                                                        Part_Von.CaretIndex = 4;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                        var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                        // 31 in a known shorter month becomes 03, caret at
                                                        // the month.
                                                        if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 31) {
                                                            Part_Von.Text = "03" + Part_Von.Text.Substring(2);
                                                            Part_Von.CaretIndex = 3;
                                                        }
                                                    }
                                                }
                                                else if (Part_Von.Text.StartsWith("2") && new List<Key> { Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                    var month = IntegerParse(Part_Von.Text.Substring(3, 2).Replace("_", ""));
                                                    var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                    // 29 in a known month of fewer than 29 days becomes
                                                    // 02.
                                                    if (month > 0 && year > 0 && DateTime.DaysInMonth(year, month) < 29) {
                                                        Part_Von.Text = "02.0" + Part_Von.Text.Substring(4);
                                                        Part_Von.CaretIndex = 4;
                                                    }
                                                }
                                                break;
                                            case 2:
                                            case 3:
                                                // Checks on leaving the day or coming back into the
                                                // month, as in the other date modes.
                                                var newCaretIndex = Part_Von.CaretIndex;
                                                if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                    if (Part_Von.CaretIndex == 2 || Part_Von.Text.Substring(0, 2).Contains("_")) {
                                                        string newText = Part_Von.Text;
                                                        checkDay(ref newText);
                                                        Part_Von.Text = newText;
                                                    }
                                                }
                                                if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                    if (Part_Von.CaretIndex == 3 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                        string newText = Part_Von.Text;
                                                        checkMonth(ref newText);
                                                        Part_Von.Text = newText;
                                                    }
                                                }
                                                if (new List<Key> { Key.D2, Key.NumPad2, Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                    // Month units typed at the separator with the day
                                                    // clamped, e.g. 4 at caret 3 on 31.__.2023 gives
                                                    // 30.__.2023.
                                                    if (Part_Von.Text[3] != '0' && Part_Von.Text[3] != '_') Part_Von.Text = Part_Von.Text.Substring(0, 3) + "0" + Part_Von.Text.Substring(4);
                                                    var day = IntegerParse(Part_Von.Text.Substring(0, 2).Replace("_", ""));
                                                    var month = IntegerParse(e.Key.ToString().Last().ToString());
                                                    var year = IntegerParse(Part_Von.Text.Substring(6, 4).Replace("_", ""));
                                                    if (year > 0 && day > DateTime.DaysInMonth(year, month)) Part_Von.Text = DateTime.DaysInMonth(year, month).ToString("00") + Part_Von.Text.Substring(2);
                                                    else if (year == 0 && day > DateTime.DaysInMonth(2000, month)) Part_Von.Text = DateTime.DaysInMonth(2000, month).ToString("00") + Part_Von.Text.Substring(2);
                                                    newCaretIndex = 4;
                                                }
                                                else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                    // A 1 before units 3 to 9 clears the month units.
                                                    if (!"_012".Contains(Part_Von.Text[4].ToString())) {
                                                        Part_Von.Text = Part_Von.Text.Substring(0, 3) + "1_" + Part_Von.Text.Substring(5);
                                                        newCaretIndex = 4;
                                                        e.Handled = true;
                                                    }
                                                }
                                                if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                                break;
                                            case 4:
                                                if (Part_Von.Text[3] == '1' && new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                    // Month 13 to 19 becomes 01 and the caret moves to
                                                    // the year.
                                                    Part_Von.Text = Part_Von.Text.Substring(0, 3) + "01" + Part_Von.Text.Substring(5);
                                                    Part_Von.CaretIndex = 6;
                                                }
                                                break;
                                            case 5:
                                            case 6:
                                                // Forward past the second dot checks the month;
                                                // backward checks the year.
                                                var newCaretIndex2 = Part_Von.CaretIndex;
                                                if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                    if (Part_Von.CaretIndex == 5 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                        string newText = Part_Von.Text;
                                                        checkMonth(ref newText);
                                                        Part_Von.Text = newText;
                                                    }
                                                }
                                                if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                    if (Part_Von.CaretIndex == 6 || Part_Von.Text.Substring(6, 4).Contains("_")) {
                                                        string newText = Part_Von.Text;
                                                        checkYear(ref newText);
                                                        Part_Von.Text = newText;
                                                    }
                                                }
                                                if (Part_Von.CaretIndex != newCaretIndex2) Part_Von.CaretIndex = newCaretIndex2;
                                                break;
                                        }
                                    break;

                                case Mode.TimeSpan:
                                    // At the end of the from-time (caret 5) any key except Left,
                                    // Backspace or PageUp moves to the to-time; caretPos is
                                    // Part_Bis's target caret.
                                    if (Part_Von.IsKeyboardFocused && Part_Von.CaretIndex == 5 && !(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                        Keyboard.Focus(Part_Bis);
                                        int caretPos = 1;
                                        // Right and PageDown check the from-minutes, keep
                                        // Part_Von's caret at 5, set Part_Bis's caret to 0 and are
                                        // consumed.
                                        if (new List<Key> { Key.Right, Key.Next }.Contains(e.Key)) {
                                            caretPos = 0;
                                            string newText = Part_Von.Text;
                                            checkMinute(ref newText);
                                            Part_Von.Text = newText;
                                            if (Part_Von.CaretIndex != 5) Part_Von.CaretIndex = 5;
                                            e.Handled = true;
                                        }
                                        else if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                            // 3 to 9 give the to-hour a leading 0 unless its tens
                                            // are '_' or 0 already.
                                            if (Part_Bis.Text[0] != '_' && Part_Bis.Text[0] != '0') Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                        }
                                        else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                            // A 2 as to-hour tens: 37:00 becomes 23:00, 95:00
                                            // becomes 2_:00.
                                            if (!"_01234".Contains(Part_Bis.Text[1].ToString())) {
                                                if ("_01234".Contains(Part_Bis.Text[0].ToString())) Part_Bis.Text = "2" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                else Part_Bis.Text = "2_" + Part_Bis.Text.Substring(2);
                                            }
                                            else Part_Bis.Text = "2" + Part_Bis.Text.Substring(1);
                                            e.Handled = true;
                                        }
                                        else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                            // A 1 as tens; with empty units the old tens move into
                                            // them.
                                            if (Part_Bis.Text[1].ToString() == "_") Part_Bis.Text = "1" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                            else Part_Bis.Text = "1" + Part_Bis.Text.Substring(1);
                                            e.Handled = true;
                                        }
                                        else caretPos = 0;
                                        if (Part_Bis.CaretIndex != caretPos) Part_Bis.CaretIndex = caretPos;
                                        // The from-minutes are checked whenever the key started an
                                        // hour or was consumed, which for Right and PageDown
                                        // happens a second time.
                                        if (caretPos > 0 || e.Handled) {
                                            string newText = Part_Von.Text;
                                            checkMinute(ref newText);
                                            Part_Von.Text = newText;
                                            if (Part_Von.CaretIndex != 5) Part_Von.CaretIndex = 5;
                                        }
                                    }

                                    else if (Part_Bis.IsKeyboardFocused && Part_Bis.CaretIndex == 0 && new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key)) {
                                        // Back from the start of the to-time lands at the end of
                                        // the from-time, and the to-hour is run through checkHour.
                                        Keyboard.Focus(Part_Von);
                                        Part_Von.CaretIndex = 5;
                                        e.Handled = true;
                                        string newText = Part_Bis.Text;
                                        checkHour(ref newText);
                                        Part_Bis.Text = newText;
                                    }

                                    else {
                                        if (Part_Von.IsKeyboardFocused) {
                                            // Hour and minute rules for Part_Von, chosen by the
                                            // caret index before the key.
                                            var caretIndex = Part_Von.CaretIndex;
                                            switch (caretIndex) {
                                                case 0:
                                                    int newCaretIndex = 1;
                                                    // Example: 7 at caret 0 on 1_:00 turns it into 0_:00
                                                    // with the caret at 1.
                                                    if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Von.Text[0] != '_' && Part_Von.Text[0] != '0') Part_Von.Text = "0" + Part_Von.Text.Substring(1);
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        // A 2 as from-hour tens is consumed; when the units
                                                        // are 5 to 9 they are either replaced by the old
                                                        // tens digit or cleared.
                                                        if (!"_01234".Contains(Part_Von.Text[1].ToString())) {
                                                            if ("_01234".Contains(Part_Bis.Text[0].ToString())) Part_Von.Text = "2" + Part_Von.Text[0].ToString() + Part_Von.Text.Substring(2);
                                                            else Part_Von.Text = "2_" + Part_Von.Text.Substring(2);
                                                        }
                                                        else Part_Von.Text = "2" + Part_Von.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        // Example: 1 at caret 0 on 8_:00 gives 18:00.
                                                        if (Part_Von.Text[1].ToString() == "_") Part_Von.Text = "1" + Part_Von.Text[0].ToString() + Part_Von.Text.Substring(2);
                                                        else Part_Von.Text = "1" + Part_Von.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else newCaretIndex = 0;
                                                    if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                                    break;
                                                case 1:
                                                    // After tens 2: 5 makes the hour 02 with the caret
                                                    // on the minutes, 6 to 9 reset the whole time to
                                                    // 02:0_.
                                                    if (!Part_Von.Text.StartsWith("2")) break;
                                                    if (new List<Key> { Key.D5, Key.NumPad5 }.Contains(e.Key)) {
                                                        Part_Von.Text = "02" + Part_Von.Text.Substring(2);
                                                        Part_Von.CaretIndex = 3;
                                                    }
                                                    else if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Von.Text = "02:0_";
                                                        Part_Von.CaretIndex = 4;
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    newCaretIndex = Part_Von.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // At the separator, forward checks the hour,
                                                        // backward checks the minutes.
                                                        if (Part_Von.CaretIndex == 2 || Part_Von.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkHour(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Von.CaretIndex == 3 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Von.Text;
                                                            checkMinute(ref newText);
                                                            Part_Von.Text = newText;
                                                        }
                                                    }
                                                    // Example: 7 typed at caret 3 on 12:4_ turns index 3
                                                    // into 0, giving 12:0_, with the caret at 4.
                                                    if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        if (Part_Von.Text[3].ToString() != "0") Part_Von.Text = Part_Von.Text.Substring(0, 3) + "0" + Part_Von.Text.Substring(4);
                                                        newCaretIndex = 4;
                                                    }
                                                    if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                                    break;
                                                default: break;
                                            }
                                        }
                                        else {
                                            var caretIndex = Part_Bis.CaretIndex;
                                            // The to-time follows the same rules as the from-time.
                                            switch (caretIndex) {
                                                case 0:
                                                    int newCaretIndex = 1;
                                                    if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // 3 to 9 as to-hour tens: a filled tens other than 0
                                                        // becomes 0.
                                                        if (Part_Bis.Text[0] != '_' && Part_Bis.Text[0] != '0') Part_Bis.Text = "0" + Part_Bis.Text.Substring(1);
                                                    }
                                                    else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                        if (!"_01234".Contains(Part_Bis.Text[1].ToString())) {
                                                            // 2 as to-hour tens, consumed.
                                                            if ("_01234".Contains(Part_Bis.Text[0].ToString())) Part_Bis.Text = "2" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                            else Part_Bis.Text = "2_" + Part_Bis.Text.Substring(2);
                                                        }
                                                        else Part_Bis.Text = "2" + Part_Bis.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                        // 1 as to-hour tens, consumed.
                                                        if (Part_Bis.Text[1].ToString() == "_") Part_Bis.Text = "1" + Part_Bis.Text[0].ToString() + Part_Bis.Text.Substring(2);
                                                        else Part_Bis.Text = "1" + Part_Bis.Text.Substring(1);
                                                        e.Handled = true;
                                                    }
                                                    else newCaretIndex = 0;
                                                    if (Part_Bis.CaretIndex != newCaretIndex) Part_Bis.CaretIndex = newCaretIndex;
                                                    break;
                                                case 1:
                                                    if (!Part_Bis.Text.StartsWith("2")) break;
                                                    // After a tens 2: 5 gives 02 and the minutes; 6 to 9
                                                    // reset to 02:0_.
                                                    if (new List<Key> { Key.D5, Key.NumPad5 }.Contains(e.Key)) {
                                                        Part_Bis.Text = "02" + Part_Bis.Text.Substring(2);
                                                        Part_Bis.CaretIndex = 3;
                                                    }
                                                    else if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        Part_Bis.Text = "02:0_";
                                                        Part_Bis.CaretIndex = 4;
                                                    }
                                                    break;
                                                case 2:
                                                case 3:
                                                    newCaretIndex = Part_Bis.CaretIndex;
                                                    if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        // At the separator: forward checks the hour,
                                                        // backward the minutes.
                                                        if (Part_Bis.CaretIndex == 2 || Part_Bis.Text.Substring(0, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkHour(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                        if (Part_Bis.CaretIndex == 3 || Part_Bis.Text.Substring(3, 2).Contains("_")) {
                                                            string newText = Part_Bis.Text;
                                                            checkMinute(ref newText);
                                                            Part_Bis.Text = newText;
                                                        }
                                                    }
                                                    if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                        // 6 to 9 at the separator become minute units with
                                                        // minute tens 0.
                                                        if (Part_Bis.Text[3].ToString() != "0") Part_Bis.Text = Part_Bis.Text.Substring(0, 3) + "0" + Part_Bis.Text.Substring(4);
                                                        newCaretIndex = 4;
                                                    }
                                                    if (Part_Bis.CaretIndex != newCaretIndex) Part_Bis.CaretIndex = newCaretIndex;
                                                        break;
                                                default: break;
                                                }
                                        }
                                    }
                                    break;

                                case Mode.TimeFromOnly:
                                    // TimeFromOnly has only Part_Von, so its caret is used without
                                    // a focus check and nothing carries over at the end of the
                                    // minutes.
                                    var caretIndex3 = Part_Von.CaretIndex;
                                    switch (caretIndex3) {
                                        case 0:
                                            int newCaretIndex = 1;
                                            if (new List<Key> { Key.D3, Key.NumPad3, Key.D4, Key.NumPad4, Key.D5, Key.NumPad5, Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                // 3 to 9 at caret 0: a filled tens other than 0
                                                // becomes 0 and the caret goes to 1.
                                                if (Part_Von.Text[0] != '_' && Part_Von.Text[0] != '0') Part_Von.Text = "0" + Part_Von.Text.Substring(1);
                                            }
                                            else if (new List<Key> { Key.D2, Key.NumPad2 }.Contains(e.Key)) {
                                                if (!"_01234".Contains(Part_Von.Text[1].ToString())) {
                                                    // 2 as tens, consumed; units 5 to 9 are replaced by
                                                    // the old tens digit or cleared.
                                                    if ("_01234".Contains(Part_Von.Text[0].ToString())) Part_Von.Text = "2" + Part_Von.Text[0].ToString() + Part_Von.Text.Substring(2);
                                                    else Part_Von.Text = "2_" + Part_Von.Text.Substring(2);
                                                }
                                                else Part_Von.Text = "2" + Part_Von.Text.Substring(1);
                                                e.Handled = true;
                                            }
                                            else if (new List<Key> { Key.D1, Key.NumPad1 }.Contains(e.Key)) {
                                                // 1 as tens, consumed; with empty units the old tens
                                                // move into them.
                                                if (Part_Von.Text[1].ToString() == "_") Part_Von.Text = "1" + Part_Von.Text[0].ToString() + Part_Von.Text.Substring(2);
                                                else Part_Von.Text = "1" + Part_Von.Text.Substring(1);
                                                e.Handled = true;
                                            }
                                            else newCaretIndex = 0;
                                            if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                            break;
                                        case 1:
                                            if (!Part_Von.Text.StartsWith("2")) break;
                                            // After tens 2: 5 gives 02 with the caret on the
                                            // minutes; 6 to 9 reset to 02:0_ with the caret at 4.
                                            if (new List<Key> { Key.D5, Key.NumPad5 }.Contains(e.Key)) {
                                                Part_Von.Text = "02" + Part_Von.Text.Substring(2);
                                                Part_Von.CaretIndex = 3;
                                            }
                                            else if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                Part_Von.Text = "02:0_";
                                                Part_Von.CaretIndex = 4;
                                            }
                                            break;
                                        case 2:
                                        case 3:
                                            newCaretIndex = Part_Von.CaretIndex;
                                            if (!(new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                // Forward past the ':' checks the hour; backward
                                                // checks the minutes.
                                                if (Part_Von.CaretIndex == 2 || Part_Von.Text.Substring(0, 2).Contains("_")) {
                                                    string newText = Part_Von.Text;
                                                    checkHour(ref newText);
                                                    Part_Von.Text = newText;
                                                }
                                            }
                                            if ((new List<Key> { Key.Left, Key.Back, Key.Prior }.Contains(e.Key))) {
                                                if (Part_Von.CaretIndex == 3 || Part_Von.Text.Substring(3, 2).Contains("_")) {
                                                    string newText = Part_Von.Text;
                                                    checkMinute(ref newText);
                                                    Part_Von.Text = newText;
                                                }
                                            }
                                            if (new List<Key> { Key.D6, Key.NumPad6, Key.D7, Key.NumPad7, Key.D8, Key.NumPad8, Key.D9, Key.NumPad9 }.Contains(e.Key)) {
                                                // 6 to 9 at the separator become minute units, with
                                                // index 3 set to 0.
                                                if (Part_Von.Text[3].ToString() != "0") Part_Von.Text = Part_Von.Text.Substring(0, 3) + "0" + Part_Von.Text.Substring(4);
                                                newCaretIndex = 4;
                                            }
                                            if (Part_Von.CaretIndex != newCaretIndex) Part_Von.CaretIndex = newCaretIndex;
                                            break;
                                        default: break;
                                    }
                                    break;

                                default:
                                    // A Modus outside the five handled values throws.
                                    throw new InvalidOperationException("Unknown Modus");
                            }
                            // PageUp and PageDown reaching this point trigger validateText after
                            // the per-mode rules.
                            if (new List<Key> { Key.Next, Key.Prior, Key.Home, Key.End }.Contains(e.Key)) {
                                validateText();
                            }
                        }
                    }
                }
            }

            // HasFrom and HasTo are passed to Changed after every key that neither returns early
            // nor throws, including keys ignored because edit mode is off, a part is missing or a
            // popup delegate returned true.
            Changed("HasFrom");
            Changed("HasTo");
        }
    }
}
