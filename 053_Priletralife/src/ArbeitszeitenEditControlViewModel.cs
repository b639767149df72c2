/*
 * Hosts the list of working-time rules for one owner and runs the dialogs that create or edit a
 * rule. A rule is shown through the registered IDialogService and re-shown until
 * CheckFinializationPrerequisites accepts it. That check validates weekday times and exceptions,
 * soft-deletes empty rows, and moves new rows into the rule's stored Tage list. Add then attaches
 * the rule to the owning Teilnahmeverlauf, Auftraege or Mandanten entity picked by ContentMode
 * before Parent saves and validates; edit stamps the change user and time instead.
 * RegisterDialogService must run before either dialog method, because both fetch the service from
 * the container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.NavigatorSource;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
	public class ArbeitszeitenEditControlViewModel : Raldero.Components.UI.ViewModelBase
	{

		#region Fields

		internal ArbeitszeitenEditControl Parent;

		internal ContentModes ContentMode;

		/// <summary>
		/// Shared by both dialogs; as the default button it is the one confirmed by Enter.
		/// </summary>
		private static readonly UICommand OkDialogCommand = new UICommand()
		{
			Id = MessageResult.OK,
			Caption = Strings.ButtonTextSaveAndClose,
			IsCancel = false,
			IsDefault = true
		};

		private static readonly UICommand CancelDialogCommand = new UICommand()
		{
			Id = MessageResult.Cancel,
			Caption = Strings.ButtonTextCancelAndDiscard,
			IsCancel = true,
			IsDefault = false
		};

		#endregion

		#region Properties	

		public bool IsAGH
		{
			get { return GetValue<bool>(nameof(IsAGH)); }
			set { SetValue<bool>(value, nameof(IsAGH)); }
		}

		/// <summary>
		/// Returns the one rule whose validity range contains today, treating a missing Von or Bis
		/// as open-ended. If no rule or more than one rule matches, the result is null, so
		/// overlapping ranges yield no current rule.
		/// </summary>
		public ArbeitszeitenEntryViewModel GültigeRegelung
		{
			get
			{
				List<ArbeitszeitenEntryViewModel> gültigeRegelung = Arbeitszeiten
					.Where(r => DateTime.Now.Date >= (r.DbEntry.Gültigkeitszeitraum.Von.HasValue ? r.DbEntry.Gültigkeitszeitraum.Von.Value : DateTime.MinValue) &&
						DateTime.Now.Date <= (r.DbEntry.Gültigkeitszeitraum.Bis.HasValue ? r.DbEntry.Gültigkeitszeitraum.Bis.Value : DateTime.MaxValue))
					.ToList();

				if (gültigeRegelung.Count == 1)
					return gültigeRegelung.First();

				return null;
			}
		}

		#endregion

		#region Indexer



		#endregion

		#region Overriden properties



		#endregion

		#region Construction



		#endregion

		#region Public methods

		#endregion

		#region Commands



		#endregion

		#region Non public methods

		internal void RegisterDialogService(IDialogService Service)
		{
			base.ServiceContainer.RegisterService(Service, false);
		}

		private bool CheckFinializationPrerequisites(ArbeitszeitenEntryViewModel Entry)
		{
			// For this owner type a rule may hold at most seven weekday entries.
			if (IsAGH && Entry.Tage.Count > 7)
			{
				Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
					$"Bei diesem Maßnahmetypen dürfen maximal 7 Tage für die Arbeitszeit vorhanden sein. Aktuell sind {Entry.Tage.Count} eingetragen. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
					MsgButtons.Ok, MsgIcons.Error);

				return false;
			}

			foreach (ArbeitszeitWochenTagViewModel tag in Entry.Tage)
			{
				// Non-dummy rows are always checked, while dummy rows are checked only when at
				// least one end of their time is filled. An untouched placeholder is therefore
				// ignored.
				List<ArbeitszeitTagViewModel> zeiten = tag.Zeiten.Where(x => (x.IsDummy) ? x.Zeitraum.Von.HasValue || x.Zeitraum.Bis.HasValue : true).ToList();

				// Rows with neither end set are soft-deleted as system changes and removed from
				// both lists. This happens before any later check can fail, so these rows stay
				// gone when the dialog is shown again.
				foreach (ArbeitszeitTagViewModel Zeit in zeiten.Where(x => !x.Zeitraum.Von.HasValue && !x.Zeitraum.Bis.HasValue).ToList())
				{
					TechDatenType tech = Zeit.DbEntry.TechDaten;
					tech.Geloescht = true;
					tech.GeloeschtDatum = DateTime.Now;
					tech.GeloeschtUser = "SYS";

					tag.Zeiten.Remove(Zeit);
					zeiten.Remove(Zeit);
				}

				// A row with exactly one end set is rejected.
				if (zeiten.Where(x => !x.Zeitraum.Von.HasValue || !x.Zeitraum.Bis.HasValue).Any())
				{
					Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
						$"Beim Wochentag '{tag.TagDisplay}' fehlt eine Zeitangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
						MsgButtons.Ok, MsgIcons.Error);

					return false;
				}

				foreach (ArbeitszeitTagViewModel Zeit in zeiten)
				{
					// Each checked row is compared with every other complete row of the same
					// weekday. Because every pair is tested in both directions, a range that fully
					// contains another is also caught.
					if (tag.Zeiten.Where(at => at != Zeit && at.Zeitraum.Von.HasValue && at.Zeitraum.Bis.HasValue && IsTimespanOverlap(Zeit.Zeitraum, at.Zeitraum)).Any())
					{
						Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
							$"Beim Wochentag '{tag.TagDisplay}' überschneiden sich die Zeiträume. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
							MsgButtons.Ok, MsgIcons.Error);

						return false;
					}
				}
			}

			foreach (ArbeitszeitAusnahmeTagViewModel Ausnahme in Entry.Ausnahmetage)
			{
				if (!Ausnahme.DbEntry.Ausnahmedatum.HasValue)
				{
					Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
						$"Bei einer Ausnahme fehlt die Datumsangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
						MsgButtons.Ok, MsgIcons.Error);

					return false;
				}

				if (!Ausnahme.AusnahmeZeit.Von.HasValue || !Ausnahme.AusnahmeZeit.Bis.HasValue)
				{
					Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
						$"Bei der Ausnahme vom {Ausnahme.DbEntry.Ausnahmedatum.Value.ToShortDateString()} fehlt eine Zeitangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
						MsgButtons.Ok, MsgIcons.Error);

					return false;
				}

				// Exceptions only conflict with other exceptions on the same date.
				if (Entry.Ausnahmetage.Where(at => at != Ausnahme && at.AusnahmeZeit.Von.HasValue && at.AusnahmeZeit.Bis.HasValue && at.DbEntry.Ausnahmedatum == Ausnahme.DbEntry.Ausnahmedatum
						&& IsTimespanOverlap(Ausnahme.AusnahmeZeit, at.AusnahmeZeit)).Any())
				{
					Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
							$"Bei mindestens einer Ausnahme überschneiden sich die Zeiträume. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
							MsgButtons.Ok, MsgIcons.Error);

					return false;
				}
			}

			// Commit phase, reached only after all checks pass. In regular mode only the first new
			// row per weekday is stored, since all of them share the rule's single regular time.
			// Otherwise only new rows with both ends set are stored.
			foreach (ArbeitszeitWochenTagViewModel tag in Entry.Tage)
			{
				if (Entry.IstRegelmäßigeArbeitszeit)
				{
					ArbeitszeitTagViewModel Zeit = tag.Zeiten.FirstOrDefault(x => x.IsNewEntry);

					if (Zeit != null)
					{
						Entry.DbEntry.Tage.Add(Zeit.DbEntry);
						// Clearing the flag keeps a later edit of the same rule from adding the
						// row a second time.
						Zeit.IsNewEntry = false;
					}
				}
				else
				{
					foreach (ArbeitszeitTagViewModel Zeit in tag.Zeiten.Where(x => x.IsNewEntry && x.Zeitraum.Von.HasValue && x.Zeitraum.Bis.HasValue).ToList())
					{
						Entry.DbEntry.Tage.Add(Zeit.DbEntry);
						Zeit.IsNewEntry = false;
					}
				}
			}

			foreach (ArbeitszeitAusnahmeTagViewModel Ausnahme in Entry.Ausnahmetage.Where(x => x.IsNewEntry).ToList())
			{
				Entry.DbEntry.Tage.Add(Ausnahme.DbEntry);
				Ausnahme.IsNewEntry = false;
			}

			return true;
		}

		internal void AddEntryByDialog(ArbeitszeitenEntryViewModel Entry)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			IDialogService Service = base.ServiceContainer.GetService<IDialogService>();

			// Shows the dialog again while saving fails validation, so the user can correct the
			// input. Cancel or any other result ends the loop without saving.
			while (true)
			{
				if (Service.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, "Arbeitszeitregelung erstellen", Entry) is UICommand command)
				{
					switch ((MessageResult)command.Id)
					{
						case MessageResult.OK:

							if (!AddArbeitszeit(Entry))
								continue;
							break;

						default:

							// Includes Cancel, which leaves the unsaved rule untouched.
							return;
					}
				}

				// Reached when the dialog returns no UICommand or when saving succeeded.
				break;
			}
		}

		internal bool AddArbeitszeit(ArbeitszeitenEntryViewModel Entry)
		{
			if (!CheckFinializationPrerequisites(Entry))
				return false;

			// Attaches the rule to the owning entity's collection before saving. A ContentMode not
			// listed here skips this step but still saves.
			switch (ContentMode)
			{
				case ContentModes.Teilnahmeverlauf:

					((Teilnahmeverlauf)Parent.DataContext).Arbeitszeiten.Add(Entry.DbEntry);

					break;

				case ContentModes.Auftrag:

					((Auftraege)Parent.DataContext).Arbeitszeiten.Add(Entry.DbEntry);

					break;

				case ContentModes.Mandant:

					((Mandanten)Parent.DataContext).Arbeitszeiten.Add(Entry.DbEntry);

					break;
			}

			Parent.SaveEntry();

			// Added to the visible list only after saving, so a failed validation never shows the
			// rule.
			Arbeitszeiten.Add(Entry);

			Parent.Validate();

			return true;
		}

		internal void EditEntryByDialog(ArbeitszeitenEntryViewModel Entry)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			IDialogService Service = base.ServiceContainer.GetService<IDialogService>();

			while (true)
			{
				if (Service.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand },
					"Arbeitszeitregelung bearbeiten",
					Entry) is UICommand command)
				{
					switch ((MessageResult)command.Id)
					{
						case MessageResult.OK:

							if (!EditArbeitszeit(Entry))
								continue;
							break;

						// Cancelling an edit hands the rule to Parent.RejectEntry; any other
						// result leaves it as is.
						case MessageResult.Cancel:

							Parent.RejectEntry(Entry);

							break;

						default:

							return;
					}
				}

				break;
			}
		}

		internal bool EditArbeitszeit(ArbeitszeitenEntryViewModel Entry)
		{
			if (!CheckFinializationPrerequisites(Entry))
				return false;

			TechDatenType tech = Entry.DbEntry.TechDaten;
			// The change stamp is set only after validation has passed, right before the save.
			tech.GeaendertUser = MainModule.ActUser.Acronym;
			tech.GeaendertDatum = DateTime.Now;

			Parent.SaveEntry();

			// Raises change notifications so the edited values and caption are shown again.
			Entry.Refresh();

			Parent.Validate();

			return true;
		}

		/// <summary>
		/// Compares only the time of day: each value is moved to 2000-01-01 and milliseconds are
		/// dropped. The ranges overlap when either end of Target lies inside Source, ends included.
		/// For example, Target 12:00–16:00 against Source 08:00–12:00 overlaps, because 12:00 &gt;=
		/// 08:00 and 12:00 &lt;= 12:00. Any missing end throws an ArgumentException, so callers
		/// filter for complete ranges first.
		/// </summary>
		public bool IsTimespanOverlap(ZeitraumType Target, ZeitraumType Source)
		{
			if (new bool[] { Target.Von.HasValue, Target.Bis.HasValue, Source.Von.HasValue, Source.Bis.HasValue }.Where(x => !x).Any())
				throw new ArgumentException("Einer der Zeitraumwerte ist leer.");

			DateTime TargetVon = new DateTime(2000, 01, 01, Target.Von.Value.Hour, Target.Von.Value.Minute, Target.Von.Value.Second);
			DateTime TargetBis = new DateTime(2000, 01, 01, Target.Bis.Value.Hour, Target.Bis.Value.Minute, Target.Bis.Value.Second);
			DateTime SourceVon = new DateTime(2000, 01, 01, Source.Von.Value.Hour, Source.Von.Value.Minute, Source.Von.Value.Second);
			DateTime SourceBis = new DateTime(2000, 01, 01, Source.Bis.Value.Hour, Source.Bis.Value.Minute, Source.Bis.Value.Second);

			if ((TargetVon >= SourceVon && TargetVon <= SourceBis) ||
				(TargetBis >= SourceVon && TargetBis <= SourceBis))
				return true;
			else
				return false;
		}

		#endregion

		#region Eventhandlers



		#endregion

		protected override bool ChangeTrackingEnabled => false;

		public ObservableCollection<ArbeitszeitenEntryViewModel> Arbeitszeiten { get; private set; } = new ObservableCollection<ArbeitszeitenEntryViewModel>();
	}

}
