/*
 * A camera control that remembers the last camera and resolution used to take a picture. Its view
 * model holds the captions and commands the template binds to. Capture toggles between taking a
 * snapshot and discarding it. Save copies the snapshot into CapturedImage and then closes via
 * Cancel.
 */
using DevExpress.Data.Camera;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using Raldero.Components.Commands;

using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Raldero.Components.Imaging
{
	public class TakePictureControl : DevExpress.Xpf.Editors.Internal.TakePictureControl
	{
		private CameraControl Camera;
		/// <summary>
		/// Static, so every instance shares these. They are only set after a snapshot, so the next
		/// control opened starts with the same device.
		/// </summary>
		private static string LastUsedCameraName;
		private static System.Drawing.Size LastUsedResolution;

		public static readonly DependencyProperty CapturedImageProperty = DependencyProperty.Register("CapturedImage", typeof(BitmapSource), typeof(TakePictureControl), new PropertyMetadata(null));
		static TakePictureControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TakePictureControl), new FrameworkPropertyMetadata(typeof(TakePictureControl)));
		}

		public TakePictureControl()
		{
			DataContext = new TakePictureViewModel(this)
			{
				CaptureCaption = "Bild erfassen",
				CancelCaption = "Abbrechen",
				SaveCaption = "Bild übernehmen",
				CaptureCommand = new RelayCommand<string>("CaptureCommand", CaptureCommandExecuted),
				CancelCommand = new RelayCommand<string>("CancelCommand", CancelCommandExecuted),
				SaveCommand = new RelayCommand<string>("SaveCommand", SaveCommandExecuted, SaveCommandCanExecute)
			};

		}

		/// <summary>
		/// Auto-start is switched off while the device and resolution are chosen, so the camera
		/// does not start before they are set. It prefers the last camera by name, otherwise the
		/// first one, and the last resolution, otherwise the first one. Auto-start is turned back
		/// on only when no resolution could be set.
		/// </summary>
		public override void OnApplyTemplate()
		{
			Camera = (CameraControl)Template.FindName("PART_Camera", this);
			Camera.AllowAutoStart = false;

			Camera.DeviceInfo = Camera.GetAvailableDevices().FirstOrDefault(c => c.Name == LastUsedCameraName);

			if (Camera.Device == null)
				Camera.DeviceInfo = Camera.GetAvailableDevices().FirstOrDefault();

			if (Camera.Device != null)
			{
				if (Camera.Device.GetAvailableResolutions().Any(r => r == LastUsedResolution))
					Camera.Device.Resolution = Camera.Device.GetAvailableResolutions().FirstOrDefault(r => r == LastUsedResolution);
				else
					Camera.Device.Resolution = Camera.Device.GetAvailableResolutions().FirstOrDefault();

				Camera.Start();
			}

			Camera.AllowAutoStart = Camera.Device?.Resolution == null;
		}
		#region Properties
		private TakePictureViewModel ViewModel => (TakePictureViewModel)DataContext;
		public BitmapSource CapturedImage
		{
			get => (BitmapSource)GetValue(CapturedImageProperty);
			set => SetValue(CapturedImageProperty, value);
		}
		#endregion

		#region SaveImageCommand
		/// <summary>
		/// Save is enabled only while a snapshot is held; both capture branches raise
		/// CanExecuteChanged so the button follows.
		/// </summary>
		bool SaveCommandCanExecute() => ViewModel.HasCapture;
		void SaveCommandExecuted()
		{
			SetValue(CapturedImageProperty, ViewModel.Image);
			Cancel();
		}
		#endregion
		#region CancelCommand
		void CancelCommandExecuted()
		{
			Cancel();
		}
		#endregion
		#region CaptureCommand
		void CaptureCommandExecuted()
		{
			// When a snapshot is held, it is discarded and the live image returns. Otherwise a
			// snapshot is taken and the current device and resolution are remembered.
			if(ViewModel.HasCapture)
			{
				ViewModel.HasCapture = false;
				ViewModel.CaptureCaption = "Erfassen";
				ViewModel.SaveCommand.RaiseCanExecuteChanged();
			}
			else
			{
				ViewModel.Image = Camera.TakeSnapshot();
				ViewModel.CaptureCaption = "Neuer Versuch";
				ViewModel.SaveCommand.RaiseCanExecuteChanged();
				LastUsedCameraName = Camera.DeviceInfo.Name;
				LastUsedResolution = Camera.Device.Resolution;
			}
		}
		#endregion
	}
}
