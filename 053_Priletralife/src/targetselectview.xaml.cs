/*
 * A WPF user control that takes recipient-source collections and per-category add permissions as
 * dependency properties and passes each change on to a view model looked up in its XAML resources.
 * Targets and SelectedTargets are passed on only when the new value is non-null, while each CanAdd
 * flag is passed on whenever its value changes. When AutomaticPreloadDefaults is true, loading the
 * control has the view model prepare default addresses behind a busy message, and unloading
 * empties the Targets collection.
 */
namespace Priletra.life;

using Documents;
using Priletra.life.Infrastructure;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Interaktionslogik für TargetSelectView.xaml
/// </summary>
public partial class TargetSelectView : UserControl
{
	/// <summary>
	/// Resolved once in the constructor, and every change callback below writes into it, so it must
	/// be assigned before any of those callbacks can run.
	/// </summary>
	private readonly TargetSelectViewModel ViewModel;

	public TargetSelectView()
	{
		InitializeComponent();
		this.Loaded += TargetSelectView_Loaded;
		this.Unloaded += TargetSelectView_Unloaded;
		// FindResource throws if no resource has this key, and the cast fails if the resource is a
		// different type, so the control cannot be built without a matching TargetSelectViewModel
		// resource.
		this.ViewModel = (TargetSelectViewModel)FindResource("ViewModel");
		// Must stay after the ViewModel assignment, because setting the property runs
		// OnCanAddMitgliederChanged, which uses ViewModel. The callback runs only when the value
		// differs from the default true. When unlicensed, false reaches the view model. When
		// licensed, no callback runs and the view model keeps its own value.
		this.CanAddMitglieder = Licensing.IsLicensed(Licensing.Modules.club);
	}



	public ObservableCollection<RecipientSourceViewModel> Targets
	{
		get { return (ObservableCollection<RecipientSourceViewModel>)GetValue(TargetsProperty); }
		set { SetValue(TargetsProperty, value); }
	}


	public static readonly DependencyProperty TargetsProperty =
		DependencyProperty.Register("Targets", typeof(ObservableCollection<RecipientSourceViewModel>), typeof(TargetSelectView),
			new PropertyMetadata(null, OnTargetsChanged));

	private static void OnTargetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		// A null value is ignored, so setting Targets to null leaves the view model holding the
		// previous collection.
		if(e.NewValue != null)
		{
			((TargetSelectView)d).ViewModel.Targets = (ObservableCollection<RecipientSourceViewModel>)e.NewValue;
		}
	}


	public ObservableCollection<RecipientSourceViewModel> SelectedTargets
	{
		get { return (ObservableCollection<RecipientSourceViewModel>)GetValue(SelectedTargetsProperty); }
		set { SetValue(SelectedTargetsProperty, value); }
	}
	public static readonly DependencyProperty SelectedTargetsProperty =
		DependencyProperty.Register("SelectedTargets", typeof(ObservableCollection<RecipientSourceViewModel>), typeof(TargetSelectView),
			new PropertyMetadata(null, OnSelectedTargetsChanged));

	private static void OnSelectedTargetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if(e.NewValue != null)
		{
			((TargetSelectView)d).ViewModel.SelectedTargets = (ObservableCollection<RecipientSourceViewModel>)e.NewValue;
		}
	}


	public bool CanAddTn
	{
		get { return (bool)GetValue(CanAddTnProperty); }
		set { SetValue(CanAddTnProperty, value); }
	}
	public static readonly DependencyProperty CanAddTnProperty =
		DependencyProperty.Register("CanAddTn", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddTnChanged));

	/// <summary>
	/// WPF calls this only on an actual change. A CanAdd flag set to its default true therefore
	/// never reaches the view model, which keeps whatever value it started with.
	/// </summary>
	private static void OnCanAddTnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddTn = (bool)e.NewValue;
	}


	public bool CanAddFälle
	{
		get { return (bool)GetValue(CanAddFälleProperty); }
		set { SetValue(CanAddFälleProperty, value); }
	}
	public static readonly DependencyProperty CanAddFälleProperty =
		DependencyProperty.Register("CanAddFälle", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddFälleChanged));

	private static void OnCanAddFälleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddFälle = (bool)e.NewValue;
	}


	public bool CanAddKontakte
	{
		get { return (bool)GetValue(CanAddKontakteProperty); }
		set { SetValue(CanAddKontakteProperty, value); }
	}
	public static readonly DependencyProperty CanAddKontakteProperty =
		DependencyProperty.Register("CanAddKontakte", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddKontakteChanged));

	private static void OnCanAddKontakteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddKontakte = (bool)e.NewValue;
	}



	public bool CanAddAnsprechpartner
	{
		get { return (bool)GetValue(CanAddAnsprechpartnerProperty); }
		set { SetValue(CanAddAnsprechpartnerProperty, value); }
	}
	public static readonly DependencyProperty CanAddAnsprechpartnerProperty =
		DependencyProperty.Register("CanAddAnsprechpartner", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddAnsprechpartnerChanged));

	private static void OnCanAddAnsprechpartnerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddAnsprechpartner = (bool)e.NewValue;
	}



	public bool CanAddMitarbeiter
	{
		get { return (bool)GetValue(CanAddMitarbeiterProperty); }
		set { SetValue(CanAddMitarbeiterProperty, value); }
	}
	public static readonly DependencyProperty CanAddMitarbeiterProperty =
		DependencyProperty.Register("CanAddMitarbeiter", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddMitarbeiterChanged));

	private static void OnCanAddMitarbeiterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddMitarbeiter = (bool)e.NewValue;
	}



	public bool CanAddMitglieder
	{
		get { return (bool)GetValue(CanAddMitgliederProperty); }
		set { SetValue(CanAddMitgliederProperty, value); }
	}
	public static readonly DependencyProperty CanAddMitgliederProperty =
		DependencyProperty.Register("CanAddMitglieder", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(true, OnCanAddMitgliederChanged));

	private static void OnCanAddMitgliederChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((TargetSelectView)d).ViewModel.CanAddMitglieder = (bool)e.NewValue;
	}


	/// <summary>
	/// Read only in the Loaded and Unloaded handlers, with no change callback, so a change takes
	/// effect only at the next load or unload.
	/// </summary>
	public bool AutomaticPreloadDefaults
	{
		get { return (bool)GetValue(AutomaticPreloadDefaultsProperty); }
		set { SetValue(AutomaticPreloadDefaultsProperty, value); }
	}
	public static readonly DependencyProperty AutomaticPreloadDefaultsProperty =
		DependencyProperty.Register("AutomaticPreloadDefaults", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(false));


	/// <summary>
	/// No change callback is registered, so this class does not pass this value to the view model.
	/// </summary>
	public bool SingleSelectionMode
	{
		get { return (bool)GetValue(SingleSelectionModeProperty); }
		set { SetValue(SingleSelectionModeProperty, value); }
	}
	public static readonly DependencyProperty SingleSelectionModeProperty =
		DependencyProperty.Register("SingleSelectionMode", typeof(bool), typeof(TargetSelectView),
			new PropertyMetadata(false));




	/// <summary>
	/// If PrepareDefaultAddresses throws, ClearBusy is not reached and the exception escapes this
	/// async void handler.
	/// </summary>
	private async void TargetSelectView_Loaded(object sender, RoutedEventArgs e)
	{
		if(AutomaticPreloadDefaults)
		{
			this.ViewModel.SetBusy("Auswahl wird vorbereitet...");
			await ViewModel.PrepareDefaultAddresses();
			this.ViewModel.ClearBusy();
		}
	}

	private void TargetSelectView_Unloaded(object sender, RoutedEventArgs e)
	{
		if(AutomaticPreloadDefaults)
		{
			// Requires Targets to be non-null here. Clearing empties the collection the view model
			// also holds, so the preloaded defaults are gone before the next load prepares them
			// again.
			this.Targets.Clear();
		}
	}
}
