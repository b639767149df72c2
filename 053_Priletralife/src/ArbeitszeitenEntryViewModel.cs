/*
 * Builds the editable view of one working-time rule: seven weekday groups of time rows plus a list
 * of exception dates, all loaded from the rule's stored Tage rows. Soft-deleted rows are skipped.
 * Weekday rows are grouped by Wochentag, and exceptions are kept apart by IstAusnahme. The add and
 * delete commands change the exception list and update the visibility of the link shown while no
 * exception exists. Switching between regular and individual times refreshes every weekday row,
 * because ArbeitszeitTagViewModel.Zeitraum reads from a different source in each mode.
 */
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using System.Windows;
using Raldero.Components.Commands;

namespace Priletra.life
{
	public class ArbeitszeitenEntryViewModel : Raldero.Components.UI.ViewModelBase
	{

		#region Fields

		Arbeitszeiten _DbEntry;

		#endregion

		#region Properties	

		public ArbeitszeitenEditControlViewModel Parent { get; set; }

		public ObservableCollection<ArbeitszeitWochenTagViewModel> Tage { get; set; } = new ObservableCollection<ArbeitszeitWochenTagViewModel>();

		public ObservableCollection<ArbeitszeitAusnahmeTagViewModel> Ausnahmetage { get; set; } = new ObservableCollection<ArbeitszeitAusnahmeTagViewModel>();		

		#endregion

		#region Indexer



		#endregion

		#region Overriden properties



		#endregion

		#region Construction

		public ArbeitszeitenEntryViewModel(ArbeitszeitenEditControlViewModel Parent, Arbeitszeiten Entry)
		{
			// A new exception is dated today and marked new, so it is stored only when the dialog
			// is finalized.
			AddAusnahmeCommand = new RelayCommand((parameter) => {

				ArbeitszeitenTage t = new ArbeitszeitenTage()
				{
					IstAusnahme = true,
					Ausnahmedatum = DateTime.Now.Date
				};

				this.Ausnahmetage.Add(new ArbeitszeitAusnahmeTagViewModel(this, t, true));

				base.Changed("AddAusnahmeHyperlinkVisibility");
			}, (parameter) => {
				return true;
			});

			DelAusnahmeCommand = new RelayCommand((parameter) => {

				var AT = (ArbeitszeitAusnahmeTagViewModel)parameter;

				// Deleting is a soft delete stamped with the current user's acronym; the row is
				// removed only from the view list.
				TechDatenType tech = AT.DbEntry.TechDaten;
				tech.GeloeschtDatum = DateTime.Now;
				tech.GeloeschtUser = MainModule.ActUser.Acronym;
				tech.Geloescht = true;

				this.Ausnahmetage.Remove(AT);

				base.Changed("AddAusnahmeHyperlinkVisibility");
			}, (parameter) => {
				// Disabled when there is no exception to delete.
				return parameter != null;
			});

			this.Parent = Parent;

			foreach (int Tag in Enum.GetValues(typeof(Raldero.Types.Enums.WochentagEnum)))
			{
				var tag = new ArbeitszeitWochenTagViewModel(this, (Raldero.Types.Enums.WochentagEnum)Tag);

				// Existing times for this weekday, ordered by start time.
				var Zeiten = Entry.Tage.Where(x => x.Wochentag == Tag && x.IstAusnahme == false && x.TechDaten.Geloescht == false).OrderBy(x => x.Zeit.Von).ToList();

				// A new rule (ID 0) or one using the regular working time gets a dummy placeholder
				// for an empty weekday so there is a row to type into. An existing individual rule
				// shows the weekday without rows.
				if (!Zeiten.Any() && (Entry.ID == 0 || Entry.HatRegelarbeitszeit))
				{
					tag.Zeiten.Add(new ArbeitszeitTagViewModel(tag, new ArbeitszeitenTage()
					{
						Wochentag = Tag,
					}, IsNewEntry: true, IsDummy: true));
				}
				else
				{
					foreach (ArbeitszeitenTage Zeit in Zeiten)
						tag.Zeiten.Add(new ArbeitszeitTagViewModel(tag, Zeit));
				}

				Tage.Add(tag);
			}

			foreach (ArbeitszeitenTage Ausnahme in Entry.Tage.Where(x => x.IstAusnahme == true && x.TechDaten.Geloescht == false).OrderBy(x => x.AusnahmeZeit.Von).ToList())
				Ausnahmetage.Add(new ArbeitszeitAusnahmeTagViewModel(this, Ausnahme, false));

			// Assigned last so the refresh raised by the setter runs after all rows are built.
			DbEntry = Entry;
		}

		#endregion

		#region Public methods

		#endregion

		#region Commands



		#endregion

		#region Non public methods



		#endregion

		#region Eventhandlers



		#endregion

		public Arbeitszeiten DbEntry 
		{ 
			get { return _DbEntry; }
			set 
			{
				_DbEntry = value;
				Refresh();
			}
		}

		internal bool _IsBisValid = true;
		/// <summary>
		/// Both flags start true and are exposed read-only; reading them here raises no change
		/// notification.
		/// </summary>
		public bool IsBisValid => _IsBisValid;

		internal bool _IsVonValid = true;
		public bool IsVonValid => _IsVonValid;

		public string Caption 
		{ 
			get
			{
				// With no DbEntry the parentheses stay empty.
				return $"Arbeitszeitregelung ({DbEntry?.Gültigkeitszeitraum})";
			}
		}

		public string Info
		{
			get
			{
				if (DbEntry is not null)
				{
					// A text appears only for the single rule currently in force, as found by
					// GültigeRegelung.
					if (Parent.GültigeRegelung is not null && this == Parent.GültigeRegelung)					
					{
						if (DbEntry.HatRegelarbeitszeit)
						{
							if (Parent.ContentMode == ContentModes.Teilnahmeverlauf)
								return "Derzeit wird die Arbeitszeitregelung vom Auftrag bzw. vom Mandanten verwendet.";
							else
								return "Derzeit wird die Arbeitszeitregelung vom Mandanten verwendet.";
						}
						else
							return $"Derzeit aktuelle Arbeitszeitregelung.";
					}
				}

				return null;
			}
		}

		public bool HatRegelarbeitszeit
		{
			get { return DbEntry.HatRegelarbeitszeit; }
			set 
			{
				DbEntry.HatRegelarbeitszeit = value;
				base.Changed(nameof(HatRegelarbeitszeit));
				// Info depends on HatRegelarbeitszeit, so it is refreshed as well.
				base.Changed(nameof(Info));
			}
		}

		public bool IstRegelmäßigeArbeitszeit
		{
			get { return DbEntry.IstRegelmäßigeArbeitszeit; }
			set 
			{ 
				DbEntry.IstRegelmäßigeArbeitszeit = value;
				base.Changed(nameof(IstRegelmäßigeArbeitszeit));

				foreach (ArbeitszeitWochenTagViewModel Tag in Tage.ToList())
				{
					foreach (ArbeitszeitTagViewModel Zeit in Tag.Zeiten.ToList())
					{
						if (!Zeit.DbEntry.IstAusnahme)
						{
							// When leaving regular mode, rows with no time of their own take a
							// copy of the regular time. For example, with a regular time of
							// 08:00–16:00, an empty Monday row becomes 08:00–16:00.
							if (!value)
							{
								if (!Zeit.Zeitraum.Von.HasValue && !Zeit.Zeitraum.Bis.HasValue)
								{
									Zeit.Zeitraum.Von = DbEntry.RegelmäßigeArbeitszeit.Von;
									Zeit.Zeitraum.Bis = DbEntry.RegelmäßigeArbeitszeit.Bis;
								}
							}

							// Each row re-reads Zeitraum because its source changes with the mode.
							Zeit.Changed(nameof(Zeit.Zeitraum));	
						}
					}
				}
			}
		}

		public bool IsAGH
		{
			get { return Parent.IsAGH; }
		}

		public bool IsNotAGH
		{
			get { return !Parent.IsAGH; }
		}

		public string Bemerkungen
		{
			get { return DbEntry?.Bemerkungen; }
			set 
			{
				DbEntry.Bemerkungen = value;
				base.Changed(nameof(Bemerkungen));
			}
		}

		public Visibility AddAusnahmeHyperlinkVisibility
		{
			// The add link is shown only while the rule has no exception.
			get { return Ausnahmetage.Any() ? Visibility.Collapsed : Visibility.Visible; }
		}

		public RelayCommand AddAusnahmeCommand { get; set; }

		public RelayCommand DelAusnahmeCommand { get; set; }

		protected override bool ChangeTrackingEnabled => false;
	}

}
