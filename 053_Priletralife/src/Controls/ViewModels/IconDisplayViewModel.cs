/*
 * Wraps an IconDetailViewModel for display and caches its large icon as a bitmap rendered at Size.
 * Size starts at 32 by 32, and setting it renders the bitmap again.
 */
using Raldero.Components.UI;
using Priletra.life.Controls.Models;
using Priletra.life.Enumerations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Priletra.life.Controls.ViewModels
{
	public class IconDisplayViewModel : ViewModelBase
	{
		public IconDisplayViewModel()
		{
			SetValue(new Size(32, 32), "Size");
		}
		public IconDisplayViewModel(IconDetailViewModel vm) : this()
		{
			Data = vm;
			IconAsDataTemplate = Data.Icon;
		}

		public RenderTargetBitmap Icon
		{
			get
			{
				// When nothing is cached, a read triggers Render and returns null for that call;
				// later reads return the stored bitmap.
				var result = GetValue<RenderTargetBitmap>();
				if (result != null) return result;
				Render();
				return null;
			}
			set => SetValue(value);
		}

		public DataTemplate IconAsDataTemplate
		{
			get { return GetValue<DataTemplate>(); }
			set { SetValue(value); }
		}

		public Size Size
		{
			get => GetValue<Size>();
			set => SetValue(value, OnSizeChanged);
		}

		private void OnSizeChanged()
		{
			Render();
		}

		public IconDetailViewModel Data { get; set; }

		public void Render()
		{
			Icon = Data.GetBitmapAsync(Size);
			if (Icon.CanFreeze) Icon.Freeze();
		}

		public IconDisplayViewModel Clone()
		{
			// Creates a new wrapper over the same Data, so the clone starts at 32 by 32 rather
			// than at the current Size.
			return new(Data);
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
