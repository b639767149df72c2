/*
 * Builds the editing panel for a rectangular selection of attendance cells and writes edits back
 * to every selected cell. The constructor collects the editable cells once. RightContextMenuItems
 * then creates fresh WPF controls bound to this object's string properties. Each getter merges the
 * selected cells' values into one display string. Each setter writes the edit back to the cells,
 * saves the page through the table's top-left cell and redraws the panel. Only weitereBemerkung
 * raises PropertyChanged, after it stamps the notes itself.
 */
using Raldero.Components.Editors;
using Priletra.life.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Priletra.life.Aw
{
    public class OverlayPanelMenuViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Picks the format for every hours field: HH:mm text with "##:##" masks, or decimal hours
        /// with "##.##" masks.
        /// </summary>
        private readonly bool TimeMode;
        private readonly DataTemplate AddTemplate;
        private readonly Brush Green;
        /// <summary>
        /// Picks which key pair decides whether the hours row appears. The planning keys go with
        /// PlanStunden; otherwise the attendance keys go with AnwesendStunden and FehlStunden.
        /// </summary>
        private readonly bool PlanningMode;
        private readonly DataTable Data;
        /// <summary>
        /// Editable cells of the selection, in row-then-column order. Only the constructor fills
        /// this list, and every property reads it.
        /// </summary>
        private readonly LinkedList<AwCell> Anwesenheiten = new LinkedList<AwCell>();
        /// <summary>
        /// While false, the Bemerkungen setter updates the cells without saving or redrawing.
        /// weitereBemerkung lowers it so that it can save once after its own assignments.
        /// </summary>
        private bool BemerkungSave = true;
        public OverlayPanelMenuViewModel(DataTable data, DataCell SelectionStartCell, DataCell SelectionEndCell, bool PlanningMode, bool TimeMode, DataTemplate AddTemplate, Brush Green)
        {
            this.TimeMode = TimeMode;
            this.PlanningMode = PlanningMode;
            this.Data = data;
            this.AddTemplate = AddTemplate;
            this.Green = Green;
            DataRow[] RangeRows;
            // Handles either drag direction: rows whose ID lies between the two corner IDs,
            // inclusive, are taken whichever corner is larger. Equal IDs go to the else branch and
            // select that single row.
            if (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID)
                RangeRows = data.Rows.Where(Row => Row.ID >= SelectionStartCell.Row.ID && Row.ID <= SelectionEndCell.Row.ID).ToArray();
            else
                RangeRows = data.Rows.Where(Row => Row.ID <= SelectionStartCell.Row.ID && Row.ID >= SelectionEndCell.Row.ID).ToArray();
            // Columns are bounded the same way, so the range is the full rectangle spanned by the
            // two corner cells.
            DataColumn[] RangeColumns;
            if (SelectionStartCell.Column.ID < SelectionEndCell.Column.ID)
                RangeColumns = data.Columns.Where(Column => Column.ID >= SelectionStartCell.Column.ID && Column.ID <= SelectionEndCell.Column.ID).ToArray();
            else
                RangeColumns = data.Columns.Where(Column => Column.ID <= SelectionStartCell.Column.ID && Column.ID >= SelectionEndCell.Column.ID).ToArray();
            // Cells missing from a row, cells of another type and read-only cells are skipped, so
            // the list can end up empty. The menu getter rejects that case.
            foreach (DataRow Row in RangeRows)
                foreach (DataColumn Column in RangeColumns)
                    if (Row.Cells.ContainsKey(Column) && Row.Cells[Column] is AwCell Anwesenheit && !Anwesenheit.IsReadOnly)
                        this.Anwesenheiten.AddLast(Anwesenheit);
        }
        /// <summary>
        /// Each read builds a new set of controls, so its bindings and handlers attach to fresh
        /// elements.
        /// </summary>
        public IEnumerable<FrameworkElement> RightContextMenuItems
        {
            get
            {
                // Every property below reads the first selected cell, so an empty selection is
                // refused here before any binding is created.
                if (Anwesenheiten.Count == 0)
                    throw new Exception("Wie hast du das geschaft??? Nix Ausgewählt!");

                LinkedList<FrameworkElement> MenuItems = new LinkedList<FrameworkElement>();

                Binding binding;
                TextEdit textEdit;
                MaskedTextBox maskedEdit;
                StackPanel panel;

                // At most one flag can be true, because planung is computed only in planning mode
                // and zeiten only outside it. The hours row, and for zeiten the hearing editor,
                // appear only if some selected cell carries a key of the matching pair.
                bool zeiten = false, planung = false;
                if (PlanningMode)
                    planung = Anwesenheiten.Where(Anwesenheit => Anwesenheit.PlanungsschluesselID.HasValue || Anwesenheit.Planungsschluessel2ID.HasValue).Any();
                else
                    zeiten = Anwesenheiten.Where(Anwesenheit => Anwesenheit.AnwesenheitsschluesselID.HasValue || Anwesenheit.Anwesenheitsschluessel2ID.HasValue).Any();

                panel = new StackPanel() { Orientation = Orientation.Horizontal, ToolTip = null };
                if (zeiten || planung)
                {
                    panel.Children.Add(new TextBlock() { Text = "Zeiten: ", Margin = new Thickness(6, 2, 6, 0) });
                    // Planning mode shows a single field that writes PlanStunden to every
                    // planning-keyed cell on each keystroke, because of the PropertyChanged update
                    // trigger.
                    if (PlanningMode)
                    {
                        maskedEdit = new MaskedTextBox();
                        binding = new Binding("PlanStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Mode = BindingMode.TwoWay };
                        maskedEdit.SetBinding(MaskedTextBox.ValueProperty, binding);
                        maskedEdit.Background = AwTheme.ContextMenuPlanZeit;
                        maskedEdit.Mask = this.TimeMode ? "##:##" : "##.##";
                        maskedEdit.ToolTip = "Anwesenheitsstunden (Planung)";
                        maskedEdit.VerticalContentAlignment = VerticalAlignment.Top;
                        maskedEdit.HorizontalContentAlignment = HorizontalAlignment.Center;
                        maskedEdit.VerticalAlignment = VerticalAlignment.Top;
                        maskedEdit.Padding = new Thickness(0);
                        maskedEdit.Margin = new Thickness(4, 2, 4, 2);
                        maskedEdit.MinHeight = 18;
                        maskedEdit.Height = 19;
                        maskedEdit.Width = 50;
                        panel.Children.Add(maskedEdit);
                    }
                    else
                    {
                        // Outside planning mode, two fields are shown, present hours and absent
                        // hours. Each one writes to every attendance-keyed cell on each keystroke.
                        maskedEdit = new MaskedTextBox();
                        binding = new Binding("AnwesendStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Mode = BindingMode.TwoWay };
                        maskedEdit.SetBinding(MaskedTextBox.ValueProperty, binding);
                        maskedEdit.Background = AwTheme.ContextMenuAwZeit;
                        maskedEdit.Mask = this.TimeMode ? "##:##" : "##.##";
                        maskedEdit.ToolTip = "Anwesenheitsstunden";
                        maskedEdit.VerticalContentAlignment = VerticalAlignment.Top;
                        maskedEdit.HorizontalContentAlignment = HorizontalAlignment.Center;
                        maskedEdit.VerticalAlignment = VerticalAlignment.Top;
                        maskedEdit.Padding = new Thickness(0);
                        maskedEdit.Margin = new Thickness(4, 2, 4, 2);
                        maskedEdit.MinHeight = 18;
                        maskedEdit.Height = 19;
                        maskedEdit.Width = 50;
                        panel.Children.Add(maskedEdit);

                        maskedEdit = new MaskedTextBox();
                        binding = new Binding("FehlStunden") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Mode = BindingMode.TwoWay };
                        maskedEdit.SetBinding(MaskedTextBox.ValueProperty, binding);
                        maskedEdit.Background = AwTheme.ContextMenuFehlZeit;
                        maskedEdit.Mask = this.TimeMode ? "##:##" : "##.##";
                        maskedEdit.ToolTip = "Abwesenheitsstunden";
                        maskedEdit.VerticalContentAlignment = VerticalAlignment.Top;
                        maskedEdit.HorizontalContentAlignment = HorizontalAlignment.Center;
                        maskedEdit.VerticalAlignment = VerticalAlignment.Top;
                        maskedEdit.Padding = new Thickness(0);
                        maskedEdit.Margin = new Thickness(4, 2, 4, 2);
                        maskedEdit.Width = 50;
                        maskedEdit.MinHeight = 18;
                        maskedEdit.Height = 19;
                        panel.Children.Add(maskedEdit);
                    }

                    // The trailing label names the unit that matches the mask chosen above.
                    if (this.TimeMode)
                        panel.Children.Add(new TextBlock() { Text = "(HH:mm)", ToolTip = "Format: Stunden:Minuten", Margin = new Thickness(6, 2, 6, 2) });
                    else
                        panel.Children.Add(new TextBlock() { Text = "Stunden", Margin = new Thickness(6, 2, 6, 2) });

                    panel.Tag = 6;
                    MenuItems.AddLast(panel);
                }


                // The notes block is added in every mode, whether or not any cell is keyed.
                panel = new StackPanel() { Orientation = Orientation.Vertical, ToolTip = null };

                textEdit = new TextEdit();
                binding = new Binding("Bemerkungen") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Source = this };
                textEdit.SetBinding(TextEdit.EditValueProperty, binding);
                textEdit.NullText = "Notizen zur Anwesenheit";
                textEdit.ToolTip = textEdit.NullText;
                textEdit.AcceptsReturn = true;
                textEdit.AcceptsTab = true;
                textEdit.Width = 250;
                textEdit.MaxHeight = 120;
                textEdit.MinHeight = 80;
                textEdit.Margin = new Thickness(0, 2, 0, 2);
                textEdit.TextWrapping = TextWrapping.Wrap;

                panel.Children.Add(new TextBlock() { Text = "Bemerkungen:", Margin = new Thickness(5, 0, 0, 0) });
                panel.Children.Add(textEdit);

                panel.Tag = 7;
                MenuItems.AddLast(panel);

                // DataContext holds the notes editor created above. weitereBemerkung reads it back
                // from the sender to refocus it, so it must be set before textEdit is reused for
                // the hearing editor.
                StackPanel SachverhaltP = new StackPanel()
                {
                    Orientation = Orientation.Horizontal,
                    DataContext = textEdit,
                    Tag = 5,
                    Background = Brushes.Transparent,
                    Focusable = true,
                    Margin = new Thickness(5, 0, 0, 4)
                };
                SachverhaltP.Children.Add(new ContentControl() { ContentTemplate = AddTemplate, Content = Green });
                SachverhaltP.Children.Add(new TextBlock() { Text = "Uhrzeit und Kürzel hinzufügen", Margin = new Thickness(4, 0, 4, 0), ToolTip = "Fügt den Bemerkungen die aktuelle Uhrzeit und Ihr Kürzel hinzu." });

                // The stamp is added on mouse-up over the whole row, icon and text alike.
                SachverhaltP.PreviewMouseUp += weitereBemerkung;
                MenuItems.AddLast(SachverhaltP);

                // The hearing field binds Anhörung, which touches only cells with an attendance
                // key, the same condition that set zeiten.
                if (zeiten)
                {
                    panel = new StackPanel() { Orientation = Orientation.Vertical, ToolTip = null };
                    textEdit = new TextEdit();
                    binding = new Binding("Anhörung") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Source = this };
                    textEdit.SetBinding(TextEdit.EditValueProperty, binding);
                    textEdit.NullText = "Inhalte der Sachverhaltsaufklärung" + Environment.NewLine + "Nur bei unentschuldigtem Fehlen.";
                    textEdit.ToolTip = "Inhalte der Sachverhaltsaufklärung nach den Grundsätzen des §20 SGB X";
                    textEdit.AcceptsReturn = true;
                    textEdit.AcceptsTab = true;
                    textEdit.Width = 250;
                    textEdit.MaxHeight = 120;
                    textEdit.MinHeight = 80;
                    textEdit.Margin = new Thickness(0, 2, 0, 2);
                    textEdit.TextWrapping = TextWrapping.Wrap;

                    panel.Children.Add(new TextBlock() { Text = "Sachverhaltsaufklärung nach §20 SGB X:", Margin = new Thickness(5, 0, 0, 0) });
                    panel.Children.Add(textEdit);

                    panel.Tag = 7;
                    MenuItems.AddLast(panel);
                }

                MenuItems.AddLast(new Separator());
                TextBlock ClosePopUp = new TextBlock() { Text = "Schließen", Tag = 3, ToolTip = null, Margin = new Thickness(4, 2, 4, 2) };
                // Clicking the close entry hands focus back to the overlay and clears the
                // selection.
                ClosePopUp.MouseLeftButtonDown += this.ClosePopUp;
                MenuItems.AddLast(ClosePopUp);
                return MenuItems;
            }
        }

        public string FehlStunden
        {
            get
            {
                // First() needs at least one selected cell with an attendance key; the menu adds
                // this field only after zeiten has found one. Cells without such a key are ignored
                // here and in the setter.
                int minutes = Anwesenheiten.Where(a => a.AnwesenheitsschluesselID.HasValue || a.Anwesenheitsschluessel2ID.HasValue).First().FehlMinuten;
                // If the keyed cells disagree, zero is shown instead of any one cell's hours. For
                // example, 60 and 90 minutes display "00:00" in time mode.
                foreach (AwCell cell in Anwesenheiten)
                    if (cell.AnwesenheitsschluesselID.HasValue || cell.Anwesenheitsschluessel2ID.HasValue)
                        if (minutes != cell.FehlMinuten)
                            return TimeMode ? "00:00" : string.Format("{0:00.00}", 0);
                // Decimal hours follow the current culture: 450 minutes are 7.5 and show as
                // "07.50" or "07,50".
                if (!TimeMode)
                    return string.Format("{0:00.00}", minutes / 60.0);
                // Time mode splits whole hours from the remaining minutes: 450 becomes "07:30" and
                // 1440 becomes "24:00".
                return $"{(int)Math.Round(Math.Floor(minutes / 60.0)):00}:{minutes % 60:00}";
            }
            set
            {
                // Comparing with the current merged text skips every write, save and redraw when
                // nothing changed.
                if (value != FehlStunden)
                {
                    // Every keyed cell receives the same minutes. After the loop, the page is
                    // saved once through the table's top-left cell, which the cast requires to be
                    // an AwCell, and the panel is redrawn.
                    foreach (AwCell cell in Anwesenheiten)
                        if (cell.AnwesenheitsschluesselID.HasValue || cell.Anwesenheitsschluessel2ID.HasValue)
                        {
                            if (value != null)
                            {
                                // In time mode the text is split at the colon, and a blank half
                                // counts as zero, so "07:" gives 420 minutes. Minutes are not
                                // capped ("07:90" gives 510), but 24 or more hours clamp to
                                // exactly 1440, e.g. "25:10".
                                if (TimeMode && value.Contains(":"))
                                {
                                    string[] parts = value.Split(':');
                                    int hours = string.IsNullOrWhiteSpace(parts[0]) ? 0 : int.Parse(parts[0]);
                                    int minutes = string.IsNullOrWhiteSpace(parts[1]) ? 0 : int.Parse(parts[1]);
                                    if (hours >= 24)
                                    {
                                        hours = 24;
                                        minutes = 0;
                                    }
                                    cell.FehlMinuten = hours * 60 + minutes;
                                    continue;
                                }
                                else if (double.TryParse(value, out double hour))
                                {
                                    // Otherwise the text is read as decimal hours in the current
                                    // culture and rounded to whole minutes, so "1.5" gives 90.
                                    cell.FehlMinuten = (int)Math.Round(Math.Round(hour * 60));
                                    continue;
                                }
                                // Text that parses neither way ends the setter at once. Cells
                                // already written in this loop keep their new value, and no save
                                // or redraw happens.
                                return;
                            }
                            // A null value resets the keyed cell to zero minutes.
                            cell.FehlMinuten = 0;
                        }

                    ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                    Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display); ;
                }
            }
        }
        /// <summary>
        /// Uses the same merge, format and parse rules as FehlStunden, applied to AwMinuten.
        /// Present and absent minutes are stored separately and never checked against each other.
        /// </summary>
        public string AnwesendStunden
        {
            get
            {
                int minutes = Anwesenheiten.Where(a => a.AnwesenheitsschluesselID.HasValue || a.Anwesenheitsschluessel2ID.HasValue).First().AwMinuten;
                foreach (AwCell cell in Anwesenheiten)
                    if (cell.AnwesenheitsschluesselID.HasValue || cell.Anwesenheitsschluessel2ID.HasValue)
                        if (minutes != cell.AwMinuten)
                            return TimeMode ? "00:00" : string.Format("{0:00.00}", 0);
                if (!TimeMode)
                    return string.Format("{0:00.00}", minutes / 60.0);
                return $"{(int)Math.Round(Math.Floor(minutes / 60.0)):00}:{minutes % 60:00}";
            }
            set
            {
                // A changed value is written to each attendance-keyed cell, clamped and rounded
                // exactly as in FehlStunden.
                if (value != AnwesendStunden)
                {
                    foreach (AwCell cell in Anwesenheiten)
                        if (cell.AnwesenheitsschluesselID.HasValue || cell.Anwesenheitsschluessel2ID.HasValue)
                        {
                            if (value != null)
                            {
                                if (TimeMode && value.Contains(":"))
                                {
                                    string[] parts = value.Split(':');
                                    int hours = string.IsNullOrWhiteSpace(parts[0]) ? 0 : int.Parse(parts[0]);
                                    int minutes = string.IsNullOrWhiteSpace(parts[1]) ? 0 : int.Parse(parts[1]);
                                    if (hours >= 24)
                                    {
                                        hours = 24;
                                        minutes = 0;
                                    }
                                    cell.AwMinuten = hours * 60 + minutes;
                                    continue;
                                }
                                else if (double.TryParse(value, out double hour))
                                {
                                    cell.AwMinuten = (int)Math.Round(Math.Round(hour * 60));
                                    continue;
                                }
                                return;
                            }
                            cell.AwMinuten = 0;
                        }

                    ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                    Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display); ;
                }
            }
        }
        /// <summary>
        /// Uses the same merge, format and parse rules as FehlStunden, applied to PlanAwMinuten.
        /// </summary>
        public string PlanStunden
        {
            get
            {
                // Cells are chosen by either planning key ID, matching when the menu shows this
                // field.
                int minutes = Anwesenheiten.Where(a => a.PlanungsschluesselID.HasValue || a.Planungsschluessel2ID.HasValue).First().PlanAwMinuten;
                foreach (AwCell cell in Anwesenheiten)
                    if (cell.PlanungsschluesselID.HasValue || cell.Planungsschluessel2ID.HasValue)
                        if (minutes != cell.PlanAwMinuten)
                            return TimeMode ? "00:00" : string.Format("{0:00.00}", 0);
                if (!TimeMode)
                    return string.Format("{0:00.00}", minutes / 60.0);
                return $"{(int)Math.Round(Math.Floor(minutes / 60.0)):00}:{minutes % 60:00}";
            }
            set
            {
                if (value != PlanStunden)
                {
                    foreach (AwCell cell in Anwesenheiten)
                        if (cell.PlanungsschluesselID.HasValue || cell.Planungsschluessel2ID.HasValue)
                        {
                            if (value != null)
                            {
                                if (TimeMode && value.Contains(":"))
                                {
                                    string[] parts = value.Split(':');
                                    int hours = string.IsNullOrWhiteSpace(parts[0]) ? 0 : int.Parse(parts[0]);
                                    int minutes = string.IsNullOrWhiteSpace(parts[1]) ? 0 : int.Parse(parts[1]);
                                    // The same 24-hour clamp applies: "30:15" stores 1440 planned
                                    // minutes.
                                    if (hours >= 24)
                                    {
                                        hours = 24;
                                        minutes = 0;
                                    }
                                    cell.PlanAwMinuten = hours * 60 + minutes;
                                    continue;
                                }
                                else if (double.TryParse(value, out double hour))
                                {
                                    cell.PlanAwMinuten = (int)Math.Round(Math.Round(hour * 60));
                                    continue;
                                }
                                return;
                            }
                            cell.PlanAwMinuten = 0;
                        }

                    ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                    Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display); ;
                }
            }
        }

        public string Bemerkungen
        {
            get
            {

                // The merged note is the longest ending shared by every selected cell, so each
                // cell keeps its own beginning and edits go to the common ending.
                // ElementAtOrDefault(0) relies on the non-empty selection the menu getter
                // enforces.
                string bemerkung = Anwesenheiten.ElementAtOrDefault(0).Bemerkungen;
                if (string.IsNullOrWhiteSpace(bemerkung))
                    return null;
                foreach (AwCell cell in Anwesenheiten)
                {
                    string cellBemerkung = cell.Bemerkungen;
                    // A blank note in any cell makes the merged value null.
                    if (string.IsNullOrWhiteSpace(cellBemerkung))
                        return null;
                    if (bemerkung.EndsWith(cellBemerkung))
                    {
                        bemerkung = cellBemerkung;
                    }
                    else if (!cellBemerkung.EndsWith(bemerkung))
                    {
                        // Walks both strings backwards from the end until the characters differ,
                        // and keeps the part after the mismatch. For "Anna: ok" and "Bob: ok" the
                        // walk stops at 'b' against 'a', leaving ": ok"; with no shared ending the
                        // result is the empty string.
                        int x = cellBemerkung.Length;
                        int y = bemerkung.Length;
                        do
                        {
                            x--;
                            y--;
                        } while ((x >= 0) && (y >= 0) && (cellBemerkung[x] == bemerkung[y]));
                        bemerkung = cellBemerkung.Substring(x + 1);
                    }
                }
                return bemerkung;
            }
            set
            {
                // The edit replaces the shared ending in each cell: "Anna: ok" and "Bob: ok" with
                // ": ok" changed to ": late" become "Anna: late" and "Bob: late".
                string oldvalue = Bemerkungen;
                // Proceeds unless both values are non-null and equal.
                if (oldvalue == null || value == null || value != oldvalue)
                {
                    foreach (AwCell cell in Anwesenheiten)
                    {
                        cell.BemerkungSave = false;
                        // A cell without notes receives the whole value. If there was no shared
                        // ending (null or empty), the value is appended to each cell's own text; a
                        // null value then leaves those cells unchanged.
                        if (cell.Bemerkungen == null)
                            cell.Bemerkungen = value;
                        else if (!string.IsNullOrEmpty(oldvalue))
                            if (value != null)
                                cell.Bemerkungen = cell.Bemerkungen.Substring(0, cell.Bemerkungen.Length - oldvalue.Length) + value;
                            else
                                cell.Bemerkungen = cell.Bemerkungen.Substring(0, cell.Bemerkungen.Length - oldvalue.Length);
                        else if (value != null)
                            cell.Bemerkungen += value;
                        cell.BemerkungSave = true;
                    }
                    // Skipped while weitereBemerkung runs, which saves and redraws once after all
                    // its assignments.
                    if (BemerkungSave)
                    {
                        ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                        Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display); ;
                    }
                }
            }
        }

        public string Anhörung
        {
            get
            {
                // Works like Bemerkungen, but only cells with an attendance key take part. If no
                // such cell exists, or any of them has a blank note, the merged value is null.
                AwCell firstAnwesenheit = Anwesenheiten.Where(a => a.AnwesenheitsschluesselID.HasValue || a.Anwesenheitsschluessel2ID.HasValue).FirstOrDefault();
                if (firstAnwesenheit == null || string.IsNullOrWhiteSpace(firstAnwesenheit.Anhörung))
                    return null;
                string anhoerung = firstAnwesenheit.Anhörung;
                foreach (AwCell cell in Anwesenheiten)
                {
                    if (!cell.AnwesenheitsschluesselID.HasValue && !cell.Anwesenheitsschluessel2ID.HasValue)
                        continue;
                    string cellAnhörung = cell.Anhörung;
                    if (string.IsNullOrWhiteSpace(cellAnhörung))
                        return null;
                    if (anhoerung.EndsWith(cellAnhörung))
                    {
                        anhoerung = cellAnhörung;
                    }
                    else if (!cellAnhörung.EndsWith(anhoerung))
                    {
                        int x = cellAnhörung.Length;
                        int y = anhoerung.Length;
                        do
                        {
                            x--;
                            y--;
                        } while ((x >= 0) && (y >= 0) && (cellAnhörung[x] == anhoerung[y]));
                        anhoerung = cellAnhörung.Substring(x + 1);
                    }
                }
                return anhoerung;
            }
            set
            {
                string oldvalue = Anhörung;
                // The same replace-the-shared-ending rule as Bemerkungen applies. Cells without an
                // attendance key are left untouched, and the save and redraw follow every accepted
                // change, with no flag to defer them.
                if (oldvalue == null || value == null || value != oldvalue)
                {
                    foreach (AwCell cell in Anwesenheiten)
                    {
                        if (!cell.AnwesenheitsschluesselID.HasValue && !cell.Anwesenheitsschluessel2ID.HasValue)
                            continue;
                        cell.AnhörungSave = false;
                        if (cell.Anhörung == null)
                            cell.Anhörung = value;
                        else if (!string.IsNullOrEmpty(oldvalue))
                            if (value != null)
                                cell.Anhörung = cell.Anhörung.Substring(0, cell.Anhörung.Length - oldvalue.Length) + value;
                            else
                                cell.Anhörung = cell.Anhörung.Substring(0, cell.Anhörung.Length - oldvalue.Length);
                        else if (value != null)
                            cell.Anhörung += value;
                        cell.AnhörungSave = true;
                    }
                    ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                    Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display); ;
                }
            }
        }

        /// <summary>
        /// Moves logical and keyboard focus back to the overlay before removing the selection, so
        /// no control inside the menu keeps focus. Handled stops the click from bubbling further.
        /// </summary>
        private void ClosePopUp(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(Data.Panel.Overlay, Data.Panel.Overlay);
            System.Windows.Input.Keyboard.Focus(Data.Panel.Overlay);
            Data.Panel.Overlay.RemoveSelection(sender, e);
            e.Handled = true;
        }

        /// <summary>
        /// Appends a line with the current date and time and the acronym of MainModule.ActUser to
        /// the shared notes, then places the caret after it.
        /// </summary>
        public void weitereBemerkung(object sender, RoutedEventArgs e)
        {
            {
                ((FrameworkElement)sender).Focus();
                // With the flag lowered, each assignment below updates the cells without saving.
                // The save and redraw happen once after the flag is raised again.
                BemerkungSave = false;
                // The stamp always starts after a blank line. Empty notes take the stamp alone;
                // notes ending in two newlines take it directly; one trailing newline gets one
                // more; otherwise two are added. When the cells share no ending, the merged text
                // is empty and the stamp is appended to each cell's own note.
                if (string.IsNullOrWhiteSpace(Bemerkungen))
                    Bemerkungen = $"{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
                else if (Bemerkungen.EndsWith(Environment.NewLine))
                {
                    if (Bemerkungen.EndsWith(Environment.NewLine + Environment.NewLine))
                        Bemerkungen = $"{Bemerkungen}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
                    else
                        Bemerkungen = $"{Bemerkungen}{Environment.NewLine}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
                }
                else
                    Bemerkungen = $"{Bemerkungen}{Environment.NewLine}{Environment.NewLine}{DateTime.Now} {MainModule.ActUser.Acronym}{Environment.NewLine}";
                BemerkungSave = true;
                ((AwCell)Data.Rows.First().Cells[Data.Columns.First()]).page.SavePage(false);
                Data.Panel.Redraw(AnwesenheitsPanel.UpdateForm.Display);
                // The setters never raise PropertyChanged, so the bound editor sees the stamped
                // text only through this notification. Focus then returns to the notes editor held
                // in the sender's DataContext, with the caret at the end of the text.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Bemerkungen)));
                ((TextEdit)((FrameworkElement)sender).DataContext).Focus();
                ((TextEdit)((FrameworkElement)sender).DataContext).SelectionStart = Bemerkungen == null ? 0 : Bemerkungen.Length;
                // Marking the event handled keeps the mouse-up from reaching other handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raised only by weitereBemerkung, for Bemerkungen.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
