/*
 * A bindable holder for one captured bitmap; setting it raises a change notification.
 */
using DevExpress.Mvvm;
using System.Windows.Media.Imaging;

namespace Raldero.Components.Imaging
{
	public class TakePictureModel : BindableBase
	{
		public BitmapSource CapturedImage { get => GetValue<BitmapSource>(); set => SetValue(value); }

	}
}
