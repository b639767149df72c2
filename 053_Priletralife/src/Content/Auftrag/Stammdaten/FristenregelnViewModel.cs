/*
 * Lists the deadline rules visible to the current client and opens an edit dialog to add,
 * duplicate or edit one. The list is loaded without change tracking, and every save request is
 * declined.
 */
using DevExpress.Mvvm;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using qdb = Priletra.life.data.EntityClasses;


namespace Priletra.life.Content.Auftrag.Stammdaten
{
	public class FristenregelnViewModel : ListDataItemsViewModel<FristenregelViewModel>
	{
		public FristenregelnViewModel ( ) : base ( )
		{
			ActionCommand = new RelayCommand<string> ( ActionCommandExecuted , ActionCommandCanExecute );
		}

		/// <summary>
		/// Add is always enabled; Duplicate, Edit and Delete need a selected rule, and any other
		/// argument disables the command.
		/// </summary>
		private bool ActionCommandCanExecute ( string arg ) =>
			arg switch
			{
				"Add" => true ,
				"Duplicate" => SelectedItem is not null ,
				"Edit" => SelectedItem is not null ,
				"Delete" => SelectedItem is not null ,
				_ => false
			};
		/// <summary>
		/// Duplicate goes down the add path with the selected rule as its template; an unknown
		/// argument throws ArgumentException.
		/// </summary>
		private void ActionCommandExecuted ( string Arg )
		{
			switch ( Arg )
			{
				case "Add":
					StartEditDialog ( true );
					break;

				case "Duplicate":
					StartEditDialog ( true , SelectedItem );
					break;

				case "Edit":
					StartEditDialog ( false , SelectedItem );
					break;

				case "Delete":
					break;

				default:
					throw new ArgumentException ( );
			}
		}

		/// <summary>
		/// Item is null for Add, while Edit and Duplicate pass the selected rule.
		/// </summary>
		private void StartEditDialog ( bool IsAdd , FristenregelViewModel Item = null )
		{
			IDialogService Dialog = GetDialogService ( "EditDialog" );
			FristenregelEditViewModel temp = FristenregelEditViewModel.Create ( IsAdd , Item );
			// For rule 12 the title reads "Regel #12 ändern"; add and duplicate both show "Neue
			// Regel".
			MessageResult dialogResult = Dialog.ShowDialog ( MessageButton.OKCancel ,
				IsAdd ? "Neue Regel" : $"Regel #{Item . Id} ändern" , temp );
			if ( dialogResult == MessageResult.OK )
			{
				// Edit replaces the selected entry with the edited copy.
				if ( !IsAdd )
					Items.Remove ( Item );
				// The dialog copy is appended, so an edited rule moves to the end of the list; on
				// Cancel the list stays as it was.
				Items.Add ( temp );
			}
		}

		public RelayCommand<string> ActionCommand { get; }
		public override async void LoadData ( LoadEventMessage data )
		{
			// The whole Items collection is replaced once the query has finished.
			Items = new System.Collections.ObjectModel.ObservableCollection<FristenregelViewModel> ( await LoadDataAsync ( ) );
		}
		private async Task<FristenregelViewModel[ ]> LoadDataAsync ( )
		{
			await using ( var db = ConnectionManager.NewDataContext ( ) )
			{
				// Only non-deleted rules belonging to the current client, plus global ones, are
				// loaded, untracked.
				var temp = await db.Fristenregeln
					.AsNoTracking ( )
					.WhereNotDeleted ( )
					.WhereOptionalClientOrGlobal ( IdentityManager.ClientId , true )
					.ToArrayAsync ( );

				return temp.Select ( x => new FristenregelViewModel ( this , x ) ).ToArray ( );
			}
		}
		/// <summary>
		/// Loading is always accepted, while save requests are declined and SaveData reports false.
		/// </summary>
		public override bool LoadDataRequested ( LoadEventMessage data ) => true;
		public override bool SaveDataRequested ( SaveEventMessage data ) => false;
		public override bool SaveData ( SaveEventMessage data ) => false;
		public async Task<bool> SaveDataAsync ( ) => await Task.FromResult ( false );
	}
}
