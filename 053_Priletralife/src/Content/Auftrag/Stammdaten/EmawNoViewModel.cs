/*
 * Shows and edits the EMAW measure-number assignments of one order. EmawNoItemViewModel mirrors
 * one AuftraegeEmawNummern row as bindable properties. EmawNoViewModel is the observable
 * collection of those rows that backs the list and its commands. Items are filled from the entity
 * by ReadValues and copied back by WriteValues. The add command reads the order type's process
 * branch, runs the TrfMrfWizardWindow and appends a new unsaved row whose starting status follows
 * the wizard mode, while deleting only flags an item in its TechDaten and leaves it in the
 * collection.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using static Priletra.life.data.EntityClasses.Verfahrenszweige;


namespace Priletra.life.Content.Auftrag.Stammdaten
{
	/// <summary>
	/// Bindable copy of one AuftraegeEmawNummern row whose values live in the base
	/// GetValue/SetValue store, with a link back to the owning collection in Konfig.
	/// </summary>
	public class EmawNoItemViewModel : SingleDbDataItemViewModel<AuftraegeEmawNummern>
	{
		/// <summary>
		/// Leaves Konfig unset, so SetParent has to be called before anything relies on the owning
		/// collection.
		/// </summary>
		public EmawNoItemViewModel ( )
		{
		}

		public EmawNoItemViewModel ( EmawNoViewModel EmawNoViewModel , AuftraegeEmawNummern DbItem ) : base ( DbItem )
		{
			SetParent ( EmawNoViewModel );
		}

		public void SetParent ( EmawNoViewModel EmawNoViewModel ) => Konfig = EmawNoViewModel;

		/// <summary>
		/// Support action that resets a row sitting at AntwortAnbieterBG1 to EingangGeloescht;
		/// every other status, including null, is left as it is.
		/// </summary>
		public void ChangedBgStatus ( )
		{
			if ( Status == Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.AntwortAnbieterBG1 )
				Status = Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.EingangGeloescht;
		}

		/*---------------------------------------------------------------------------------------------------*/
		public int Id { get => GetValue<int> ( ); private set => SetValue ( value ); }

		/// <summary>
		/// Owning collection, assigned only through the constructor or SetParent because the setter
		/// is private.
		/// </summary>
		public EmawNoViewModel Konfig { get => GetValue<EmawNoViewModel> ( ); private set => SetValue ( value ); }

		public int AuftragId { get => GetValue<int> ( ); private set => SetValue ( value ); }

		public string Löschgrund { get => GetValue<string> ( ); set => SetValue ( value ); }

		public MassnahmeTyp Maßnahme { get => GetValue<MassnahmeTyp> ( ); private set => SetValue ( value ); }

		public string QuellProvider { get => GetValue<string> ( ); set => SetValue ( value ); }

		public Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus? Status { get => GetValue<Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus?> ( ); set => SetValue ( value ); }

		public string StatusText { get => GetValue<string> ( ); set => SetValue ( value ); }

		public TraegerTyp Träger { get => GetValue<TraegerTyp> ( ); private set => SetValue ( value ); }

		public Verfahrenszweige Teilverfahren { get => GetValue<Verfahrenszweige> ( ); private set => SetValue ( value ); }

		public string TeilverfahrenNummer { get => GetValue<string> ( ); set => SetValue ( value ); }

		public TechDatenType TechDaten { get => GetValue<TechDatenType> ( ); private set => SetValue ( value ); }

		/// <summary>
		/// Copies the entity into the bindable properties; a null item is silently ignored here,
		/// whereas WriteValues throws on null.
		/// </summary>
		public override void ReadValues ( AuftraegeEmawNummern Item )
		{
			if ( Item == null )
				return;

			Id = Item.ID;
			AuftragId = Item.AuftragID;
			Löschgrund = Item.Löschgrund;
			// The measure value object is built from the stored measure together with the process
			// branch number.
			Maßnahme = new MassnahmeTyp ( Item.Massnahme , Item.VerfahrenszweigNummer );
			QuellProvider = Item.QuellProvider;
			// The stored status is a nullable int, so null stays null and any number is cast to
			// the enum, e.g. the int written for Eingang reads back as Eingang.
			Status = Item.Status is null ? null : ( Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus? ) Item.Status;
			StatusText = Item.StatusText;
			Träger = new TraegerTyp ( Item.Traeger );
			Teilverfahren = Item.Verfahrenszweig;
			TeilverfahrenNummer = Item.VerfahrenszweigNummer;
			// TechDaten is held as a new TechDatenType constructed from the entity's value.
			TechDaten = new TechDatenType ( Item.TechDaten );
		}

		/// <summary>
		/// Assigns an entity property only when its value differs, so unchanged properties are left
		/// unassigned; Id is never written back, and a null item throws ArgumentNullException.
		/// </summary>
		public override void WriteValues ( AuftraegeEmawNummern Item )
		{
			if ( Item == null )
				throw new ArgumentNullException ( nameof ( Item ) );

			if ( !Equals ( AuftragId , Item.AuftragID ) )
				Item.AuftragID = AuftragId;
			if ( !Equals ( Löschgrund , Item.Löschgrund ) )
				Item.Löschgrund = Löschgrund;
			if ( !Equals ( Maßnahme , Item.Massnahme ) )
				Item.Massnahme = Maßnahme;
			if ( !Equals ( QuellProvider , Item.QuellProvider ) )
				Item.QuellProvider = QuellProvider;
			// Status is converted to int? before comparing, because Equals between a boxed enum
			// and a boxed int is always false and would rewrite the value every time.
			if ( !Equals ( Status is null ? null : ( int? ) Status , Item.Status ) )
				Item.Status = Status is null ? null : ( int? ) Status;
			if ( !Equals ( StatusText , Item.StatusText ) )
				Item.StatusText = StatusText;
			if ( !Equals ( Träger , Item.Traeger ) )
				Item.Traeger = Träger;
			if ( !Equals ( TeilverfahrenNummer , Item.VerfahrenszweigNummer ) )
				Item.VerfahrenszweigNummer = TeilverfahrenNummer;
			// TechDaten goes through the shared base helper instead of a field-by-field
			// comparison.
			WriteTechDaten ( Item.TechDaten , TechDaten );
		}

		/// <summary>
		/// Marks this row type as carrying TechDaten for the base class.
		/// </summary>
		public override bool SupportsTechDaten => true;
	}


	public class EmawNoViewModel : ObservableCollection<EmawNoItemViewModel>
	{
		/// <summary>
		/// The given items become the initial contents; AuftragConfig later supplies the order id
		/// and order type used when a row is added.
		/// </summary>
		public EmawNoViewModel ( ConfigurationViewModel AuftragConfig , EmawNoItemViewModel[ ] Items ) : base ( Items )
		{
			this.AuftragConfig = AuftragConfig;
			AddCommand = new RelayCommand<EmawNoItemViewModel> ( AddCommandExecuted ,
				AddCommandCanExecute );
			DelCommand = new RelayCommand<EmawNoItemViewModel> ( DelCommandExecuted ,
				DelCommandCanExecute );
			SupportActionCommand = new RelayCommand<EmawNoItemViewModel> ( SupportActionCommandExecuted ,
				SupportActionCommandCanExecute );
		}

		public ConfigurationViewModel AuftragConfig { get; }

		/// <summary>
		/// True when no row is left whose Geloescht is false: an empty list, or two rows both
		/// flagged deleted, yields true, and one active row yields false.
		/// </summary>
		public Visibility AddFirstItemVisibility => (!this.Any ( x => x.TechDaten.Geloescht == false )).ToVisibility ( );

		public RelayCommand<EmawNoItemViewModel> AddCommand { get; }
		private void AddCommandExecuted ( EmawNoItemViewModel arg )
		{
			string TempVerfahrenszweig;

			TrfMrfWizardWindow TrfMrfWizardDialog = new ();

			// Verfügbare Verfahrenszweige laden
			using ( QlDataContext Db = ConnectionManager.NewDataContext ( nameof ( AddCommandExecuted ) ) )
			{
				// A missing order type id becomes 0, and Single then throws unless exactly one
				// order type has that id.
				int TypId = AuftragConfig.AuftragTypId.GetValueOrDefault ( );
				TempVerfahrenszweig = Db.AuftraegeTypen.AsNoTracking ( ).Where ( m => m.ID == TypId )
					.Select ( m => m.Verfahrenszweig ).Single ( );

				// The order type's own branch must appear exactly once among the loaded branches
				// or Single throws; when the order type has no branch, the first branch by number
				// is preselected.
				TrfMrfWizardDialog.ViewModel.CurrentVerfahrenszweig = TempVerfahrenszweig;
				// ToList loads the branches while the context is still open, since the wizard is
				// shown after the context has been disposed.
				TrfMrfWizardDialog.ViewModel.Verfahrenszweige = Db.Verfahrenszweige
					.OrderBy ( x => x.Nummer )
					.ToList ( );

				// Aktueller Verfahrenszweig eingetragen?
				if ( !string.IsNullOrEmpty ( TempVerfahrenszweig ) )
				{
					// Dann diesen auswählen
					TrfMrfWizardDialog.ViewModel.SelectedVerfahrenszweig = TrfMrfWizardDialog.ViewModel.Verfahrenszweige.Single ( x => x.Nummer == TempVerfahrenszweig );
				}

				else
				{
					// Andernfalls den ersten Eintrag auswählen
					TrfMrfWizardDialog.ViewModel.SelectedVerfahrenszweig = TrfMrfWizardDialog.ViewModel.Verfahrenszweige.FirstOrDefault ( );
				}
			}

			// Nothing is selected only when no branches exist at all; the wizard is then not shown
			// and no row is added.
			if ( TrfMrfWizardDialog.ViewModel.SelectedVerfahrenszweig is null )
				return;

			// Enster anzeigen
			if ( TrfMrfWizardDialog.ShowDialog ( ) == true )
			{
				// New row for this order with an empty carrier and the measure number the wizard
				// resolved; it is only added to the collection here and is not saved.
				AuftraegeEmawNummern Temp = new ()
				{
					AuftragID = AuftragConfig.AuftragId ,
					Traeger = new TraegerTyp ( ) ,
					Massnahme = new MassnahmeTyp ( ) { Massnahmenummer = TrfMrfWizardDialog.ViewModel.MaßnahmenummerResolved } ,
					VerfahrenszweigNummer = TrfMrfWizardDialog.ViewModel.SelectedVerfahrenszweig.Nummer
				};

				// Award number and lot numbers start out empty or zero.
				Temp.Massnahme.VergabeNr = string.Empty;
				Temp.Massnahme.LosNr = 0;
				Temp.Massnahme.LosLfdNr = 0;
				// Carrier and main-bidder modes start at Eingang, secondary-bidder modes start at
				// AntwortAnbieterBG1, and a mode not listed here leaves Status unset.
				switch ( TrfMrfWizardDialog.ViewModel.Mode )
				{
					case MrfModes.Träger:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.Eingang;
						break;

					case MrfModes.BietergemeinschaftHauptbieterEineDb:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.Eingang;
						break;

					case MrfModes.BietergemeinschaftHauptbieterMultiProvider:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.Eingang;
						break;

					case MrfModes.BietergemeinschaftHauptbieterMultiPriletraDb:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.Eingang;
						break;

					case MrfModes.BietergemeinschaftNebenbieterEineDb:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.AntwortAnbieterBG1;
						break;

					case MrfModes.BietergemeinschaftNebenbieterMultiProvider:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.AntwortAnbieterBG1;
						break;

					case MrfModes.BietergemeinschaftNebenbieterMultiGallavikDb:
						Temp.Status = ( int ) Raldero.Types.Enums.EmawMaßnahmeAnmeldungStatus.AntwortAnbieterBG1;
						break;
				}

				// The new item gets this collection as its parent, and the visibility is refreshed
				// because the list now holds an active row.
				Add ( new EmawNoItemViewModel ( this , Temp ) );
				OnPropertyChanged ( new PropertyChangedEventArgs ( nameof ( AddFirstItemVisibility ) ) );
			}
		}
		private bool AddCommandCanExecute ( EmawNoItemViewModel arg ) => true;

		public RelayCommand<EmawNoItemViewModel> DelCommand { get; }
		/// <summary>
		/// Soft-deletes the given row only when the confirmation box returns Yes.
		/// </summary>
		private void DelCommandExecuted ( EmawNoItemViewModel arg )
		{
			if ( Raldero.Components.Dialogs.Msg.Show ( Resources.Strings.EmawSchnittstelle , " Maßnahmenummer löschen" ,
					"Wollen Sie die ausgewählte Maßnahmereferenznummer-Zuordnung wirklich löschen?<br/><br/>Dies kann Auswirkung auf die Zuordnung" +
					" der EMAW-Nachrichten zu den Maßnahmen haben." ,
					Raldero.Components.Dialogs.MsgButtons.YesNo , Raldero.Components.Dialogs.MsgIcons.Question ) ==
				Raldero.Components.Dialogs.MsgResult.Yes )
			{
				DeleteNumber ( arg );
			}
		}

		/// <summary>
		/// The item stays in the collection but is flagged deleted, stamped with the current user's
		/// acronym and local time, so AddFirstItemVisibility turns true once the last active row is
		/// flagged.
		/// </summary>
		private void DeleteNumber ( EmawNoItemViewModel Item )
		{
			Item.TechDaten.Geloescht = true;
			Item.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
			Item.TechDaten.GeloeschtDatum = DateTime.Now;
			OnPropertyChanged ( new PropertyChangedEventArgs ( "AddFirstItemVisibility" ) );
		}
		/// <summary>
		/// Deleting needs a row argument.
		/// </summary>
		private bool DelCommandCanExecute ( EmawNoItemViewModel arg ) => arg != null;

		public RelayCommand<EmawNoItemViewModel> SupportActionCommand { get; }
		private void SupportActionCommandExecuted ( EmawNoItemViewModel arg )
		{
			arg.ChangedBgStatus ( );
		}
		/// <summary>
		/// Enabled only for support users, so the status reset is never offered to anyone else.
		/// </summary>
		private bool SupportActionCommandCanExecute ( EmawNoItemViewModel arg ) => IdentityManager.User.IsSeltaniaSupport;
	}
}
