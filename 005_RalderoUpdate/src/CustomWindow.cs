/*
 * A WPF window base class with its own chrome. The static constructor points it at a style keyed
 * to CustomWindow, and the constructor builds minimize, maximize/restore and close commands for
 * template buttons to bind. When the template is applied, each Rectangle in the template part
 * "resizeGrid" starts a native edge resize on mouse down. That resize needs the window handle
 * captured in OnSourceInitialized, and each rectangle's Tag names the edge. CanClose raises
 * PropertyChanged and decides whether CloseCommand can run.
 */
using Raldero.Update.RelayCommand;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Shapes;
using System.Runtime.InteropServices;
using System.Linq;
using System.ComponentModel;

namespace Raldero.Update
{
    public class CustomWindow : System.Windows.Window, INotifyPropertyChanged
	{
		#region bindings

		public event PropertyChangedEventHandler PropertyChanged;
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "<Ausstehend>")]
		[Localizable(false)]
		public void Changed(string Propertyname, bool VerifyName = true)
		{
			// With no subscribers the notification is skipped, so setting CanClose before any
			// binding exists is harmless.
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(Propertyname));
		}

		/// <summary>
		/// Checks whether this object has a public property with the specified name. This 
		/// method does not exist in a Release build.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			// Verify that the property name matches a real,  
			// public, instance property on this object.
			if (this.GetType().GetProperty(propertyName) == null)
			{
				string msg = "Invalid property name: " + propertyName;
			}
		}
		/// <summary>
		/// Bindings on CloseCommand's state can refresh through this notification, because the
		/// command's can-execute check reads this value.
		/// </summary>
		public bool CanClose { get => _CanClose; set { _CanClose = value; Changed(nameof(CanClose)); } }
		bool _CanClose = true;

		#endregion
		/// <summary>
		/// Without this override WPF would use the plain Window style, and the template with
		/// resizeGrid and the chrome buttons would not be applied.
		/// </summary>
		static CustomWindow()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomWindow), new FrameworkPropertyMetadata(typeof(CustomWindow)));
		}
		/// <summary>
		/// Values 1 to 8 are added to the system sizing command in ResizeWindow, so each one
		/// selects the matching edge or corner.
		/// </summary>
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

		public System.Windows.Input.ICommand MinimizeCommand { get; set; }
		public System.Windows.Input.ICommand RestoreCommand { get; set; }
		public System.Windows.Input.ICommand CloseCommand { get; set; }
		public CustomWindow()
		{
			MinimizeCommand = new RelayCommand<object>(p => this.WindowState = WindowState.Minimized);
			RestoreCommand = new RelayCommand<object>(p => this.WindowState = (this.WindowState == WindowState.Normal) ? WindowState.Maximized : WindowState.Normal);
			// Close runs only while CanClose is true; the other two commands are always enabled.
			CloseCommand = new RelayCommand<object>(p => this.Close(), p => this.CanClose == true);
		}
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern void SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
		public override void OnApplyTemplate()
		{
			// If the template has no part with this name, the window cannot be resized from its
			// edges.
			Grid resizeGrid = (Grid)GetTemplateChild("resizeGrid");
			if (resizeGrid != null)
				foreach (Rectangle r in resizeGrid.Children.OfType<Rectangle>())
					r.MouseDown += ResizeMouseDown;
			base.OnApplyTemplate();
		}
		protected void ResizeMouseDown(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// SendMessage returns only after the message is handled, so this cursor stays in place
			// for the whole drag and is cleared afterwards.
			System.Windows.Input.Mouse.OverrideCursor = ((FrameworkElement)sender).Cursor;
			// The Tag of each resize rectangle must hold a ResizeDirection value, or this cast
			// throws.
			ResizeWindow((ResizeDirection)((FrameworkElement)sender).Tag);
			System.Windows.Input.Mouse.OverrideCursor = null;
		}
		protected override void OnSourceInitialized(EventArgs e)
		{
			// The handle does not exist until this point, so ResizeWindow must not be called
			// before the source is initialized.
			_hwndSource = (HwndSource)PresentationSource.FromVisual(this);
			base.OnSourceInitialized(e);
		}

		private void ResizeWindow(ResizeDirection direction)
		{
			// 0x112 is WM_SYSCOMMAND and 61440 is SC_SIZE; adding the direction picks the edge.
			// For example, BottomRight (8) sends 61448, and Windows then runs its own sizing loop
			// from that corner.
			SendMessage(_hwndSource.Handle, 0x112, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
		}

		private HwndSource _hwndSource;
	}
}
