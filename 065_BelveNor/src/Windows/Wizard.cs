/*
 * Wraps a WizardWindow in a view-model. Pages added to Items are mirrored into the window's
 * WizardControl, get the wizard's Resources merged in, and receive the PageChanged callback. Every
 * selection change passes through OnPageChanged, which subclasses can use to redirect it, and Next
 * jumps to a page's NextPage enum when one is set. Finish and Cancel ask OnFinish and OnCancel
 * whether to end the dialog, and Closing treats any close that did not finish as a cancel.
 * ShowDialog sizes and shows the window, while Dispose unhooks events, clears the pages and closes
 * the window.
 */
using BelveNor.Controls;
using BelveNor.Mvvm;
using BelveNor.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace BelveNor.Windows
{
	[ContentProperty("Items")]
	public partial class Wizard : LoadingViewModelBase
	{
		private partial class WizardPageCollection : IList, ICollection, IEnumerable
		{
			/// <summary>
			/// Owner used to reach the window's WizardControl and Resources; set to null by
			/// ClearForClose.
			/// </summary>
			private Wizard Wizard;
			/// <summary>
			/// Callback handed to every page through SetPageChange.
			/// </summary>
			private Action<WizardPage> PageChanged;
			public object SyncRoot { get; } = new object();
			public WizardPageCollection(Wizard Wizard, Action<WizardPage> PageChanged)
				: base()
			{
				this.Wizard = Wizard;
				this.PageChanged = PageChanged;
			}
			public WizardPage GetPageByEnum(Enum page) => Inner.FirstOrDefault(p => page.Equals(p.Page));
			public WizardPage GetPageByName(string page) => Inner.FirstOrDefault(p => page == p.Name);
			public IEnumerator GetEnumerator() => Inner.GetEnumerator();

			/// <summary>
			/// Backing list whose positions Add and Insert keep in step with WizardControl.Items.
			/// </summary>
			private List<WizardPage> Inner = new List<WizardPage>();
			public void CopyTo(Array array, int index) => throw new Exception("Nicht Implementiert");
			public int Count => Inner.Count;

			public bool IsSynchronized => false;
			/// <summary>
			/// Returns the index the page takes, which is the count before adding: with 2 pages a
			/// new one returns 2. Values that are not pages go into neither list and return -1.
			/// </summary>
			public int Add(object value)
			{
				if (value is WizardPage page)
				{
					var result = Inner.Count;
					Inner.Add(page);
					Wizard.Window.WizardControl.Items.Add(page);
					InsertPage(page);
					return result;
				}
				return -1;
			}

			private void InsertPage(WizardPage page)
			{
				// The same dictionary object is merged into every page, and nothing is merged when
				// the wizard has none.
				if (Wizard.Resources != null)
					page.Resources.MergedDictionaries.Add(Wizard.Resources);
				page.SetPageChange(PageChanged);
			}

			/// <summary>
			/// Drops the wizard, the callback and the list, so members that touch Inner throw a
			/// NullReferenceException afterwards.
			/// </summary>
			public void ClearForClose()
			{
				PageChanged = null;
				Clear();
				Wizard = null;
				Inner = null;
			}

			public bool Contains(object value)
			{
				if (value is WizardPage page)
					return Inner.Contains(page);
				return false;
			}

			public int IndexOf(object value)
			{
				if (!(value is WizardPage page))
					return -1;
				return Inner.IndexOf(page);
			}

			/// <summary>
			/// Values that are not pages are ignored, and an index outside the list makes
			/// List.Insert throw before the control is touched.
			/// </summary>
			public void Insert(int index, object value)
			{
				if (value is not WizardPage page)
					return;
				Inner.Insert(index, page);
				Wizard.Window.WizardControl.Items.Insert(index, page);
				InsertPage(page);
			}

			/// <summary>
			/// The control is changed and the page closed only when Inner really held the page.
			/// </summary>
			public void Remove(object value)
			{
				if (value is WizardPage page && Inner.Remove(page))
				{
					Wizard.Window.WizardControl.Items.Remove(value);
					page.Close();
				}
			}

			/// <summary>
			/// Indexes at or beyond Count are ignored.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (Inner.Count <= index)
					return;
				Remove(Inner[index]);
			}

			public bool IsFixedSize => false;

			public bool IsReadOnly => false;

			public object this[int index]
			{
				get => Inner[index];
				// Replaces the page by removing and closing the old one, then inserting. With 3
				// pages, setting [1] closes the old second page and puts the new one at 1. Setting
				// [3] removes nothing and appends.
				set
				{
					if (value is not WizardPage page)
						return;
					RemoveAt(index);

					Insert(index, page);
				}
			}
		}

		private WizardPageCollection Pages;
		public IList Items { get => Pages; }
		private WizardWindow Window;
		/// <summary>
		/// Read straight from the control's selection, so it is null when no page is selected.
		/// </summary>
		public WizardPage ActivePage
			=> Window.WizardControl.SelectedItem as WizardPage;
		public string Titel
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public double Height
		{
			get => GetValue<double>();
			set => SetValue(value);
		}
		public double Width
		{
			get => GetValue<double>();
			set => SetValue(value);
		}
		public double MinHeight
		{
			get => GetValue<double>();
			set => SetValue(value);
		}
		public double MinWidth
		{
			get => GetValue<double>();
			set => SetValue(value);
		}

		public double MaxHeight
		{
			get => GetValue<double>();
			set => SetValue(value);
		}
		public double MaxWidth
		{
			get => GetValue<double>();
			set => SetValue(value);
		}

		public Thickness PagePadding
		{
			get => GetValue<Thickness>();
			set => SetValue(value);
		}



		public bool ShowIcon
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}
		public DataTemplate IconTemplate
		{
			get => GetValue<DataTemplate>();
			set => SetValue(value);
		}



		public DataTemplate FooterTemplate
		{
			get => GetValue<DataTemplate>();
			set => SetValue(value);
		}

		public Thickness FooterPadding
		{
			get => GetValue<Thickness>();
			set => SetValue(value);
		}




		public ResourceDictionary Resources
		{
			get => GetValue<ResourceDictionary>();
			set => SetValue(value);
		}

		public Wizard()
			: base(false)
		{
			// The window is created first, because the icon template below looks up its resources
			// through it.
			Window = new() { Wizard = this };

			// Monochrome icon template built in code that falls back to plain black and white
			// brushes when the themed keys are not found.
			var iconTemplate = new FrameworkElementFactory(typeof(Raldero.Components.Miscellaneous.Icon));
			iconTemplate.SetValue(Raldero.Components.Miscellaneous.Icon.SourceProperty, Window.FindResource("form-wizard"));
			iconTemplate.SetValue(Raldero.Components.Miscellaneous.Icon.IsMonochromeProperty, true);
			iconTemplate.SetValue(Raldero.Components.Miscellaneous.Icon.MonochromeForegroundProperty,
				Window.TryFindResource(new Raldero.Components.Miscellaneous.LWKeyExtension("Black"))
				?? Brushes.Black);
			iconTemplate.SetValue(Raldero.Components.Miscellaneous.Icon.MonochromeBackgroundProperty,
				Window.TryFindResource(new Raldero.Components.Miscellaneous.LWKeyExtension("White"))
				?? Brushes.White);
			iconTemplate.SetValue(Control.PaddingProperty, new Thickness(5, 2, 5, 2));

			FooterPadding = new Thickness(10, 0, 4, 0);
			PagePadding = new Thickness(0, 10, 0, 0);
			FooterTemplate = new DataTemplate();
			IconTemplate = new DataTemplate { VisualTree = iconTemplate };
			ShowIcon = true;
			MaxHeight = double.PositiveInfinity;
			MaxWidth = double.PositiveInfinity;
			MinHeight = 0;
			MinWidth = 0;
			Height = 630;
			Width = 750;
			// Created after the defaults are set, with this class's PageChanged method as the
			// callback for every page.
			Pages = new WizardPageCollection(this, PageChanged);
			// Lets the window's XAML bind to the properties above.
			Window.DataContext = this;
			Window.WizardControl.Next += WizardControl_Next;
			Window.WizardControl.Finish += Finish;
			Window.WizardControl.Cancel += Cancel;
			Window.Closing += Closing;
			Window.Closed += Closed;
		}

		/// <summary>
		/// When the current page names a NextPage enum and a matching page exists, the jump happens
		/// here and e.Cancel stops the control's own step forward. Otherwise the control advances
		/// normally.
		/// </summary>
		private void WizardControl_Next(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (Window.WizardControl.SelectedItem is WizardPage page
				&& page.NextPage is Enum pageEnum
				&& GotoPage(pageEnum) != null)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Copies Width and Height onto the window just before showing it, and a null dialog result
		/// becomes false.
		/// </summary>
		public bool ShowDialog()
		{
			using var tracer = Log.Tracer();
			Window.Width = Width;
			Window.Height = Height;
			return tracer.SetResult(Window.ShowDialog()).GetValueOrDefault();
		}

		/// <summary>
		/// Turns off every button and unhooks every handler before the window is closed, so this
		/// close does not reach Closing and OnCancel is not asked.
		/// </summary>
		protected override void Dispose()
		{
			Window.Wizard = null;
			Window.DataContext = null;
			Window.WizardControl.DataContext = null;
			Window.WizardControl.AllowCancel = false;
			Window.WizardControl.AllowFinish = false;
			Window.WizardControl.AllowBack = false;
			Window.WizardControl.AllowDrop = false;
			Window.WizardControl.AllowNext = false;
			Window.WizardControl.Next -= WizardControl_Next;

			Window.WizardControl.Finish -= Finish;
			Window.WizardControl.Cancel -= Cancel;
			Window.Closing -= Closing;
			Window.Closed -= Closed;
			Pages.ClearForClose();
			Window.WizardControl.SelectedItem = null;
			// Runs the close through the application dispatcher.
			Application.Current.Dispatcher.Invoke(Window.Close);

			LastPage = null;
			Window = null;
			Pages = null;
			HelperFunctions.CheckGC(20);
		}

		/// <summary>
		/// Page selected before the current change, passed to OnPageChanged as oldPage.
		/// </summary>
		private WizardPage LastPage;
		/// <summary>
		/// If OnPageChanged swaps the page, the substitute is selected; otherwise ActivePage is
		/// announced. LastPage records the requested page even when it was swapped.
		/// </summary>
		private void PageChanged(WizardPage page)
		{
			using var tracer = Log.Tracer(page);
			var pageToSet = page;
			OnPageChanged(LastPage, ref pageToSet);
			LastPage = page;
			if (page != pageToSet)
				Window.WizardControl.SelectedItem = pageToSet;
			else
				RaisePropertyChanged(nameof(ActivePage));
			tracer.SetResult(pageToSet);
		}
		/// <summary>
		/// A null page is ignored.
		/// </summary>
		public void GotoPage(WizardPage page)
		{
			if (page != null)
				Window.WizardControl.SelectedItem = page;
		}

		/// <summary>
		/// Closing this way still goes through Closing, so OnCancel can keep the wizard open unless
		/// Done is set.
		/// </summary>
		public void Cancel() => Window.Close();

		/// <summary>
		/// Throws when the name is blank or no page has it.
		/// </summary>
		public void GotoPage(string pageName)
		{
			if (!string.IsNullOrWhiteSpace(pageName)
				&& Pages.GetPageByName(pageName) is WizardPage page)
			{
				Window.WizardControl.SelectedItem = page;
			}
			else
				throw new Exception("Page mit dem Namen " + pageName + " nicht gefunden.");
		}

		/// <summary>
		/// Returns the page found, or null without navigating, which WizardControl_Next relies on.
		/// </summary>
		public WizardPage GotoPage(Enum page)
		{
			var pageToGoto = Pages.GetPageByEnum(page);
			GotoPage(pageToGoto);

			return pageToGoto;
		}
		/// <summary>
		/// Subclasses may assign newPage to redirect: setting it to oldPage keeps the user on the
		/// current page.
		/// </summary>
		protected virtual void OnPageChanged(WizardPage oldPage, ref WizardPage newPage)
		{
			using var tracer = Log.Tracer(oldPage, newPage);
		}

		protected virtual bool OnFinish()
		{
			using var tracer = Log.Tracer();
			return tracer.SetResult(true);
		}

		protected virtual bool OnCancel()
		{
			using var tracer = Log.Tracer();
			return tracer.SetResult(true);
		}

		/// <summary>
		/// Set once a finish or cancel has been accepted, so Closing stops consulting OnCancel.
		/// </summary>
		bool Done;
		/// <summary>
		/// Any close before Done counts as a cancel: if OnCancel refuses, the close is cancelled,
		/// otherwise the dialog result becomes false.
		/// </summary>
		private void Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (Done)
				return;
			Cancel(sender, e);
			if (!e.Cancel)
				Window.DialogResult = false;
		}

		private void Finish(object sender, System.ComponentModel.CancelEventArgs e)
		{
			using var tracer = Log.Tracer(sender, e);
			// Always cancelled, so the control never ends the wizard itself, and only the
			// DialogResult below closes the window.
			e.Cancel = true;

			if (OnFinish())
				Window.DialogResult = Done = true;

			tracer.SetResult(e.Cancel ? "Abschluss - Abgebrochen" : "Abgeschlossen");
		}

		/// <summary>
		/// If OnCancel accepts, loading stops and Done is set; if it refuses, e.Cancel keeps the
		/// wizard open.
		/// </summary>
		private void Cancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			using var tracer = Log.Tracer(sender, e);
			if (OnCancel())
			{
				StopLoading();
				Done = true;
			}
			else
				e.Cancel = true;
			tracer.SetResult(e.Cancel ? "Abgebrochen" : "Abbruch - Abgebrochen");
		}

		/// <summary>
		/// Unhooks the handlers once the window has closed, then calls Close again through the
		/// dispatcher.
		/// </summary>
		private void Closed(object sender, EventArgs e)
		{
			using var tracer = Log.Tracer(sender, e);
			Window.WizardControl.Finish -= Finish;
			Window.WizardControl.Cancel -= Cancel;
			Window.Closing -= Closing;
			Window.Closed -= Closed;
			Application.Current.Dispatcher.Invoke(Window.Close);
		}
	}
}
