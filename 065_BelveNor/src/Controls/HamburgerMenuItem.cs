/*
 * Extends the DevExpress hamburger menu navigation button with dependency properties that
 * templates read for the item's page view and header. Two read-only values apply fallbacks.
 * ActualViewContent is ViewContent, or the DataContext when ViewContent is null. ActualHeaderText
 * is HeaderText, or the button Content when HeaderText is null. The change callbacks,
 * DataContextChanged and OnContentChanged keep both values current, so templates can bind to the
 * Actual properties and need no fallback logic of their own. Each constructed item also takes a
 * distinct Art value from a shared counter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.WindowsUI;
using Enum = System.Enum;

namespace BelveNor.Controls;

public partial class HamburgerMenuItem : DevExpress.Xpf.WindowsUI.HamburgerMenuNavigationButton
{
	/// <summary>
	/// Shared by all instances and advanced only through Interlocked.Increment, so items
	/// constructed concurrently still receive different numbers.
	/// </summary>
	private static int _FallBackValue = 0;
	public System.Enum Art
	{
		get => (System.Enum)GetValue(ArtProperty);
		set => SetValue(ArtProperty, value);
	}

	public static readonly DependencyProperty ArtProperty =
		DependencyProperty.Register("Art", typeof(Enum), typeof(HamburgerMenuNavigationButton), new PropertyMetadata());

	public HamburgerMenuItem()
	{
		// Gives each item a distinct default Art: the first item constructed gets 1, the second 2,
		// and so on, each cast to FallBackEnum; a value set later in XAML or code replaces it.
		Art = (FallBackEnum)System.Threading.Interlocked.Increment(ref _FallBackValue);
		// DataContextChanged supplies DependencyPropertyChangedEventArgs, so the static change
		// callback can be reused directly; when ViewContent is set, a new DataContext leaves
		// ActualViewContent untouched.
		DataContextChanged += ((_, e)
			                =>
			{
				//that isn't going to be used, but we have to initialize the value so everything works as expected in the data templates
				if (ViewContent == null) ViewContentChanged(this, e);

			});
	}


	public Thickness ViewPadding
	{
		get => (Thickness)GetValue(ViewPaddingProperty);
		set => SetValue(ViewPaddingProperty, value);
	}

	public DataTemplate ViewTemplate
	{
		get => (DataTemplate)GetValue(ViewTemplateProperty);
		set => SetValue(ViewTemplateProperty, value);
	}

	/// <summary>
	/// Thickness order is left, top, right, bottom: 16 left and right, 8 above and below the view.
	/// </summary>
	public static readonly DependencyProperty ViewPaddingProperty =
		DependencyProperty.Register("ViewPadding", typeof(Thickness), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(new Thickness(16, 8, 16, 8)
				,
				null));

	public static readonly DependencyProperty ViewTemplateProperty =
		DependencyProperty.Register("ViewTemplate", typeof(DataTemplate), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata());

	/// <summary>
	/// Computes ActualViewContent as ViewContent ?? DataContext. Example: clearing ViewContent back
	/// to null makes ActualViewContent show the current DataContext again instead of null.
	/// </summary>
	private static void ViewContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		d.SetValue(ActualViewContentPropertyKey, ((HamburgerMenuItem)d).ViewContent ?? ((HamburgerMenuItem)d).DataContext);
	}

	public object ViewContent
	{
		get => GetValue(ViewContentProperty);
		set => SetValue(ViewContentProperty, value);
	}

	/// <summary>
	/// The key is registered as object, so the stored value is returned as object.
	/// </summary>
	public object ActualViewContent => GetValue(ActualViewContentPropertyKey.DependencyProperty);

	public static readonly DependencyProperty ViewContentProperty =
		DependencyProperty.Register("ViewContent", typeof(object), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(null, ViewContentChanged));

	/// <summary>
	/// Outside code can only read it; the change handlers write it through this key, and it stays
	/// null until ViewContent or DataContext changes.
	/// </summary>
	internal static readonly DependencyPropertyKey ActualViewContentPropertyKey =
		DependencyProperty.RegisterReadOnly("ActualViewContent", typeof(object), typeof(HamburgerMenuNavigationButton),
			new FrameworkPropertyMetadata());

	public string HeaderText
	{
		get => (string)GetValue(HeaderTextProperty);
		set => SetValue(HeaderTextProperty, value);
	}

	/// <summary>
	/// Computes ActualHeaderText as HeaderText ?? Content, so clearing HeaderText falls back to the
	/// button Content.
	/// </summary>
	private static void HeaderTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		d.SetValue(ActualHeaderTextPropertyKey, ((HamburgerMenuItem)d).HeaderText ?? ((HamburgerMenuItem)d).Content);
	}

	/// <summary>
	/// The key is registered as string, so the stored value is returned as string.
	/// </summary>
	public string ActualHeaderText => (string)GetValue(ActualHeaderTextPropertyKey.DependencyProperty);

	public static readonly DependencyProperty HeaderTextProperty =
		DependencyProperty.Register("HeaderText", typeof(string), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(null, HeaderTextChanged));

	internal static readonly DependencyPropertyKey ActualHeaderTextPropertyKey =
		DependencyProperty.RegisterReadOnly("ActualHeaderText", typeof(string), typeof(HamburgerMenuNavigationButton),
			new FrameworkPropertyMetadata());

	/// <summary>
	/// Base handling runs first; Content feeds ActualHeaderText only while HeaderText is null, so
	/// an explicit HeaderText keeps priority when Content changes later.
	/// </summary>
	protected override void OnContentChanged(object oldContent, object newContent)
	{
		base.OnContentChanged(oldContent, newContent);
		if (HeaderText == null)
			SetValue(ActualHeaderTextPropertyKey, newContent);
	}

	public Thickness HeaderTextPadding
	{
		get => (Thickness)GetValue(HeaderTextPaddingProperty);
		set => SetValue(HeaderTextPaddingProperty, value);
	}

	/// <summary>
	/// Defaults to 10 left, 5 top, 10 right and 7 bottom around the header text.
	/// </summary>
	public static readonly DependencyProperty HeaderTextPaddingProperty =
		DependencyProperty.Register("HeaderTextPadding", typeof(Thickness), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(new Thickness(10, 5, 10, 7)
				,
				null));

	public Thickness HeaderLeftContentPadding
	{
		get => (Thickness)GetValue(HeaderLeftContentPaddingProperty);
		set => SetValue(HeaderLeftContentPaddingProperty, value);
	}

	public double HeaderTextFontSize
	{
		get => (double)GetValue(HeaderTextFontSizeProperty);
		set => SetValue(HeaderTextFontSizeProperty, value);
	}

	public Brush HeaderTextBrush
	{
		get => (Brush)GetValue(HeaderTextBrushProperty);
		set => SetValue(HeaderTextBrushProperty, value);
	}

	public DataTemplate HeaderLeftTemplate
	{
		get => (DataTemplate)GetValue(HeaderLeftTemplateProperty);
		set => SetValue(HeaderLeftTemplateProperty, value);
	}

	public object HeaderLeftContent
	{
		get => GetValue(HeaderLeftContentProperty);
		set => SetValue(HeaderLeftContentProperty, value);
	}

	public static readonly DependencyProperty HeaderLeftContentPaddingProperty =
		DependencyProperty.Register("HeaderLeftContentPadding", typeof(Thickness), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(new Thickness(16, 8, 16, 8)
				,
				null));

	/// <summary>
	/// The 24d literal matters because the property type is double, and an int default would be
	/// rejected at registration.
	/// </summary>
	public static readonly DependencyProperty HeaderTextFontSizeProperty =
		DependencyProperty.Register("HeaderTextFontSize", typeof(double), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata(24d));

	public static readonly DependencyProperty HeaderTextBrushProperty =
		DependencyProperty.Register("HeaderTextBrush", typeof(Brush), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata());

	public static readonly DependencyProperty HeaderLeftTemplateProperty =
		DependencyProperty.Register("HeaderLeftTemplate", typeof(DataTemplate), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata());

	public static readonly DependencyProperty HeaderLeftContentProperty =
		DependencyProperty.Register("HeaderLeftContent", typeof(object), typeof(HamburgerMenuNavigationButton),
			new PropertyMetadata());

	public ScrollBarVisibility HorizontalScrollBarVisibility
	{
		get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
		set => SetValue(HorizontalScrollBarVisibilityProperty, value);
	}

	public ScrollBarVisibility VerticalScrollBarVisibility
	{
		get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
		set => SetValue(VerticalScrollBarVisibilityProperty, value);
	}

	/// <summary>
	/// By default horizontal scrolling is Disabled and vertical scrolling is Auto, so wide content
	/// does not scroll sideways unless this is changed.
	/// </summary>
	public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
		DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility),
			typeof(HamburgerMenuNavigationButton), new PropertyMetadata(ScrollBarVisibility.Disabled));

	public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
		DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility),
			typeof(HamburgerMenuNavigationButton), new PropertyMetadata(ScrollBarVisibility.Auto));

}
