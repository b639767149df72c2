/*
 * Extends a combo box to choose a responsible person, stored in a bound HandlungsbedarfClass or
 * HandlungsbedarfViewModel whose two dependency properties share one change handler. When the
 * selected item's ID reads as 0 and the box sits in a popup, the box closes the popup and shows
 * the Mitarbeiter selection dialog. It then writes the chosen ID negated into ZuständigkeitsID,
 * shows the name through Username and reopens the popup. In the other direction, a negative
 * ZuständigkeitsID on a newly bound object is turned back into an ID and a name read from the
 * database. Every edit value change is pushed to its binding source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.ValueConverter;
using static Priletra.life.ValueConverter.CategoryHandlungsbedarfConverter;
using static Priletra.life.ValueConverter.HandlungsbedarfViewModelConverter;

namespace Priletra.life;

public partial class ZuständigkeitComboBox : Raldero.Components.Editors.ComboBoxEdit
{
	public ZuständigkeitComboBox()
	{
		InitializeComponent();
		this.EditValueChanged += ZuständigkeitIdChanged;
		Loaded += init; 
	}
		

	/// <summary>
	/// Finds the popup the box sits in, which the "choose an employee" item closes and reopens;
	/// outside a popup Context stays null and the box works as a plain combo box.
	/// </summary>
	private void init(object sender, RoutedEventArgs e)
	{
		DependencyObject x = this;
		while (x != null && x is not Popup)
			x = (x is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(x) : null) ?? LogicalTreeHelper.GetParent(x);
		Context = x as Popup;
	}

	private void ZuständigkeitIdChanged(object? sender, EditValueChangedEventArgs e)
	{
		changed();
	}

	public static readonly DependencyProperty UsernameProperty =
		DependencyProperty.Register(
			nameof(Username),
			typeof(string),
			typeof(ZuständigkeitComboBox),
			new PropertyMetadata()
		);

	/// <summary>
	/// The ID of the Mitarbeiter shown in Username, stored positive, where 0 means none. It lets
	/// HandlungsbedarfChanged skip the database lookup when the bound ID already matches.
	/// </summary>
	public int UsernameID;

	public string Username
	{
		get => GetValue(UsernameProperty)?.ToString();
		set => SetValue(UsernameProperty, value);
	}

	private System.Windows.Controls.Primitives.Popup Context;

	/// <summary>
	/// At most one of these two fields is set: HandlungsbedarfChanged sets one and clears the
	/// other, and changed writes to whichever is set.
	/// </summary>
	private HandlungsbedarfClass _Handlungsbedarf;

	private HandlungsbedarfViewModel _HandlungsbedarfViewModel;
	
	
	public void changed()
	{
		// The dialog path needs a selected item with a non-null ID property value, a surrounding
		// popup, and an ID of 0 as read by GetIdFromAnonymousType.
		if (this.SelectedItem != null && 
		    this.SelectedItem.GetType().GetProperty("ID").GetValue(this.SelectedItem, null) != null &&
		    Context != null && 
		    MainModule.GetIdFromAnonymousType(base.SelectedItem) == 0)
		{
			// Captured before the popup closes and reused below as the placement target when it
			// reopens. It falls back to TemplatedParent when no PlacementTarget is set.
			var parent = this.Context.PlacementTarget ?? this.Context.TemplatedParent;

			Context.IsOpen = false;

			// The dialog may return a list or a single SimpleMitarbeiter. Only the first entry of
			// a list is used, and any other result counts as no choice.
			var selections = Dialog.ShowSelectDialog<object>(
				typeof(MitarbeiterPage), "Mitarbeiter auswählen");

			if (selections != null)
			{
				MitarbeiterPage.SimpleMitarbeiter obj = null;

				if (selections is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> sms)
					obj = sms.FirstOrDefault();
				else if (selections is MitarbeiterPage.SimpleMitarbeiter sm)
					obj = sm;

				if (obj != null)
				{
					if (_Handlungsbedarf != null)
					{
						// Stored negated, so Mitarbeiter 15 becomes -15, which
						// HandlungsbedarfChanged reads back as 15.
						_Handlungsbedarf.ZuständigkeitsID = -obj.ID;
					}
					if (_HandlungsbedarfViewModel != null)
					{
						_HandlungsbedarfViewModel.ZuständigkeitsID = -obj.ID;
					}
					UsernameID = obj.ID;
					Username = obj.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname);
				}
				else
				{
					// An empty choice and a cancelled dialog both clear the stored ID, the
					// selected item, UsernameID and Username.
					if (_Handlungsbedarf != null)
					{
						_Handlungsbedarf.ZuständigkeitsID = null;
					}
					if (_HandlungsbedarfViewModel != null)
					{
						_HandlungsbedarfViewModel.ZuständigkeitsID = null;
					}
					base.SelectedItem = null;
					UsernameID = 0;
					Username = null;
				}
			}
			else
			{
				if (_Handlungsbedarf != null)
				{
					_Handlungsbedarf.ZuständigkeitsID = null;
				}
				if (_HandlungsbedarfViewModel != null)
				{
					_HandlungsbedarfViewModel.ZuständigkeitsID = null;
				}
				base.SelectedItem = null;
				UsernameID = 0;
				Username = null;
			}
			// Pushes the new edit value to its binding before the popup reopens relative to the
			// saved target.
			this.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
			Context.Placement = PlacementMode.Relative;
			Context.PlacementTarget = (UIElement)parent;
			Context.IsOpen = true;
			return;
		}
		
		this.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
	}

	public static readonly DependencyProperty HandlungsbedarfProperty =
		DependencyProperty.Register(
			nameof(Handlungsbedarf),
			typeof(object),
			typeof(ZuständigkeitComboBox),
			new PropertyMetadata(
				default(object),
				HandlungsbedarfChanged
			)
		);

	public static readonly DependencyProperty HandlungsbedarfViewModelProperty =
		DependencyProperty.Register(
			nameof(HandlungsbedarfViewModel),
			typeof(HandlungsbedarfViewModel),
			typeof(ZuständigkeitComboBox),
			new PropertyMetadata(
				default(HandlungsbedarfViewModel),
				HandlungsbedarfChanged
			)
		);

	/// <summary>
	/// The runtime type of the new value, not which property changed, picks the branch. A null or
	/// any other value changes nothing.
	/// </summary>
	private static void HandlungsbedarfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue is HandlungsbedarfClass hb)
		{
			((ZuständigkeitComboBox)d)._Handlungsbedarf = (HandlungsbedarfClass)e.NewValue ?? ((ZuständigkeitComboBox)d)._Handlungsbedarf;
			((ZuständigkeitComboBox)d)._HandlungsbedarfViewModel = null;

			// Only a negative ID not yet shown triggers a lookup. For example, -15 with UsernameID
			// 15 is skipped, while -15 with UsernameID 0 loads the name as "Nachname, Vorname",
			// plus " (gelöscht)" for a deleted person.
			if (e.NewValue != null && 
			    ((HandlungsbedarfClass)e.NewValue).ZuständigkeitsID != null && 
			    ((HandlungsbedarfClass)e.NewValue).ZuständigkeitsID < 0 && 
			    -((HandlungsbedarfClass)e.NewValue).ZuständigkeitsID != ((ZuständigkeitComboBox)d).UsernameID)
			{
				var id = -((HandlungsbedarfClass)e.NewValue).ZuständigkeitsID;
				((ZuständigkeitComboBox)d).UsernameID = id.Value;

				using (var context = ConnectionManager.NewDataContext())
				{
					((ZuständigkeitComboBox)d).Username = context.PersonenBase.Where(p => p.ID == id).Select(p => p.Name.Nachname + ", " + p.Name.Vorname + (p.TechDaten.Geloescht ? " (gelöscht)" : "")).FirstOrDefaultSafe();
				}
			}
		}
		else if (e.NewValue is HandlungsbedarfViewModel hbVM)
		{
			((ZuständigkeitComboBox)d)._Handlungsbedarf = null;
			((ZuständigkeitComboBox)d)._HandlungsbedarfViewModel = hbVM;

			// The same lookup for the view model. A null or non-negative ZuständigkeitsID leaves
			// UsernameID and Username as they were.
			if (hbVM.ZuständigkeitsID != null && 
			    hbVM.ZuständigkeitsID < 0 && 
			    -hbVM.ZuständigkeitsID != ((ZuständigkeitComboBox)d).UsernameID)
			{
				var id = -hbVM.ZuständigkeitsID;
				((ZuständigkeitComboBox)d).UsernameID = id.Value;

				using (var context = ConnectionManager.NewDataContext())
				{
					((ZuständigkeitComboBox)d).Username = context.PersonenBase.Where(p => p.ID == id).Select(p => p.Name.Nachname + ", " + p.Name.Vorname + (p.TechDaten.Geloescht ? " (gelöscht)" : "")).FirstOrDefaultSafe();
				}
			}
		}
	}

	/// <summary>
	/// The backing property is registered as object, so this getter returns null for any value that
	/// is not a HandlungsbedarfClass.
	/// </summary>
	public HandlungsbedarfClass Handlungsbedarf
	{
		get => GetValue(HandlungsbedarfProperty) as HandlungsbedarfClass;
		set => SetValue(HandlungsbedarfProperty, value);
	}

	public HandlungsbedarfViewModel HandlungsbedarfViewModel
	{
		get => GetValue(HandlungsbedarfViewModelProperty) as HandlungsbedarfViewModel;
		set => SetValue(HandlungsbedarfViewModelProperty, value);
	}
}
