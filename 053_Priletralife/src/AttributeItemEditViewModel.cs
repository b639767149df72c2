/*
 * Extends the attribute view model with editing support. It builds the list of use cases an
 * attribute can be assigned to, depending on database and licences, and keeps the selected use
 * cases in step with each use case's flag on this item. It remembers a default value per data type
 * or data source, and offers commands to insert and delete list entries. Each entry view model
 * reads its shared settings through its parent item, asks the parent to refresh its selectable
 * entries when its text changes, and maps to and from a database row through ReadValues and
 * WriteValues.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Collections.Generic;

using Raldero.Components;
using Raldero.Components.Converters;
using Raldero.Components.ViewModels;
using Raldero.Components.Dialogs;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;

using Raldero.Types.Enums;
using Raldero.Types.Interfaces;

using Priletra.license;
using Priletra.life.Resources;
using Priletra.life.data.EntityClasses;

namespace Priletra.life {
	public class AttributeItemEditViewModel : AttributeItemViewModel {

		private readonly MerkmaleConfigPageViewModel Parent;

		public AttributeItemEditViewModel( MerkmaleConfigPageViewModel Parent, Filterfelder AttributeItem ) : base( AttributeItem ) {
			this.AddEntryCommand = new RelayCommand<AttributeItemEntryViewModel>( "AddEntryCommand", AddEntryCommandExecuted, AddEntryCommandCanExecute );
			this.DelEntryCommand = new RelayCommand<AttributeItemEntryViewModel>( "DelEntryCommand", DelEntryCommandExecuted, DelEntryCommandCanExecute );
			this.Parent = Parent;
		}

		public override bool SupportsTechDaten { get; } = true;

		#region Schreibgeschützt
		public Visibility ReadOnlyHintVisibility => this.IsReadOnly.ToVisibility();

		public string ReadOnlyHint => "Dieses Merkmal wurde automatisch angelegt. Daher ist es schreibgeschützt.";
		#endregion

		/// <summary>
		/// Static, so every instance shares one use case list; the list is rebuilt only when the
		/// current database number differs from the one it was built for.
		/// </summary>
		private static string _LastDb;
		/// <summary>
		/// Produces one line per use case in the form " - label: help text".
		/// </summary>
		public string UseCasesHelpText => String.Join( Environment.NewLine, this.UseCases.Select( x => " - " + x.Bezeichnung + ": " + x.HelpText ) );
		private static IEnumerable<AttributeUseCaseViewModel> _UseCases;
		public IEnumerable<AttributeUseCaseViewModel> UseCases {
			get {
				// Licences are checked only during this rebuild, so the list reflects the licences
				// that applied when the current database was first seen.
				if (String.IsNullOrWhiteSpace( AttributeItemEditViewModel._LastDb ) || AttributeItemEditViewModel._LastDb != MainModule.DbNummer) {
					AttributeItemEditViewModel._LastDb = MainModule.DbNummer;
					var tMp = ( new AttributeUseCaseViewModel[] {
						new AttributeUseCaseViewModel("IstRessourcenartFilter", "Ressourcenart", "Einmal pro Ressourcenart und deren Ressourcen im Programmbereich Ressourcen."),
						new AttributeUseCaseViewModel("IstKontaktefilter", "Kontakte", "Einmal pro Kontakt in den Stammdaten des Kontakts."),
						new AttributeUseCaseViewModel("IstAnsprechpartnerfilter", "Kontakt Ap.", "Einmal pro Ansprechpartner eines Kontaktes in den Stammdaten des Ansprechpartners."),
						new AttributeUseCaseViewModel("IstGruppenfilter", "Gruppen", "Einmal pro Gruppe in den Stammdaten der Gruppe."),
						new AttributeUseCaseViewModel("IstPersonenAdressfilter", "Personenadressen", "Einmal pro Adresse beim Bearbeiten in den Stammdaten einer Person."),
						new AttributeUseCaseViewModel("IstFirmenAdressfilter", "Firmenadressen", "Einmal pro Adresse beim Bearbeiten in den Stammdaten eines Mandanten oder Kontaktes.")
					} ).AsEnumerable();
					// The optional modules add four, one and two entries, so the list holds
					// between six and thirteen use cases.
					if (Licensing.IsLicensed( Licensing.Modules.fact )) {
						tMp = tMp.Concat( new AttributeUseCaseViewModel[] {
							new AttributeUseCaseViewModel("IstTeilnehmerfilter", "Teilnehmer", "Einmal pro Teilnehmer in den Stammdaten des Teilnehmers."),
							new AttributeUseCaseViewModel("IstFallfilter", "Fälle", "Einmal pro Fall in den Stammdaten des Falls."),
							new AttributeUseCaseViewModel("IstPersonenfilter", "Teilnahmen", "Einmal pro Teilnahme an einer Maßnahme in den Maßnahmedaten."),
							new AttributeUseCaseViewModel("IstAuftragsfilter", "Aufträge", "Einmal pro Auftrag in den Stammdaten des Auftrags.")
						} );
					}
					if (Licensing.IsLicensed( Licensing.Modules.@base )) {
						tMp = tMp.Concat( new AttributeUseCaseViewModel[] {
							new AttributeUseCaseViewModel("IstMitarbeiterfilter", "Mitarbeiter", "Einmal pro Mitarbeiter in den Stammdaten des Mitarbeiter.")
						} );
					}
					if (Licensing.IsLicensed( Licensing.Modules.club )) {
						tMp = tMp.Concat( new AttributeUseCaseViewModel[] {
							new AttributeUseCaseViewModel("IstMitgliederfilter", "Mitglieder", "Einmal pro Mitglieder in den Stammdaten des Falls."),
							new AttributeUseCaseViewModel("IstMitgliedschaftsfilter", "Mitgliedschaften", "Einmal pro Mitgliedschaft in den Mitgliedschaften des Mitglieds oder Kontaktes.")
						} );
					}
					// Sorting by label and materialising to an array means each call returns the
					// same instances in the same order until the database changes.
					_UseCases = tMp.OrderBy( x => x.Bezeichnung ).ToArray();
				}
				return _UseCases;
			}
		}

		private List<object> _Entries;
		public List<object> SelectedUseCases {
			get {
				// Built lazily from the use cases whose indexer reports them as enabled for this
				// item.
				if (this._Entries == null) {
					this._Entries = this.UseCases.Where( x => x[this] )
						.OfType<object>().ToList();
				}
				return this._Entries;
			}
			set {
				// A null selection is treated as empty, so every previously selected use case gets
				// its flag cleared.
				if (value == null) {
					value = new List<object>();
				}
				// Only the difference is written back: with old {A, B} and new {B, C}, A is set
				// false, C is set true and B is left alone.
				foreach (var item in this._Entries.OfType<AttributeUseCaseViewModel>()
					.Except( value.OfType<AttributeUseCaseViewModel>() )) {
					item[this] = false;
				}
				foreach (var item in value.OfType<AttributeUseCaseViewModel>()
					.Except( this._Entries.OfType<AttributeUseCaseViewModel>() )) {
					item[this] = true;
				}
				this._Entries = value;
			}
		}

		#region Form Stuff
		/// <summary>
		/// Each cache keeps one default value per data source or data type, so switching back to an
		/// earlier type returns the value entered for it.
		/// </summary>
		private Dictionary<Raldero.Types.Enums.FilterfeldDatentypLink, string> StdLinkDict;
		private Dictionary<Raldero.Types.Enums.FilterfeldDatentyp, string> StdDict;
		public override string Eintrag {
			get {
				// Without a data type, only link data sources produce a value; otherwise the
				// getter returns null.
				if (this.Datentyp == null) {
					if (this.DatentypIsLink) {
						if (this.StdLinkDict == null) {
							this.StdLinkDict = new Dictionary<Raldero.Types.Enums.FilterfeldDatentypLink, string>();
							// On first read, the cache is seeded with the selectable entry that
							// matches the default value after trimming and ignoring case, so a
							// default of " red " resolves to "Red"; it becomes null when nothing
							// matches.
							this.StdLinkDict.Add( this.Datenquelle, this.SelectableEntries?.Where( x => String.Compare( x?.Trim(), this.DefaultValue?.Trim(), true ) == 0 ).Select( x => x ).FirstOrDefault() );
						}
						// A missing key means the data source changed since seeding, so the code
						// falls back to normalising the default value against the current entries.
						if (this.StdLinkDict.ContainsKey( this.Datenquelle )) {
							return this.StdLinkDict[this.Datenquelle];
						}
						else if (!String.IsNullOrWhiteSpace( this.DefaultValue )) {
							// This overwrites the default value with the matching entry's
							// spelling, or with null when no entry matches.
							this.DefaultValue = this.SelectableEntries.Where( x => String.Compare( x?.Trim(), this.DefaultValue?.Trim(), true ) == 0 ).Select( x => x ).FirstOrDefault();
							if (!String.IsNullOrWhiteSpace( this.DefaultValue )) {
								return this.DefaultValue;
							}
						}
					}
				}
				else {
					// For a non-link type, the first read caches the current default value under
					// that type.
					if (this.StdDict == null) {
						this.StdDict = new Dictionary<Raldero.Types.Enums.FilterfeldDatentyp, string>();
						this.StdDict.Add( this.Datentyp.Value, this.DefaultValue );
					}
					if (this.StdDict.ContainsKey( this.Datentyp.Value )) {
						return this.StdDict[this.Datentyp.Value];
					}
				}
				return null;
			}
			set {
				// The setter always updates the default value as well, then stores the value under
				// the current data source or data type, creating the cache if needed.
				this.DefaultValue = value;
				if (this.Datentyp == null) {
					if (this.StdLinkDict == null) {
						this.StdLinkDict = new Dictionary<Raldero.Types.Enums.FilterfeldDatentypLink, string>();
						this.StdLinkDict.Add( this.Datenquelle, value );
					}
					else if (this.StdLinkDict.ContainsKey( this.Datenquelle )) {
						this.StdLinkDict[this.Datenquelle] = value;
					}
					else {
						this.StdLinkDict.Add( this.Datenquelle, value );
					}
				}
				else {
					if (this.StdDict == null) {
						this.StdDict = new Dictionary<Raldero.Types.Enums.FilterfeldDatentyp, string>();
						this.StdDict.Add( this.Datentyp.Value, value );
					}
					else if (this.StdDict.ContainsKey( this.Datentyp.Value )) {
						this.StdDict[this.Datentyp.Value] = value;
					}
					else {
						this.StdDict.Add( this.Datentyp.Value, value );
					}
				}
				// The selectable entries are announced too, because views bound to them depend on
				// the chosen default.
				this.RaisePropertiesChanged( nameof( Eintrag ), nameof( SelectableEntries ) );
			}
		}

		public RelayCommand<AttributeItemEntryViewModel> AddEntryCommand { get; private set; }
		public RelayCommand<AttributeItemEntryViewModel> DelEntryCommand { get; private set; }

		private void AddEntryCommandExecuted( AttributeItemEntryViewModel Args ) {
			// The new entry goes directly after the given one, or at the top when none is given.
			// For example, an argument at index 2 inserts at 3, and an entry not in the list gives
			// IndexOf -1, so insertion happens at 0.
			var tIndex = Args == null ? 0 : this.ItemEntries.IndexOf( Args ) + 1;
			this.ItemEntries.Insert( tIndex, new AttributeItemEntryViewModel( this, new FilterfelderEintraege() ) {

			} );
			this.RaisePropertiesChanged( nameof( this.HasNoEinträgeVisibility ), nameof( this.SelectableEntries ) );
		}

		private bool AddEntryCommandCanExecute( AttributeItemEntryViewModel Args ) {
			return true;
		}
		private void DelEntryCommandExecuted( AttributeItemEntryViewModel Args ) {
			// The entry is removed only when the user confirms with the first button; any other
			// result leaves the list unchanged.
			var tResult = Msg.Show( "Merkmale", "Eintrag löschen", "Wollen Sie den Eintrag \"" + Args.Eintrag + "\" wirklich löschen?<br/>Dieser Vorgang kann nicht rückgängig gemacht werden.<br/><br/>Wenn der Eintrag bereits als Datum genutzt wurde, werden die Daten nicht geändert.<br/><br/>Fortfahren?", new MsgCustomButtons() { MsgButtons = MsgButtons.YesNo, Button1Content = "Löschen", Button2Content = "Abbrechen" }, MsgIcons.Question );
			if (tResult == MsgResult.Yes) {
				this.ItemEntries.Remove( Args );
				this.RaisePropertiesChanged( nameof( this.HasNoEinträgeVisibility ), nameof( this.SelectableEntries ) );
			}
		}
		private bool DelEntryCommandCanExecute( AttributeItemEntryViewModel Args ) {
			// Deleting needs a target entry, so the command is disabled without one.
			return Args != null;
		}
		#endregion
	}

	/// <summary>
	/// Represents one list entry of an attribute, backed by a database row and tied to its parent
	/// attribute item.
	/// </summary>
	public class AttributeItemEntryViewModel : SingleDbDataItemViewModel<FilterfelderEintraege> {

		public AttributeItemEntryViewModel( AttributeItemViewModel ParentAttributeItem, FilterfelderEintraege DbItem ) : base( DbItem ) {
			this.ParentAttributeItem = ParentAttributeItem;
		}

		public override bool SupportsTechDaten => false;

		/// <summary>
		/// Hides the base property so that each change of the text makes the parent rebuild its
		/// selectable entries.
		/// </summary>
		public new string Eintrag {
			get { return this.GetValue<string>(); }
			set { this.SetValue( value, this.EintragChanged ); }
		}
		private void EintragChanged() {
			this.ParentAttributeItem?.RefreshSelectableEntries();
		}
		public int Id {
			get { return this.GetValue<int>(); }
			private set { this.SetValue( value ); }
		}

		public AttributeItemViewModel ParentAttributeItem { get; set; }
		/// <summary>
		/// Taken from the parent and written into the row's FilterfeldID when saving.
		/// </summary>
		public int ParentId => this.ParentAttributeItem.ID;

		#region Create from parent
		/// <summary>
		/// These forward to the parent so entry templates can bind to the parent's settings; they
		/// raise no change notice themselves, which is why RefreshParentProperties exists.
		/// </summary>
		public FilterfeldDatentyp? Datentyp => this.ParentAttributeItem.Datentyp;
		public FilterfeldDatentypLink Datenquelle => this.ParentAttributeItem.Datenquelle;
		public bool DatentypIsLink => this.ParentAttributeItem.DatentypIsLink;
		public bool IsSpecialDataSource => false;
		public string DefaultValue => this.ParentAttributeItem.DefaultValue;
		public string DefaultValueFrom => this.ParentAttributeItem.DefaultValueFrom;
		public string DefaultValueTo => this.ParentAttributeItem.DefaultValueTo;

		public string Bezeichnung => this.ParentAttributeItem.Bezeichnung;
		public string Nutzungshinweis => this.ParentAttributeItem.Nutzungshinweis;
		public string Merkmalart => this.ParentAttributeItem.Merkmalart;
		public bool IsReadOnly => this.ParentAttributeItem.IsReadOnly;

		public IEnumerable<string> SelectableEntries => this.ParentAttributeItem.SelectableEntries;
		#endregion

		/// <summary>
		/// Must be called after the parent's settings change, so that bindings on this entry
		/// re-read the forwarded values.
		/// </summary>
		public void RefreshParentProperties() {
			this.RaisePropertiesChanged( nameof( this.SelectableEntries ), nameof( this.DefaultValue ), nameof( this.DefaultValueFrom ), nameof( this.DefaultValueTo ), nameof( this.IsSpecialDataSource ), nameof( this.DatentypIsLink ), nameof( this.Datenquelle ), nameof( this.Datentyp ) );
		}

		#region Datenbank
		public override void ReadValues( FilterfelderEintraege Item ) {
			// A null row leaves the current values as they are.
			if (Item == null) {
				return;
			}
			this.Eintrag = Item.Eintrag;
			this.Id = Item.ID;
		}

		public override void WriteValues( FilterfelderEintraege Item ) {
			// Each field is assigned only when it differs, so fields that already match the view
			// model are left untouched.
			if (!String.Equals( this.Eintrag, Item.Eintrag )) {
				Item.Eintrag = this.Eintrag;
			}
			if (!Object.Equals( this.Id, Item.ID )) {
				Item.ID = this.Id;
			}
			if (!Object.Equals( this.ParentId, Item.FilterfeldID )) {
				Item.FilterfeldID = this.ParentId;
			}
		}
		#endregion
	}
}
