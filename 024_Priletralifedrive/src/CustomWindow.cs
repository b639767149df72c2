/*
 * A WPF window base that offers minimize, maximize/restore and close as bindable commands and lets
 * its own template resize it. OnSourceInitialized stores the native window source, and
 * OnApplyTemplate hooks the rectangles of the template's resize grid, so pressing one sends a
 * resize request to the OS through SendMessage. Close is gated by CanClose, which reports its
 * changes through PropertyChanged.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Priletra.life.drive
{
  public class CustomWindow : Window, INotifyPropertyChanged
  {
    private bool _CanClose;
    private ICommand _MinimizeCommand;
    private ICommand _RestoreCommand;
    private ICommand _CloseCommand;
    private HwndSource _hwndSource;

    public event PropertyChangedEventHandler PropertyChanged;

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern void SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    public CustomWindow()
    {
      // Windows start closable; setting CanClose to false makes the close command's condition
      // fail.
      _CanClose = true;
      MinimizeCommand = new seltania.controlsWPF.ConditionCommand(p => WindowState = WindowState.Minimized, null);
      // From Maximized this goes to Normal; from any other state, Minimized included, it goes to
      // Maximized.
      RestoreCommand = new seltania.controlsWPF.ConditionCommand(p => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized, null);
      CloseCommand = new seltania.controlsWPF.ConditionCommand(p => Close(), null).AddCondition(new seltania.controlsWPF.BooleanCondition<CustomWindow>(this, (win, parameter) => win.CanClose));
    }

    static CustomWindow()
    {
      // Makes the window use a style keyed by its own type instead of the plain Window style.
      DefaultStyleKeyProperty.OverrideMetadata(typeof (CustomWindow), new FrameworkPropertyMetadata(typeof (CustomWindow)));
    }

    public bool CanClose
    {
      get
      {
        return this._CanClose;
      }
      set
      {
        this._CanClose = value;
        this.Changed("CanClose");
      }
    }

    public ICommand MinimizeCommand
    {
      get
      {
        return this._MinimizeCommand;
      }
      set
      {
        this._MinimizeCommand = value;
      }
    }

    public ICommand RestoreCommand
    {
      get
      {
        return this._RestoreCommand;
      }
      set
      {
        this._RestoreCommand = value;
      }
    }

    public ICommand CloseCommand
    {
      get
      {
        return this._CloseCommand;
      }
      set
      {
        this._CloseCommand = value;
      }
    }

    [Conditional("DEBUG")]
    [DebuggerStepThrough]
    public void VerifyPropertyName(string propertyName)
    {
      if (this.GetType().GetProperty(propertyName) == null)
        ;
    }

    [Localizable(false)]
    public void Changed(string Propertyname, bool VerifyName = true)
    {
      PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
      if (propertyChangedEvent == null)
        return;
      propertyChangedEvent.Invoke(this, new PropertyChangedEventArgs(Propertyname));
    }

    public override void OnApplyTemplate()
    {
      // Resizing works only if the template has a Grid part named resizeGrid, and only its direct
      // Rectangle children are hooked.
      if (this.GetTemplateChild("resizeGrid") is Grid child)
      {
        foreach (Rectangle rectangle in child.Children.OfType<Rectangle>())
          rectangle.PreviewMouseDown += new MouseButtonEventHandler(this.ResizeMouseDown);
      }
      base.OnApplyTemplate();
    }

    protected void ResizeMouseDown(object sender, MouseEventArgs e)
    {
      // The rectangle's cursor is held while SendMessage runs, because the call returns only after
      // the OS has handled the message. The override is cleared afterwards.
      Mouse.OverrideCursor = ((FrameworkElement) sender).Cursor;
      // The Tag must convert to an integer that matches a ResizeDirection; a Tag of "8" gives
      // BottomRight.
      this.ResizeWindow((CustomWindow.ResizeDirection) Conversions.ToInteger(((FrameworkElement) sender).Tag));
      Mouse.OverrideCursor = null;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      // ResizeWindow uses this handle, so a resize press only works after this has run.
      this._hwndSource = (HwndSource) PresentationSource.FromVisual(this);
      base.OnSourceInitialized(e);
    }

    private void ResizeWindow(CustomWindow.ResizeDirection direction)
    {
      // The direction is added to a fixed base; BottomRight (8) sends 61448 as wParam.
      CustomWindow.SendMessage(this._hwndSource.Handle, 274U, (IntPtr) (61440 + (int) direction), IntPtr.Zero);
    }

    public enum ResizeDirection
    {
      Left = 1,
      Right = 2,
      Top = 3,
      TopLeft = 4,
      TopRight = 5,
      Bottom = 6,
      BottomLeft = 7,
      BottomRight = 8,
    }
  }
}
