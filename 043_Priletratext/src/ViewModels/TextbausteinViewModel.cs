/*
 * Wraps one Textbausteine record as a bindable text-block entry for MainViewModel's lists.
 * ReadValues copies the ID, title, plain text, formatted text, token and technical data from the
 * record. The parent reference ties each entry back to the MainViewModel that loaded it.
 */
using DevExpress.Mvvm;
using Priletra.text.Managers;
using System.Windows;
using Raldero.Components.BaseClasses;
using Raldero.connect.core.Clients;

namespace Priletra.text.ViewModels
{
    public class TextbausteinViewModel : SingleDataItemViewModel<Textbausteine>
    {
	    public TextbausteinViewModel()
        {
        }

		public TextbausteinViewModel(Raldero.connect.core.Clients.Textbausteine DbEntry, MainViewModel Parent) : this()
		{
			this.Parent = Parent;
			OriginalItem = DbEntry;

			ReadValues(OriginalItem);
		}

		public MainViewModel Parent
		{
			get
			{
				return GetValue<MainViewModel>();
			}

			set
			{ SetValue(value); }
		}

		public int ID
		{
			get
			{
				return GetValue<int>();
			}

			set
			{ SetValue(value); }
		}

		public string Title
		{
			get
			{
				return GetValue<string>();
			}

			set
			{ SetValue(value); }
		}

		public string Text
		{
			get
			{
				return GetValue<string>();
			}

			set
			{ SetValue(value); }
		}

		public string TextFormated
		{
			get
			{
				return GetValue<string>();
			}

			set
			{ SetValue(value); }
		}

		public string Token
		{
			get
			{
				return GetValue<string>();
			}

			set
			{ SetValue(value); }
		}

		/// <summary>
		/// Declared with new, so it hides the base class member of the same name; access through
		/// the base type reaches that member instead.
		/// </summary>
		public new TechDatenType TechDaten
		{
			get
			{
				return GetValue<TechDatenType>();
			}

			set
			{ SetValue(value); }
		}

		public override void ReadValues(Raldero.connect.core.Clients.Textbausteine Item)
		{
			ID = Item.ID ;
			Title = Item.Titel;
			Text = Item.Text;
			// The formatted text comes from the separate TextFormartiert field, alongside the
			// plain Text used by the search.
			TextFormated = Item.TextFormartiert;
			Token = Item.Token;
			TechDaten = Item.TechDaten;
		}

		public override void WriteValues(Raldero.connect.core.Clients.Textbausteine Item)
		{
		}
	}
}
