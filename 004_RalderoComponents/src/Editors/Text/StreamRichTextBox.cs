/*
 * A rich text box that edits a Stream supplied as its DataContext. It loads the stream as a XAML
 * package and writes changes back when focus leaves. Load and save both walk every hyperlink to
 * attach the shared LinkCommand and derive link parameters. TextChanged marks the content dirty
 * only while a stream is attached, and moving focus into the named toolbar keeps focus and skips
 * the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Raldero.Components.Editors.Text
{
    public class StreamRichTextBox : RichTextBox
	{
		/// <summary>
		/// Shared by every instance; links get whatever command is set here at the time of a load
		/// or save.
		/// </summary>
		public static ICommand LinkCommand { get; set; }

		private Stream Stream;
		public UserControl Toolbar;
		/// <summary>
		/// Dirty flag, set by edits and cleared on save or after a failed load.
		/// </summary>
		bool mustsave;
		public StreamRichTextBox() 
		{ 
			DataContextChanged += StreamChanged;
			PreviewLostKeyboardFocus += StreamRichTextBox_PreviewLostKeyboardFocus;
			TextChanged += (_, __) => changed();
		}

		public static IEnumerable<T> GetDependencyObjectChildren<T>(DependencyObject root) where T : DependencyObject
		{
			// Walks the logical tree depth-first, adding each parent before its descendants, so
			// links nested in other elements are found too.
			List<T> lis = new();
			foreach (DependencyObject c in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
			{
				if (c is T)
					lis.Add((T)c);

				lis.AddRange(GetDependencyObjectChildren<T>(c));
			}

			return lis;
		}

		void StreamChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			TextRange range = new(Document.ContentStart, Document.ContentEnd);
			if (e.NewValue == null)
			{
				// A null DataContext gives an empty in-memory stream loaded as plain text, so the
				// box starts empty.
				Stream = new MemoryStream();
				range.Load(Stream, DataFormats.Text);
			}
			else if (e.NewValue is Stream)
			{
				Stream = (Stream)e.NewValue;
				// Reading from position zero and rewinding afterwards leaves the stream at its
				// start for the later save.
				if (Stream.CanSeek)
					Stream.Position = 0;

				try
				{
					range.Load(Stream, DataFormats.XamlPackage);
				}
				catch (Exception ex)
				{
					range.Text = "Fehlerhafte Nachricht: " + ex.Message;
					// Setting the error text raises TextChanged; clearing the flag afterwards
					// keeps that text out of the stream.
					mustsave = false;
				}

				if (Stream.CanSeek)
					Stream.Position = 0;

				foreach (Hyperlink h in GetDependencyObjectChildren<Hyperlink>(Document))
				{
					h.CommandTarget = Application.Current.MainWindow;
					h.Command = LinkCommand;

					// Links without a parameter take their own text as target when it is a
					// priletra or http(s) address.
					if (h.CommandParameter == null || string.IsNullOrWhiteSpace(h.CommandParameter?.ToString()))
					{
						string text = new TextRange(h.ContentStart, h.ContentEnd).Text;
						if (text.Trim().ToLower().StartsWith("priletra://"))
						{
							h.CommandParameter = text;
							ToolTip ??= "Priletra.life-Link " + text;
						}
						else if(text.Trim().ToLower().StartsWith("http://") || text.Trim().ToLower().StartsWith("https://"))
						{
							h.CommandParameter = text;
							ToolTip ??= "HTTP-Link " + text;
						}
						else
						{
							h.Command = null;
							h.ToolTip = "Diese Art von URL wird von Priletra.life zur Zeit nicht unterstützt";
							// Skips to the next link.
							continue;
						}
					}
					else
					{
						if (h.CommandParameter.ToString().Trim().ToLower().StartsWith("priletra://v"))
						{
							h.CommandParameter = h.CommandParameter?.ToString().Trim();
						}
						else if (h.CommandParameter.ToString().Trim().ToLower().StartsWith("priletra://") && !h.CommandParameter.ToString().Contains("?"))
						{
							h.CommandParameter = h.CommandParameter?.ToString().Trim() + "?Link: " + new TextRange(h.ContentStart, h.ContentEnd).Text.Trim();
						}
					}
				}
			}
		}

		private void StreamRichTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Marking the event handled keeps focus in the box when the new focus is a named
			// element inside Toolbar, and the save below is then skipped.
			e.Handled = e.NewFocus is FrameworkElement element && !string.IsNullOrWhiteSpace(element.Name) && LogicalTreeHelper.FindLogicalNode(Toolbar, element.Name) != null;
			if (!e.Handled && mustsave)
			{
				mustsave = false;
				foreach (Hyperlink h in GetDependencyObjectChildren<Hyperlink>(Document))
				{
					h.CommandTarget = null;
					h.Command = null;
				}

				TextRange range = new(Document.ContentStart, Document.ContentEnd);
				// Save runs with link commands and targets cleared, and they are restored in the
				// loop after it.
				range.Save(Stream, DataFormats.XamlPackage);

				foreach (Hyperlink h in GetDependencyObjectChildren<Hyperlink>(Document))
				{
					h.CommandTarget = Application.Current.MainWindow;
					h.Command = LinkCommand;

					if (h.CommandParameter == null || string.IsNullOrWhiteSpace(h.CommandParameter?.ToString()))
					{
						string text = new TextRange(h.ContentStart, h.ContentEnd).Text;
						if (text.Trim().ToLower().StartsWith("priletra://"))
						{
							h.CommandParameter = text;
							ToolTip ??= "Priletra.life-Link " + text;
						}
						else if (text.Trim().ToLower().StartsWith("http://") || text.Trim().ToLower().StartsWith("https://"))
						{
							h.CommandParameter = text;
							ToolTip ??= "HTTP-Link " + text;
						}
						else
						{
							h.Command = null;
							h.ToolTip = "Diese Art von URL wird von Priletra.life zur Zeit nicht unterstützt";
							continue;
						}
					}
					else
					{
						if (h.CommandParameter.ToString().Trim().ToLower().StartsWith("priletra://v"))
						{
							h.CommandParameter = h.CommandParameter?.ToString().Trim();
						}
						else if (h.CommandParameter.ToString().Trim().ToLower().StartsWith("priletra://") && !h.CommandParameter.ToString().Contains("?"))
						{
							// In this loop the link text follows a bare "?".
							h.CommandParameter = h.CommandParameter?.ToString().Trim() + "?" + new TextRange(h.ContentStart, h.ContentEnd).Text.Trim();
						}
					}
				}

				if (Stream.CanSeek)
				{
					// Save wrote from position zero, so trimming the length drops older bytes
					// beyond the new content. Example: 500 old bytes and 300 new bytes leave a
					// 300-byte stream rewound to zero.
					Stream.SetLength(Stream.Position);
					Stream.Position = 0;
				}
			}
		}

		private void changed()
		{
			if (Stream != null)
				mustsave = true;
		}
	}
}
