using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.Editors;

using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Priletra.Navigator;
using TextBlock = System.Windows.Controls.TextBlock;

namespace Priletra.life.Aw
{
  /// <summary>
  /// The panel expects its ToolTip property to hold a ToolTip instance, since every access casts it
  /// to that type. It also expects the resources KeyItem, SubMenuItem, IconItem, TimeEditTemplate,
  /// PART_PopupStyle and button-add-small to be reachable through FindResource from its place in
  /// the element tree; a missing one throws when it is first looked up.
  /// </summary>
  public class OverlayPanel : Canvas
  {
    /// <summary>
    /// Changing AnwesenheitsPanel moves the PanelPropertyChanged subscription from the old panel's
    /// Render event to the new one. Almost every member reads Data, PosX, PosY, ActualWidth and
    /// ActualHeight from this panel, so most handlers assume it has been set.
    /// </summary>
    public static readonly DependencyProperty AnwesenheitsPanelProperty =
        DependencyProperty.Register(nameof(AnwesenheitsPanel), typeof(AnwesenheitsPanel), typeof(OverlayPanel), new PropertyMetadata(null, PanelChanged));

    /// <summary>
    /// Keys supplies the menu entries in OpenContext and the per-row key lookup in
    /// AnwesenheitChanged. Wherever the code filters by AuftragID it casts each entry to
    /// AnwesenheitsschluesselMassnahmen, so on those paths every entry has to be of that type.
    /// </summary>
    public static readonly DependencyProperty KeysProperty =
        DependencyProperty.Register(nameof(Keys), typeof(IEnumerable<Anwesenheitsschluessel>), typeof(OverlayPanel), new FrameworkPropertyMetadata(null));

    /// <summary>
    /// When true, the menu lists only keys with IstPlanung, every label gets a planning suffix, and
    /// a chosen key is written to the Planungsschluessel fields instead of the
    /// Anwesenheitsschluessel fields. PModeChanged re-checks the keyboard right for the new mode on
    /// every change.
    /// </summary>
    public static readonly DependencyProperty PlanningModeProperty =
        DependencyProperty.Register(nameof(PlanningMode), typeof(bool), typeof(OverlayPanel), new FrameworkPropertyMetadata(false, PModeChanged));

    /// <summary>
    /// Page is the object of the rights checks against RightManager and the target of SavePage
    /// after editing. OpenContext skips its rights checks when Page is null, while PopupClosed,
    /// RemoveSet and the Enter handler pass or call it without a null check.
    /// </summary>
    public static readonly DependencyProperty PageProperty =
        DependencyProperty.Register(nameof(Page), typeof(BasePage), typeof(OverlayPanel), new PropertyMetadata(null));

    #region ContextAccessRights
    /// <summary>
    /// These routed commands are only handed to RightManager.AllowCommand as identities for the
    /// rights checks; nothing in this class executes them. The right-context command guards the
    /// right-hand item list, the two context commands guard the key menu in the two modes, and the
    /// two keyboard commands guard the inline edit box.
    /// </summary>
    public static RoutedCommand FakeRightContextCommand = new("Right_CONTEXT", typeof(AnwesenheitsGrid));
    public static RoutedCommand FakeAnwesenheitsContextCommand = new("Anwesenheit_CONTEXT", typeof(AnwesenheitsGrid));
    public static RoutedCommand FakePlanungsContextCommand = new("Planung_CONTEXT", typeof(AnwesenheitsGrid));
    public static RoutedCommand FakeAWKeyboardCommand = new("Anwesenheit_KEYBOARD", typeof(AnwesenheitsGrid));
    public static RoutedCommand FakePLKeyboardCommand = new("Planung_KEYBOARD", typeof(AnwesenheitsGrid));
    #endregion

    /// <summary>
    /// Selecting decides how MouseCalc clamps the pointer, which part of SelectionRect a drag
    /// extends, and which axes the scroll tick moves; None means no drag is in progress.
    /// </summary>
    private enum SelectingMode
    {
      None,
      Cells,
      Rows,
      Columns,
    }

    /// <summary>
    /// ClearAw and ClearPl are set as DataContext of the delete entry so AnwesenheitChanged can
    /// tell it apart from key entries. The int values of ClearAw and ClearFull are also used as
    /// Icon values that IconTemplate picks up.
    /// </summary>
    private enum Actions
    {
      ClearAw,
      ClearPl,
      ClearFull
    }

    /// <summary>
    /// The three control templates are loaded once in OverlayPanelLoaded and reused for every menu
    /// OpenContext builds.
    /// </summary>
    private ControlTemplate MenuTemplate;

    private ControlTemplate SubMenuTemplate;

    private ControlTemplate IconTemplate;

    /// <summary>
    /// Backing field of OverlayRectangle, the hover highlight in content coordinates; OnRender
    /// subtracts PosX and PosY to place it on screen.
    /// </summary>
    private Rect _OverlayRectangle;

    /// <summary>
    /// Cell under the pointer from the last MouseCalc. It is reset to null before each hit test, so
    /// it stays null over headers, row labels, gaps and positions outside the grid.
    /// </summary>
    private DataCell ActualCell;

    /// <summary>
    /// Viewport rectangle of ActualCell. It is written only when a cell is hit, so after the
    /// pointer moves onto a header it still holds the last cell; the Enter handler and
    /// PreviewMouseDown add PosX and PosY to turn it into content coordinates.
    /// </summary>
    private Rect ActualCellRect;

    private DataRow ActualRow;

    private DataColumn ActualColumn;

    /// <summary>
    /// Anchor rectangle of a drag in content coordinates, built from LastCellRect, the cell the
    /// pointer has just left, plus the scroll offsets.
    /// </summary>
    private Rect SelectionStartRect;

    /// <summary>
    /// Current selection in content coordinates. A zero Width means there is no selection, and many
    /// branches test that instead of a separate flag.
    /// </summary>
    private Rect SelectionRect;

    /// <summary>
    /// SelectionStartCell and SelectionEndCell are the two corner cells of the selection. Code that
    /// turns them into row and column ranges compares their Row.ID and Column.ID, so the corners
    /// may come in either order.
    /// </summary>
    private DataCell SelectionStartCell;

    private DataCell SelectionEndCell;

    private SelectingMode Selecting;

    /// <summary>
    /// Requested popup state. The ContextOpen getter also reports true while the popup itself is
    /// still open, which covers the time before UpdateContextMenuOpen has brought the two into
    /// line.
    /// </summary>
    private bool _ContextOpen;

    /// <summary>
    /// Target of a single-cell menu, null when the menu acts on a range. AnwesenheitChanged also
    /// reuses it as the current cell while it applies a key across a range.
    /// </summary>
    private AwCell OpenCell;

    private DataTemplate AddTemplate;

    private Brush GreenBrush;

    /// <summary>
    /// Created with the first menu and reused afterwards; it is added to Children, so it sits in
    /// this panel's tree and can find its resources.
    /// </summary>
    private Popup ContextPopup;

    /// <summary>
    /// Set when a click closes the popup, so that the mouse-up of that same click is swallowed by
    /// OpenContext instead of opening a new menu.
    /// </summary>
    private bool ContextClosed;

    /// <summary>
    /// Cleared when the pointer leaves the grid or the panel; OnRender draws the hover highlight
    /// only while it is set.
    /// </summary>
    private bool OverlayOn;

    /// <summary>
    /// Viewport rectangle of the cell, header or label last hovered. It becomes the drag anchor
    /// when a drag starts and decides where the tooltip is placed.
    /// </summary>
    private Rect LastCellRect;

    private DispatcherTimer _scrollTimer;

    /// <summary>
    /// Last pointer position seen by the scroll tick, used to discard readings that jump too far
    /// between ticks; null means no tick has run in the current drag.
    /// </summary>
    private Point? LastMousePosition;

    private DataCell EditCell;

    /// <summary>
    /// EditPos is where the edit box belongs in content coordinates; EditLastPos is the last
    /// viewport position applied to the canvas, so OnRender only moves the box when the
    /// scroll-adjusted position really changed.
    /// </summary>
    private Point EditLastPos;

    private Point EditPos;

    private bool _EditBoxSet;

    /// <summary>
    /// When true at RemoveSet, the page is saved before the edit box is taken away, and RemoveSet
    /// then resets it to false.
    /// </summary>
    public bool EditBoxChange = false;

    /// <summary>
    /// Size of the cell being edited. Keyboard navigation uses these as the step from one cell to
    /// the next, and ScrollIntoView uses them to keep the whole box visible.
    /// </summary>
    private double EditBoxWidth;

    private double EditBoxHeight;

    private ContentControl EditBox;

    /// <summary>
    /// State changes call Render.Start rather than InvalidateVisual directly, so a burst of mouse
    /// moves or key presses ends in delayed redraws at Normal priority instead of one per event.
    /// </summary>
    internal Raldero.Components.Threading.DelayedSubProcess Render;

    public OverlayPanel()
    {
      OverlayOn = true;
      // Assigned through the ScrollTimer property so that its setter attaches the Tick handler.
      ScrollTimer = new DispatcherTimer {
        Interval = TimeSpan.FromMilliseconds(50)
      };
      Render = new Raldero.Components.Threading.DelayedSubProcess(
          Raldero.Infrastructure.Threading.ProcessExecutionMode.Delayed,
          InvalidateVisual,
          15,
          40,
          Priorität: DispatcherPriority.Normal);
      // All input is handled on this canvas: mouse-up opens or closes the menu, mouse-move runs
      // the hit test, leaving hides the highlight, the wheel scrolls vertically, and the key
      // handlers drive the edit box.
      Loaded += (_, _) => { OverlayPanelLoaded(); };
      PreviewMouseUp += OpenContext;
      PreviewMouseMove += MouseCalc;
      MouseLeave += (_, _) => { MouseOff(); };
      MouseWheel += Scroll;
      KeyDown += OverlayPanel_KeyDown;
      PreviewKeyDown += OverlayPanel_PreviewKeyDown;
      PreviewMouseDown += OverlayPanel_PreviewMouseDown;
      Unloaded += OverlayPanel_Unloaded;
    }

    /// <summary>
    /// Sets the tooltip to sit relative to this panel without a shadow and to scale with the zoom,
    /// then loads the menu templates and creates the edit box.
    /// </summary>
    public void OverlayPanelLoaded()
    {
      // Loaded can fire again after the control is re-attached; because EditBox is created at the
      // end of this method, its presence shows the setup has already run.
      if (EditBox != null) { return; }
      ((ToolTip)ToolTip).PlacementTarget = this;
      ((ToolTip)ToolTip).HasDropShadow = false;
      ((ToolTip)ToolTip).Placement = PlacementMode.RelativePoint;
      var scaleTransform = new ScaleTransform();
      // One ZoomValue binding feeds both scale axes, so the tooltip scales evenly with the grid
      // zoom.
      var binding = new Binding("ZoomValue");
      BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, binding);
      BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, binding);
      ((ToolTip)ToolTip).LayoutTransform = scaleTransform;
      MenuTemplate = (ControlTemplate)FindResource("KeyItem");
      SubMenuTemplate = (ControlTemplate)FindResource("SubMenuItem");
      IconTemplate = (ControlTemplate)FindResource("IconItem");
      // The edit box is created once and reused for every edit; its TimeEditTemplate must contain
      // an element named PART_MTB, which OnRender gives keyboard focus.
      EditBox = new ContentControl {
        ContentTemplate = (DataTemplate)FindResource("TimeEditTemplate")
      };
      EditBox?.Focus();
    }



    public AnwesenheitsPanel AnwesenheitsPanel
    {
      get => (AnwesenheitsPanel)GetValue(AnwesenheitsPanelProperty);
      set => SetValue(AnwesenheitsPanelProperty, value);
    }

    public IEnumerable<Anwesenheitsschluessel> Keys
    {
      get => (IEnumerable<Anwesenheitsschluessel>)GetValue(KeysProperty);
      set => SetValue(KeysProperty, value);
    }

    private static void PanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (e.OldValue != null)
      {
        ((AnwesenheitsPanel)e.OldValue).Render -= ((OverlayPanel)d).PanelPropertyChanged;
      }
      if (e.NewValue != null)
      {
        ((AnwesenheitsPanel)e.NewValue).Render += ((OverlayPanel)d).PanelPropertyChanged;
      }
    }

    private void PanelPropertyChanged(object sender, EventArgs e)
    {
    }

    public bool PlanningMode
    {
      get => (bool)GetValue(PlanningModeProperty);
      set => SetValue(PlanningModeProperty, value);
    }

    /// <summary>
    /// On every mode switch the edit box is closed if there is no Page or the keyboard right for
    /// the new mode is denied, and the panel takes keyboard focus so that Enter and Escape reach
    /// its handlers.
    /// </summary>
    private static void PModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d != null)
      {
        var panel = (OverlayPanel)d;
        if (panel.Page == null || !Navigator.Navigator.PageManager.RightManager.AllowCommand(panel.Page, (bool)e.NewValue
            ? FakePLKeyboardCommand
            : FakeAWKeyboardCommand))
        {
          panel.RemoveSet();
        }
        if (!panel.IsKeyboardFocusWithin)
        {
          Keyboard.Focus(panel);
        }
      }
    }

    /// <summary>
    /// The setter queues a redraw only when the value differs, so repeated moves inside the same
    /// cell cost no rendering.
    /// </summary>
    private Rect OverlayRectangle
    {
      get => _OverlayRectangle;
      set
      {
        if (!value.Equals(_OverlayRectangle))
        {
          _OverlayRectangle = value;
          Render.Start();
        }
      }
    }

    /// <summary>
    /// Opening clears the tooltip's data so it hides. When a popup exists, keyboard focus moves to
    /// AnwesenheitsPanel first and then the popup is shown or hidden; before the first menu only
    /// the flag changes.
    /// </summary>
    public bool ContextOpen
    {
      get => _ContextOpen || ContextPopup != null && ContextPopup.IsOpen;
      set
      {
        _ContextOpen = value;
        if (value)
        {
          ((ToolTip)ToolTip).DataContext = null;
        }
        if (ContextPopup != null)
        {
          Keyboard.Focus(AnwesenheitsPanel);
          ContextPopup.IsOpen = value;
        }
      }
    }

    public BasePage Page
    {
      get => (BasePage)GetValue(PageProperty);
      set => SetValue(PageProperty, value);
    }

    /// <summary>
    /// After a zoom every cached pixel rectangle is stale, so the edit box, any drag, the scroll
    /// timer, the popup and the selection are all discarded and a redraw is queued.
    /// </summary>
    public void ZoomChanged()
    {
      RemoveSet();
      Selecting = SelectingMode.None;
      ScrollTimer.Stop();
      LastMousePosition = null;
      ContextOpen = false;
      SelectionRect = new Rect(0, 0, 0, 0);
      Render.Start();
      Keyboard.Focus(this);
    }


    /// <summary>
    /// Runs on every mouse-up. It first ends a drag or closes an open menu; otherwise it decides
    /// the target, either one AwCell in OpenCell or the range between SelectionStartCell and
    /// SelectionEndCell, builds the key list for the left side and the target's own items for the
    /// right side, and opens the popup in a mode taken from the released button. Each path that
    /// does not return early marks the event handled.
    /// </summary>
    private void OpenContext(object sender, MouseButtonEventArgs e)
    {
      // The mouse-up belonging to the click that closed the popup is consumed here, once.
      if (ContextClosed)
      {
        ContextClosed = false;
        e.Handled = true;
        return;
      }
      else if (EditBoxSet || ActualCell != null && (ActualCell.Grid.IsReadOnly || (SelectionRect.Width == 0 || SelectionStartCell == SelectionEndCell) && (!(ActualCell is AwCell) || ((AwCell)ActualCell).IsReadOnly)))
      {
        // Ignored while the edit box is open, when the grid is read-only, or when there is no real
        // range and the hovered cell is not a writable AwCell.
        e.Handled = true;
        return;
      }

      // The mouse-up that ends a drag only finalises the selection with one more hit test; the
      // menu opens on the next click.
      if (Selecting != SelectingMode.None)
      {
        MouseCalc(null, null);
        Selecting = SelectingMode.None;
        ScrollTimer.Stop();
        LastMousePosition = null;
      }
      else if (ContextOpen)
      {
        // While the popup is open and the click did not land directly on this panel, it belongs to
        // the popup and is left alone.
        if (ContextPopup.IsOpen && !IsMouseDirectlyOver)
        {
          return;
        }

        // A click on the panel while the menu is open closes it and drops the selection.
        ContextOpen = false;
        SelectionRect = new Rect(0, 0, 0, 0);
        Render.Start();

        MouseCalc(null, null);
      }
      else
      {
        OpenCell = null;

        var position = e.GetPosition(this);

        // Tests whether the click lies inside the current selection; SelectionRect is in content
        // coordinates, so the scroll offsets are subtracted before comparing it with the viewport
        // position.
        if (position.X > SelectionRect.Left - AnwesenheitsPanel.PosX && position.X < SelectionRect.Right - AnwesenheitsPanel.PosX
            && position.Y > SelectionRect.Top - AnwesenheitsPanel.PosY && position.Y < SelectionRect.Bottom - AnwesenheitsPanel.PosY)
        {
          if (ActualCell == null)
          {
            e.Handled = true;
            return;
          }

          // A range opens the menu only if at least one of its cells is a writable AwCell; both
          // loops stop at the first one found.
          if (SelectionRect.Width > 0 && SelectionStartCell != null && SelectionEndCell != null && SelectionStartCell != SelectionEndCell)
          {
            var data = AnwesenheitsPanel.Data;

            // Rows are taken by ID between the two corners inclusive, whatever the drag direction;
            // for example corners in rows 7 and 3 give every row with 3 <= ID <= 7. Columns are
            // chosen the same way.
            var rows = (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID
                ? data.Rows.Where(Row => Row.ID >= SelectionStartCell.Row.ID && Row.ID <= SelectionEndCell.Row.ID)
                : data.Rows.Where(Row => Row.ID <= SelectionStartCell.Row.ID && Row.ID >= SelectionEndCell.Row.ID)).ToArray();

            var columns = (SelectionStartCell.Column.ID < SelectionEndCell.Column.ID
                ? data.Columns.Where(Column => Column.ID >= SelectionStartCell.Column.ID && Column.ID <= SelectionEndCell.Column.ID)
                : data.Columns.Where(Column => Column.ID <= SelectionStartCell.Column.ID && Column.ID >= SelectionEndCell.Column.ID)).ToArray();

            var writable = false;
            foreach (var Row in rows)
            {
              foreach (var column in columns)
              {
                if (Row.Cells.ContainsKey(column) && Row.Cells[column] is AwCell awCell && !awCell.IsReadOnly)
                {
                  writable = true;
                  break;
                }
              }
              if (writable) { break; }
            }
            if (!writable)
            {
              e.Handled = true;
              return;
            }
          }
          else if (SelectionStartCell == SelectionEndCell && SelectionStartCell is AwCell startCell)
          {
            // A one-cell selection is handled like a plain click on that cell, and the selection
            // is dropped.
            SelectionRect = new Rect(0, 0, 0, 0);
            OpenCell = startCell;
          }
          else if (AnwesenheitSelectedIN(AnwesenheitsPanel.Data, SelectionStartCell, SelectionEndCell))
          {
            // Any other range that holds at least one AwCell opens the range menu without a single
            // target.
            OpenCell = null;
          }
          else
          {
            e.Handled = true;
            return;
          }
        }
        else
        {
          // The click is outside the selection.
          if (ActualCell == null)
          {
            // In the header band, a click right of the label column selects the whole column under
            // the pointer when AWColumnSelecting is on; in the label column, a click selects the
            // whole row when AWRowSelecting is on. Either way no menu opens.
            if (OverlayRectangle.Y < AnwesenheitsPanel.Data.HeaderHeight)
            {
              if (OverlayRectangle.X >= AnwesenheitsPanel.Data.BezeichnungWidth && App.Settings.AWColumnSelecting)
              {
                SelectionRect = new Rect(OverlayRectangle.X, 0, OverlayRectangle.Width, AnwesenheitsPanel._DataHeight);
                // A column selection spans the first to the last row; the indexer requires both
                // rows to hold a cell for ActualColumn.
                SelectionStartCell = AnwesenheitsPanel.Data.Rows.First().Cells[ActualColumn];
                SelectionEndCell = AnwesenheitsPanel.Data.Rows.Last().Cells[ActualColumn];
              }
            }
            else if (OverlayRectangle.X < AnwesenheitsPanel.Data.BezeichnungWidth && App.Settings.AWRowSelecting)
            {
              SelectionRect = new Rect(0, OverlayRectangle.Y, AnwesenheitsPanel._DataWidth, OverlayRectangle.Height);
              SelectionStartCell = ActualRow.Cells[AnwesenheitsPanel.Data.Columns.First()];
              SelectionEndCell = ActualRow.Cells[AnwesenheitsPanel.Data.Columns.Last()];
            }
            Render.Start();

            e.Handled = true;
            return;
          }
          else
          {
            // With a selection elsewhere, the first click on a cell only clears it; a second click
            // opens that cell's menu.
            if (SelectionRect.Width > 0)
            {
              SelectionRect = new Rect(0, 0, 0, 0);
              Render.Start();

              e.Handled = true;
              return;
            }
            else if (ActualCell is AwCell awCell)
            {
              OpenCell = awCell;
            }
          }


        }

        // controls becomes the left list of the popup and control2 the right list; each falls back
        // to a single TextBlock message when the right is missing or there are no keys.
        IEnumerable<FrameworkElement> controls;
        if (Page != null && !Navigator.Navigator.PageManager.RightManager.AllowCommand(Page, PlanningMode ? FakePlanungsContextCommand : FakeAnwesenheitsContextCommand))
        {
          controls = new[] { new TextBlock { Text = "Keine ausreichenden Berechtigungen" } };
        }
        else if (Keys != null && Keys.Any())
        {
          var children = new LinkedList<FrameworkElement>();
          var submenu = new LinkedList<MenuItem>();

          Anwesenheitsschluessel[] keys = null;
          var AuftragsIDs = new LinkedList<int>();

          // Without a single target the keys are narrowed by AuftragID: for a TeilnehmerDataTable
          // by that participant's own AuftragID, otherwise by the AuftragIDs of the TeilnehmerRows
          // within the selected row range.
          if (OpenCell == null)
          {
            if (AnwesenheitsPanel.Data is TeilnehmerDataTable)
            {
              if (!((TeilnehmerDataTable)AnwesenheitsPanel.Data).Teilnehmer.AuftragID.HasValue)
              {
                keys = Keys.ToArray();
              }
              else
              {
                keys = Keys.Where(k => ((AnwesenheitsschluesselMassnahmen)k).AuftragID
                == ((TeilnehmerDataTable)AnwesenheitsPanel.Data).Teilnehmer.AuftragID).ToArray();
              }
            }
            else if (SelectionStartCell != null)
            {
              var rows = AnwesenheitsPanel.Data.Rows.OfType<TeilnehmerRow>().Where(Row => SelectionStartCell.Row.ID < SelectionEndCell.Row.ID
              ? Row.ID >= SelectionStartCell.Row.ID && Row.ID <= SelectionEndCell.Row.ID
              : Row.ID <= SelectionStartCell.Row.ID && Row.ID >= SelectionEndCell.Row.ID).ToArray();

              // Collects the distinct AuftragIDs in order of first appearance; rows without one
              // add nothing.
              foreach (var Row in rows)
              {
                if (Row.AuftragID.HasValue && !AuftragsIDs.Contains(Row.AuftragID.Value)) { AuftragsIDs.AddLast(Row.AuftragID.Value); }
              }
              // With several AuftragIDs only keys valid for all of them remain. Example: IDs 4 and
              // 9 start from the base keys of AuftragID 4 sorted by Reihenfolge, then each is
              // dropped whose AnwesenheitsschluesselMassnahmen has no entry with AuftragID 9.
              // These are base keys, so in the loop below they take the third branch.
              if (AuftragsIDs.Count > 1)
              {
                var FirstID = AuftragsIDs.First.Value;
                var submenukeys = Keys.OfType<AnwesenheitsschluesselMassnahmen>()
                  .Where(k => FirstID == k.AuftragID && k.Anwesenheitsschluessel != null)
                  .OrderBy(k => k.Anwesenheitsschluessel.Reihenfolge)
                  .Select(k => k.Anwesenheitsschluessel).ToList();

                foreach (var AuftragID in AuftragsIDs)
                {
                  if (AuftragID != FirstID)
                  {
                    foreach (var x in submenukeys.Where(x => x.AnwesenheitsschluesselMassnahmen.All(y => y.AuftragID != AuftragID)).ToArray())
                    {
                      submenukeys.Remove(x);
                    }
                  }
                }
                keys = submenukeys.ToArray();

              }
              else if (AuftragsIDs.Count == 1)
              {
                // ElementAtOrDefault(0) is the single AuftragID found in the range.
                keys = Keys.Where(k => AuftragsIDs.ElementAtOrDefault(0) == ((AnwesenheitsschluesselMassnahmen)k).AuftragID).ToArray();
              }
              else { keys = Keys.ToArray(); }
            }
          }
          else
          {
            // A single cell with an AuftragID sees only the keys of that AuftragID; a cell without
            // one sees all keys.
            if (OpenCell.AuftragID.HasValue)
            {
              keys = Keys.Where(k => ((AnwesenheitsschluesselMassnahmen)k).AuftragID == OpenCell.AuftragID).ToArray();
            }
            else
            {
              keys = Keys.ToArray();
            }
          }

          // With nothing to offer the method returns without opening the popup and without marking
          // the event handled.
          if (keys == null || !keys.Any()) { return; }


          // In planning mode only IstPlanung keys stay; the list is then sorted by Reihenfolge,
          // which sets the menu order.
          keys = (PlanningMode ? keys.Where(k => k.IstPlanung) : keys).OrderBy(x => x.Reihenfolge).ToArray();

          // Each key becomes a MenuItem whose DataContext is the key itself; AnwesenheitChanged
          // reads it back from the sender.
          foreach (var k in keys)
          {
            var entry = new MenuItem();
            entry.Click += AnwesenheitChanged;
            entry.DataContext = k;
            entry.Template = MenuTemplate;
            // Massnahmen and Mandanten keys carry their own Untermenue flag, which sends them to
            // the submenu instead of the main list.
            if (k is AnwesenheitsschluesselMassnahmen)
            {
              entry.Header = k.Bezeichnung + (PlanningMode ? " (Planung)" : "");
              if (((AnwesenheitsschluesselMassnahmen)k).Untermenue)
              {
                submenu.AddLast(entry);
              }
              else
              {
                children.AddLast(entry);
              }
            }
            else if (k is AnwesenheitsschluesselMandanten)
            {
              entry.Header = k.Bezeichnung + (PlanningMode ? " (Planung)" : "");
              if (((AnwesenheitsschluesselMandanten)k).Untermenue)
              {
                submenu.AddLast(entry);
              }
              else
              {
                children.AddLast(entry);
              }
            }
            else if (AuftragsIDs.Count > 0)
            {
              // A base key from a multi-order selection goes to the submenu when more of its
              // per-order entries for the selected AuftragIDs are flagged Untermenue than not, or
              // once the main list already has more than 25 items; for example 3 flagged and 1
              // unflagged entries put it in the submenu. With no AuftragIDs such keys are not
              // listed at all.
              var subtracted = k.AnwesenheitsschluesselMassnahmen.Where(k => AuftragsIDs.Contains(k.AuftragID) && k.Untermenue).Count();
              var added = k.AnwesenheitsschluesselMassnahmen.Where(k => AuftragsIDs.Contains(k.AuftragID) && !k.Untermenue).Count();
              if (subtracted > added || children.Count > 25)
              {
                entry.Header = k.Bezeichnung + (PlanningMode ? " (Planung)" : "");
                submenu.AddLast(entry);
              }
              else
              {
                entry.Header = k.Bezeichnung + (PlanningMode ? " (Planung)" : "");
                children.AddLast(entry);
              }
            }
          }

          // The tail of the list is always a separator, the submenu entry when it has items, the
          // delete entry, another separator and the cancel entry.
          children.AddLast(new Separator());
          if (submenu.Count > 0)
          {
            var submenuitem = new MenuItem {
              Header = "Weitere Ausprägungen",
              Template = SubMenuTemplate,
              ItemsSource = submenu
            };
            children.AddLast(submenuitem);
          }


          // The delete entry carries an Actions value instead of a key, which AnwesenheitChanged
          // treats as a clear request: ClearPl in planning mode, ClearAw otherwise.
          var delEntry = new MenuItem {
            Header = PlanningMode ? "Planungsschlüssel entfernen" : "Anwesenheitsschlüssel entfernen",
            Icon = (int)Actions.ClearAw,
            Template = IconTemplate,
            Margin = new Thickness(0, 2, 0, 2),
            DataContext = PlanningMode ? Actions.ClearPl : Actions.ClearAw
          };
          delEntry.Click += AnwesenheitChanged;
          children.AddLast(delEntry);


          children.AddLast(new Separator());

          // Cancel only runs RemoveSelection, which closes the popup and clears the selection
          // without touching any cell.
          var Cancel = new MenuItem {
            Header = "Abbrechen",
            Icon = (int)Actions.ClearFull,
            Template = IconTemplate,
            Margin = new Thickness(0, 2, 0, 2)
          };
          Cancel.Click += RemoveSelection;
          children.AddLast(Cancel);


          controls = children;
        }
        else
        {
          controls = new[] { new TextBlock { Text = "Keine Anwesenheitsschlüssel vorhanden." } };
        }

        IEnumerable<FrameworkElement> control2;
        // The right-hand list needs its own right; without it a message is shown in place of the
        // items.
        if (Page != null && !Navigator.Navigator.PageManager.RightManager.AllowCommand(Page, FakeRightContextCommand))
        {
          control2 = new[] { new TextBlock { Text = "Keine ausreichenden Berechtigungen." } };
        }
        else
        {
          IEnumerable<FrameworkElement> controls2;
          // Single-cell items come from the cell itself; the add template and the brush are loaded
          // lazily once and handed to the cell before it builds RightContextMenuItems.
          if (OpenCell != null && (SelectionRect.Width == 0 || SelectionStartCell == SelectionEndCell))
          {
            if (AddTemplate == null)
            {
              AddTemplate = (DataTemplate)FindResource("button-add-small");
              GreenBrush = App.GetBrush("QlGreenDark", true);
            }
            OpenCell.AddTemplate = AddTemplate;
            OpenCell.GreenBrush = GreenBrush;

            controls2 = OpenCell.RightContextMenuItems;
          }
          else if (AnwesenheitSelectedIN(AnwesenheitsPanel.Data, SelectionStartCell, SelectionEndCell))
          {
            if (AddTemplate == null)
            {
              AddTemplate = (DataTemplate)FindResource("button-add-small");
              GreenBrush = App.GetBrush("QlGreenDark", true);
            }
            // For a range, a view model built from the data, the corner cells, the mode and
            // TimeMode produces the items.
            var vmTemp = new OverlayPanelMenuViewModel(AnwesenheitsPanel.Data, SelectionStartCell, SelectionEndCell, PlanningMode, AnwesenheitsPanel.TimeMode, AddTemplate, GreenBrush);
            controls2 = vmTemp.RightContextMenuItems;
          }
          else
          {
            // With neither a target cell nor any AwCell in the range, no popup opens.
            e.Handled = true;
            return;
          }

          var controls3 = new LinkedList<FrameworkElement>();

          // Separators pass through as they are; every other element becomes the header of a
          // non-focusable MenuItem that uses the element's Tag as icon and closes the menu and
          // clears the selection when clicked.
          foreach (var control in controls2)
          {
            if (control is Separator)
            {
              controls3.AddLast(control);
            }
            else
            {
              var item = new MenuItem();
              item.Click += RemoveSelection;
              item.Focusable = false;
              item.Header = control;
              item.Icon = control.Tag;
              item.Template = IconTemplate;
              item.ToolTip = null;
              controls3.AddLast(item);
            }
          }
          control2 = controls3;
        }



        ((ToolTip)ToolTip).IsOpen = false;
        // The popup is created once and kept in Children; StaysOpen follows this panel's
        // IsMouseOver, so a click outside closes it only while the pointer is off the panel.
        if (ContextPopup == null)
        {
          ContextPopup = new Popup {
            Style = (Style)FindResource("PART_PopupStyle"),
            StaysOpen = true,
          };

          _ = ContextPopup.SetBinding(Popup.StaysOpenProperty, new Binding("IsMouseOver") { Source = this });
          ContextPopup.Closed += PopupClosed;
          Children.Add(ContextPopup);
        }
        // The released mouse button is cast straight to PopupMode, so the PopupMode values have to
        // line up with MouseButton; AnwesenheitChanged writes the primary fields for LeftMenu and
        // the secondary fields ending in 2 otherwise.
        ContextPopup.DataContext = new AwPopupViewModel(controls, control2, (AwPopupViewModel.PopupMode)e.ChangedButton);
        // Only the flag is set here; the popup is actually opened later by UpdateContextMenuOpen
        // once the dispatcher is idle.
        _ContextOpen = true;
        UpdateContextMenuOpen();
      }

      e.Handled = true;
    }

    /// <summary>
    /// Applies _ContextOpen to the popup at ApplicationIdle priority, then re-queues itself at
    /// Render priority until IsOpen matches the flag, and also whenever applying it throws.
    /// </summary>
    private void UpdateContextMenuOpen()
    {
      Dispatcher.BeginInvoke(() => {
        try {
          ContextOpen = _ContextOpen;
          if (ContextPopup.IsOpen != _ContextOpen)
          {
            Dispatcher.BeginInvoke(UpdateContextMenuOpen, DispatcherPriority.Render);
          }
        } catch(Exception) {
          Dispatcher.BeginInvoke(UpdateContextMenuOpen, DispatcherPriority.Render);
        }
      }, DispatcherPriority.ApplicationIdle);
    }

    /// <summary>
    /// When the popup closes the selection is cleared, values typed into editors inside the popup
    /// are pushed to their sources, and the page is saved; if flag and popup still disagree, the
    /// sync is started again.
    /// </summary>
    private void PopupClosed(object sender, EventArgs e)
    {
      _ContextOpen = false;
      RemoveSelection(this, null);
      // DisableProcessing keeps the dispatcher from running queued work while the bindings are
      // flushed.
      using (Dispatcher.DisableProcessing())
      {
        UpdateUIElementBinding((Popup)sender);
      }
      Page.SavePage();
      if (ContextPopup.IsOpen != _ContextOpen)
      {
        UpdateContextMenuOpen();
      }
    }

    /// <summary>
    /// Forces UpdateSource on the EditValue binding of every TextEdit and the Value binding of
    /// every MaskedTextBox below RootElement, so values not yet committed reach their sources
    /// before the page is saved.
    /// </summary>
    private void UpdateUIElementBinding(FrameworkElement RootElement)
    {
      foreach (var editor in Raldero.Components.Layout.VisualHelper.FindVisualChildren<Raldero.Components.Editors.TextEdit>(RootElement))
      {
        var binding = editor.GetBindingExpression(BaseEdit.EditValueProperty);
        binding?.UpdateSource();
      }
      foreach (var editor in Raldero.Components.Layout.VisualHelper.FindVisualChildren<MaskedTextBox>(RootElement))
      {
        var binding = editor.GetBindingExpression(MaskedTextBox.ValueProperty);
        binding?.UpdateSource();
      }
    }

    /// <summary>
    /// With no event args, as from PopupClosed, only the selection is cleared and the hit test
    /// redone; a mouse click or MenuItem click also closes the popup and sets ContextClosed so that
    /// the following mouse-up is swallowed.
    /// </summary>
    internal void RemoveSelection(object sender, RoutedEventArgs e)
    {
      if (e != null)
      {
        if (e is MouseButtonEventArgs || e.RoutedEvent == MenuItem.ClickEvent)
        {
          ContextClosed = true;
          ContextOpen = false;
        }
      }
      SelectionRect = new Rect(0, 0, 0, 0);
      MouseCalc(null, null);
    }

    /// <summary>
    /// Click handler of the key entries and the delete entry. The sender's DataContext is either an
    /// Actions value or a key; the popup mode chooses primary or secondary fields and PlanningMode
    /// chooses the Planung or Anwesenheit fields. A range is applied cell by cell, a single
    /// OpenCell directly, then the cell is saved, the panel redrawn and the menu closed.
    /// </summary>
    private void AnwesenheitChanged(object sender, EventArgs e)
    {
      try
      {
        var popupData = (AwPopupViewModel)ContextPopup.DataContext;

        // A non-zero SelectionRect selects the range branch, which rebuilds the row and column
        // ranges the same way OpenContext does.
        if (SelectionRect.Width > 0)
        {
          var data = AnwesenheitsPanel.Data;

          var rows = (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID
              ? data.Rows.Where(Row => Row.ID >= SelectionStartCell.Row.ID && Row.ID <= SelectionEndCell.Row.ID)
              : data.Rows.Where(Row => Row.ID <= SelectionStartCell.Row.ID && Row.ID >= SelectionEndCell.Row.ID)).ToArray();

          var columns = (SelectionStartCell.Column.ID < SelectionEndCell.Column.ID
              ? data.Columns.Where(Column => Column.ID >= SelectionStartCell.Column.ID && Column.ID <= SelectionEndCell.Column.ID)
              : data.Columns.Where(Column => Column.ID <= SelectionStartCell.Column.ID && Column.ID >= SelectionEndCell.Column.ID)).ToArray();

          // del only chooses the wording of the log lines.
          var del = ((MenuItem)sender).DataContext is Actions || PlanningMode;

          // doLog collects the distinct dates written in the current row; it is cleared after each
          // TeilnehmerRow is logged, so only dates from other row types remain for the summary log
          // after the loop.
          var doLog = new List<DateTime>();
          foreach (var Row in rows)
          {
            foreach (var column in columns)
            {
              if (Row.Cells.ContainsKey(column) && Row.Cells[column] is AwCell)
              {
                // OpenCell is reused as the current cell; after the loop it refers to the last
                // AwCell visited, which is the cell saved below.
                OpenCell = (AwCell)Row.Cells[column];
                if (!OpenCell.IsReadOnly)
                {
                  // Read-only cells are skipped entirely, neither written nor logged.
                  if (!doLog.Contains(OpenCell.Datum)) { doLog.Add(OpenCell.Datum); }
                  if (((MenuItem)sender).DataContext is Actions)
                  {
                    switch ((Actions)((MenuItem)sender).DataContext)
                    {
                      case Actions.ClearAw:
                        // LeftMenu clears the primary value, any other mode the secondary one.
                        OpenCell.DelAnwesenheit(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu);
                        break;
                      case Actions.ClearPl:
                        OpenCell.DelPlanung(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu);
                        break;
                    }
                  }
                  else
                  {

                    if (PlanningMode)
                    {
                      if (popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu)
                      {
                        // Massnahmen and Mandanten keys are written as they are, key and ID
                        // together.
                        if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
                        {
                          OpenCell.Planungsschluessel = (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext;
                          OpenCell.PlanungsschluesselID = ((AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext).ID;
                        }
                        else if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten)
                        {
                          OpenCell.Planungsschluessel = (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext;
                          OpenCell.PlanungsschluesselID = ((AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext).ID;
                        }
                        else if (Row is TeilnehmerRow)
                        {
                          // A base key from a multi-order menu is mapped per row to the
                          // AnwesenheitsschluesselMassnahmen entry with the row's AuftragID and
                          // the base key's ID. Single throws InvalidOperationException when there
                          // is no such entry or more than one, which the catch block below turns
                          // into a more specific error.
                          var temp = (TeilnehmerRow)Row;
                          var key = Keys.Where(k =>
                          {
                            if (((AnwesenheitsschluesselMassnahmen)k).AuftragID == temp.AuftragID)
                            {
                              return ((AnwesenheitsschluesselMassnahmen)k).AnwesenheitsschluesselID == ((Anwesenheitsschluessel)((MenuItem)sender).DataContext).ID;
                            }
                            return false;
                          }).Single();
                          OpenCell.Planungsschluessel = key;
                          OpenCell.PlanungsschluesselID = key.ID;
                        }
                      }
                      else
                      {
                        // The non-LeftMenu branch repeats the same three cases for the secondary
                        // fields ending in 2.
                        if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
                        {
                          OpenCell.Planungsschluessel2 = (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext;
                          OpenCell.Planungsschluessel2ID = ((AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext).ID;
                        }
                        else if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten)
                        {
                          OpenCell.Planungsschluessel2 = (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext;
                          OpenCell.Planungsschluessel2ID = ((AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext).ID;
                        }
                        else if (Row is TeilnehmerRow)
                        {
                          var temp = (TeilnehmerRow)Row;
                          var key = Keys.Where(k =>
                          {
                            if (((AnwesenheitsschluesselMassnahmen)k).AuftragID == temp.AuftragID)
                            {
                              return ((AnwesenheitsschluesselMassnahmen)k).AnwesenheitsschluesselID == ((Anwesenheitsschluessel)((MenuItem)sender).DataContext).ID;
                            }
                            return false;
                          }).Single();
                          OpenCell.Planungsschluessel2 = key;
                          OpenCell.Planungsschluessel2ID = key.ID;
                        }
                      }
                    }
                    else
                    {
                      // Outside planning mode the same structure writes the Anwesenheitsschluessel
                      // fields, primary for LeftMenu and secondary otherwise.
                      if (popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu)
                      {
                        if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
                        {
                          OpenCell.Anwesenheitsschluessel = (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext;
                          OpenCell.AnwesenheitsschluesselID = ((AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext).ID;
                        }
                        else if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten)
                        {
                          OpenCell.Anwesenheitsschluessel = (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext;
                          OpenCell.AnwesenheitsschluesselID = ((AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext).ID;
                        }
                        else if (Row is TeilnehmerRow)
                        {
                          var temp = (TeilnehmerRow)Row;
                          var key = Keys.Where(k =>
                          {
                            if (((AnwesenheitsschluesselMassnahmen)k).AuftragID == temp.AuftragID)
                            {
                              return ((AnwesenheitsschluesselMassnahmen)k).AnwesenheitsschluesselID == ((Anwesenheitsschluessel)((MenuItem)sender).DataContext).ID;
                            }
                            return false;
                          }).Single();
                          OpenCell.Anwesenheitsschluessel = key;
                          OpenCell.AnwesenheitsschluesselID = key.ID;
                        }
                      }
                      else
                      {
                        if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
                        {
                          OpenCell.Anwesenheitsschluessel2 = (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext;
                          OpenCell.Anwesenheitsschluessel2ID = ((AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext).ID;
                        }
                        else if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten)
                        {
                          OpenCell.Anwesenheitsschluessel2 = (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext;
                          OpenCell.Anwesenheitsschluessel2ID = ((AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext).ID;
                        }
                        else if (Row is TeilnehmerRow)
                        {
                          var temp = (TeilnehmerRow)Row;
                          var key = Keys.Where(k =>
                          {
                            if (((AnwesenheitsschluesselMassnahmen)k).AuftragID == temp.AuftragID)
                            {
                              return ((AnwesenheitsschluesselMassnahmen)k).AnwesenheitsschluesselID == ((Anwesenheitsschluessel)((MenuItem)sender).DataContext).ID;
                            }
                            return false;
                          }).Single();
                          OpenCell.Anwesenheitsschluessel2 = key;
                          OpenCell.Anwesenheitsschluessel2ID = key.ID;
                        }
                      }
                    }
                  }
                }
              }
            }
            // One log line per TeilnehmerRow with every date written in it, naming the row's TvID
            // and, for a set action, the key's Symbol and ID.
            if (doLog.Any() && Row is TeilnehmerRow)
            {
              if (((MenuItem)sender).DataContext is Actions)
              {
                Log.Info($"AW: Lösche {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? " " : "sekundäre ")}{(del ? "Planung" : "Anwesenheit")} TVID,{((TeilnehmerRow)Row).TvID}, Datum: {string.Join(", ", doLog.Select(x => x.ToShortDateString()))}");
              }
              else
              {
                // The key is resolved again in the same way as when writing, so a base key is
                // logged as the row's order-specific entry.
                var key = (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
                  ? (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext
                  : (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten
                    ? (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext
                    : Keys.Where(k => ((AnwesenheitsschluesselMassnahmen)k).AuftragID == ((TeilnehmerRow)Row).AuftragID
                  && ((AnwesenheitsschluesselMassnahmen)k).AnwesenheitsschluesselID == ((Anwesenheitsschluessel)((MenuItem)sender).DataContext).ID).Single());

                Log.Info($"AW: Setze {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? " " : "sekundäre ")}{(del ? "Planung" : "Anwesenheit")} TVID,{((TeilnehmerRow)Row).TvID}, Datum: {string.Join(", ", doLog.Select(x => x.ToShortDateString()))} Schlüssel:{key.Symbol}({key.ID})");
              }
              doLog.Clear();
            }
          }

          // Dates that remain come from rows that are not TeilnehmerRows; they are logged against
          // the active registration when there is one, and a base key that cannot be resolved here
          // is logged with an error text instead of a key.
          if (doLog.Any() && MainModule.TeilnehmerOperations.HasActiveRegistration)
          {
            if (((MenuItem)sender).DataContext is Actions)
            {
              Log.Info($"AW: Lösche {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? " " : "sekundäre ")}{(del ? "Planung" : "Anwesenheit")} TVID,{MainModule.TeilnehmerOperations.GetActiveRegistration().ID}, Datum: {string.Join(", ", doLog.Select(x => x.ToShortDateString()))}");
            }
            else
            {
              Anwesenheitsschluessel key = null;
              if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMassnahmen)
              {
                key = (AnwesenheitsschluesselMassnahmen)((MenuItem)sender).DataContext;
              }
              else if (((MenuItem)sender).DataContext is AnwesenheitsschluesselMandanten)
              {
                key = (AnwesenheitsschluesselMandanten)((MenuItem)sender).DataContext;
              }

              if (key != null)
              {
                Log.Info($"AW: Setze {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? " " : "sekundäre ")}{(del ? "Planung" : "Anwesenheit")} TVID,{MainModule.TeilnehmerOperations.GetActiveRegistration().ID}, Datum: {string.Join(", ", doLog.Select(x => x.ToShortDateString()))} Schlüssel:{key.Symbol}({key.ID})");
              }
              else
              {
                Log.Info($"AW: Setze {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? " " : "sekundäre ")}{(del ? "Planung" : "Anwesenheit")} TVID,{MainModule.TeilnehmerOperations.GetActiveRegistration().ID}, Datum: {string.Join(", ", doLog.Select(x => x.ToShortDateString()))} Schlüssel: FEHLER!");
              }
            }
          }
        }
        else
        {
          // In the single-cell branch each change is logged with the cell's TeilnahmeverlaufID and
          // date before it is applied.
          if (((MenuItem)sender).DataContext is Actions)
          {
            switch ((Actions)((MenuItem)sender).DataContext)
            {
              case Actions.ClearAw:
                Log.Info($"AW: Lösche {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? "Anwesenheit" : "sekundäre Anwesenheit")} TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()}");
                OpenCell.DelAnwesenheit(popupData.Modus.GetValueOrDefault() == AwPopupViewModel.PopupMode.LeftMenu);
                break;
              case Actions.ClearPl:
                Log.Info($"AW: Lösche {(popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu ? "Planung" : "sekundäre Planung")} TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()}");
                OpenCell.DelPlanung(popupData.Modus.GetValueOrDefault() == AwPopupViewModel.PopupMode.LeftMenu);
                break;
            }
          }
          else
          {
            // Anything other than an Actions value is cast to the base key type, so Massnahmen
            // keys, Mandanten keys and base keys are all written unchanged here.
            var key = (Anwesenheitsschluessel)((MenuItem)sender).DataContext;
            if (PlanningMode)
            {
              if (popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu)
              {
                Log.Info($"AW: Setze Planung TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()} Schlüssel:{key.Symbol}({key.ID})");
                OpenCell.Planungsschluessel = key;
                OpenCell.PlanungsschluesselID = key.ID;
              }
              else
              {
                Log.Info($"AW: Setze sekundäre Planung TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()} Schlüssel:{key.Symbol}({key.ID})");
                OpenCell.Planungsschluessel2 = key;
                OpenCell.Planungsschluessel2ID = key.ID;
              }
            }
            else
            {
              if (popupData.Modus == AwPopupViewModel.PopupMode.LeftMenu)
              {
                Log.Info($"AW: Setze Anwesenheit TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()} Schlüssel:{key.Symbol}({key.ID})");
                OpenCell.Anwesenheitsschluessel = key;
                OpenCell.AnwesenheitsschluesselID = key.ID;
              }
              else
              {
                Log.Info($"AW: Setze sekundäre Anwesenheit TVID,{OpenCell.TeilnahmeverlaufID}, Datum: {OpenCell.Datum.ToShortDateString()} Schlüssel:{key.Symbol}({key.ID})");
                OpenCell.Anwesenheitsschluessel2 = key;
                OpenCell.Anwesenheitsschluessel2ID = key.ID;
              }
            }
          }
        }

        // Only OpenCell is saved here; the redraw with UpdateForm.Display then refreshes the grid
        // and the menu is closed.
        if (OpenCell != null)
        {
          OpenCell.Save();
        }

        AnwesenheitsPanel.Redraw(AnwesenheitsPanel.UpdateForm.Display);
        ContextOpen = false;
      }
      catch (InvalidOperationException ev)
      {
        // A failure inside Single is recognised by its stack trace and wrapped in an Exception
        // with an explanatory message; any other InvalidOperationException is rethrown unchanged.
        if (ev.StackTrace.Contains("System.Linq.Enumerable.Single[TSource]"))
        {
          throw new Exception("Der Datenbestand enthält doppelt zugeordnete Anwesenheitsschlüssel. Bitte wenden Sie Sich an den Support bzw. senden Sie diesen Fehlerbericht damit das Problem auf der Datenbank korrigiert werden kann.", ev);
        }
        else throw;
      }
    }

    /// <summary>
    /// Paints, in order, the background, the hover highlight with its header and label strips, the
    /// selection rectangle, which is extended toward the pointer during a cell drag outside the
    /// data area, and finally places the edit box. Nothing is drawn until the panel has Data.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      if (AnwesenheitsPanel?.Data == null) { return; }
      // Everything is clipped to the panel's own bounds, and the finally block pops the clip even
      // if drawing throws.
      drawingContext.PushClip(new RectangleGeometry(new Rect(RenderSize)));
      try
      {
        drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));

        var pos = Mouse.GetPosition(this);
        if (OverlayOn)
        {
          // During a cell drag the hover highlight is drawn only while the pointer is inside the
          // data area.
          if (Selecting != SelectingMode.Cells || IsMouseOver && pos.Y >= AnwesenheitsPanel.Data.HeaderHeight && pos.X >= AnwesenheitsPanel.Data.BezeichnungWidth)
          {
            var rect = new Rect(Point.Add(OverlayRectangle.Location, new Vector(-AnwesenheitsPanel.PosX, -AnwesenheitsPanel.PosY)), OverlayRectangle.Size);
            // The highlight is clipped into the data area. Example: with BezeichnungWidth 200, a
            // highlight at X 180 and width 50 becomes X 200 and width 30; the header case works
            // the same way on Y.
            if (rect.Left < AnwesenheitsPanel.Data.BezeichnungWidth)
            {
              var diff = AnwesenheitsPanel.Data.BezeichnungWidth - rect.Left;
              rect.X += diff;
              rect.Width = Math.Max(0, rect.Width - diff);
            }
            if (rect.Top < AnwesenheitsPanel.Data.HeaderHeight)
            {
              var diff = AnwesenheitsPanel.Data.HeaderHeight - rect.Top;
              rect.Y += diff;
              rect.Height = Math.Max(0, rect.Height - diff);
            }
            if (rect.Bottom > ActualHeight)
            {
              rect.Height = Math.Max(0, rect.Height - (ActualHeight - rect.Bottom));
            }
            if (rect.Left > ActualWidth)
            {
              rect.Width = Math.Max(0, rect.Width - (ActualWidth - rect.Left));
            }

            if (rect.Right > AnwesenheitsPanel.Data.BezeichnungWidth && rect.Left < ActualWidth)
            {
              // The hovered column is also shaded in the header band and the hovered row in the
              // label column, each with one extra pixel.
              drawingContext.DrawRectangle(AwTheme.OverlayBrush, null, new Rect(rect.X, 0, rect.Width, AnwesenheitsPanel.Data.HeaderHeight + 1));
            }
            if (rect.Bottom > AnwesenheitsPanel.Data.HeaderHeight && rect.Top < ActualHeight)
            {
              drawingContext.DrawRectangle(AwTheme.OverlayBrush, null, new Rect(0, rect.Y, AnwesenheitsPanel.Data.BezeichnungWidth, rect.Height + 1));
            }
            drawingContext.DrawRectangle(AwTheme.OverlayBrush, null, rect);
          }
        }

        // The stored selection is turned into viewport coordinates and clipped: its left and top
        // cannot pass into the label column or header, and its right and bottom cannot exceed the
        // panel size. These locals hide the fields of the same names.
        var SelectionRect = new Rect(Math.Max(this.SelectionRect.X - AnwesenheitsPanel.PosX, AnwesenheitsPanel.Data.BezeichnungWidth),
            Math.Max(this.SelectionRect.Y - AnwesenheitsPanel.PosY, AnwesenheitsPanel.Data.HeaderHeight), 0.0, 0.0);
        SelectionRect.Width = Math.Max(0, Math.Min(this.SelectionRect.Right - AnwesenheitsPanel.PosX, AnwesenheitsPanel.ActualWidth) - SelectionRect.X);
        SelectionRect.Height = Math.Max(0, Math.Min(this.SelectionRect.Bottom - AnwesenheitsPanel.PosY, AnwesenheitsPanel.ActualHeight) - SelectionRect.Y);
        // The anchor is clamped the same way, between the label and header edges and the panel
        // size.
        var SelectionStartRect = new Point(Math.Max(AnwesenheitsPanel.Data.BezeichnungWidth, Math.Min(this.SelectionStartRect.X - AnwesenheitsPanel.PosX, ActualWidth)),
            Math.Max(AnwesenheitsPanel.Data.HeaderHeight, Math.Min(this.SelectionStartRect.Y - AnwesenheitsPanel.PosY, ActualHeight)));

        // Snap steps of 50 and 30 scaled by ZoomValue; the drag extension below grows the drawn
        // selection in whole steps.
        var dX = 50 * AnwesenheitsGrid.ZoomValue;
        var dY = 30 * AnwesenheitsGrid.ZoomValue;

        // MouseCalc skips its update while a cell-drag pointer is left of or above the data area,
        // so here the drawn selection is extended toward the pointer in snap steps; this changes
        // only the drawing, not SelectionEndCell.
        if (Selecting == SelectingMode.Cells)
        {
          if (!IsMouseOver || pos.Y < AnwesenheitsPanel.Data.HeaderHeight || pos.X < AnwesenheitsPanel.Data.BezeichnungWidth)
          {
            // Releasing the button outside the data area ends the drag with a final hit test.
            if (Mouse.LeftButton == MouseButtonState.Released)
            {
              MouseCalc(null, null);
              Selecting = SelectingMode.None;
              ScrollTimer.Stop();
              LastMousePosition = null;
            }
            else if (pos.X > ActualWidth && SelectionRect.Right < ActualWidth)
            {
              // Pointer right of the panel: the selection is stretched to the right edge, and the
              // vertical extension then follows the same cases as in the other branches.
              SelectionRect.X = Math.Max(Math.Max(SelectionRect.X, SelectionStartRect.X), AnwesenheitsPanel.Data.BezeichnungWidth);
              SelectionRect.Width = ActualWidth - SelectionRect.X;
              if (pos.Y > ActualHeight && SelectionStartRect.Y >= ActualHeight)
              {
                // Anchor scrolled below the viewport and pointer below too: only a one-unit strip
                // at the bottom edge is drawn.
                SelectionRect.Height = 1;
                SelectionRect.Y = ActualHeight - 1;
              }
              else if (pos.Y > ActualHeight && SelectionRect.Bottom < ActualHeight)
              {
                // Pointer below the panel: the selection is stretched down to the bottom edge.
                SelectionRect.Height += ActualHeight - SelectionRect.Bottom;
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionRect.Top > AnwesenheitsPanel.Data.HeaderHeight)
              {
                SelectionRect.Height += SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionStartRect.Y <= AnwesenheitsPanel.Data.HeaderHeight)
              {
                // Anchor at or above the header with the pointer above it: the height is dY minus
                // PosY while PosY is at most dY, otherwise 1.
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Height = AnwesenheitsPanel.PosY > dY ? 1 : dY - AnwesenheitsPanel.PosY;
              }
              else if (pos.Y >= SelectionStartRect.Y)
              {
                // Downward drags grow in whole steps from the anchor. Example: dY 30, anchor at Y
                // 100 below the header, pointer at 170: ceil(70 / 30) is 3, so height 90 and top
                // 100. When the anchor is clipped at the header, PosY % dY shifts the steps to
                // match the scrolled rows.
                SelectionRect.Height = Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                    + pos.Y - SelectionStartRect.Y) / dY)) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else
              {
                if (SelectionStartRect.Y >= ActualHeight)
                {
                  // Anchor below the viewport with the pointer above it: the selection runs from
                  // the snapped row under the pointer down to the bottom edge.
                  SelectionRect.Y = Math.Max(1, Math.Ceiling((AnwesenheitsPanel.PosY % dY + pos.Y - AnwesenheitsPanel.Data.HeaderHeight) / dY) - 1) * dY - AnwesenheitsPanel.PosY % dY + AnwesenheitsPanel.Data.HeaderHeight;
                  SelectionRect.Height = ActualHeight - SelectionRect.Y;
                }
                else
                {
                  // Upward drags cover the anchor row plus the rows up to the pointer. Example:
                  // header 40, dY 30, anchor at 160, pointer at 95: ceil(65 / 30) is 3, plus 1
                  // gives 4 steps, height 120 and top 160 + 30 - 120 = 70.
                  SelectionRect.Height = (Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                      + SelectionStartRect.Y - Math.Max(pos.Y, AnwesenheitsPanel.Data.HeaderHeight)) / dY)) + 1) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                  SelectionRect.Y = SelectionStartRect.Y + dY - SelectionRect.Height;
                }
                // A top above the header is clipped to it, keeping the bottom edge in place.
                if (SelectionRect.Y < AnwesenheitsPanel.Data.HeaderHeight)
                {
                  SelectionRect.Height = Math.Min(Math.Max(0, SelectionRect.Height + SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight), SelectionStartRect.Y + dY);
                  SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                }
              }
            }
            else if (pos.X < AnwesenheitsPanel.Data.BezeichnungWidth && SelectionRect.Left > AnwesenheitsPanel.Data.BezeichnungWidth)
            {
              // Pointer left of the data area: the selection runs from the label column's edge to
              // the anchor's right edge, capped at the current right edge.
              SelectionRect.Width = Math.Min(SelectionRect.Right, SelectionStartRect.X + dX) - AnwesenheitsPanel.Data.BezeichnungWidth;
              SelectionRect.X = AnwesenheitsPanel.Data.BezeichnungWidth;
              if (pos.Y > ActualHeight && SelectionStartRect.Y >= ActualHeight)
              {
                SelectionRect.Height = 1;
                SelectionRect.Y = ActualHeight - 1;
              }
              else if (pos.Y > ActualHeight && SelectionRect.Bottom < ActualHeight)
              {
                SelectionRect.Height += ActualHeight - SelectionRect.Bottom;
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionRect.Top > AnwesenheitsPanel.Data.HeaderHeight)
              {
                SelectionRect.Height += SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionStartRect.Y <= AnwesenheitsPanel.Data.HeaderHeight)
              {
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Height = AnwesenheitsPanel.PosY > dY ? 1 : dY - AnwesenheitsPanel.PosY;
              }
              else if (pos.Y >= SelectionStartRect.Y)
              {
                SelectionRect.Height = Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                    + pos.Y - SelectionStartRect.Y) / dY)) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else
              {
                if (SelectionStartRect.Y >= ActualHeight)
                {
                  SelectionRect.Y = Math.Max(1, Math.Ceiling((AnwesenheitsPanel.PosY % dY + pos.Y - AnwesenheitsPanel.Data.HeaderHeight) / dY) - 1) * dY
                            - AnwesenheitsPanel.PosY % dY + AnwesenheitsPanel.Data.HeaderHeight;
                  SelectionRect.Height = ActualHeight - SelectionRect.Y;
                }
                else
                {
                  SelectionRect.Height = (Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                      + SelectionStartRect.Y - Math.Max(pos.Y, AnwesenheitsPanel.Data.HeaderHeight)) / dY)) + 1) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                  SelectionRect.Y = SelectionStartRect.Y + dY - SelectionRect.Height;
                }
                if (SelectionRect.Y < AnwesenheitsPanel.Data.HeaderHeight)
                {
                  SelectionRect.Height = Math.Min(Math.Max(0, SelectionRect.Height + SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight), SelectionStartRect.Y + dY);
                  SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                }
              }
            }
            else
            {
              // Pointer outside only vertically or at a corner: rows are extended as above, then
              // the horizontal cases follow.
              if (pos.Y > ActualHeight && SelectionStartRect.Y >= ActualHeight)
              {
                SelectionRect.Height = 1;
                SelectionRect.Y = ActualHeight - 1;
              }
              else if (pos.Y > ActualHeight && SelectionRect.Bottom < ActualHeight)
              {
                SelectionRect.Height += ActualHeight - SelectionRect.Bottom;
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionRect.Top > AnwesenheitsPanel.Data.HeaderHeight)
              {
                SelectionRect.Height += SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
              }
              else if (pos.Y < AnwesenheitsPanel.Data.HeaderHeight && SelectionStartRect.Y <= AnwesenheitsPanel.Data.HeaderHeight)
              {
                SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                SelectionRect.Height = AnwesenheitsPanel.PosY > dY ? 1 : dY - AnwesenheitsPanel.PosY;
              }
              else if (pos.Y >= SelectionStartRect.Y)
              {
                SelectionRect.Height = Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                    + pos.Y - SelectionStartRect.Y) / dY)) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                SelectionRect.Y = Math.Max(AnwesenheitsPanel.Data.HeaderHeight, SelectionStartRect.Y);
              }
              else
              {
                if (SelectionStartRect.Y >= ActualHeight)
                {
                  SelectionRect.Y = Math.Max(1, Math.Ceiling((AnwesenheitsPanel.PosY % dY + pos.Y - AnwesenheitsPanel.Data.HeaderHeight) / dY) - 1) * dY - AnwesenheitsPanel.PosY % dY + AnwesenheitsPanel.Data.HeaderHeight;
                  SelectionRect.Height = ActualHeight - SelectionRect.Y;
                }
                else
                {
                  SelectionRect.Height = (Math.Max(1, Math.Ceiling(((SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY)
                      + SelectionStartRect.Y - Math.Max(pos.Y, AnwesenheitsPanel.Data.HeaderHeight)) / dY)) + 1) * dY - (SelectionStartRect.Y > AnwesenheitsPanel.Data.HeaderHeight ? 0 : AnwesenheitsPanel.PosY % dY);
                  SelectionRect.Y = SelectionStartRect.Y + dY - SelectionRect.Height;
                }
                if (SelectionRect.Y < AnwesenheitsPanel.Data.HeaderHeight)
                {
                  SelectionRect.Height = Math.Min(Math.Max(0, SelectionRect.Height + SelectionRect.Y - AnwesenheitsPanel.Data.HeaderHeight), SelectionStartRect.Y + dY);
                  SelectionRect.Y = AnwesenheitsPanel.Data.HeaderHeight;
                }
              }

              // The horizontal cases mirror the vertical ones with dX, PosX and BezeichnungWidth.
              if (pos.X < AnwesenheitsPanel.Data.BezeichnungWidth && SelectionStartRect.X <= AnwesenheitsPanel.Data.BezeichnungWidth)
              {
                SelectionRect.X = AnwesenheitsPanel.Data.BezeichnungWidth;
                SelectionRect.Width = AnwesenheitsPanel.PosX > dX ? 1 : dX - AnwesenheitsPanel.PosX;
              }
              else if (pos.X > ActualWidth && SelectionStartRect.X >= ActualWidth)
              {
                SelectionRect.X = ActualWidth - 1;
                SelectionRect.Width = 1;
              }
              else if (pos.X >= SelectionStartRect.X)
              {
                SelectionRect.Width = Math.Max(1, Math.Ceiling(((SelectionStartRect.X > AnwesenheitsPanel.Data.BezeichnungWidth ? 0 : AnwesenheitsPanel.PosX % dX)
                        + pos.X - SelectionStartRect.X) / dX)) * dX - (SelectionStartRect.X > AnwesenheitsPanel.Data.BezeichnungWidth ? 0 : AnwesenheitsPanel.PosX % dX);
                SelectionRect.X = SelectionStartRect.X;
              }
              else if (SelectionStartRect.X >= ActualWidth)
              {
                SelectionRect.X = Math.Max(1, Math.Ceiling((AnwesenheitsPanel.PosX % dX + pos.X - AnwesenheitsPanel.Data.BezeichnungWidth) / dX) - 1) * dX - AnwesenheitsPanel.PosX % dX + AnwesenheitsPanel.Data.BezeichnungWidth;
                SelectionRect.Width = ActualWidth - SelectionRect.X;
              }
              else
              {
                // Leftward drags cover the anchor column plus the columns up to the pointer.
                // Example: dX 50, anchor at X 300, pointer at 220: ceil(130 / 50) is 3, so width
                // 150 and left 200. Unlike the vertical case no scroll remainder is added here.
                SelectionRect.Width = Math.Max(1, Math.Ceiling((SelectionStartRect.X + dX - Math.Max(pos.X, AnwesenheitsPanel.Data.BezeichnungWidth)) / dX)) * dX;
                SelectionRect.X = SelectionStartRect.X + dX - SelectionRect.Width;
                if (SelectionRect.X <= AnwesenheitsPanel.Data.BezeichnungWidth)
                {
                  SelectionRect.Width = Math.Min(Math.Max(0, SelectionRect.Width + SelectionRect.X - AnwesenheitsPanel.Data.BezeichnungWidth), SelectionStartRect.X + dX);
                  SelectionRect.X = AnwesenheitsPanel.Data.BezeichnungWidth;
                }
              }
            }
          }
        }
        // Rounded to whole units before drawing; a result with zero width or height draws nothing.
        SelectionRect.X = Math.Round(SelectionRect.X);
        SelectionRect.Y = Math.Round(SelectionRect.Y);
        SelectionRect.Width = Math.Round(SelectionRect.Width);
        SelectionRect.Height = Math.Round(SelectionRect.Height);
        if (SelectionRect.Width > 0 && SelectionRect.Height > 0)
        {
          drawingContext.DrawRectangle(AwTheme.OverlayBrush, AwTheme.OverlayPen, SelectionRect);
        }

        // The same lock guards every write of EditCell and EditPos in the key and mouse handlers
        // and in RemoveSet, so the two are read here as a pair.
        lock (EditBox)
        {
          var EditPos = new Point(this.EditPos.X - AnwesenheitsPanel.PosX, this.EditPos.Y - AnwesenheitsPanel.PosY);
          if (EditBoxSet)
          {
            // The box is moved only when its scroll-adjusted position changed by more than 0.0001.
            if (Math.Abs(EditPos.X - EditLastPos.X) > 0.0001 || Math.Abs(EditPos.Y - EditLastPos.Y) > 0.0001)
            {
              SetLeft(EditBox, EditPos.X);
              SetTop(EditBox, EditPos.Y);
              EditLastPos = EditPos;
            }
            if (EditBox.Content == null || EditCell != EditBox.Content)
            {

              EditBox.Content = EditCell;
              // When the edited cell changes, the box takes it as content and keyboard focus goes
              // to PART_MTB inside the template; this needs the template applied, so that the
              // first visual child is its ContentPresenter.
              Keyboard.Focus((AwTextBox)EditBox.ContentTemplate.FindName("PART_MTB", (ContentPresenter)VisualTreeHelper.GetChild(EditBox, 0)));
            }
          }
        }
      }
      finally
      {
        drawingContext.Pop();
      }
    }

    /// <summary>
    /// Hit test for the pointer. A non-null sender means a real mouse move; code calls it with
    /// nulls to refresh state after scrolling, clicks or selection changes, and only those calls
    /// queue a redraw at the end. It walks Data.Rows and Data.Columns summing heights and widths,
    /// so its cost grows with the number of rows and columns.
    /// </summary>
    private void MouseCalc(object sender, MouseEventArgs e)
    {
      // While the popup is open the hover does not follow the mouse; a real move with the flag set
      // but no popup shown yet clears ActualCell.
      if (ContextOpen)
      {
        if (ContextPopup != null && ContextPopup.IsOpen)
        {
          ((ToolTip)ToolTip).IsOpen = false;
          return;
        }

        if (sender != null)
        {
          ActualCell = null;
          Render.Start();
          return;
        }
      }
      var panel = AnwesenheitsPanel;
      if (panel.Data == null) { return; }
      var im = Mouse.GetPosition(AnwesenheitsPanel);
      var m = im;

      // During a cell drag the pointer is clamped one unit inside the data area; for example
      // header 40 and pointer Y 10 give Y 41. If a real move had to be clamped right or down, the
      // pointer is left of or above the data area, so only a redraw is queued and OnRender extends
      // the selection.
      if (Selecting == SelectingMode.Cells)
      {
        m = new Point(Math.Min(Math.Max(im.X, panel.Data.BezeichnungWidth + 1), panel.ActualWidth - 1),
        Math.Min(Math.Max(im.Y, panel.Data.HeaderHeight + 1), panel.ActualHeight - 1));
        if (e != null && (m.X > im.X || m.Y > im.Y))
        {
          Render.Start();
          return;
        }
      }
      else if (Selecting == SelectingMode.Rows)
      {
        // A row drag keeps X inside the label column and a column drag keeps Y inside the header,
        // so the hit always lands on a label or header.
        m = new Point(Math.Min(Math.Max(im.X, 0), panel.Data.BezeichnungWidth - 1),
            Math.Min(Math.Max(im.Y, panel.Data.HeaderHeight + 1), panel.ActualHeight - 1));
      }
      else if (Selecting == SelectingMode.Columns)
      {
        m = new Point(Math.Min(Math.Max(im.X, panel.Data.BezeichnungWidth + 1), panel.ActualWidth - 1),
            Math.Min(Math.Max(im.Y, 0), panel.Data.HeaderHeight - 1));
      }

      var actualCell = ActualCell;
      ActualCell = null;
      DataRow row = null;
      DataColumn column = null;
      double y;
      var YPos = 0.0;
      double x;
      var XPos = 0.0;
      var rect = default(Rect);
      var cellrect = default(Rect);

      // Columns are found by summing widths. Example: BezeichnungWidth 200, PosX 30, columns 50
      // wide, pointer X 290: the first two columns end at 220 and 270 on screen, the third ends at
      // 320, past 290, so it is hit and starts at 270.
      if (m.X <= AnwesenheitsPanel.ActualWidth && m.Y <= AnwesenheitsPanel.ActualHeight && m.X >= 0 && m.Y >= 0)
      {
        // In the header band only a column can be hit, and the highlight spans the full header
        // height.
        if (m.Y < panel.Data.HeaderHeight)
        {
          if (m.X > panel.Data.BezeichnungWidth)
          {
            OverlayOn = true;
            rect.Y = 0;
            rect.Height = panel.Data.HeaderHeight;
            cellrect.Y = 0;
            cellrect.Height = panel.Data.HeaderHeight;
            foreach (var c in panel.Data.Columns)
            {
              column = c;
              x = XPos;
              XPos += column.Width;
              if (panel.Data.BezeichnungWidth + XPos - panel.PosX > m.X)
              {
                var f = panel.Data.BezeichnungWidth + x - panel.PosX;
                rect.X = Math.Max(panel.Data.BezeichnungWidth, f);
                rect.Width = Math.Min(panel.ActualWidth, f + column.Width) - rect.X;
                cellrect.X = f;
                cellrect.Width = column.Width;
                break;
              }
            }
          }
        }
        else
        {
          foreach (var r in panel.Data.Rows)
          {
            row = r;
            y = YPos;
            YPos += row.Height;
            if (panel.Data.HeaderHeight + YPos - panel.PosY > m.Y)
            {
              // The row top is shifted half a unit up before it is clipped to the header.
              var top = panel.Data.HeaderHeight + y - panel.PosY - 0.5;
              rect.Y = Math.Max(panel.Data.HeaderHeight, top);
              rect.Height = Math.Max(0, Math.Min(panel.ActualHeight, top + row.Height) - rect.Y);
              cellrect.Y = top;
              cellrect.Height = row.Height;
              if (m.X > panel.Data.BezeichnungWidth)
              {
                OverlayOn = true;
                foreach (var col in panel.Data.Columns)
                {
                  column = col;
                  x = XPos;
                  XPos += column.Width;
                  if (panel.Data.BezeichnungWidth + XPos - panel.PosX > m.X)
                  {
                    // A column with no cell in this row leaves ActualCell null while the position
                    // is still highlighted.
                    if (row.Cells.ContainsKey(column))
                    {
                      ActualCell = row.Cells[column];
                    }
                    var f = panel.Data.BezeichnungWidth + x - panel.PosX;
                    rect.X = Math.Max(panel.Data.BezeichnungWidth, f);
                    rect.Width = Math.Max(0, Math.Min(panel.ActualWidth, f + column.Width) - rect.X);
                    cellrect.X = f;
                    cellrect.Width = column.Width;
                    if (ActualCell != null) { ActualCellRect = cellrect; }
                    break;
                  }
                }
              }
              else
              {
                // Over the label column the hit is the row itself, highlighted across the label
                // column's width.
                OverlayOn = true;
                rect.X = 0;
                rect.Width = Math.Min(panel.Data.BezeichnungWidth, panel.ActualWidth);
                cellrect.X = 0;
                cellrect.Width = panel.Data.BezeichnungWidth;
              }
              break;
            }
          }
        }
      }

      // Nothing below runs while the pointer stays on the same cell, header or label.
      if (rect.Width > 0 && rect.Height > 0)
      {
        if (rect != LastCellRect)
        {
          // During a drag with the pointer outside the data area, the clamped hit extends the
          // selection to that edge cell.
          if (Selecting != SelectingMode.None
              && (im.X > AnwesenheitsPanel.ActualWidth || im.Y > AnwesenheitsPanel.ActualHeight || im.X < panel.Data.BezeichnungWidth || im.Y < panel.Data.HeaderHeight))
          {
            if (Selecting == SelectingMode.Cells)
            {
              SelectionEndCell = ActualCell;
              SelectionRect.X = Math.Min(cellrect.Left, SelectionStartRect.Left - panel.PosX) + panel.PosX;
              SelectionRect.Y = Math.Min(cellrect.Top, SelectionStartRect.Top - panel.PosY) + panel.PosY;
              SelectionRect.Width = Math.Max(cellrect.Right + panel.PosX, SelectionStartRect.Right) - SelectionRect.X;
              SelectionRect.Height = Math.Max(cellrect.Bottom + panel.PosY, SelectionStartRect.Bottom) - SelectionRect.Y;
            }
            else if (Selecting == SelectingMode.Rows)
            {
              // A row selection ends at the last column's cell of the hovered row, or null when
              // that row has none.
              SelectionEndCell = row.Cells.ContainsKey(panel.Data.Columns.Last())
                      ? row.Cells[panel.Data.Columns.Last()]
                      : null;
              SelectionRect.Y = Math.Min(cellrect.Top, SelectionStartRect.Top - panel.PosY) + panel.PosY;
              SelectionRect.Height = Math.Max(cellrect.Bottom + panel.PosY, SelectionStartRect.Bottom) - SelectionRect.Y;
            }
            else if (Selecting == SelectingMode.Columns)
            {
              SelectionEndCell = panel.Data.Rows.Last().Cells.ContainsKey(column)
                      ? panel.Data.Rows.Last().Cells[column]
                      : null;
              SelectionRect.X = Math.Min(cellrect.Left, SelectionStartRect.Left - panel.PosX) + panel.PosX;
              SelectionRect.Width = Math.Max(cellrect.Right + panel.PosX, SelectionStartRect.Right) - SelectionRect.X;
            }
            OverlayRectangle = new Rect(Point.Add(rect.Location, new Vector(AnwesenheitsPanel.PosX, AnwesenheitsPanel.PosY)), rect.Size);
            LastCellRect = cellrect;
          }
          else
          {
            // Normal hover path: the highlight follows the hit and the tooltip shows the hovered
            // item.
            OverlayRectangle = new Rect(Point.Add(rect.Location, new Vector(AnwesenheitsPanel.PosX, AnwesenheitsPanel.PosY)), rect.Size);
            if (ActualCell != null)
            {
              // Cells show a tooltip only when no drag is running and they are not EmptyCells.
              if (Selecting == SelectingMode.None && !(ActualCell is EmptyCell))
              {
                ((ToolTip)ToolTip).DataContext = ActualCell;
              }
              else
              {
                ((ToolTip)ToolTip).DataContext = null;
              }
              // A drag starts or continues only when no menu is open, the left button is pressed
              // and the call comes from a real move or while the scroll timer runs.
              if (!ContextOpen && (ScrollTimer.IsEnabled || sender != null) && Mouse.LeftButton == MouseButtonState.Pressed)
              {
                if (Selecting == SelectingMode.None)
                {
                  // A drag needs a cell the pointer came from; starting on a header or outside the
                  // grid just clears the selection.
                  if (actualCell == null)
                  {
                    SelectionRect = new Rect(0, 0, 0, 0);
                  }
                  else
                  {
                    // The cell just left becomes the anchor: its viewport rectangle LastCellRect
                    // plus the scroll offsets.
                    SelectionStartRect = new Rect(LastCellRect.X + AnwesenheitsPanel.PosX, LastCellRect.Y + AnwesenheitsPanel.PosY, LastCellRect.Width, LastCellRect.Height);
                    SelectionStartCell = actualCell;
                    SelectionEndCell = ActualCell;
                    // The selection is the bounding box of anchor and current cell in content
                    // coordinates. Example: anchor at content X 250 width 50, current cell at
                    // viewport X 150 width 50 with PosX 0: left 150 and width 300 - 150 = 150.
                    SelectionRect.X = Math.Min(cellrect.Left, SelectionStartRect.Left - panel.PosX) + panel.PosX;
                    SelectionRect.Y = Math.Min(cellrect.Top, SelectionStartRect.Top - panel.PosY) + panel.PosY;
                    SelectionRect.Width = Math.Max(cellrect.Right + panel.PosX, SelectionStartRect.Right) - SelectionRect.X;
                    SelectionRect.Height = Math.Max(cellrect.Bottom + panel.PosY, SelectionStartRect.Bottom) - SelectionRect.Y;
                    Selecting = SelectingMode.Cells;
                  }
                }
                else
                {
                  // Dragging back onto the anchor empties the rectangle but keeps the drag
                  // running.
                  if (SelectionStartCell == ActualCell)
                  {
                    SelectionRect = new Rect(0, 0, 0, 0);
                  }
                  else
                  {
                    SelectionEndCell = ActualCell;
                    SelectionRect.X = Math.Min(cellrect.Left, SelectionStartRect.Left - panel.PosX) + panel.PosX;
                    SelectionRect.Y = Math.Min(cellrect.Top, SelectionStartRect.Top - panel.PosY) + panel.PosY;
                    SelectionRect.Width = Math.Max(cellrect.Right + panel.PosX, SelectionStartRect.Right) - SelectionRect.X;
                    SelectionRect.Height = Math.Max(cellrect.Bottom + panel.PosY, SelectionStartRect.Bottom) - SelectionRect.Y;
                  }
                }
              }
              else
              {
                // Hovering without the button ends any drag, and a released button also closes a
                // pending menu.
                if (Mouse.LeftButton == MouseButtonState.Released)
                {
                  ContextOpen = false;
                }
                Selecting = SelectingMode.None;
              }
            }
            else if (column != null)
            {
              if (!ContextOpen && (ScrollTimer.IsEnabled || sender != null))
              {
                // A column drag starts from the header last hovered, ActualColumn, when
                // AWColumnSelecting is on, and always spans the full data height.
                if (ActualColumn != null && Mouse.LeftButton == MouseButtonState.Pressed && App.Settings.AWColumnSelecting)
                {
                  if (Selecting == SelectingMode.None)
                  {
                    SelectionStartRect = new Rect(LastCellRect.X + panel.PosX, LastCellRect.Y + panel.PosY, LastCellRect.Width, LastCellRect.Height);
                    SelectionStartCell = panel.Data.Rows.First().Cells.ContainsKey(ActualColumn)
                          ? panel.Data.Rows.First().Cells[ActualColumn]
                          : null;
                    SelectionEndCell = panel.Data.Rows.Last().Cells.ContainsKey(column)
                          ? panel.Data.Rows.Last().Cells[column]
                          : null;
                    SelectionRect.Y = 0;
                    // LastCellRect and cellrect are both viewport values here; only X gets PosX
                    // added, while Y stays 0 because column selections start at the top.
                    SelectionRect.X = Math.Min(cellrect.Left, LastCellRect.Left);
                    SelectionRect.Height = panel._DataHeight;
                    SelectionRect.Width = Math.Max(cellrect.Right, LastCellRect.Right) - SelectionRect.X;
                    SelectionRect.X += panel.PosX;
                    Selecting = SelectingMode.Columns;
                  }
                  else
                  {
                    SelectionEndCell = panel.Data.Rows.Last().Cells.ContainsKey(column)
                          ? panel.Data.Rows.Last().Cells[column]
                          : null;
                    SelectionRect.X = Math.Min(cellrect.Left, SelectionStartRect.Left - panel.PosX) + panel.PosX;
                    SelectionRect.Width = Math.Max(cellrect.Right + panel.PosX, SelectionStartRect.Right) - SelectionRect.X;
                  }
                }
              }
              // An EmptyColumn neither becomes ActualColumn nor gets a tooltip.
              if (!(column is EmptyColumn))
              {
                ActualColumn = column;
                ((ToolTip)ToolTip).DataContext = column;
              }
              else
              {
                ((ToolTip)ToolTip).DataContext = null;
              }
            }
            else if (row != null)
            {
              if (!ContextOpen && (ScrollTimer.IsEnabled || sender != null))
              {
                // A row drag starts from the label last hovered, ActualRow, when AWRowSelecting is
                // on, and spans _DataWidth from X 0.
                if (ActualRow != null && Mouse.LeftButton == MouseButtonState.Pressed && App.Settings.AWRowSelecting)
                {
                  if (Selecting == SelectingMode.None)
                  {
                    SelectionStartRect = new Rect(LastCellRect.X + panel.PosX, LastCellRect.Y + panel.PosY, LastCellRect.Width, LastCellRect.Height);
                    SelectionStartCell = ActualRow.Cells.ContainsKey(panel.Data.Columns.First())
                          ? ActualRow.Cells[panel.Data.Columns.First()]
                          : null;
                    SelectionEndCell = row.Cells.ContainsKey(panel.Data.Columns.Last())
                          ? row.Cells[panel.Data.Columns.Last()]
                          : null;
                    SelectionRect.Y = Math.Min(cellrect.Top, LastCellRect.Top);
                    SelectionRect.X = 0;
                    SelectionRect.Height = Math.Max(cellrect.Bottom, LastCellRect.Bottom) - SelectionRect.Y;
                    SelectionRect.Width = panel._DataWidth;
                    SelectionRect.Y += panel.PosY;
                    Selecting = SelectingMode.Rows;
                  }
                  else
                  {
                    SelectionEndCell = row.Cells.ContainsKey(panel.Data.Columns.Last())
                          ? row.Cells[panel.Data.Columns.Last()]
                          : null;
                    SelectionRect.Y = Math.Min(cellrect.Top, SelectionStartRect.Top - panel.PosY) + panel.PosY;
                    SelectionRect.Height = Math.Max(cellrect.Bottom + panel.PosY, SelectionStartRect.Bottom) - SelectionRect.Y;
                  }
                }
              }
              // ActualRow always follows the hovered label, so it is the start of the next row
              // drag.
              ActualRow = row;
              ((ToolTip)ToolTip).DataContext = row;
            }
            else
            {
              ((ToolTip)ToolTip).DataContext = null;
            }
            LastCellRect = cellrect;
          }
        }
      }
      else
      {
        ((ToolTip)ToolTip).DataContext = null;
        // Outside the grid the highlight and the tooltip are hidden.
        OverlayOn = false;
        OverlayRectangle = default(Rect);
      }

      // The tooltip sits right of and below the hovered rectangle when it fits, otherwise left of
      // or above it. Example: ActualWidth 800, rectangle right edge 760, tooltip width 120: 880
      // does not fit, so the offset is the left edge minus 120.
      if (((ToolTip)ToolTip).DataContext != null)
      {
        var w = ((ToolTip)ToolTip).ActualWidth;
        var h = ((ToolTip)ToolTip).ActualHeight;
        if (LastCellRect.Right + w < ActualWidth)
        {
          ((ToolTip)ToolTip).HorizontalOffset = LastCellRect.Right;
        }
        else
        {
          ((ToolTip)ToolTip).HorizontalOffset = LastCellRect.Left - w;
        }
        if (LastCellRect.Bottom + h < ActualHeight)
        {
          ((ToolTip)ToolTip).VerticalOffset = LastCellRect.Bottom;
        }
        else
        {
          ((ToolTip)ToolTip).VerticalOffset = LastCellRect.Top - h;
        }
        if (!((ToolTip)ToolTip).IsOpen)
        {
          ((ToolTip)ToolTip).IsOpen = true;
        }
      }
      else
      {
        ((ToolTip)ToolTip).IsOpen = false;
      }
      // A real move with the left button pressed starts the 50 ms scroll timer; a real move
      // without it ends any drag and stops the timer.
      if (sender != null && Mouse.LeftButton == MouseButtonState.Pressed)
      {
        if (!ScrollTimer.IsEnabled)
        {
          ScrollTimer.Start();
        }
      }
      else if (sender != null)
      {
        Selecting = SelectingMode.None;
        ScrollTimer.Stop();
        LastMousePosition = null;
      }
      // An open menu keeps the tooltip hidden whatever the hit test decided.
      if (ContextOpen)
      {
        ((ToolTip)ToolTip).IsOpen = false;
      }
      // Real moves redraw through the OverlayRectangle setter; code-initiated calls queue a redraw
      // here.
      if (sender == null)
      {
        Render.Start();
      }
    }

    /// <summary>
    /// Replacing the timer moves the Tick handler to the new instance;
    /// MethodImplOptions.Synchronized locks the instance for both get and set.
    /// </summary>
    private DispatcherTimer ScrollTimer
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get => _scrollTimer;

      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        if (_scrollTimer != null)
        {
          _scrollTimer.Tick -= Scroll;
        }

        _scrollTimer = value;

        if (_scrollTimer != null)
        {
          _scrollTimer.Tick += Scroll;
        }
      }
    }

    /// <summary>
    /// Each tick during a drag scrolls the panel toward the pointer when it is at or past an edge
    /// of the data area; cell drags scroll both axes, row drags only vertically and column drags
    /// only horizontally. An open menu stops the timer.
    /// </summary>
    private void Scroll(object sender, EventArgs e)
    {
      if (ContextOpen)
      {
        ScrollTimer.Stop();
        LastMousePosition = null;
        return;
      }
      if (Selecting == SelectingMode.Cells)
      {
        var pos = Mouse.GetPosition(AnwesenheitsPanel);
        if (LastMousePosition != null)
        {
          // A jump longer than the panel width since the last tick is treated as a bad reading,
          // and the previous position is used instead.
          if (Math.Abs(Point.Subtract(pos, LastMousePosition.Value).Length) > ActualWidth)
          {
            pos = LastMousePosition.Value;
          }
        }
        LastMousePosition = pos;
        if (pos.X <= AnwesenheitsPanel.Data.BezeichnungWidth)
        {
          // The step is at least 20 or the distance past the edge, clamped to 0 and maxPosX.
          // Example: BezeichnungWidth 200, pointer X 150, PosX 120: the step is max(20, 50), so
          // PosX becomes 70; a pointer at 195 would step only 20.
          AnwesenheitsPanel.PosX = (int)Math.Round(Math.Max(0, AnwesenheitsPanel.PosX - Math.Max(20, AnwesenheitsPanel.Data.BezeichnungWidth - pos.X)));
        }
        else if (pos.X >= AnwesenheitsPanel.ActualWidth)
        {
          AnwesenheitsPanel.PosX = (int)Math.Round(Math.Min(AnwesenheitsPanel.maxPosX, AnwesenheitsPanel.PosX + Math.Max(20, pos.X - AnwesenheitsPanel.ActualWidth)));
        }

        if (pos.Y <= AnwesenheitsPanel.Data.HeaderHeight)
        {
          // The vertical step works the same way with HeaderHeight and maxPosY.
          AnwesenheitsPanel.PosY = (int)Math.Round(Math.Max(0, AnwesenheitsPanel.PosY - Math.Max(20, AnwesenheitsPanel.Data.HeaderHeight - pos.Y)));
        }
        else if (pos.Y >= AnwesenheitsPanel.ActualHeight)
        {
          AnwesenheitsPanel.PosY = (int)Math.Round(Math.Min(AnwesenheitsPanel.maxPosY, AnwesenheitsPanel.PosY + Math.Max(20, pos.Y - AnwesenheitsPanel.ActualHeight)));
        }
      }
      else if (Selecting == SelectingMode.Rows)
      {
        var pos = Mouse.GetPosition(AnwesenheitsPanel);
        if (LastMousePosition != null)
        {
          if (Math.Abs(Point.Subtract(pos, LastMousePosition.Value).Length) > ActualWidth)
          {
            pos = LastMousePosition.Value;
          }
        }
        LastMousePosition = pos;
        if (pos.Y <= AnwesenheitsPanel.Data.HeaderHeight)
        {
          AnwesenheitsPanel.PosY = (int)Math.Round(Math.Max(0, AnwesenheitsPanel.PosY - Math.Max(20, AnwesenheitsPanel.Data.HeaderHeight - pos.Y)));
        }
        else if (pos.Y >= AnwesenheitsPanel.ActualHeight)
        {
          AnwesenheitsPanel.PosY = (int)Math.Round(Math.Min(AnwesenheitsPanel.maxPosY, AnwesenheitsPanel.PosY + Math.Max(20, pos.Y - AnwesenheitsPanel.ActualHeight)));
        }
      }
      else if (Selecting == SelectingMode.Columns)
      {
        var pos = Mouse.GetPosition(AnwesenheitsPanel);
        if (LastMousePosition != null)
        {
          if (Math.Abs(Point.Subtract(pos, LastMousePosition.Value).Length) > ActualWidth)
          {
            pos = LastMousePosition.Value;
          }
        }
        LastMousePosition = pos;
        if (pos.X <= AnwesenheitsPanel.Data.BezeichnungWidth)
        {
          AnwesenheitsPanel.PosX = (int)Math.Round(Math.Max(0, AnwesenheitsPanel.PosX - Math.Max(20, AnwesenheitsPanel.Data.BezeichnungWidth - pos.X)));
        }
        else if (pos.X >= AnwesenheitsPanel.ActualWidth)
        {
          AnwesenheitsPanel.PosX = (int)Math.Round(Math.Min(AnwesenheitsPanel.maxPosX, AnwesenheitsPanel.PosX + Math.Max(20, pos.X - AnwesenheitsPanel.ActualWidth)));
        }
      }
    }

    /// <summary>
    /// Leaving the panel hides the highlight and tooltip unless the menu is open.
    /// </summary>
    private void MouseOff()
    {
      if (ContextOpen) { return; }
      OverlayOn = false;
      OverlayRectangle = default(Rect);
      ((ToolTip)ToolTip).IsOpen = false;
    }

    /// <summary>
    /// The wheel scrolls by its raw Delta, clamped to 0 and maxPosY; for example Delta 120 at PosY
    /// 300 gives 180. A hit test follows so the highlight matches the new rows.
    /// </summary>
    private void Scroll(object sender, MouseWheelEventArgs e)
    {
      if (ContextOpen) { return; }
      AnwesenheitsPanel.PosY = (int)Math.Round(Math.Max(0, Math.Min(AnwesenheitsPanel.maxPosY, AnwesenheitsPanel.PosY - e.Delta)));
      MouseCalc(null, null);
    }

    /// <summary>
    /// Returns true when any cell in the ID range between the corners is an AwCell, read-only ones
    /// included; a null corner gives false.
    /// </summary>
    private bool AnwesenheitSelectedIN(DataTable data, DataCell SelectionStartCell, DataCell SelectionEndCell)
    {
      if (SelectionStartCell == null || SelectionEndCell == null)
      {
        return false;
      }

      var rows = (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID
          ? data.Rows.Where(Row => Row.ID >= SelectionStartCell.Row.ID && Row.ID <= SelectionEndCell.Row.ID)
          : data.Rows.Where(Row => Row.ID <= SelectionStartCell.Row.ID && Row.ID >= SelectionEndCell.Row.ID)).ToArray();

      var columns = (SelectionStartCell.Column.ID < SelectionEndCell.Column.ID
          ? data.Columns.Where(Column => Column.ID >= SelectionStartCell.Column.ID && Column.ID <= SelectionEndCell.Column.ID)
          : data.Columns.Where(Column => Column.ID <= SelectionStartCell.Column.ID && Column.ID >= SelectionEndCell.Column.ID)).ToArray();

      foreach (var Row in rows)
      {
        foreach (var column in columns)
        {
          if (Row.Cells.ContainsKey(column) && Row.Cells[column] is AwCell)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Only the Enter handler and RemoveSet change this flag.
    /// </summary>
    public bool EditBoxSet { get => _EditBoxSet; private set => _EditBoxSet = value; }

    /// <summary>
    /// While editing, Enter, Tab, plus and minus move the edit box to the next AwCell of the
    /// selection in reading order, or back to the previous one; without a selection they close the
    /// box.
    /// </summary>
    private void OverlayPanel_KeyDown(object sender, KeyEventArgs e)
    {
      if (EditBoxSet)
      {
        if (e.Key == Key.Enter || e.Key == Key.Tab || e.Key == Key.OemPlus || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.Add)
        {
          if (SelectionRect.Width > 0)
          {
            var y = EditPos.Y;
            var x = EditPos.X;

            var lastcell = EditCell;

            DataCell cell = null;

            // minCell and maxCell are the top-left and bottom-right corners by ID; their columns
            // are where a row wrap lands.
            var minCell = (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID ? SelectionStartCell.Row : SelectionEndCell.Row).Cells[SelectionStartCell.Column.ID < SelectionEndCell.Column.ID ? SelectionStartCell.Column : SelectionEndCell.Column];
            var maxCell = (SelectionStartCell.Row.ID > SelectionEndCell.Row.ID ? SelectionStartCell.Row : SelectionEndCell.Row).Cells[SelectionStartCell.Column.ID > SelectionEndCell.Column.ID ? SelectionStartCell.Column : SelectionEndCell.Column];

            bool found;
            do
            {
              found = false;
              // Moves backward when Shift is held, or when minus is pressed and the edited AwCell
              // reports GoBack.
              if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || ((e.Key == Key.OemMinus || e.Key == Key.Subtract) && EditCell != null && EditCell is AwCell && ((AwCell)EditCell).GoBack))
              {
                // At the left edge of the selection the box wraps to the right end of the previous
                // row.
                if (x - EditBoxWidth < Math.Max(SelectionRect.Left, AnwesenheitsPanel.Data.BezeichnungWidth))
                {
                  if (y - EditBoxHeight >= Math.Max(SelectionRect.Top, AnwesenheitsPanel.Data.HeaderHeight))
                  {
                    found = true;

                    x = SelectionRect.Right - EditBoxWidth;
                    y -= EditBoxHeight;

                    cell = AnwesenheitsPanel.Data.Rows
                        .Where(r => r.ID < lastcell.Row.ID).OrderByDescending(r => r.ID).FirstOrDefault()
                        .Cells[maxCell.Column];
                  }
                  else
                  {
                    // At the top-left cell the box wraps to maxCell, the bottom-right corner, and
                    // steps left from there past cells that are not AwCells.
                    if (SelectionRect.Width == 0)
                    {
                      RemoveSet();
                      e.Handled = true;
                      return;
                    }
                    cell = maxCell;
                    var sr = SelectionRect;
                    if (cell != null)
                    {
                      if (cell != lastcell)
                      {
                        lastcell = cell; found = true;
                      }
                      x = Math.Max(sr.Right - cell.Column.Width, AnwesenheitsPanel.Data.BezeichnungWidth);
                      y = Math.Max(sr.Bottom - cell.Row.Height, AnwesenheitsPanel.Data.HeaderHeight);

                      while ((cell == null || !(cell is AwCell)) && found)
                      {
                        EditBoxWidth = cell.Column.Width;
                        EditBoxHeight = cell.Row.Height;

                        if (cell != null) { lastcell = cell; }
                        found = false;
                        if (x - EditBoxWidth < Math.Max(SelectionRect.Left, AnwesenheitsPanel.Data.BezeichnungWidth))
                        {
                          if (y - EditBoxHeight >= Math.Max(SelectionRect.Top, AnwesenheitsPanel.Data.HeaderHeight))
                          {
                            found = true;

                            x = SelectionRect.Right - EditBoxWidth;
                            y -= EditBoxHeight;

                            cell = AnwesenheitsPanel.Data.Rows
                                .Where(r => r.ID < lastcell.Row.ID).OrderByDescending(r => r.ID).FirstOrDefault()
                                .Cells[maxCell.Column];
                          }
                        }
                        else
                        {
                          found = true;
                          x -= EditBoxWidth;
                          var column = AnwesenheitsPanel.Data.Columns
                              .Where(c => c.ID < lastcell.Column.ID).OrderByDescending(c => c.ID).FirstOrDefault();
                          if (column != null)
                          {
                            cell = lastcell.Row.Cells[column];
                          }
                        }
                      }
                    }
                  }
                }
                else
                {
                  found = true;
                  x -= EditBoxWidth;
                  var column = AnwesenheitsPanel.Data.Columns
                      .Where(c => c.ID < lastcell.Column.ID).OrderByDescending(c => c.ID).FirstOrDefault();
                  if (column != null)
                  {
                    cell = lastcell.Row.Cells[column];
                  }
                }
              }
              else
              {
                // Forward: at the right edge the box wraps to the first column of the next row,
                // and past the bottom-right cell editing ends.
                if (x + EditBoxWidth >= SelectionRect.Right)
                {
                  if (y + EditBoxHeight < SelectionRect.Bottom)
                  {
                    found = true;
                    x = Math.Max(SelectionRect.Left, AnwesenheitsPanel.Data.BezeichnungWidth);
                    y += EditBoxHeight;

                    cell = AnwesenheitsPanel.Data.Rows
                        .Where(r => r.ID > lastcell.Row.ID).OrderBy(r => r.ID).FirstOrDefault()
                        .Cells[minCell.Column];
                  }
                  else
                  {
                    RemoveSet();
                    e.Handled = true;
                    return;
                  }
                }
                else
                {
                  // Otherwise it steps one column right, using the column with the next higher ID.
                  found = true;
                  x += EditBoxWidth;
                  var column = AnwesenheitsPanel.Data.Columns
                      .Where(c => c.ID > lastcell.Column.ID).OrderBy(c => c.ID).FirstOrDefault();
                  if (column != null)
                  {
                    cell = lastcell.Row.Cells[column];
                  }
                }
              }

              // The loop repeats past cells that are not AwCells as long as a step was possible.
              if (cell != null)
              {
                lastcell = cell;
              }
            } while ((cell == null || !(cell is AwCell)) && found);
            // A found cell moves the box and scrolls it into view; otherwise editing ends.
            if (found)
            {
              lock (EditBox)
              {
                EditCell = cell;
                EditPos = new Point(x, y);
              }
              ScrollIntoView();
              Render.Start();
            }
            else
            {
              RemoveSet();
            }
          }
          else
          {
            RemoveSet();
          }
          // The navigation keys are consumed so they do not reach other handlers.
          e.Handled = true;
        }
      }

    }

    /// <summary>
    /// Scrolls so the whole box is visible. Example: PosX 100, EditPos X 250, BezeichnungWidth 200:
    /// on screen X is 150, so PosX becomes 50. Near the right edge, with ActualWidth 800, on-screen
    /// X 760 and width 50, PosX grows by 20, never dropping below 0.
    /// </summary>
    public void ScrollIntoView()
    {
      var Position = new Point(EditPos.X - AnwesenheitsPanel.PosX, EditPos.Y - AnwesenheitsPanel.PosY);
      if (Position.X < AnwesenheitsPanel.Data.BezeichnungWidth)
      {
        AnwesenheitsPanel.PosX += (int)Math.Round(Math.Floor(Position.X - AnwesenheitsPanel.Data.BezeichnungWidth));
      }
      else if (Position.X + EditBoxWidth + 10 > AnwesenheitsPanel.ActualWidth)
      {
        AnwesenheitsPanel.PosX -= Math.Min((int)Math.Round(Math.Ceiling(AnwesenheitsPanel.ActualWidth - Position.X - EditBoxWidth - 10)), AnwesenheitsPanel.PosX);
      }
      if (Position.Y < AnwesenheitsPanel.Data.HeaderHeight)
      {
        AnwesenheitsPanel.PosY += (int)Math.Round(Math.Ceiling(Position.Y - AnwesenheitsPanel.Data.HeaderHeight));
      }
      else if (Position.Y + EditBoxHeight + 10 > AnwesenheitsPanel.ActualHeight)
      {
        AnwesenheitsPanel.PosY -= Math.Min((int)Math.Round(Math.Ceiling(AnwesenheitsPanel.ActualHeight - Position.Y - EditBoxHeight - 10)), AnwesenheitsPanel.PosY);
      }
    }


    /// <summary>
    /// Resets every interaction state at once: drag, scroll timer, menu, selection and edit box.
    /// </summary>
    public void UnSelect()
    {
      Selecting = SelectingMode.None;
      ScrollTimer.Stop();
      LastMousePosition = null;
      ContextOpen = false;
      SelectionRect = new Rect(0, 0, 0, 0);
      RemoveSet();
      Render.Start();
    }

    /// <summary>
    /// Acts only while the edit box is shown: focus returns to the panel, the page is saved when
    /// something changed, and the box is detached.
    /// </summary>
    public void RemoveSet()
    {
      if (EditBox != null)
      {
        lock (EditBox)
        {
          if (EditBoxSet)
          {
            // Focus moves before the box is removed, so key input keeps reaching this panel's
            // handlers.
            Keyboard.Focus(this);
            if (EditBoxChange)
            {
              Page.SavePage();
            }
            EditCell = null;
            EditBox.Content = null;
            EditBoxChange = false;
            EditBoxSet = false;
            Children.Remove(EditBox);
          }
        }
      }
    }

    /// <summary>
    /// Escape closes the edit box; Enter with no box open opens one on the hovered cell, or on the
    /// top-left cell of the selection, when the keyboard right for the current mode is granted.
    /// Nothing happens while the menu is open.
    /// </summary>
    private void OverlayPanel_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (ContextOpen)
      {
        return;
      }
      if (EditBoxSet)
      {
        if (e.Key == Key.Escape)
        {
          RemoveSet();
        }
      }
      else
      {
        if (e.Key != Key.Enter)
        {

          return;

        }

        if (Navigator.Navigator.PageManager.RightManager.AllowCommand(Page, PlanningMode
            ? FakePLKeyboardCommand
            : FakeAWKeyboardCommand))
        {
          DataCell cell, startCell;
          Rect sr;
          // Without a selection the hovered cell is used, with its viewport rectangle turned into
          // content coordinates.
          if (SelectionRect.Width == 0)
          {
            startCell = ActualCell;
            cell = ActualCell;
            sr = new Rect(Point.Add(ActualCellRect.Location, new Vector(AnwesenheitsPanel.PosX, AnwesenheitsPanel.PosY)), ActualCellRect.Size);
          }
          else
          {
            startCell = (SelectionStartCell.Row.ID < SelectionEndCell.Row.ID ? SelectionStartCell.Row : SelectionEndCell.Row).Cells[SelectionStartCell.Column.ID < SelectionEndCell.Column.ID ? SelectionStartCell.Column : SelectionEndCell.Column];
            cell = startCell;
            sr = SelectionRect;
          }

          if (cell != null)
          {
            var lastcell = cell;
            var x = Math.Max(sr.Left, AnwesenheitsPanel.Data.BezeichnungWidth);
            var y = Math.Max(sr.Top, AnwesenheitsPanel.Data.HeaderHeight);
            bool found = true;

            // If the start cell is not an AwCell the search walks forward, or backward with Shift,
            // through the selection the same way as KeyDown until it finds one or runs out.
            while ((cell == null || !(cell is AwCell)) && found)
            {
              EditBoxWidth = cell.Column.Width;
              EditBoxHeight = cell.Row.Height;

              if (cell != null) { lastcell = cell; }
              found = false;

              if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
              {
                if (x - EditBoxWidth < Math.Max(SelectionRect.Left, AnwesenheitsPanel.Data.BezeichnungWidth))
                {
                  if (y - EditBoxHeight >= Math.Max(SelectionRect.Top, AnwesenheitsPanel.Data.HeaderHeight))
                  {
                    found = true;

                    x = SelectionRect.Right - EditBoxWidth;
                    y -= EditBoxHeight;

                    cell = AnwesenheitsPanel.Data.Rows
                        .Where(r => r.ID < lastcell.Row.ID).OrderByDescending(r => r.ID).FirstOrDefault()
                        .Cells[startCell.Column];
                  }
                }
                else
                {
                  found = true;
                  x -= EditBoxWidth;
                  var column = AnwesenheitsPanel.Data.Columns
                      .Where(c => c.ID < lastcell.Column.ID).OrderByDescending(c => c.ID).FirstOrDefault();
                  if (column != null)
                  {
                    cell = lastcell.Row.Cells[column];
                  }
                }
              }
              else
              {
                if (x + EditBoxWidth >= SelectionRect.Right)
                {
                  if (y + EditBoxHeight < SelectionRect.Bottom)
                  {
                    found = true;
                    x = Math.Max(SelectionRect.Left, AnwesenheitsPanel.Data.BezeichnungWidth);
                    y += EditBoxHeight;

                    cell = AnwesenheitsPanel.Data.Rows
                        .Where(r => r.ID > lastcell.Row.ID).OrderBy(r => r.ID).FirstOrDefault()
                        .Cells[startCell.Column];
                  }
                }
                else
                {
                  found = true;
                  x += EditBoxWidth;
                  var column = AnwesenheitsPanel.Data.Columns
                      .Where(c => c.ID > lastcell.Column.ID).OrderBy(c => c.ID).FirstOrDefault();
                  if (column != null)
                  {
                    cell = lastcell.Row.Cells[column];
                  }
                }
              }

            }
            if (found)
            {
              // The box is sized from the found cell, slightly larger than it, and added to
              // Children under the lock; ScrollIntoView then brings it on screen.
              EditBoxWidth = cell.Column.Width;
              EditBoxHeight = cell.Row.Height + 0;
              EditBox.Width = EditBoxWidth + 1;
              EditBox.Height = EditBoxHeight + 11;
              lock (EditBox)
              {
                EditCell = cell;
                EditPos = new Point(x, y);
                EditBoxSet = true;
                Children.Add(EditBox);
              }
              ScrollIntoView();
              e.Handled = true;
              Render.Start();
            }
          }
        }
      }
    }

    /// <summary>
    /// While editing, a click inside the selection moves the box to the clicked cell and a click
    /// outside closes it; without a box the panel takes focus and repeats the hit test. Clicks on
    /// child elements, such as the box itself, are ignored.
    /// </summary>
    private void OverlayPanel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      if (ContextOpen)
      {
        return;
      }
      if (IsMouseDirectlyOver)
      {
        if (EditBoxSet)
        {
          var position = e.GetPosition(this);

          if (SelectionRect.Contains(Point.Add(position, new Vector(AnwesenheitsPanel.PosX, AnwesenheitsPanel.PosY))))
          {
            if (ActualCell != null)
            {
              if (ActualCell != EditCell)
              {
                lock (EditBox)
                {
                  EditCell = ActualCell;
                  EditPos = new Point(ActualCellRect.Left + AnwesenheitsPanel.PosX, ActualCellRect.Top + AnwesenheitsPanel.PosY);
                }
                ScrollIntoView();
                Render.Start();
                return;
              }
            }
          }
          else
          {
            RemoveSet();
            return;
          }
        }
        else
        {
          if (!IsKeyboardFocusWithin)
          {
            Keyboard.Focus(this);
          }
          MouseCalc(null, null);
        }
      }
    }

    /// <summary>
    /// Unloading resets all interaction state so no drag, menu or edit box stays active.
    /// </summary>
    private void OverlayPanel_Unloaded(object sender, RoutedEventArgs e)
    {
      this.UnSelect();
    }
  }
}
