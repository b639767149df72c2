/*
 * Extends the DevExpress picture view model with relay commands and a bindable captured image. The
 * control sets these up when it creates the view model and passes itself to the base as owner.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using Raldero.Components.Commands;

using System.Windows.Media.Imaging;

namespace Raldero.Components.Imaging
{
	public class TakePictureViewModel : DevExpress.Xpf.Editors.Internal.TakePictureViewModel
	{
		public TakePictureViewModel(DevExpress.Xpf.Editors.Internal.TakePictureControl owner) : base(owner) 
		{
		}
		public RelayCommand<string> CaptureCommand {get; set;}
		public RelayCommand<string> SaveCommand {get; set;}
		public RelayCommand<string> CancelCommand {get; set;}
		public BitmapSource CapturedImage { get => GetValue<BitmapSource>(); set => SetValue(value); }
	}
}
