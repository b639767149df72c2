/*
 * Address picker built on the select-edit base. Confirming the dialog writes the Address of the
 * first selected RecipientSourceViewModel into EditValue, and both confirm and cancel empty the
 * item list. A display-text handler shows addresses as name plus street. Dialog title, description
 * and icon key are dependency properties, and the dialog size is fixed.
 */
using Raldero.Components.Editors;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;


namespace Priletra.life.Controls.SelectEdit;

public class AddressEditModel : SelectEditBaseModel
{
	public AddressEditModel()
	{
	}
}


public class AddressSelectEdit : SelectEditBase<RecipientSourceViewModel>
{
	private readonly QlDataContext db;

	private readonly ObservableCollection<RecipientSourceViewModel> _Items = [];

	public AddressSelectEdit()
	{
		db = ConnectionManager.NewDataContext($"{nameof(AddressSelectEdit)}.ItemsQuery");
		NewSelectedItems = new ObservableCollection<RecipientSourceViewModel>();

		CustomDisplayText += OnCustomDisplayText;
	}

	public override void DialogConfirmed()
	{
		// With nothing selected, FirstOrDefault yields null and EditValue becomes null.
		EditValue = ((IEnumerable<RecipientSourceViewModel>)NewSelectedItems).FirstOrDefault()?.Address;

		// Clear/Reload
		Items.Clear();
	}

	public override void DialogCancelled()
	{
		// Clear/Reload
		Items.Clear();
	}

	/// <summary>
	/// Formats an address as "Anzeigename (Strasse)", for example "Lager Nord (Ring 4)"; with no
	/// Anschrift the result is "Lager Nord ()". For a null value the text is cleared. Only these
	/// two cases set Handled.
	/// </summary>
	void OnCustomDisplayText(object sender, DevExpress.Xpf.Editors.CustomDisplayTextEventArgs e)
	{
		if (e.EditValue is AdressenBase adresse)
		{
			// Reads the event's value; values that are not an AdressenBase keep the default
			// display text.
			e.DisplayText = adresse.Anzeigename + " (" + adresse.Anschrift?.Strasse + ")";
		}
		else if (e.EditValue != null)
		{
			return;
		}
		else
		{
			e.DisplayText = null;
		}
		e.Handled = true;
	}

	#region Ressourcen - Öffentlich

	public override ObservableCollection<RecipientSourceViewModel> Items
	{
		get { return _Items; }
	}


	public override string DialogTitle
	{
		get => GetValue(DialogTitleProperty)?.ToString();
		set => SetValue(DialogTitleProperty, value);
	}
	public override string DialogDescription
	{
		get => GetValue(DialogDescriptionProperty)?.ToString();
		set => SetValue(DialogDescriptionProperty, value);
	}

	/// <summary>
	/// Default title "Adresse wählen" applies until a caller sets one.
	/// </summary>
	public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register("DialogTitle", typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata("Adresse wählen"));

	public static readonly DependencyProperty DialogDescriptionProperty = DependencyProperty.Register("DialogDescription", typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata(null));

	public static readonly DependencyProperty DialogIconKeyProperty = DependencyProperty.Register("DialogIconKey", typeof(string), typeof(AddressSelectEdit), new FrameworkPropertyMetadata(null));

	public override string DialogIconKey
	{
		get => GetValue(DialogIconKeyProperty)?.ToString();
		set => SetValue(DialogIconKeyProperty, value);
	}


	/// <summary>
	/// Each read returns a new 1000×600 settings object with no padding; assignments are discarded.
	/// </summary>
	public override Raldero.Components.Dialogs.DialogSettings DialogSettings { get { return new Raldero.Components.Dialogs.DialogSettings { Width = 1000, Height = 600, Padding = new Thickness(0) }; } set { } }

	#endregion Ressourcen - Öffentlich

	/// <summary>
	/// Returns no query; the list is served only from the Items collection.
	/// </summary>
	public override IQueryable<RecipientSourceViewModel> ItemsQuery => null;
}
