/*
 * Defines the shared surface of a wizard page. It is a content control with caption and title,
 * enabled flags for the back, cancel, next and finish buttons, visible flags for those and help,
 * scroll settings, an optional description and footer, and four selection events. Some values are
 * derived in change callbacks rather than set directly. Each button's visible flag updates a
 * read-only Visibility value, a description updates HasDescription and DescriptionVisibility, and
 * a caption or title change rebuilds CaptionResolved. The events can only be fired through
 * internal methods, so outside code can listen but not raise them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Raldero.Components.Extensions;
// using static Raldero.Components.Extensions.DependencyExtensions;
using static Raldero.Infrastructure.Extensions.BoolExtensions;


namespace Raldero.Components.Wizard;

/// <summary>
/// Lets XAML x:Name set the page's Name property.
/// </summary>
[RuntimeNameProperty(nameof(Name))]
public abstract class WizardPageBase : ContentControl
{
    /// <summary>
    /// Plain CLR property, so it can't be a binding target and raises no change notice.
    /// </summary>
    public string NextPage { get; set; }
    /// <summary>
    /// Caption and Title both start null; a change to either rebuilds CaptionResolved through
    /// OnPropertyChanged.
    /// </summary>
    public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
    public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(WizardPageBase), new PropertyMetadata(null));


    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(WizardPageBase), new PropertyMetadata(null));


    /// <summary>
    /// Back, cancel and next start enabled; finish starts disabled, in line with its hidden
    /// default.
    /// </summary>
    public bool BackButtonEnabled { get => (bool)GetValue(BackButtonEnabledProperty); set => SetValue(BackButtonEnabledProperty, value); }
    public static readonly DependencyProperty BackButtonEnabledProperty = DependencyProperty.Register(nameof(BackButtonEnabled), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true));


    public bool CancelButtonEnabled { get => (bool)GetValue(CancelButtonEnabledProperty); set => SetValue(CancelButtonEnabledProperty, value); }
    public static readonly DependencyProperty CancelButtonEnabledProperty = DependencyProperty.Register(nameof(CancelButtonEnabled), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true));


    public bool NextButtonEnabled { get => (bool)GetValue(NextButtonEnabledProperty); set => SetValue(NextButtonEnabledProperty, value); }
    public static readonly DependencyProperty NextButtonEnabledProperty = DependencyProperty.Register(nameof(NextButtonEnabled), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true));


    public bool FinishButtonEnabled { get => (bool)GetValue(FinishButtonEnabledProperty); set => SetValue(FinishButtonEnabledProperty, value); }
    public static readonly DependencyProperty FinishButtonEnabledProperty = DependencyProperty.Register(nameof(FinishButtonEnabled), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(false));




    public bool BackButtonVisible { get => (bool)GetValue(BackButtonVisibleProperty); set => SetValue(BackButtonVisibleProperty, value); }
    /// <summary>
    /// Changing the bool sets the matching read-only Visibility key, and the Visibility
    /// getter recomputes from the bool on every read.
    /// </summary>
    public static readonly DependencyProperty BackButtonVisibleProperty = DependencyProperty.Register(nameof(BackButtonVisible), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true, new PropertyChangedCallback(OnBackButtonVisibleChanged)));
    /// <summary>
    /// Runs only when the bool actually changes, so until then the key keeps its registered
    /// default, Visible as the enum's zero value.
    /// </summary>
    static void OnBackButtonVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => d.SetValue(BackButtonVisibilityProperty, ((bool)e.NewValue).ToVisibility());
    static readonly DependencyPropertyKey BackButtonVisibilityProperty = DependencyProperty.RegisterReadOnly(nameof(BackButtonVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(default(Visibility)));
    public Visibility BackButtonVisibility => ((bool)GetValue(BackButtonVisibleProperty)).ToVisibility();



    /// <summary>
    /// Cancel and next follow the same bool-to-Visibility pattern as back, both starting true.
    /// </summary>
    public bool CancelButtonVisible { get => (bool)GetValue(CancelButtonVisibleProperty); set => SetValue(CancelButtonVisibleProperty, value); }
    public static readonly DependencyProperty CancelButtonVisibleProperty = DependencyProperty.Register(nameof(CancelButtonVisible), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true, new PropertyChangedCallback(OnCancelButtonVisibleChanged)));
    static void OnCancelButtonVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => d.SetValue(CancelButtonVisibilityProperty, ((bool)e.NewValue).ToVisibility());
    static readonly DependencyPropertyKey CancelButtonVisibilityProperty = DependencyProperty.RegisterReadOnly(nameof(CancelButtonVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(default(Visibility)));
    public Visibility CancelButtonVisibility => ((bool)GetValue(CancelButtonVisibleProperty)).ToVisibility();


    public bool NextButtonVisible { get => (bool)GetValue(NextButtonVisibleProperty); set => SetValue(NextButtonVisibleProperty, value); }
    public static readonly DependencyProperty NextButtonVisibleProperty = DependencyProperty.Register(nameof(NextButtonVisible), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(true, new PropertyChangedCallback(OnNextButtonVisibleChanged)));
    static void OnNextButtonVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => d.SetValue(NextButtonVisibilityProperty, ((bool)e.NewValue).ToVisibility());
    static readonly DependencyPropertyKey NextButtonVisibilityProperty = DependencyProperty.RegisterReadOnly(nameof(NextButtonVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(default(Visibility)));
    public Visibility NextButtonVisibility => ((bool)GetValue(NextButtonVisibleProperty)).ToVisibility();



    public bool FinishButtonVisible { get => (bool)GetValue(FinishButtonVisibleProperty); set => SetValue(FinishButtonVisibleProperty, value); }
    public static readonly DependencyProperty FinishButtonVisibleProperty = DependencyProperty.Register(nameof(FinishButtonVisible), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(false, new PropertyChangedCallback(OnFinishButtonVisibleChanged)));
    static void OnFinishButtonVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => d.SetValue(FinishButtonVisibilityProperty, ((bool)e.NewValue).ToVisibility());
    /// <summary>
    /// Finish and help start false, and their keys start Collapsed rather than the enum default.
    /// </summary>
    static readonly DependencyPropertyKey FinishButtonVisibilityProperty = DependencyProperty.RegisterReadOnly(nameof(FinishButtonVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(Visibility.Collapsed));
    public Visibility FinishButtonVisibility => ((bool)GetValue(FinishButtonVisibleProperty)).ToVisibility();



    public bool HelpButtonVisible { get => (bool)GetValue(HelpButtonVisibleProperty); set => SetValue(HelpButtonVisibleProperty, value); }
    public static readonly DependencyProperty HelpButtonVisibleProperty = DependencyProperty.Register(nameof(HelpButtonVisible), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(false, new PropertyChangedCallback(OnHelpButtonVisibleChanged)));
    static void OnHelpButtonVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => d.SetValue(HelpButtonVisibilityProperty, ((bool)e.NewValue).ToVisibility());
    static readonly DependencyPropertyKey HelpButtonVisibilityProperty = DependencyProperty.RegisterReadOnly(nameof(HelpButtonVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(Visibility.Collapsed));
    public Visibility HelpButtonVisibility => ((bool)GetValue(HelpButtonVisibleProperty)).ToVisibility();



    /// <summary>
    /// Scroll settings default to vertical Auto, horizontal Disabled and no logical scrolling; they
    /// have no callbacks, so nothing else on the page reacts to them.
    /// </summary>
    public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
    public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(WizardPageBase), new UIPropertyMetadata(ScrollBarVisibility.Auto));

    public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }
    public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(WizardPageBase), new UIPropertyMetadata(ScrollBarVisibility.Disabled));

    public bool CanContentScroll { get => (bool)GetValue(CanContentScrollProperty); set => SetValue(CanContentScrollProperty, value); }
    public static readonly DependencyProperty CanContentScrollProperty = DependencyProperty.Register("CanContentScroll", typeof(bool), typeof(WizardPageBase), new UIPropertyMetadata(false));



    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(WizardPageBase), new PropertyMetadata(null, new PropertyChangedCallback(OnDescriptionChanged)));
    /// <summary>
    /// Whitespace counts as no description: "  " gives HasDescription false, "Info" gives true, and
    /// DescriptionVisibility follows that bool.
    /// </summary>
    static void OnDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { var hasDescription = !string.IsNullOrWhiteSpace(e.NewValue as string); d.SetValue(HasDescriptionProperty, hasDescription); d.SetValue(DescriptionVisibilityProperty, hasDescription.ToVisibility()); }
    /// <summary>
    /// Written by the description callback; the CLR wrapper has no setter and the attribute marks
    /// it read-only for designers.
    /// </summary>
    [ReadOnly(true)]
    public bool HasDescription { get => (bool)GetValue(HasDescriptionProperty); }
    /// <summary>
    /// Defaults are false and Collapsed, which hold until a description is first set.
    /// </summary>
    public static readonly DependencyProperty HasDescriptionProperty = DependencyProperty.Register(nameof(HasDescription), typeof(bool), typeof(WizardPageBase), new PropertyMetadata(false));
    [ReadOnly(true)]
    public Visibility DescriptionVisibility { get => (Visibility)GetValue(DescriptionVisibilityProperty); }
    public static readonly DependencyProperty DescriptionVisibilityProperty = DependencyProperty.Register(nameof(DescriptionVisibility), typeof(Visibility), typeof(WizardPageBase), new PropertyMetadata(Visibility.Collapsed));


    /// <summary>
    /// Holds the trimmed Caption and Title joined for display, as ResolveCaptionTitle computes it.
    /// </summary>
    [ReadOnly(true)]
    public string CaptionResolved { get => (string)GetValue(CaptionResolvedProperty); set => SetValue(CaptionResolvedProperty, value); }
    public static readonly DependencyProperty CaptionResolvedProperty = DependencyProperty.Register(nameof(CaptionResolved), typeof(string), typeof(WizardPageBase), new PropertyMetadata(null));


    /// <summary>
    /// Each selection event passes this page as sender and the given args unchanged.
    /// </summary>
    public event SelectedEventHandler Selected;
    /// <summary>
    /// Each event has its own delegate type, and all four share one signature.
    /// </summary>
    public delegate void SelectedEventHandler(object sender, WizardSelectedPageChangeEventArgs e);
    internal void RaiseSelected(WizardSelectedPageChangeEventArgs e) => Selected?.Invoke(sender: this, e);

    public event UnselectedEventHandler Unselected;
    public delegate void UnselectedEventHandler(object sender, WizardSelectedPageChangeEventArgs e);
    internal void RaiseUnselected(WizardSelectedPageChangeEventArgs e) => Unselected?.Invoke(sender: this, e);

    public event UnselectingEventHandler Unselecting;
    public delegate void UnselectingEventHandler(object sender, WizardSelectedPageChangeEventArgs e);
    internal void RaiseUnselecting(WizardSelectedPageChangeEventArgs e) => Unselecting?.Invoke(sender: this, e);

    public event SelectingEventHandler Selecting;
    public delegate void SelectingEventHandler(object sender, WizardSelectedPageChangeEventArgs e);
    internal void RaiseSelecting(WizardSelectedPageChangeEventArgs e) => Selecting?.Invoke(sender: this, e);

    /// <summary>
    /// Gives subclasses the raw ContentControl.Content, bypassing the overridable typed property.
    /// </summary>
    protected object content { get => base.Content; set => base.Content = value; }
    /// <summary>
    /// Hides the base Content with a typed, overridable version; content that isn't a
    /// FrameworkElement reads back as null.
    /// </summary>
    public virtual new FrameworkElement Content { get => content as FrameworkElement; set => content = value; }


    public object FooterContent { get => GetValue(FooterContentProperty); set => SetValue(FooterContentProperty, value); }
    public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(WizardPageBase), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFooterContentChanged)));

    /// <summary>
    /// Passes footer changes to ContentControl's OnContentChanged, so overrides of that hook see
    /// footer swaps as well as content swaps.
    /// </summary>
    static void OnFooterContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The cast holds because the property is registered on this type, and subclasses are still
        // WizardPageBase.
        var page = (WizardPageBase)d;
        page.OnContentChanged(e.OldValue, e.NewValue);
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        // Only Caption and Title changes rebuild CaptionResolved; the base handler must still run
        // for every property.
        if (e.Property == CaptionProperty || e.Property == TitleProperty)
        {
            this.ResolveCaptionTitle();
        }
        base.OnPropertyChanged(e);
    }

    /// <summary>
    /// The separator appears only when both parts have text. Caption " Step 1 " and Title "Address"
    /// give "Step 1 - Address". A null Caption gives "Address", and a whitespace-only Caption trims
    /// to empty and also drops the separator.
    /// </summary>
    void ResolveCaptionTitle() => CaptionResolved = Caption?.Trim() + (string.IsNullOrWhiteSpace(Caption) || string.IsNullOrWhiteSpace(Title) ? "" : " - ") + Title?.Trim();
}
