/*
 * Wraps one icon's metadata together with its large template and optional small DataTemplate, and
 * renders the large template to frozen bitmaps. InitialiseViewModels builds the full set: it reads
 * the embedded description JSON, creates one view model per entry in Listings.Icons, and copies
 * tags and texts onto icons whose names match. ReadValues and WriteValues copy values between the
 * view model and its IconDetailModel in either direction.
 */
using Raldero.Components.UI;
using Priletra.life.Controls.Models;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Priletra.life.Controls.ViewModels
{
	public class IconDetailViewModel : ViewModelBase
	{
		public IconDetailViewModel() { }
		public IconDetailViewModel(IconDetailModel details)
		{
			Model = details;
			ReadValues();
		}
		public IconDetailViewModel(KeyValuePair<string, Tuple<DataTemplate, DataTemplate>> input)
		{
			Name = input.Key;
			Tags = Array.Empty<string>();
			DisplayText = "";
			DescriptionText = "";
			Icon = input.Value.Item1;
			// The two templates are compared by reference. When both entries hold the same
			// template, no small icon is set, so HasSmallIcon is false and GetDataTemplate(false)
			// falls back to Icon.
			if (input.Value.Item2 != input.Value.Item1) SmallIcon = input.Value.Item2;
		}
		private IconDetailModel Model { get; set; }
		public string Name
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public IEnumerable<string> Tags
		{
			get { return GetValue<IEnumerable<string>>(); }
			set { SetValue(value); }
		}

		public string ReadableTags
		{
			get
			{
				// Unlike the model's ReadableTags, this joins the tags as stored, without
				// capitalizing them.
				return String.Join(",", Tags);
			}
		}

		public DataTemplate Icon
		{
			get { return GetValue<DataTemplate>(); }
			set { SetValue(value); }
		}

		public DataTemplate SmallIcon
		{
			get { return GetValue<DataTemplate>(); }
			set { SetValue(value); }
		}

		public bool HasSmallIcon => SmallIcon != null;

		public string DisplayText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public string DescriptionText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public void ReadValues()
		{
			if (Model == null) return;
			Name = Model.Name;
			Tags = Model.Tags;
			DisplayText = Model.DisplayText;
			DescriptionText = Model.DescriptionText;
		}

		public void WriteValues()
		{
			// A view model built from the icon listing has no model yet, so one is created here;
			// Tags is copied into a new array.
			if (Model == null) Model = new();
			Model.Name = Name;
			Model.Tags = Tags.ToArray();
			Model.DisplayText = DisplayText;
			Model.DescriptionText = DescriptionText;
		}

		public void AddTag(string tag)
		{
			// The duplicate check is case-sensitive: with "home" present, adding "Home" gives two
			// tags. Tags is replaced by a new list rather than changed in place, so the property
			// setter runs.
			if (!Tags.Any(t => t.Equals(tag)))
			{
				var list = new List<string>();
				list.AddRange(Tags);
				list.Add(tag);
				Tags = list;
			}
		}

		private static IconDetailViewModel[] LoadIconsFromResources()
		{
			return Listings.Icons.Select(icon => new IconDetailViewModel(icon)).ToArray<IconDetailViewModel>();
		}

		public DataTemplate GetDataTemplate(bool Big = true)
		{
			return Big ? Icon : SmallIcon is not null ? SmallIcon : Icon;
		}

		public Image CreateIconImage(Size IconSize)
		{
			var icon = GetBitmap(IconSize);
			return new Image()
			{
				Source = icon,
				Width = IconSize.Width,
				Height = IconSize.Height
			};
		}

		public RenderTargetBitmap GetBitmap(Size IconSize)
		{
			// Width and height are truncated to whole pixels at 96 DPI, e.g. a size of 31.7 by
			// 31.7 gives a 31 by 31 bitmap.
			var rtb = new RenderTargetBitmap(
						 (int)IconSize.Width,
						 (int)IconSize.Height,
						 96d,
						 96d,
						 PixelFormats.Default);


			var x = new Raldero.Components.Miscellaneous.Icon()
			{
				IconTemplate = GetDataTemplate(),
				BrushKey = "Black"
			};

			x.UpdateLayout();

			// The icon element belongs to no visual tree, so it has to be measured and arranged
			// here; without this it has no size and renders nothing.
			x.Measure(IconSize);
			x.Arrange(new(IconSize));

			rtb.Clear();
			rtb.Render(x);
			// Freezing makes the bitmap immutable, so it can be shared and used from other
			// threads.
			rtb.Freeze();
			return rtb;
		}

		public RenderTargetBitmap GetBitmapAsync(Size IconSize)
		{

			var rtb = new RenderTargetBitmap(
						 (int)IconSize.Width,
						 (int)IconSize.Height,
						 96d,
						 96d,
						 PixelFormats.Default);


			var x = new Raldero.Components.Miscellaneous.Icon()
			{
				IconTemplate = GetDataTemplate(),
				BrushKey = "Black"
			};

			x.UpdateLayout();

			x.CacheMode = new BitmapCache();

			x.Measure(IconSize);
			x.Arrange(new(IconSize));

			rtb.Clear();
			rtb.Render(x);
			rtb.Freeze();
			return rtb;
		}

		internal static IconDetailViewModel[] InitialiseViewModels()
		{
			IconDetailViewModel[] models;
			using (var stream = typeof(Raldero.Images.StaticProperties).Assembly.GetManifestResourceStream(IconKeyDescriptionFilename))
			{
				using (var sr = new StreamReader(stream))
				{
					var infos = JsonSerializer.Deserialize<IconDetailModel[]>(sr.ReadToEnd());
					var list = infos.Select(x => new IconDetailViewModel(x)).ToList();
					models = LoadIconsFromResources();

					list.ForEach(info =>
					{
						// Metadata entries with no matching icon name are dropped. Icons without
						// an entry keep the empty tags and texts set by the listing constructor.
						// If names repeat, only the first icon gets the data.
						var theModel = models.FirstOrDefault(x => x.Name == info.Name);
						if (theModel is null) return;
						else
						{
							theModel.Tags = info.Tags;
							theModel.DisplayText = info.DisplayText;
							theModel.DescriptionText = info.DescriptionText;
						}
					});

					return models;

				}
			}

		}

		private const string IconKeyDescriptionFilename = "Ql.Images.IconKeyDescription.json";
		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}
	}
}
