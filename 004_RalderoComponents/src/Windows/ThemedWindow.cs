/*
 * Extends the DevExpress themed window with a shared scroll bar mode, centering on the owner, two
 * zoom levels and input validation. ZoomValue scales the template's PART_WindowBorder and
 * PageZoomValue scales whatever is set as Content, each through a ScaleTransform bound one-way to
 * the property. Every key or mouse release restarts a delayed CheckValid run that stores the
 * ValidationExtention result in IsDialogViewValid, and Closing checks again to refuse an OK close
 * of invalid input. When shown as a dialog the owner is dimmed through DarkEffectHelper, and
 * IsOwnerDarfEffectApplied tracks that state so ShowDialog, Loaded and Unloaded apply or remove it
 * only once.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using Raldero.Components.Converters;
using Raldero.Components.Threading;
using Raldero.Components.Wizard;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace Raldero.Components.Windows
{
	public class ThemedWindow : DevExpress.Xpf.Core.ThemedWindow
	{
		/// <summary>
		/// Read only in the constructor, so a change affects windows created afterwards, not ones
		/// already open.
		/// </summary>
		public static ScrollBarMode ScrollBarMode = ScrollBarMode.Standard;

#pragma warning disable CS8618
		public ThemedWindow()
#pragma warning restore CS8618
		{
			// CheckValid runs through the dispatcher at Normal priority; ValidChanged only starts
			// this process and never validates directly.
			CheckValidAgain = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, () => { CheckValid(); }, 200, 800, false, DispatcherPriority.Normal);

			Unloaded += ThemedWindow_Unloaded;
			Closing += ThemedWindow_Closing;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

			HeaderItemContainerStyleSelector = new HeaderItemContainerStyleSelector();
			ScrollBarExtensions.SetScrollBarMode(this, ScrollBarMode);
			Loaded += WindowLoaded;
			PreviewKeyUp += ValidChanged;
			PreviewMouseUp += ValidChanged;
		}

		private void WindowLoaded(object sender, RoutedEventArgs e)
		{
			// Covers dialogs opened without this class's ShowDialog; the flag keeps the dim from
			// being applied twice when ShowDialog already set it.
			if (IsDialog && Owner is not null && !IsOwnerDarfEffectApplied)
			{
				SetDarkEffect(true);
			}

			ValidChanged(sender, e);

			// Clears any application-wide cursor override once the window has loaded.
			System.Windows.Input.Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Chains to the title constructor, and the Content assignment goes through
		/// OnContentChanged, which attaches the page zoom transform.
		/// </summary>
		public ThemedWindow(string Title, object Content, BaseHeaderItemModel[] HeaderButtons = null) : this(Title)
		{
			this.Content = Content;
			// A null array keeps whatever header items are already set.
			if (HeaderButtons != null)
				HeaderItemsSource = HeaderButtons;
			ShowInTaskbar = true;
		}

		public ThemedWindow(string Title, object Content, DataTemplate ContentTemplate, BaseHeaderItemModel[] HeaderButtons = null) : this(Title, Content, HeaderButtons)
		{
			this.ContentTemplate = ContentTemplate;
			ShowInTaskbar = true;
		}

		public ThemedWindow(string title) : this()
		{
			Title = title; ShowInTaskbar = true;
		}

		/// <summary>
		/// Defaults to false, so the window counts as invalid until the first delayed check has
		/// run.
		/// </summary>
		public readonly static DependencyProperty IsDialogViewValidProperty = DependencyProperty.Register("IsDialogViewValid", typeof(bool), typeof(ThemedWindow), new PropertyMetadata(false, OnIsDialogViewValidPropertyChanged));
		public readonly static DependencyProperty UseMonochromeIconsProperty = DependencyProperty.Register("UseMonochromeIcons", typeof(bool), typeof(ThemedWindow), new PropertyMetadata(false));
		public readonly static DependencyProperty MonochromeBackgroundProperty = DependencyProperty.Register("MonochromeBackground", typeof(System.Windows.Media.Brush), typeof(ThemedWindow), new PropertyMetadata(Brushes.Transparent));
		public readonly static DependencyProperty MonochromeForegroundProperty = DependencyProperty.Register("MonochromeForeground", typeof(System.Windows.Media.Brush), typeof(ThemedWindow), new PropertyMetadata(Brushes.White));
		public readonly static DependencyProperty IconTemplateProperty = DependencyProperty.Register("IconTemplate", typeof(DataTemplate), typeof(ThemedWindow), new PropertyMetadata(null));
		public readonly static DependencyProperty IconMarginProperty = DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(ThemedWindow), new PropertyMetadata(new Thickness(0)));

		private readonly DelayedSubProcess CheckValidAgain;

		public readonly static DependencyProperty ZoomValueProperty = DependencyProperty.Register("ZoomValue", typeof(double), typeof(ThemedWindow), new PropertyMetadata(1.0d, ZoomValueChanged));
		public readonly static DependencyProperty PageZoomValueProperty = DependencyProperty.Register("PageZoomValue", typeof(double), typeof(ThemedWindow), new PropertyMetadata(1.0d, PageZoomValueChanged));
		private System.Windows.Media.ScaleTransform Transform;
		private bool IsOwnerDarfEffectApplied;

		/// <summary>
		/// Any event can be wired here; sender and arguments are ignored.
		/// </summary>
		public void ValidChanged(object sender, EventArgs e)
		{
			CheckValidAgain.Start();
		}

		private bool CheckValid()
		{
			IsDialogViewValid = ValidationExtention.IsValid(this);
			return IsDialogViewValid;
		}

		private static void OnIsDialogViewValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		public bool IsDialogViewValid
		{
			get { return (bool)GetValue(IsDialogViewValidProperty); }
			set { SetValue(IsDialogViewValidProperty, value); }
		}

		public bool UseMonochromeIcons
		{
			get { return (bool)GetValue(UseMonochromeIconsProperty); }
			set { SetValue(UseMonochromeIconsProperty, value); }
		}

		public Brush MonochromeBackground
		{
			get { return (Brush)GetValue(MonochromeBackgroundProperty); }
			set { SetValue(MonochromeBackgroundProperty, value); }
		}

		public Brush MonochromeForeground
		{
			get { return (Brush)GetValue(MonochromeForegroundProperty); }
			set { SetValue(MonochromeForegroundProperty, value); }
		}

		public DataTemplate IconTemplate
		{
			get { return (DataTemplate)GetValue(IconTemplateProperty); }
			set { SetValue(IconTemplateProperty, value); }
		}

		public Thickness IconMargin
		{
			get { return (Thickness)GetValue(IconMarginProperty); }
			set { SetValue(IconMarginProperty, value); }
		}


		public double ZoomValue
		{
			get { return (double)GetValue(ZoomValueProperty); }
			set { SetValue(ZoomValueProperty, value); }
		}
		private static void ZoomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		public double PageZoomValue
		{
			get { return (double)GetValue(PageZoomValueProperty); }
			set { SetValue(PageZoomValueProperty, value); }
		}
		private static void PageZoomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private void CreateZoomScaleTransform(FrameworkElement TransformObject)
		{
			// For the one window type matched by this full type name, content is not scaled, so
			// PageZoomValue has no effect there.
			bool Condition = GetType().FullName == "Priletra.life.MainWindow";
			if (!Condition)
			{
				Transform = new ScaleTransform();
				TransformObject.LayoutTransform = Transform;
				// One binding serves both axes, so content always scales uniformly; with
				// PageZoomValue 1.25 a 400-pixel-wide element lays out at 500 pixels.
				Binding Zoomscale = new Binding() { Path = new PropertyPath("PageZoomValue"), Source = this, Mode = BindingMode.OneWay };
				BindingOperations.SetBinding(Transform, ScaleTransform.ScaleXProperty, Zoomscale);
				BindingOperations.SetBinding(Transform, ScaleTransform.ScaleYProperty, Zoomscale);
			}
		}
		protected override void OnContentChanged(object OldContent, object NewContent)
		{
			base.OnContentChanged(OldContent, NewContent);
			// Non-element content, such as a plain string, gets no page zoom transform.
			if (NewContent is FrameworkElement Element)
			{
				CreateZoomScaleTransform(Element);
			}
		}
		[DebuggerStepThrough]
		public new bool? ShowDialog(bool DisableOwnerDarkEffect = false)
		{
			try
			{
				// Passing true shows the dialog with the owner left untouched, and the finally
				// block then leaves the flag as it was.
				if (!DisableOwnerDarkEffect)
				{
					if (!IsOwnerDarfEffectApplied)
					{
						SetDarkEffect(true);
					}
				}
				return base.ShowDialog();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Runs whether ShowDialog returns or throws, so the owner is not left dimmed.
				if (!DisableOwnerDarkEffect)
				{
					if (IsOwnerDarfEffectApplied)
					{
						SetDarkEffect(false);
					}
				}
			}
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Without a PART_WindowBorder in the template no window zoom is applied.
			object WindowBorder = Template.FindName("PART_WindowBorder", this);
			if (WindowBorder is FrameworkElement Border)
			{
				Transform = new ScaleTransform();
				Border.LayoutTransform = Transform;
				Binding Zoomscale = new Binding() { Path = new PropertyPath("ZoomValue"), Source = this, Mode = BindingMode.OneWay };
				BindingOperations.SetBinding(Transform, ScaleTransform.ScaleXProperty, Zoomscale);
				BindingOperations.SetBinding(Transform, ScaleTransform.ScaleYProperty, Zoomscale);
				// Resizes only when an owner exists and zoom differs from 1 by more than 0.001.
				// Example: ZoomValue 1.5, Height 400, Width 600, owner 900 high and 800 wide gives
				// height 600 and width 800 (capped by the owner), with Top and Left each moved
				// back by 100, but not past the owner's top-left when it is in normal state, or
				// past 0 otherwise.
				if (Owner is not null && Math.Abs(ZoomValue - 1.0) > 0.001)
				{
					var NewHeight = Math.Min(Height * ZoomValue, Owner.ActualHeight);
					var NewWidth = Math.Min(Width * ZoomValue, Owner.ActualWidth);
					var NewPosTop = Math.Max(Top - (NewHeight - Height) / 2, Owner.WindowState == WindowState.Normal ? Owner.Top : 0);
					var NewPosLeft = Math.Max(Left - (NewWidth - Width) / 2, Owner.WindowState == WindowState.Normal ? Owner.Left : 0);
					// Applied at Loaded priority rather than immediately, after template
					// application has finished.
					Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() =>
					{
						Height = NewHeight;
						Width = NewWidth;
						Top = NewPosTop;
						Left = NewPosLeft;
					}));
				}
			}
		}
		private void ThemedWindow_Unloaded(object sender, RoutedEventArgs e)
		{
			// Unloading removes the dim; exceptions are ignored so the rest of the cleanup still
			// runs.
			if (IsDialog && Owner is not null)
			{
				if (IsOwnerDarfEffectApplied)
				{
					try
					{
						SetDarkEffect(false);
					}
					catch (Exception) { }
				}
			}
			// Detaches three of the constructor's handlers; Unloaded and Closing stay attached.
			Loaded -= WindowLoaded;
			PreviewKeyUp -= ValidChanged;
			PreviewMouseUp -= ValidChanged;
		}

		private void ThemedWindow_Closing(object sender, CancelEventArgs e)
		{
			//if the dialog was confirmed while its input is not valid, closing is canceled
			if (IsDialog && DialogButtonResult == MessageBoxResult.OK && !CheckValid())
			{
				// Cancelling keeps the window open; CheckValid also refreshes IsDialogViewValid at
				// this point.
				e.Cancel = true;
			}
		}
		private void SetDarkEffect(bool SetDark)
		{
			try
			{
				// The flag changes only after the helper returns; if it throws, the exception is
				// swallowed and the flag keeps its old value, so a later call tries again.
				DarkEffectHelper.SetOwnerDarkEffect(Owner, SetDark);
				IsOwnerDarfEffectApplied = SetDark;
			}
			catch (Exception)
			{
			}
		}
	}
}
