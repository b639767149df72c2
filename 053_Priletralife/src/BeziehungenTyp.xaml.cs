/*
 * Edits the relationships of one person or company and the catalogue of relationship types they
 * draw on. Relationship commands either add an entity to the page's shared data context under a
 * lock and show the edit dialog, or edit and remove a view model passed as the command parameter.
 * Type commands work on the dialog view model's EditArt. Add, save and delete each open their own
 * short-lived context and retry the save until it succeeds or the user cancels; they then update
 * the shared Arten dictionary and refresh the view model, and add and delete also clear the cached
 * type list. BeziehungenViewModel decides which side of a relationship the base entity sits on and
 * builds the label from side and gender, while BezEdit is one type row with a snapshot of its last
 * saved values that Reset restores.
 */
using DevExpress.Xpf.SpellChecker;
using seltania.controlsWPF;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for BeziehungenTyp.xaml
	/// </summary>
	public partial class BeziehungenTyp : UserControl
	{
		public BeziehungenTyp()
		{
			InitializeComponent();
			this.Loaded += Control_Loaded;
		}
		void Control_Loaded(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Dialog whose DataContext is the BeziehungenViewModel being edited; every command except
		/// delete-relationship is disabled while it is null, and the type commands read their view
		/// model from it.
		/// </summary>
		private EditDialogWindow _EditWindow;
		/// <summary>
		/// Page whose db context is shared; every access to it here happens inside lock (_Page.db),
		/// for adding, removing and counting relationships.
		/// </summary>
		private BasePage _Page;

		#region Commands & Handler

		/// <summary>
		/// Each command name packs three pipe-separated parts: an identifier, a title and a
		/// description; CancelArtCommand is created without a name.
		/// </summary>
		public static readonly RoutedCommand AddBeziehungCommand = new RoutedCommand("Beziehung_ADD|Beziehungen hinzufügen|erlaubt es eine neue Beziehung zu einer anderen Person/einem anderen Kontakt herzustellen", typeof(BeziehungenTyp));
		public static readonly RoutedCommand EditBeziehungCommand = new RoutedCommand("Beziehung_EDIT|Beziehungen bearbeiten|erlaubt es eine Beziehung zu einer anderen Person/einem anderen Kontakt zu bearbeiten", typeof(BeziehungenTyp));
		public static readonly RoutedCommand DelBeziehungCommand = new RoutedCommand("Beziehung_Del|Beziehungen entfernen|erlaubt es eine Beziehung zu einer anderen Person/einem anderen Kontakt zu entfernen", typeof(BeziehungenTyp));
		public static readonly RoutedCommand AddArtCommand = new RoutedCommand("Beziehungsart_ADD|Beziehungsart hinzufügen|erlaubt es eine neue Beziehungsart hinzuzufügen", typeof(BeziehungenTyp));
		public static readonly RoutedCommand SaveArtCommand = new RoutedCommand("Beziehungsart_EDIT|Beziehungsart bearbeiten|erlaubt es eine Beziehungsart zu ändern", typeof(BeziehungenTyp));
		public static readonly RoutedCommand DelArtCommand = new RoutedCommand("Beziehungsart_DEL|Beziehungsart entfernen|erlaubt es eine Beziehungsart zu entfernen", typeof(BeziehungenTyp));
		public static readonly RoutedCommand CancelArtCommand = new RoutedCommand();

		private void AddBeziehungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Beziehungen b = null;

			// The base entity becomes side 1 of the new relationship; anything that is not a
			// PersonenBase is cast to FirmenBase, so any other type throws an InvalidCastException
			// here.
			if (this.BeziehungenBase is PersonenBase)
			{
				b = new Beziehungen() { Person1 = (PersonenBase)BeziehungenBase };
			}
			else
			{
				b = new Beziehungen() { Firma1 = (FirmenBase)BeziehungenBase };
			}

			// The new entity is only added to the page context here, not saved.
			lock (_Page.db)
			{
				_Page.db.Beziehungen.Add(b);
			}
			// The view model shares the control's Arten dictionary, so types added or deleted in
			// the dialog show up for every relationship; name, gender and case start empty, and
			// the constructor puts a placeholder in the name.
			_EditWindow.DataContext = new BeziehungenViewModel(BeziehungenBase, b, null, null, null, Arten, TextboxWithChoosing.ContentModes.Teilnehmer);
			_EditWindow.Show(EditDialogWindow.EditModes.Add);
		}

		private void AddBeziehungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this._EditWindow != null;
		}

		/// <summary>
		/// Edit reuses the row's own view model, so changes go straight into its entity with no
		/// copy to roll back.
		/// </summary>
		private void EditBeziehungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var x = (BeziehungenViewModel)e.Parameter;
			_EditWindow.DataContext = x;
			_EditWindow.Show(EditDialogWindow.EditModes.Edit);
		}

		private void EditBeziehungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this._EditWindow != null && e.Parameter is BeziehungenViewModel;
		}
		private void DelBeziehungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var x = (BeziehungenViewModel)e.Parameter;
			// The default answer is No; only an explicit Yes removes the entity from the page
			// context and then the view model from the bound list.
			if (Raldero.Components.Dialogs.Msg.Show("Beziehung löschen", "Möchten sie die Beziehung wirklich löschen?", $"Sind Sie Sicher das sie die {x.Art} mit {x.Name} wirklich löschen möchten?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
			{
				lock (_Page.db)
				{
					_Page.db.Beziehungen.Remove(x._Source);
				}
				Beziehungen.Remove((BeziehungenViewModel)e.Parameter);
			}
		}

		private void DelBeziehungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter is BeziehungenViewModel;
		}

		/// <summary>
		/// Stores the type held in EditArt as a new row. Name and the first male form must be
		/// non-blank; the second male form falls back to an empty string while the female forms may
		/// stay null.
		/// </summary>
		private void AddArtCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			var art = VM.EditArt;

			if (string.IsNullOrWhiteSpace(art.Name))
			{
				Msg.Show("Beziehungsarten", "Bezeichnung fehlt", "Geben Sie eine Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Error);
				return;
			}
			if (string.IsNullOrWhiteSpace(art.Bezeichnung1Männlich))
			{
				Msg.Show("Beziehungsarten", "Männliche/neutrale Bezeichnung fehlt", "Geben mindestens die erste neutrale Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Error);
				return;
			}
			var b = new Beziehungsarten()
			{
				Name = art.Name,
				Bezeichnung1Männlich = art.Bezeichnung1Männlich ?? string.Empty,
				Bezeichnung1Weiblich = art.Bezeichnung1Weiblich,
				Bezeichnung2Männlich = art.Bezeichnung2Männlich ?? string.Empty,
				Bezeichnung2Weiblich = art.Bezeichnung2Weiblich
			};
			// The new row is saved through its own context, so nothing pending in the page context
			// is saved with it; each failure asks Retry or Cancel, and Cancel returns before Arten
			// or the view model are touched.
			using (var db = ConnectionManager.NewDataContext("AddArtCommandExecuted"))
			{
				db.Beziehungsarten.Add(b);
				while (true)
				{
					try
					{
						db.SaveChanges();
						break;
					}
					catch (Exception error)
					{
						var result = Raldero.Components.Dialogs.Msg.Show("Beziehungsarten", "Fehler beim Speichern", "Beim Speichern der neuen Beziehungsart ist ein Fehler aufgetreten. Genauere Informationen entnehmen Sie der Fehleranalyse.", MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, error);
						if (result == MsgResult.Cancel)
						{
							return;
						}
					}
				}
				// CloneAndReset keeps this object when it was new (ID 0) and otherwise stores a
				// copy under the new ID while the edited existing type reverts; Dictionary.Add
				// throws if the ID is already a key. The editor then closes, the new type is
				// selected for the relationship and the cached type list is cleared.
				Arten.Add(b.ID, art.CloneAndReset(b.ID));
				VM.Changed("GetArten");
				VM.EditArt = null;
				VM.ArtID = b.ID;
				Listings.ClearCache(Enumerations.CachedListToClear.Beziehungsarten);
			}
		}

		/// <summary>
		/// Enabled whenever the type editor is open, including while an existing type is shown,
		/// which then adds its current values as a further type.
		/// </summary>
		private void AddArtCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (_EditWindow == null)
			{
				e.CanExecute = false;
				return;
			}
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			e.CanExecute = VM != null && (VM.EditArt != null);
		}

		private void SaveArtCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			var art = VM.EditArt;

			if (string.IsNullOrWhiteSpace(art.Name))
			{
				Msg.Show("Beziehungsarten", "Bezeichnung fehlt", "Bitte geben Sie eine Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Warning);
				return;
			}
			if (string.IsNullOrWhiteSpace(art.Bezeichnung1Männlich))
			{
				Msg.Show("Beziehungsarten", "Männlich/Neutrale Bezeichnung fehlt", "Bitte geben min. die erste neutrale Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Warning);
				return;
			}
			Beziehungsarten b;
			while (true)
			{
				try
				{

					// Uses a separate short-lived context, so pending changes on the page context,
					// such as a relationship added but not yet confirmed, are not saved here.
					using (var db = ConnectionManager.NewDataContext("SaveArtCommandExecuted"))
					{
						// Single throws when no row or more than one row has this ID; that lands
						// in the catch below like a failed save, and each retry opens a fresh
						// context and reloads the row.
						b = db.Beziehungsarten.Single(x => x.ID == art.ID);
						b.Name = art.Name;
						b.Bezeichnung1Männlich = art.Bezeichnung1Männlich ?? string.Empty;
						b.Bezeichnung2Männlich = art.Bezeichnung2Männlich ?? string.Empty;
						b.Bezeichnung1Weiblich = art.Bezeichnung1Weiblich;
						b.Bezeichnung2Weiblich = art.Bezeichnung2Weiblich;
						db.SaveChanges();
					}
					break;
				}
				catch (Exception exc)
				{
					var result = Msg.Show("Beziehungsarten", "Fehler beim Speichern", "Beim Speichern der änderungen an der Beziehungsart ist ein Fehler aufgetreten, genauere Informationen entnehmen Sie der Details.", MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, exc);
					if (result == MsgResult.Cancel)
					{
						return;
					}
				}
			}
			// Snapshots the saved values into art, the same object held in the Arten dictionary
			// when EditArten opened the editor, so a later Reset keeps them.
			art.SaveChanges();
			VM.EditArt = null;
			VM.Changed("GetArten");
			VM.ArtID = art.ID;
		}

		private void SaveArtCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (this._EditWindow == null)
			{
				e.CanExecute = false;
				return;
			}
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			// Only types already stored (ID other than 0) can be saved or deleted; a new one in
			// the editor goes through AddArt.
			e.CanExecute = VM != null && VM.EditArt != null && VM.EditArt.ID != 0;
		}

		private void DelArtCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var BeziehungVM = (BeziehungenViewModel)_EditWindow.DataContext;
			var art = BeziehungVM.EditArt;

			// Counts relationships in the page context that use the type, leaving out the one
			// being edited, so a type used only by the current relationship may still be deleted.
			int count;
			lock (_Page.db)
			{
				count = _Page.db.Beziehungen
					.Where(b => b.BeziehungsartID == art.ID && b.ID != BeziehungVM._Source.ID).Count();
			}
			if (count > 0)
			{
				Raldero.Components.Dialogs.Msg.Show("Beziehungsart löschen", "Beziehungsart wird benutzt", "Die Beziehungsart " + BeziehungVM.Art + " wird bei " + count.ToString() + " Beziehungen benutzt und kann daher nicht gelöscht werden." + Environment.NewLine + "Die Beziehungsart wurde bisher in keiner Beziehung benutzt und kann gefahrlos gelöscht werden.", MsgButtons.OK, MsgIcons.Stop);
				return;
			}
			// The default is Cancel. The delete is soft: the row is marked deleted with the
			// current user's acronym and the time, and BezEdit's WHERE filter then leaves it out
			// when loading.
			if (Raldero.Components.Dialogs.Msg.Show("Beziehungsart löschen", "Möchten Sie die gewählte Beziehungsart löschen?", "Die Beziehungsart " + BeziehungVM.Art + " wird unwiderruflich gelöscht." + Environment.NewLine + "Die Beziehungsart wurde bisher in keiner Beziehung benutzt und kann gefahrlos gelöscht werden.", MsgButtons.OKCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.OK)
			{
				using (var db = ConnectionManager.NewDataContext("DelArtCommandExecuted"))
				{
					Beziehungsarten a = db.Beziehungsarten.FirstOrDefault(x => x.ID == art.ID && x.TechDaten.Geloescht == false);
					// A row already marked deleted, or a missing one, is skipped without saving,
					// yet the type is still removed from Arten below.
					if (a != null)
					{
						a.TechDaten.Geloescht = true;
						a.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
						a.TechDaten.GeloeschtDatum = DateTime.Now;
						while (true)
						{
							try
							{
								db.SaveChanges();
								break;
							}
							catch (Exception err)
							{
								MsgResult res = Raldero.Components.Dialogs.Msg.Show("Beziehungsarten", "Fehler beim Löschen", "Beim Löschen der Beziehungsart ist ein Fehler aufgetreten, genauere Informationen entnehmen Sie der Details.", MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, err);
								if (res == MsgResult.Cancel)
								{
									return;
								}
							}
						}
					}
					// Reached only after a successful save or a skipped row; Cancel in the retry
					// loop returns before this.
					Arten.Remove(art.ID);
					BeziehungVM.Changed("GetArten");
					BeziehungVM.EditArt = null;
					BeziehungVM.ArtID = null;


					Listings.ClearCache(Enumerations.CachedListToClear.Beziehungsarten);
				}
			}

		}

		private void DelArtCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{

			if (_EditWindow == null)
			{
				e.CanExecute = false;
				return;
			}
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			e.CanExecute = VM != null && VM.EditArt != null && VM.EditArt.ID != 0;
		}

		/// <summary>
		/// Discards edits: an existing type reverts to its last snapshot, so the shared Arten entry
		/// shows its saved values again; a new unsaved type (ID 0) is simply dropped when EditArt
		/// is cleared.
		/// </summary>
		private void CancelArtCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			var art = VM.EditArt;
			{
				if (art.ID != 0)
				{
					art.Reset();
				}
			}
			VM.EditArt = null;
		}

		private void CancelArtCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{

			if (_EditWindow == null)
			{
				e.CanExecute = false;
				return;
			}
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			e.CanExecute = VM != null && VM.EditArt != null;
		}
		#endregion

		/// <summary>
		/// Opens the type editor for the relationship's current type. With no type (ID 0), or one
		/// missing from Arten, a blank BezEdit with ID 0 is created and later stored by AddArt;
		/// otherwise the dictionary entry itself is edited in place until SaveArt snapshots it or
		/// CancelArt resets it.
		/// </summary>
		private void EditArten(object sender, EventArgs e)
		{
			var VM = (BeziehungenViewModel)_EditWindow.DataContext;
			if (VM._Source.BeziehungsartID == 0 || !VM.Arten.ContainsKey(VM._Source.BeziehungsartID))
			{
				VM.EditArt = new BezEdit("Neue Beziehung");
				return;
			}
			VM.EditArt = VM.Arten[VM._Source.BeziehungsartID];
		}

		#region Dependency Properties

		/// <summary>
		/// Rows shown by the control; DelBeziehung removes the deleted row's view model from this
		/// list.
		/// </summary>
		public static readonly DependencyProperty BeziehungenProperty =
			DependencyProperty.Register("Beziehungen", typeof(IList<BeziehungenViewModel>), typeof(BeziehungenTyp));

		public IList<BeziehungenViewModel> Beziehungen
		{
			get { return (IList<BeziehungenViewModel>)GetValue(BeziehungenProperty); }
			set { SetValue(BeziehungenProperty, value); }
		}

		/// <summary>
		/// Person or company whose relationships are shown; AddBeziehung places it on side 1 of
		/// each new relationship.
		/// </summary>
		public static readonly DependencyProperty BeziehungenBaseProperty =
			DependencyProperty.Register("BeziehungenBase", typeof(CommonEntityBase), typeof(BeziehungenTyp));
		public CommonEntityBase BeziehungenBase
		{
			private get { return (CommonEntityBase)GetValue(BeziehungenBaseProperty); }
			set { SetValue(BeziehungenBaseProperty, value); }
		}

		/// <summary>
		/// Relationship types keyed by their ID and shared with the view models; the type commands
		/// add, remove and snapshot entries in it.
		/// </summary>
		public static readonly DependencyProperty ArtenProperty = DependencyProperty.Register("Arten", typeof(Dictionary<int, BezEdit>), typeof(BeziehungenTyp));


		/// <summary>
		/// gibt das Dictionary der Arten zurück.
		/// </summary>
		public Dictionary<int, BezEdit> Arten { private get { return (Dictionary<int, BezEdit>)GetValue(ArtenProperty); } set { SetValue(ArtenProperty, value); } }
		#endregion

		/// <summary>
		/// Wraps one relationship entity for the edit dialog. Its properties read and write the
		/// entity directly and work out which side the base entity is on, so the other party is
		/// shown from the base's point of view.
		/// </summary>
		public class BeziehungenViewModel : ViewModelBase
		{
			internal readonly Beziehungen _Source;
			private readonly CommonEntityBase _Base;
			public Dictionary<int, BezEdit> Arten;
			public BeziehungenViewModel(CommonEntityBase BeziehungBase, Beziehungen Beziehung, string Name, int? Geschlecht, string Fall, Dictionary<int, BezEdit> Arten, TextboxWithChoosing.ContentModes Mode)
			{

				this._Base = BeziehungBase;
				this._Source = Beziehung;
				this.Arten = Arten;
				this.Name = Name;
				this.Geschlecht = Geschlecht;
				this.Fall = Fall;
				// A null name is shown as a placeholder instead.
				if (Name == null) { this.Name = "nicht gesetzt!"; }
				this.ContentMode = Mode;

				Refresh();

			}

			/// <summary>
			/// Returns a new list copy on each read, so raising Changed("GetArten") after Arten has
			/// changed hands bindings a fresh sequence.
			/// </summary>
			public IEnumerable<KeyValuePair<int, BezEdit>> GetArten
			{
				get { return Arten.ToList(); }
			}
			/// <summary>
			/// True when the base entity is side 1, and also when there is no base or no entity. A
			/// brand-new relationship with neither side set is first added to the base's side-1
			/// collection, a side effect of reading. If the side-1 reference is not the base, the
			/// IDs decide: base person 7 with Person1ID 3 and Person2ID 7 gives 3 == 7, false, so
			/// the base is side 2.
			/// </summary>
			public bool IsNumber1
			{
				get
				{
					if (_Base == null || _Source == null)
					{
						return true;
					}
					if (_Base is PersonenBase)
					{
						if (_Source.Person1 is null && !_Source.Person1ID.HasValue && _Source.Person2 is null && !(_Source.Person2ID.HasValue))
						{
							((PersonenBase)_Base).PersonenBeziehungen1.Add(_Source);
						}
						if (_Source.Person1 != _Base)
						{
							return _Source.Person1ID.HasValue
							   && _Source.Person1ID.Value == ((PersonenBase)_Base).ID;
						}
						return true;
					}
					// Any base that is not a PersonenBase is handled as a FirmenBase, with the
					// same rules applied to the company fields.
					if (_Source.Firma1 is null && !_Source.Firma1ID.HasValue && _Source.Firma2 is null && !(_Source.Firma2ID.HasValue))
					{
						((FirmenBase)_Base).FirmenBeziehungen1.Add(_Source);
					}
					if (_Source.Firma1 != _Base)
					{
						return _Source.Firma1ID.HasValue
						   && _Source.Firma1ID.Value == ((FirmenBase)_Base).ID;
					}
					return true;
				}
				set
				{
					// Switching sides swaps both ID pairs, so base and counterpart trade places:
					// Person1ID 7 and Person2ID 3 become 3 and 7. Only the ID fields are swapped,
					// not the navigation references.
					if (value != IsNumber1)
					{
						int? temp = _Source.Person1ID;
						_Source.Person1ID = _Source.Person2ID;
						_Source.Person2ID = temp;
						temp = _Source.Firma1ID;
						_Source.Firma1ID = _Source.Firma2ID;
						_Source.Firma2ID = temp;

						Changed("PersonID");
						Changed("FirmaID");
						Changed("Beziehung");
					}
					Changed("IsNumber1");
				}
			}
			public int? PersonID
			{
				get
				{
					if (_Source == null)
					{
						return null;
					}
					// The counterpart's person ID: side 2 when the base is side 1, otherwise side
					// 1.
					return (IsNumber1) ? _Source.Person2ID : _Source.Person1ID;
				}
				set
				{
					// A null value is ignored. Setting a person clears the company ID on the same
					// side, so the counterpart is either a person or a company, never both.
					if (value.HasValue && _Source != null)
					{
						if (IsNumber1)
						{
							_Source.Person2ID = value.Value;
							_Source.Firma2ID = null;
						}
						else
						{
							_Source.Person1ID = value.Value;
							_Source.Firma1ID = null;
						}
					}
					Changed("PersonID");
					Changed("Beziehung");
				}
			}
			public int? FirmaID
			{
				get
				{


					if (_Source == null)
					{
						return null;
					}
					// Same side choice as PersonID, applied to the company IDs.
					return (IsNumber1) ? _Source.Firma2ID : _Source.Firma1ID;
				}
				set
				{
					// Mirror of PersonID: setting a company clears the person ID on the same side.
					if (value.HasValue && _Source != null)
					{
						if (IsNumber1)
						{
							_Source.Firma2ID = value.Value;
							_Source.Person2ID = null;
						}
						else
						{
							_Source.Firma1ID = value.Value;
							_Source.Person1ID = null;
						}
					}
					Changed("FirmaID");
					Changed("Beziehung");
				}
			}
			public string Art
			{
				get
				{
					// Null when there is no entity, no dictionary, or a type ID that is not in it,
					// including 0 for a new relationship.
					if (_Source == null || Arten == null || !Arten.ContainsKey(_Source.BeziehungsartID))
					{
						return null;
					}
					else
					{
						return Arten[_Source.BeziehungsartID].Name;
					}
				}
			}

			public int? ArtID
			{
				get
				{
					if (_Source == null)
					{
						return null;
					}
					else if (_Source.BeziehungsartID != 0)
					{
						return _Source.BeziehungsartID;
					}
					return null;
				}
				set
				{
					// A null value leaves the entity's type ID unchanged; only the change
					// notifications are raised.
					if (value.HasValue && _Source != null)
					{
						_Source.BeziehungsartID = value.Value;

					}

					Changed("ArtID");
					Changed("Art");
					Changed("Beziehung");
				}
			}
			public string Name { get; set; }
			public int? Geschlecht { get; set; }
			/// <summary>
			/// Label for the relationship as seen from the base: side-1 forms when the base is side
			/// 1, side-2 forms otherwise, with side-1 forms as fallback when a side-2 form is
			/// empty. Null when there is no entity, no dictionary or no known type.
			/// </summary>
			public string Beziehung
			{
				get
				{
					if (_Source != null)
					{
						if ((Arten != null) && (Arten.ContainsKey(_Source.BeziehungsartID)))
						{
							// No counterpart is chosen yet, so no gender is known and the male and
							// female forms are joined. With side-1 forms "Vater" and "Mutter" this
							// gives "Vater/Mutter"; an equal or missing female form gives the male
							// form alone.
							if (!FirmaID.HasValue)
							{
								if (!PersonID.HasValue)
								{
									if (IsNumber1)
									{
										if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich) || Arten[_Source.BeziehungsartID].Bezeichnung1Männlich == Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich)
											return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich;
										return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich + "/" + Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich;
									}
									else
									{
										// Side 2 starts from the second male form, or the first if
										// that is empty. With both side-2 forms empty the side-1
										// pair is joined instead; with only the second female form
										// empty the male form stands alone.
										string bezeichnung = (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich)) ? Arten[_Source.BeziehungsartID].Bezeichnung1Männlich : Arten[_Source.BeziehungsartID].Bezeichnung2Männlich;
										if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Weiblich))
										{
											if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich))
											{
												if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich))
													return bezeichnung;
												if (bezeichnung == Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich) return bezeichnung;
												return bezeichnung + "/" + Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich;
											}
											return bezeichnung;
										}
										if (bezeichnung == Arten[_Source.BeziehungsartID].Bezeichnung2Weiblich) return bezeichnung;
										return bezeichnung + "/" + Arten[_Source.BeziehungsartID].Bezeichnung2Weiblich;

									}
								}
							}
							// Geschlecht comes from the chosen contact via Content; 1 selects the
							// female forms, while null and every other value select the male ones.
							if (Geschlecht == 1)//weiblich
							{
								if (IsNumber1)
								{
									if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich))
									{//dann gibt es keine weibliche Bezeichnung, kann also alt das männliche zurückgegeben werden
										return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich;
									}
									else
									{
										return Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich;
									}
								}
								else
								{
									// Falls back to a male form when there is no second female
									// form and either a second male form exists or no first female
									// form does. Example: forms "Vater", "Mutter", "Sohn", "" give
									// "Sohn"; with "Tochter" as the second female form they give
									// "Tochter".
									if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Weiblich)
										&& (!string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich) || string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich)))
									{
										if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich))
										{
											return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich;
										}
										return Arten[_Source.BeziehungsartID].Bezeichnung2Männlich;
									}
									// Reached when a female form must be used; without a second
									// male form the first female form is taken, even if a second
									// female form is set.
									if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich))
									{
										return Arten[_Source.BeziehungsartID].Bezeichnung1Weiblich;
									}
									return Arten[_Source.BeziehungsartID].Bezeichnung2Weiblich;
								}
							}
							else
							{//kontakt wird als männlich gewertet, d.h. für männliche wird auf jeden Fall eine eigene Anzeige erstellt
								if (IsNumber1)
								{
									return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich;
								}
								else
								{
									if (string.IsNullOrEmpty(Arten[_Source.BeziehungsartID].Bezeichnung2Männlich))
									{//es gibt keine andere Bezeichnung, dann muss die einzige verwendet werden
										return Arten[_Source.BeziehungsartID].Bezeichnung1Männlich;
									}
									else
									{//ansosten die 2. für Männer benutzen
										return Arten[_Source.BeziehungsartID].Bezeichnung2Männlich;
									}
								}
							}
						}
					}
					return null;
				}
			}
			public int? FallID
			{
				// Pass-through to the entity's case ID; the setter also accepts null to clear it.
				get { if (_Source == null) { return null; } return _Source.FallID; }
				set
				{
					if (_Source != null)
					{
						_Source.FallID = value;
					}
					Changed("FallID");
				}
			}
			/// <summary>
			/// Write-only binding target: the getter returns null, and setting a case only updates
			/// the displayed Fall text, with a marker for deleted cases; FallID is not changed
			/// here.
			/// </summary>
			public Priletra.life.data.EntityClasses.Fälle FallContent
			{
				get
				{
					return null;
				}
				set
				{
					this.Fall = value == null ?
						null
						: value.TechDaten.Geloescht ?
							"- gelöschter Fall -"
							: value.Fallbezeichnung;
					Changed("Fall");
				}
			}
			public string Fall { get; set; }

			#region EditKontaktFields

			private int? _ParentValue;

			/// <summary>
			/// Holds the parent contact ID taken from a chosen KontakteAnsprechpartner.
			/// </summary>
			public int? ParentValue
			{
				get { return _ParentValue; }
				set { _ParentValue = value; Changed("ParentValue"); }
			}

			/// <summary>
			/// Write-only binding target for the chosen contact; the getter returns null. It fills
			/// Name and Geschlecht and raises Beziehung so the label follows the new gender, but it
			/// does not set PersonID or FirmaID.
			/// </summary>
			public object Content
			{
				get
				{
					return null;
				}
				set
				{
					if (value != null)
					{
						// A KontakteAnsprechpartner only sets ParentValue here; name and gender
						// still come from the branch below, where anything that is not a
						// PersonenBase is cast to FirmenBase and any other type throws.
						if (value is KontakteAnsprechpartner)
							ParentValue = ((KontakteAnsprechpartner)value).KontakteId;

						if (value is PersonenBase)
						{
							Name = ((PersonenBase)value).Name.ToString(NameType.NameFormat.NachnameVorname);
							Geschlecht = ((PersonenBase)value).Geschlecht;
						}
						else
						{
							Name = ((FirmenBase)value).Anzeigename;
							// Companies get a gender from their salutation, stored as the enum's
							// int value.
							Geschlecht = (int)GetGeschlecht((FirmenBase)value);
						}
					}
					else
					{
						Name = "nicht gesetzt";
						Geschlecht = null;
					}
					Changed("Name");
					Changed("Geschlecht");
					Changed("Beziehung");
				}
			}
			/// <summary>
			/// Lower-cases the salutation and returns Frau when it contains "frau", "fräu" or
			/// "fraeu", so "Frau Dr." gives Frau; any other salutation, or an empty one, gives
			/// Mann.
			/// </summary>
			public static Raldero.Types.Enums.Geschlecht GetGeschlecht(FirmenBase Firma)
			{
				if (!string.IsNullOrWhiteSpace(Firma.Name.Anrede))
				{
					if (Firma.Name.Anrede.ToLower().Contains("frau")
					|| Firma.Name.Anrede.ToLower().Contains("fräu")
					|| Firma.Name.Anrede.ToLower().Contains("fraeu"))
						return Raldero.Types.Enums.Geschlecht.Frau;
					return Raldero.Types.Enums.Geschlecht.Mann;
				}
				return Raldero.Types.Enums.Geschlecht.Mann;
			}


			#endregion

			private TextboxWithChoosing.ContentModes _ContentMode;
			public TextboxWithChoosing.ContentModes ContentMode
			{
				get
				{
					return _ContentMode;
				}
				set
				{
					_ContentMode = value;
					Changed("ContentMode");
				}
			}

			private BezEdit _EditArt;
			/// <summary>
			/// Editor slot for a relationship type; null means the editor is closed. The setter
			/// also raises EditArten so bindings on that flag follow, and the type commands'
			/// CanExecute handlers read this slot.
			/// </summary>
			public BezEdit EditArt
			{
				get
				{
					return _EditArt;
				}
				set
				{
					_EditArt = value;
					Changed("EditArt");
					Changed("EditArten");
				}
			}

			public bool EditArten
			{
				get { return EditArt != null; }
			}

			protected override bool ChangeTrackingEnabled
			{
				get { return false; }
			}

		}

		/// <summary>
		/// Loaded from Beziehungsarten with the WHERE filter TechDatenGeloescht = 0, which is how
		/// DelArt's soft delete hides a type.
		/// </summary>
		[data.FROM(data.QBASE.Beziehungsarten)]
		[data.WHERE("TechDatenGeloescht = 0")]
		public class BezEdit : data.LoadClassBase
		{

			/// <summary>
			/// Snapshot of the last saved values: SaveChanges fills it and Reset copies it back,
			/// since there are no fixed defaults to revert to.
			/// </summary>
			int _originalID;
			string _originalName;
			string _originalBezeichnung1Männlich;
			string _originalBezeichnung1Weiblich;
			string _originalBezeichnung2Männlich;
			string _originalBezeichnung2Weiblich;

			public int ID { get; set; }
			public string Name { get; set; }

			/// <summary>
			/// The male forms map to the columns Bezeichnung1 and Bezeichnung2.
			/// </summary>
			[COLUMN("Bezeichnung1")]
			public string Bezeichnung1Männlich { get; set; }
			public string Bezeichnung1Weiblich { get; set; }

			[COLUMN("Bezeichnung2")]
			public string Bezeichnung2Männlich { get; set; }
			public string Bezeichnung2Weiblich { get; set; }

			public BezEdit()
			{
			}

			/// <summary>
			/// A type with only a name has ID 0, which the commands treat as not yet stored; no
			/// snapshot is taken.
			/// </summary>
			public BezEdit(string Name)
			{
				this.Name = Name;
			}


			/// <summary>
			/// Takes a snapshot at once, so Reset returns to exactly these values.
			/// </summary>
			public BezEdit(int ID, string Name, string Bezeichnung1Männlich, string Bezeichnung1Weiblich, string Bezeichnung2Männlich, string Bezeichnung2Weiblich)
				: this(Name)
			{
				this.ID = ID;
				this.Bezeichnung1Männlich = Bezeichnung1Männlich;
				this.Bezeichnung1Weiblich = Bezeichnung1Weiblich;
				this.Bezeichnung2Männlich = Bezeichnung2Männlich;
				this.Bezeichnung2Weiblich = Bezeichnung2Weiblich;
				SaveChanges();
			}

			/// <summary>
			/// Turns the edited type into the entry for a newly stored row. An unsaved type (ID 0)
			/// takes the new ID, snapshots and returns itself. An existing one is copied under the
			/// new ID and then reset: editing type 4 to the name "Pate" and adding it gives a new
			/// object with ID 9 and that name, while type 4 reverts to its saved values.
			/// </summary>
			public BezEdit CloneAndReset(int newID)
			{
				if (ID == 0)
				{//war wohl noch ar nicht gespeichert
					this.ID = newID;
					SaveChanges();
					return this;
				}
				//kann nur durch reset zurückgesetzt werden, weil keine konstanten Vorgabewerte.... darum wird halt zuerst ein neuer Clone ervstellt...
				var ret = new BezEdit(newID, Name, Bezeichnung1Männlich, Bezeichnung1Weiblich, Bezeichnung2Männlich, Bezeichnung2Weiblich);
				Reset();
				return ret;
			}
			public void Reset()
			{
				ID = _originalID;
				Name = _originalName;
				Bezeichnung1Männlich = _originalBezeichnung1Männlich;
				Bezeichnung1Weiblich = _originalBezeichnung1Weiblich;
				Bezeichnung2Männlich = _originalBezeichnung2Männlich;
				Bezeichnung2Weiblich = _originalBezeichnung2Weiblich;
			}
			public void SaveChanges()
			{
				_originalID = ID;
				_originalName = Name;
				_originalBezeichnung1Männlich = Bezeichnung1Männlich;
				_originalBezeichnung1Weiblich = Bezeichnung1Weiblich;
				_originalBezeichnung2Männlich = Bezeichnung2Männlich;
				_originalBezeichnung2Weiblich = Bezeichnung2Weiblich;
			}


			/// <summary>
			/// Loads all rows matching the class attributes, with no extra parameters.
			/// </summary>
			public static IEnumerable<BezEdit> Load(QlDataContext db)
			{
				return LoadClassBase.Load<BezEdit>(db, new object[0]);
			}

			/// <summary>
			/// Runs Load through QlDataContext.ExecuteFunction on the given context instead of
			/// calling it directly.
			/// </summary>
			public static IEnumerable<BezEdit> LoadSafe(QlDataContext db)
			{
				return QlDataContext.ExecuteFunction(db, x =>
				{
					return Load(x);
				});

			}

		}



	}
}
