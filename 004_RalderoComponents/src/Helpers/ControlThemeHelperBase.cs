/*
 * Gives theme helpers for a WPF control of type T the foreground colours of the light and dark
 * themes, read from the lightweight theme palettes. It also collects typed elements from a
 * rich-edit document. Derived classes use IsDarkMode to choose between the two colours and can
 * fill ColorMapping for their own recolouring.
 */
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraRichEdit;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System;
using DevExpress.XtraRichEdit.API.Native;
using Priletra.life.Types;
using Priletra.life.Types.Contracts;

namespace Raldero.Components.Helpers
{
	public class ControlThemeHelperBase<T> where T : Control
	{
		protected Dictionary<System.Drawing.Color, System.Drawing.Color> ColorMapping = new();
		public ControlThemeHelperBase(T control)
		{
			Control = control;
		}
		protected T Control { get; set; }
		/// <summary>
		/// Both colours are looked up again on every read, not cached.
		/// </summary>
		protected System.Drawing.Color LightForeGround => GetColorFromPalette(nameof(Themes.Office2019Colorful), "Brush.Foreground");
		protected System.Drawing.Color DarkForeGround => GetColorFromPalette(nameof(Themes.Office2019Black), "Brush.Foreground");
		/// <summary>
		/// An unset dark-theme flag counts as light mode.
		/// </summary>
		protected bool IsDarkMode => StaticProperties.IsDarkTheme ?? false;
		/// <summary>
		/// Throws if the theme or the palette key is missing. The alpha channel is dropped, so the
		/// result is always fully opaque.
		/// </summary>
		private System.Drawing.Color GetColorFromPalette(string theme, string key)
		{
			var t = LightweightThemeManager.GetTheme(theme);
			if (t is null)
				throw new Exception($"Theme mit dem Namen {theme} konnte nicht gefunden werden.");
			var property = t.Palette[key];
			if (property == null)
				throw new Exception($"Das gewählte Theme beeinhaltet keinen definierten Wert für den Key {key}");
			System.Windows.Media.SolidColorBrush col = property as System.Windows.Media.SolidColorBrush;
			return System.Drawing.Color.FromArgb(col.Color.R, col.Color.G, col.Color.B);
		}
		/// <summary>
		/// Walks the whole document once with a DocumentIterator and keeps every element of type
		/// TElement in the order it was visited. Returns an empty list when none match.
		/// </summary>
		protected List<TElement> GetDocumentElements<TElement>(Document doc)
		{
			var collection = new List<TElement>();
			DocumentIterator documentItarator = new DocumentIterator(doc, false);
			while (documentItarator.MoveNext())
			{
				if (documentItarator.Current is TElement element)
				{
					collection.Add(element);
				}
			}
			return collection;
		}
	}
}
