/*
 * Three minute counts for one grid cell are kept here: attendance, absence and planned time. Each
 * count also has a text form in hours, and the cell builds its context-menu content for editing
 * them. Each minute setter stores zero as null, sets PossibleChange and asks the panel to redraw
 * its statistics. It then either flags the open edit box as changed and skips saving, or saves the
 * page at once when the overlay has no context menu open. The get__/set__ helpers convert between
 * minutes and "HH:mm" or decimal hours, depending on the panel's _TimeMode, and the setters write
 * a log line. RightContextMenuItems binds masked boxes two-way by name to PlanStunden,
 * AnwesendStunden and FehlStunden, and binds text editors to Bemerkungen and Anhörung.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Data;
using System.ComponentModel.Design.Serialization;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Docking;
using System.Windows.Media.Animation;
using Raldero.Components.Editors;
using Priletra.life.data;
using Priletra.life.python;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.HighRes;
using Priletra.life.data.EntityClasses;
using Priletra.life.python.MetaPXL;
using Priletra.life.Enumerations;
using TextEdit = Raldero.Components.Editors.TextEdit;
using TextBlock = System.Windows.Controls.TextBlock;

namespace Priletra.life.Aw
{
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
    {        
        /// <summary>
        /// Records who changed the cell last and when, then notifies the bindings. If employee
        /// names are enabled, the user shows as "Nachname Vorname"; otherwise the user's Kürzel is
        /// upper-cased, and this yields null when the employee has no User. An id missing from
        /// Listings.Mitarbeiter gives a readable fallback text instead of throwing.
        /// </summary>
        private void UpdateLetzteÄnderung(int UserId, DateTime Datum)
        {
            LetzteAenderung = Datum;
            if (Listings.Mitarbeiter.ContainsKey(UserId))
            {
                LetzteAenderungUser = App.ClientDbSettings.EnableEmployeeNames ?
                    Listings.Mitarbeiter[UserId].ToName(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.NachnameVorname) :
                    Listings.Mitarbeiter[UserId].User?.Kürzel.ToUpper();
            }
            else
            {
                LetzteAenderungUser = $"unbekannte Benutzer-Id {UserId}";
            }
            Changed("LetzteAenderung");
            Changed("LetzteAenderungUser");
            Changed("ShowLetzteAenderung");
        }
        #region --------------------------------------------------------------------
        /// <summary>
        /// The order set is checked first: a TeilnehmerDataTable grid takes its participant's
        /// order, even if Row is also a TeilnehmerRow. Otherwise the row's own order is used, and
        /// any other grid or row type yields null.
        /// </summary>
        public int? AuftragID
        {
            get
            {
                if (Grid is TeilnehmerDataTable)
                {
                    return (Grid as TeilnehmerDataTable).Teilnehmer.AuftragID;
                }
                else if (Row is TeilnehmerRow)
                {
                    return (Row as TeilnehmerRow).AuftragID;
                }
                return null;
            }
        }
        #endregion --------------------------------------------------------------------
        /// <summary>
        /// Fehltime as int value in minutes
        /// </summary>
        public int FehlMinuten
        {
            // A stored null reads as 0, so callers never see "not set" apart from zero.
            get { return (_FehlMinuten.HasValue ? _FehlMinuten.Value : 0); }
            set
            {
                // Skips the update when zero is written to an empty value or the same value is
                // written again. Traced: stored null with value 0 skips; stored null with value 30
                // proceeds; stored 30 with value 30 skips; stored 30 with value 0 proceeds and
                // clears. The notifications at the end are raised in every case.
                if ((value == 0 && !_FehlMinuten.HasValue) == false && (!_FehlMinuten.HasValue || value != _FehlMinuten))
                {
                    // Zero is stored as null, so clearing a cell looks the same as never having
                    // set it.
                    if (value == 0) _FehlMinuten = null;
                    else _FehlMinuten = value;
                    PossibleChange = true;
                    if (Grid.Panel != null)
                    {
                        // Redraws the panel statistics before any save, so sums update even while
                        // the edit box is still open.
                        Grid.Panel.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
                        if (Grid.Panel.Overlay != null && Grid.Panel.Overlay.EditBoxSet)
                        {
                            // While an edit box is open, the change is only marked on the overlay
                            // and the early return skips SavePage. The three notifications are
                            // raised here because the return bypasses the ones below.
                            if (PossibleChange) Grid.Panel.Overlay.EditBoxChange = true;
                            Changed("Fehl");
                            Changed("FehlMinuten");
                            Changed("FehlStunden");
                            return;
                        }
                    }
                    // Saves only when an overlay exists and its context menu is closed. With no
                    // panel at all, nothing is saved here.
                    if (Grid.Panel?.Overlay != null && !Grid.Panel.Overlay.ContextOpen)
                    {
                        page.SavePage();
                    }
                }
                Changed("Fehl");
                Changed("FehlMinuten");
                Changed("FehlStunden");
            }
        }
        /// <summary>
        /// Text for the absence minutes. Decimal mode divides by 60 and formats with two decimals
        /// in the current culture: 90 gives "01.50" or "01,50". Otherwise the text is whole hours
        /// and the remainder: 90 gives "01:30". A null panel counts as time mode.
        /// </summary>
        private string get__FehlStunden(bool dolog = true)
        {
            // Without an attendance key, and with no edit box open, the text is always zero,
            // whatever minutes are stored. A missing panel counts as no open edit box.
            if (!this.AnwesenheitsschluesselID.HasValue && Grid.Panel?.Overlay?.EditBoxSet != true)
            {
                if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{0:00.00}";
                else return "00:00";
            }
            // 615 minutes gives 10.25 here, or "10:15" in the branch below. Hours beyond 99 simply
            // widen the text, for example 6000 gives "100:00".
            if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{((this.FehlMinuten / 60d)):00.00}";
            else return $"{(int)Math.Round(Math.Floor(this.FehlMinuten / 60d)):00}:{(int)this.FehlMinuten % 60:00}";
        }
        /// <summary>
        /// Parses user text into FehlMinuten. Null clears the value to zero. Text is read as
        /// "HH:mm" when time mode is on or there is no panel and it contains a colon; otherwise it
        /// is read as decimal hours. Text that fits neither form returns early, leaving the value
        /// unchanged and writing no log line.
        /// </summary>
        private void set__FehlStunden(bool dolog = true, string value = null)
        {
            if (value != null)
            {
                if ((Grid.Panel == null || Grid.Panel._TimeMode) && value.Contains(":"))
                {
                    // An empty side counts as zero: "7:" gives 420 and ":45" gives 45. Parts after
                    // a second colon are ignored. A non-numeric part makes int.Parse throw.
                    string[] splz = value.Split(':');
                    int hours = string.IsNullOrWhiteSpace(splz[0]) ? 0 : int.Parse(splz[0]);
                    int minutes = string.IsNullOrWhiteSpace(splz[1]) ? 0 : int.Parse(splz[1]);
                    // Hours are capped at a full day: "25:10" becomes 24:00, which is 1440
                    // minutes. Minutes alone are not capped, so "2:75" gives 195.
                    if (hours >= 24)
                    {
                        hours = 24; minutes = 0;
                    }
                    this.FehlMinuten = (hours * 60) + minutes;
                }
                else if (double.TryParse(value, out double parseval))
                {
                    // Decimal hours are turned into minutes with Math.Round's default
                    // round-half-to-even. "1.5" gives 90, and 0.125 hours, which is 7.5 minutes,
                    // gives 8. No 24-hour cap applies here, so "30" gives 1800.
                    this.FehlMinuten = (int)Math.Round(Math.Round(parseval * 60));
                }
                else return;
            }
            else
            {
                this.FehlMinuten = 0;
            }
            // The log runs only when dolog is set and the page is editable. It says "Lösche" when
            // the result is zero and "Setze" otherwise. The participant id comes from the row's
            // TvID for a TeilnehmerRow; otherwise Row.Grid is cast to TeilnehmerDataTable and its
            // participant ID is used, and that cast throws for other grid types.
            if (dolog && !page.IsReadOnly)
            {
                if (this.FehlMinuten == 0)
                    Log.Info($"AW: Lösche FehlMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                    (this.Anwesenheitsschluessel != null ? $" Schlüssel:{this.Anwesenheitsschluessel.Symbol}({this.AnwesenheitsschluesselID})" : " kein Schlüssel") +
                    " AWMinuten:" + AwMinuten + " FehlMinuten:" + FehlMinuten);
                else
                    Log.Info($"AW: Setze FehlMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                         (this.Anwesenheitsschluessel != null ? $" Schlüssel:{this.Anwesenheitsschluessel.Symbol}({this.AnwesenheitsschluesselID})" : " kein Schlüssel") +
                        " AWMinuten:" + AwMinuten + " FehlMinuten:" + FehlMinuten);
            }
        }
        /// <summary>
        /// Awtime as int value in minutes
        /// </summary>        
        public int AwMinuten
        {
            // Stored null reads as 0, as with FehlMinuten.
            get { return (_AwMinuten.HasValue ? _AwMinuten.Value : 0); }
            set
            {
                // Uses the same skip rule as FehlMinuten: it writes only when the value really
                // changes, and zero clears to null.
                if ((value == 0 && !_AwMinuten.HasValue) == false && (!_AwMinuten.HasValue || value != _AwMinuten))
                {
                    _AwMinuten = value == 0 ? null : value;
                    PossibleChange = true;
                    if (Grid.Panel != null)
                    {
                        Grid.Panel.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
                        if (Grid.Panel.Overlay != null && Grid.Panel.Overlay.EditBoxSet)
                        {
                            // With the edit box open, the change is flagged on the overlay and
                            // saving is deferred. The notifications are sent before the early
                            // return.
                            if (PossibleChange) Grid.Panel.Overlay.EditBoxChange = true;
                            Changed("AW");
                            Changed("AwMinuten");
                            Changed("AnwesendStunden");
                            return;
                        }
                    }
                    // Saves immediately only when the overlay's context menu is not open.
                    if (Grid.Panel?.Overlay != null && !Grid.Panel.Overlay.ContextOpen)
                    {
                        page.SavePage();
                    }
                }
                Changed("AW");
                Changed("AwMinuten");
                Changed("AnwesendStunden");
            }
        }
        /// <summary>
        /// The attendance text is zero unless an attendance key is set or an edit box is open. 480
        /// minutes shows as "08.00" in decimal mode or "08:00" in time mode.
        /// </summary>
        private string get__AnwesendStunden(bool dolog = true)
        {
            if (!this.AnwesenheitsschluesselID.HasValue && Grid.Panel?.Overlay?.EditBoxSet != true)
            {
                if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{0:00.00}";
                else return "00:00";
            }
            if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{((this.AwMinuten / 60d)):00.00}";
            else return $"{(int)Math.Round(Math.Floor(this.AwMinuten / 60d)):00}:{this.AwMinuten % 60:00}";
        }
        /// <summary>
        /// Uses the same parsing rules as set__FehlStunden, writing to AwMinuten: "8:30" gives 510,
        /// "8.5" read as decimal hours gives 510, and "26:00" is capped to 1440.
        /// </summary>
        private void set__AnwesendStunden(bool dolog = true, string value = null)
        {
            if (value != null)
            {
                if ((Grid.Panel == null || Grid.Panel._TimeMode) && value.Contains(":"))
                {
                    string[] splz = value.Split(':');
                    int hours = string.IsNullOrWhiteSpace(splz[0]) ? 0 : int.Parse(splz[0]);
                    int minutes = string.IsNullOrWhiteSpace(splz[1]) ? 0 : int.Parse(splz[1]);
                    if (hours >= 24)
                    {
                        hours = 24; minutes = 0;
                    }
                    this.AwMinuten = (hours * 60) + minutes;
                }
                else if (double.TryParse(value, out double parseval))
                {
                    this.AwMinuten = (int)Math.Round(Math.Round(parseval * 60));
                }
                else return;
            }
            else
            {
                this.AwMinuten = 0;
            }
            // The log line names the attendance key and shows both the attendance and absence
            // minutes after the change.
            if (dolog && !page.IsReadOnly)
            {
                if (this.AwMinuten == 0)
                    Log.Info($"AW: Lösche AwMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                    (this.Anwesenheitsschluessel != null ? $" Schlüssel:{this.Anwesenheitsschluessel.Symbol}({this.AnwesenheitsschluesselID})" : " kein Schlüssel") +
                    " AWMinuten:" + AwMinuten + " FehlMinuten:" + FehlMinuten);
                else
                    Log.Info($"AW: Setze AwMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                        (this.Anwesenheitsschluessel != null ? $" Schlüssel:{this.Anwesenheitsschluessel.Symbol}({this.AnwesenheitsschluesselID})" : " kein Schlüssel") +
                        " AWMinuten:" + AwMinuten + " FehlMinuten:" + FehlMinuten);
            }            
        }
        /// <summary>
        /// PlanAwtime as int value in minutes
        /// </summary>        
        public int PlanAwMinuten
        {
            // Stored null reads as 0, so a cell with no plan shows zero planned minutes.
            get { return (_PlanAwMinuten.HasValue ? _PlanAwMinuten.Value : 0); }
            set
            {
                // Writes only on a real change, and zero clears the stored value to null.
                if ((value == 0 && !_PlanAwMinuten.HasValue) == false && (!_PlanAwMinuten.HasValue || value != _PlanAwMinuten))
                {
                    _PlanAwMinuten = value == 0 ? null : value;
                    PossibleChange = true;
                    if (Grid.Panel != null)
                    {
                        Grid.Panel.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
                        if (Grid.Panel.Overlay != null && Grid.Panel.Overlay.EditBoxSet)
                        {
                            // While the edit box is open, saving waits for the overlay and only
                            // the change flag is set.
                            if (PossibleChange) Grid.Panel.Overlay.EditBoxChange = true;
                            Changed("Plan");
                            Changed("PlanAwMinuten");
                            Changed("PlanStunden");
                            return;
                        }
                    }
                    // Saves at once only when the overlay exists and no context menu is open.
                    if (Grid.Panel?.Overlay != null && !Grid.Panel.Overlay.ContextOpen)
                    {
                        page.SavePage();
                    }
                }
                Changed("Plan");
                Changed("PlanAwMinuten");
                Changed("PlanStunden");
            }
        }
        /// <summary>
        /// Planned time shows as zero only when neither planning key is set and no edit box is
        /// open; either key alone is enough to show the stored minutes.
        /// </summary>
        private string get__PlanStunden(bool dolog = true)
        {
            if (!this.PlanungsschluesselID.HasValue && !this.Planungsschluessel2ID.HasValue && Grid.Panel?.Overlay?.EditBoxSet != true)
            {
                if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{0:00.00}";
                else return "00:00";
            }
            if (Grid.Panel != null && !Grid.Panel._TimeMode) return $"{((this.PlanAwMinuten / 60d)):00.00}";
            else return $"{(int)Math.Round(Math.Floor(this.PlanAwMinuten / 60d)):00}:{this.PlanAwMinuten % 60:00}";
        }
        /// <summary>
        /// Parses planned-hours text with the same rules as the other two setters, so "7:45" gives
        /// 465 and unparseable text leaves the value as it was.
        /// </summary>
        private void set__PlanStunden(bool dolog = true, string value = null)
        {
            if (value != null)
            {
                if ((Grid.Panel == null || Grid.Panel._TimeMode) && value.Contains(":"))
                {
                    string[] splz = value.Split(':');
                    int hours = string.IsNullOrWhiteSpace(splz[0]) ? 0 : int.Parse(splz[0]);
                    int minutes = string.IsNullOrWhiteSpace(splz[1]) ? 0 : int.Parse(splz[1]);
                    if (hours >= 24)
                    {
                        hours = 24; minutes = 0;
                    }
                    this.PlanAwMinuten = (hours * 60) + minutes;
                }
                else if (double.TryParse(value, out double parseval))
                {
                    this.PlanAwMinuten = (int)Math.Round(Math.Round(parseval * 60));
                }
                else return;
            }
            else
            {
                this.PlanAwMinuten = 0;
            }
            // Unlike the attendance log, this line names the planning key and reports only the
            // planned minutes.
            if (dolog && !page.IsReadOnly)
            {
                if (this.PlanAwMinuten == 0)
                    Log.Info($"AW: Lösche PlanAwMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                   (this.Planungsschluessel != null ? $" Schlüssel:{this.Planungsschluessel.Symbol}({this.PlanungsschluesselID})" : " kein Schlüssel") +
                   " PlanAwMinuten:" + PlanAwMinuten);
                else
                    Log.Info($"AW: Setze PlanAwMinuten TVID," + ((Row as TeilnehmerRow) == null ? ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID : ((TeilnehmerRow)Row).TvID) + ", vom: " + Datum.ToShortDateString() +
                        (this.Planungsschluessel != null ? $" Schlüssel:{this.Planungsschluessel.Symbol}({this.PlanungsschluesselID})" : " kein Schlüssel") +
                       " PlanAwMinuten:" + PlanAwMinuten);
            }
        }
        #region AdditionalContentProperty --------------------------------------------------
        /// <summary>
        /// Builds a new list of controls on every read, in this order: the optional hours row,
        /// remarks, the add-timestamp row, the optional hearing notes, a separator and a close
        /// entry. Grid.Panel is used without a null check, so it must exist when this is read.
        /// </summary>
        public override IEnumerable<FrameworkElement> RightContextMenuItems
        {
            get
            {
                var result = new LinkedList<FrameworkElement>();
                StackPanel panel = new() { Orientation = System.Windows.Controls.Orientation.Horizontal };
                // In planning mode the hours row needs PlanungsschluesselID; the second planning
                // key alone does not show it. Outside planning mode it needs
                // AnwesenheitsschluesselID.
                if (
                    (!Grid.Panel.PlanningMode  && this.AnwesenheitsschluesselID.HasValue ) ||    //Anwesenheitsstunden eingeben über den KontextMenu
                    (Grid.Panel.PlanningMode && this.PlanungsschluesselID.HasValue)              //oder Planstunden eingeben über den Kontextmenu
                    )
                {
                    panel.Children.Add(new TextBlock() { Text = "Zeiten: ", Margin = new Thickness(6, 2, 6, 0) });
                    if (Grid.Panel.PlanningMode)
                    {
                        var txtPlanStunden = new MaskedTextBox();
                        // The two-way binding with LostFocus writes the typed text back to
                        // PlanStunden only when the box loses focus, not on each keystroke.
                        txtPlanStunden.SetBinding(MaskedTextBox.ValueProperty, new Binding("PlanStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.TwoWay });
                        txtPlanStunden.Background = AwTheme.ContextMenuPlanZeit;
                        // The mask matches the text formats with two digits on each side. Time
                        // mode is capped to 24:00 when parsed, but decimal input such as "99.99"
                        // becomes 5999 minutes.
                        txtPlanStunden.Mask = Grid.Panel._TimeMode ? "##:##" : "##.##";
                        txtPlanStunden.ToolTip = "Anwesenheitsstunden  (Planung)";
                        txtPlanStunden.VerticalContentAlignment = VerticalAlignment.Top;
                        txtPlanStunden.HorizontalContentAlignment = HorizontalAlignment.Center;
                        txtPlanStunden.VerticalAlignment = VerticalAlignment.Top;
                        txtPlanStunden.Padding = new Thickness(0);
                        txtPlanStunden.Margin = new Thickness(4, 2, 4, 2);
                        txtPlanStunden.MinHeight = 18;
                        txtPlanStunden.Height = 19;
                        txtPlanStunden.Width = 50;
                        panel.Children.Add(txtPlanStunden);
                    }
                    else
                    {
                        // Outside planning mode, attendance and absence hours are edited side by
                        // side, each with its own background from AwTheme.
                        var txtAnwesendStunden = new MaskedTextBox();
                        txtAnwesendStunden.SetBinding(MaskedTextBox.ValueProperty, new Binding("AnwesendStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.TwoWay });
                        txtAnwesendStunden.Background = AwTheme.ContextMenuAwZeit;
                        txtAnwesendStunden.Mask = Grid.Panel._TimeMode ? "##:##" : "##.##";
                        txtAnwesendStunden.ToolTip = "Anwesenheitsstunden";
                        txtAnwesendStunden.VerticalContentAlignment = VerticalAlignment.Top;
                        txtAnwesendStunden.HorizontalContentAlignment = HorizontalAlignment.Center;
                        txtAnwesendStunden.VerticalAlignment = VerticalAlignment.Top;
                        txtAnwesendStunden.Padding = new Thickness(0);
                        txtAnwesendStunden.Margin = new Thickness(4, 2, 4, 2);
                        txtAnwesendStunden.MinHeight = 18;
                        txtAnwesendStunden.Height = 19;
                        txtAnwesendStunden.Width = 50;
                        panel.Children.Add(txtAnwesendStunden);

                        var txtFehlStunden = new MaskedTextBox();
                        txtFehlStunden.SetBinding(MaskedTextBox.ValueProperty, new Binding("FehlStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.TwoWay });
                        txtFehlStunden.Background = AwTheme.ContextMenuFehlZeit;
                        txtFehlStunden.Mask = Grid.Panel._TimeMode ? "##:##" : "##.##";
                        txtFehlStunden.ToolTip = "Abwesenheitsstunden";
                        txtFehlStunden.VerticalContentAlignment = VerticalAlignment.Top;
                        txtFehlStunden.HorizontalContentAlignment = HorizontalAlignment.Center;
                        txtFehlStunden.VerticalAlignment = VerticalAlignment.Top;
                        txtFehlStunden.Padding = new Thickness(0);
                        txtFehlStunden.Margin = new Thickness(4, 2, 4, 2);
                        txtFehlStunden.Width = 50;
                        txtFehlStunden.MinHeight = 18;
                        txtFehlStunden.Height = 19;
                        panel.Children.Add(txtFehlStunden);
                    }
                    if (Grid.Panel._TimeMode)
                    {
                        // The unit label follows the same _TimeMode switch as the masks, so the
                        // label always matches the expected input format.
                        panel.Children.Add(new TextBlock() { Text = "(HH:mm)", ToolTip = "Format: Stunden:Minuten", Margin = new Thickness(6, 2, 6, 2) });
                    }
                    else
                    {
                        panel.Children.Add(new TextBlock() { Text = "Stunden", Margin = new Thickness(6, 2, 6, 2) });
                    }
                    panel.Tag = 6;
                    result.AddLast(panel);
                }

                // The panel variable is reused for the remarks block, which is added whatever keys
                // the cell has.
                panel = new() { Orientation = System.Windows.Controls.Orientation.Vertical };
                var textBemerkung = new TextEdit();
                // Like the hours boxes, remarks are written back to Bemerkungen only when the
                // editor loses focus.
                Binding b = new("Bemerkungen")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                    Source = this
                };
                textBemerkung.SetBinding(TextEdit.EditValueProperty, b);
                textBemerkung.NullText = "Notizen zur Anwesenheit";
                textBemerkung.ToolTip = "Notizen zur Anwesenheit";
                textBemerkung.AcceptsReturn = true;
                textBemerkung.AcceptsTab = true;
                textBemerkung.Width = 250;
                textBemerkung.MaxHeight = 120;
                textBemerkung.MinHeight = 80;
                textBemerkung.Margin = new Thickness(0, 2, 0, 2);
                textBemerkung.TextWrapping = TextWrapping.Wrap;
                // Spell checking follows the application setting each time the menu is built.
                textBemerkung.IsSpellCheckingEnabled = App.Settings.SpellcheckingEnabled;
                panel.Children.Add(new TextBlock() { Text = "Bemerkungen:", Margin = new Thickness(5, 0, 0, 0) });
                panel.Children.Add(textBemerkung);
                panel.Tag = 7;
                result.AddLast(panel);

                // The row carries the remarks editor as its DataContext and is focusable with a
                // transparent background, so the whole strip reacts to the mouse.
                var AddTextPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal, DataContext = textBemerkung };
                AddTextPanel.Tag = 5;
                AddTextPanel.Background = System.Windows.Media.Brushes.Transparent;
                AddTextPanel.Focusable = true;
                AddTextPanel.Margin = new Thickness(5, 0, 0, 4);
                AddTextPanel.Children.Add(new ContentControl() { ContentTemplate = this.AddTemplate, Content = this.GreenBrush });
                AddTextPanel.Children.Add(new TextBlock() { Text = "Uhrzeit und Kürzel hinzufügen", Margin = new Thickness(4, 0, 4, 0), ToolTip = "Fügt den Bemerkungen die aktuelle Uhrzeit und Ihr Kürzel hinzu." });
                // A mouse-up anywhere on this row runs weitereBemerkung.
                AddTextPanel.PreviewMouseUp += weitereBemerkung;
                result.AddLast(AddTextPanel);


                // The hearing-notes block appears when either attendance key is set; the panel,
                // editor and binding variables are reused for it.
                if (this.AnwesenheitsschluesselID.HasValue || this.Anwesenheitsschluessel2ID.HasValue)
                {
                    panel = new() { Orientation = System.Windows.Controls.Orientation.Vertical };
                    textBemerkung = new TextEdit();
                    // The hearing text binds to Anhörung with the same LostFocus write-back as the
                    // remarks.
                    b = new("Anhörung")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                        Source = this
                    };
                    textBemerkung.SetBinding(TextEdit.EditValueProperty, b);
                    textBemerkung.NullText = "Inhalte der Sachverhaltsaufklärung" + System.Environment.NewLine + "Nur bei unentschuldigtem Fehlen.";
                    textBemerkung.ToolTip = "Inhalte der Sachverhaltsaufklärung nach den Grundsätzen des §20 SGB X";
                    textBemerkung.AcceptsReturn = true;
                    textBemerkung.AcceptsTab = true;
                    textBemerkung.Width = 250;
                    textBemerkung.MaxHeight = 120;
                    textBemerkung.MinHeight = 80;
                    textBemerkung.Margin = new Thickness(0, 2, 0, 2);
                    textBemerkung.TextWrapping = TextWrapping.Wrap;
                    textBemerkung.IsSpellCheckingEnabled = App.Settings.SpellcheckingEnabled;
                    panel.Children.Add(new TextBlock() { Text = "Sachverhaltsaufklärung nach §20 SGB X:", Margin = new Thickness(5, 0, 0, 0) });
                    panel.Children.Add(textBemerkung);
                    panel.Tag = 7;
                    result.AddLast(panel);
                }

                result.AddLast(new Separator());
                // The close entry is a plain text block, so it reacts through its mouse handler
                // and not through a command.
                TextBlock close = new TextBlock() { Text = "Schließen", Tag = 3, ToolTip = null, Margin = new Thickness(4, 2, 4, 2) };
                close.MouseLeftButtonDown += ClosePopUp;
                result.AddLast(close);

                return result;
            }
        }
        /// <summary>
        /// Moves both logical and keyboard focus back to the overlay before it removes the
        /// selection. The event is marked handled, so the click goes no further up the element
        /// tree.
        /// </summary>
        private void ClosePopUp(object sender, RoutedEventArgs e)
        {

            FocusManager.SetFocusedElement(Grid.Panel.Overlay, Grid.Panel.Overlay);
            Keyboard.Focus(Grid.Panel.Overlay);
            Grid.Panel.Overlay.RemoveSelection(sender, e);
            e.Handled = true;
        }
        #endregion -----------------------------------------------------------------------
    }
}
