/*
 * Holds one booking row for an account's edit grid. The row either wraps a
 * ZeiterfassungskontoBuchungen entity or, when the entity is null, stands for an empty entry row.
 * Assigning DbEntry fills the display fields through UpdateValues. The TimeFrom, TimeTo and
 * KindOfBooking setters recompute the hour values in UpdateTimeValues. SaveChanges checks the
 * input and writes it back through UpdateDbEntry, creating the entity if it does not exist yet.
 * AddRowCommand passes insert and delete requests on to the parent KontoEditViewModel, and State
 * drives the marker and tooltip for the row.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Warnings;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Principal;
using System.Windows;

namespace Priletra.life.Zeiterfassung
{
	public class ZeiterfassungskontoBuchungenViewModel : Raldero.Components.UI.ViewModelBase
	{
		#region Construction

		private ZeiterfassungskontoBuchungen _DbEntry;
		/// <summary>
		/// Change tracking is off, so each property raises Changed itself from its own backing
		/// field.
		/// </summary>
		protected override bool ChangeTrackingEnabled { get { return false; } }
		private KontoEditViewModel _ParentKonto;
		private DateTime _Day;
		private string _DayName;
		private DateTime? _TimeFrom;
		private DateTime? _TimeTo;
		private Zeiterfassungsarten _KindOfBooking;
		private Zeiterfassungsquellen? _SourceOfBooking;
		private double? _AddValue;
		private double? _SubstractValue;
		private string _Notes;
		private EditStates _State;

		/// <summary>
		/// ParentKonto must be set before DbEntry, because UpdateValues resolves KindOfBooking
		/// through ParentKonto.Konto.Parent. The DbEntry setter already runs UpdateValues before
		/// the call below repeats it.
		/// </summary>
		public ZeiterfassungskontoBuchungenViewModel(KontoEditViewModel Parent, ZeiterfassungskontoBuchungen DbEntry)
		{
			AddRowCommand = new RelayCommand<string>(AddRow, AddRowCanExecute);

			this.ParentKonto = Parent;
			this.DbEntry = DbEntry;
			UpdateValues();
		}
		#endregion

		#region Public Properties

		public ZeiterfassungskontoBuchungen DbEntry
		{
			get
			{
				return _DbEntry;
			}
			internal set
			{
				_DbEntry = value;
				this.Changed(nameof(DbEntry));
				UpdateValues();
			}
		}

		/// <summary>
		/// Day is set first because the TimeFrom and TimeTo setters add their time of day to Day.
		/// For example, a Von at 08:30 gives Day as midnight of that date and TimeFrom as 08:30 on
		/// that date. Von and Bis are expected to have values.
		/// </summary>
		private void UpdateValues()
		{
			if (DbEntry != null)
			{
				Day = DbEntry.Zeitraum.Von.Value.Date;
				DayName = Day.ToString("dddd");
				TimeFrom = DbEntry.Zeitraum.Von.Value;
				TimeTo = DbEntry.Zeitraum.Bis.Value;
				// An ArtID of 0 or less leaves KindOfBooking as it was. Single throws if the
				// parent's type list has no matching ID, or more than one.
				if (DbEntry.ArtID > 0)
				{
					this.KindOfBooking = ParentKonto.Konto.Parent
						.Zeiterfassungsarten.Single(x => x.ID == DbEntry.ArtID).OriginalItem;
				}
				// The stored WertHaben and WertSoll are assigned after KindOfBooking. Setting
				// KindOfBooking has already run UpdateTimeValues, so the database values replace
				// the computed ones.
				this.SourceOfBooking = (Zeiterfassungsquellen)DbEntry.Quelle;
				this.AddValue = DbEntry.WertHaben;
				this.SubstractValue = DbEntry.WertSoll;
				this.Notes = DbEntry.Bemerkungen;
			}
			else
			{
				// With no entry the row becomes a blank input line in state New. Day is left
				// unchanged.
				TimeFrom = null;
				TimeTo = null;
				this.KindOfBooking = null;
				this.SourceOfBooking = Zeiterfassungsquellen.Manuell;
				this.AddValue = null;
				this.SubstractValue = null;
				this.Notes = null;
				State = EditStates.New;
			}
		}

		/// <summary>
		/// If there is no entity yet, a new one is created for the parent account. Every nullable
		/// used below must have a value, or .Value throws. SaveChanges only calls this after the
		/// times and kind are set, and in that case UpdateTimeValues has already filled AddValue
		/// and SubstractValue.
		/// </summary>
		private void UpdateDbEntry()
		{
			if (_DbEntry == null)
				_DbEntry = new ZeiterfassungskontoBuchungen()
				{
					KontoID = ParentKonto.Konto.ID,
				};
			// The period is rebuilt from Day plus each time of day, so it follows Day even if the
			// stored times carry another date.
			_DbEntry.Zeitraum = new ZeitraumType(Day + TimeFrom.Value.TimeOfDay, Day + TimeTo.Value.TimeOfDay);
			_DbEntry.ArtID = KindOfBooking.ID;
			_DbEntry.Quelle = (int)SourceOfBooking.Value;
			_DbEntry.WertHaben = AddValue.Value;
			_DbEntry.WertSoll = SubstractValue.Value;
			_DbEntry.Bemerkungen = Notes;
		}

		/// <summary>
		/// Returns true and writes when both times are set, From is not after To, and a kind is
		/// chosen. Returns true without writing when the times and kind are all empty, as on a
		/// blank row. Otherwise it returns false, writes nothing and leaves State unchanged.
		/// </summary>
		internal bool SaveChanges()
		{
			if (TimeFrom.HasValue && TimeTo.HasValue && TimeFrom.Value <= TimeTo.Value &&
				   KindOfBooking != null
				   )
			{
				UpdateDbEntry();
				State = EditStates.None;

				return true;
			}
			if (TimeFrom.HasValue == false && TimeTo.HasValue == false && KindOfBooking == null)
				return true;
			//Versuch das zu Speichern hat die Eingabeanforderungen nicht erfüllt, also weiter mit den Werten arbeiten
			return false;
		}

		public KontoEditViewModel ParentKonto { get => _ParentKonto; set { _ParentKonto = value; this.Changed(nameof(ParentKonto)); } }

		public DateTime Day { get => _Day; set { _Day = value; this.Changed(nameof(Day)); } }
		public string DayName { get => _DayName; set { _DayName = value; this.Changed(nameof(DayName)); } }
		public DateTime? TimeFrom
		{
			get
			{
				return _TimeFrom;
			}
			set
			{
				// Only the time of day of the incoming value is kept. If Day is some date and the
				// picker delivers 14:15 on another date, the stored value is 14:15 on Day.
				_TimeFrom = value == null ? null : Day + value.Value.TimeOfDay;
				this.Changed(nameof(TimeFrom));
				UpdateTimeValues();
			}
		}
		public DateTime? TimeTo
		{
			get
			{
				return _TimeTo;
			}
			set
			{
				_TimeTo = value == null ? null : Day + value.Value.TimeOfDay;
				this.Changed(nameof(TimeTo));
				UpdateTimeValues();
			}
		}

		/// <summary>
		/// Needs both times, From not after To, and a kind. For example, 08:00 to 12:30 with a
		/// Haben kind gives AddValue 4.5 and SubstractValue 0. Soll kinds give the reverse,
		/// Reinerzeittausch sets both to 0, and any other kind throws. If the input is incomplete
		/// or the times are reversed, both values become null.
		/// </summary>
		private void UpdateTimeValues()
		{
			if (TimeFrom.HasValue && TimeTo.HasValue && TimeFrom.Value <= TimeTo.Value && KindOfBooking != null)
			{
				if (KindOfBooking.Berechnungsart == (int)Zeitberechnungsarten.HabenChecken ||
						KindOfBooking.Berechnungsart == (int)Zeitberechnungsarten.HabenHäkchen)
				{
					AddValue = (TimeTo.Value - TimeFrom.Value).TotalHours;
					SubstractValue = 0;
				}
				else if (KindOfBooking.Berechnungsart == (int)Zeitberechnungsarten.SollChecken ||
							KindOfBooking.Berechnungsart == (int)Zeitberechnungsarten.SollHäkchen)
				{
					SubstractValue = (TimeTo.Value - TimeFrom.Value).TotalHours;
					AddValue = 0;
				}
				else if (KindOfBooking.Berechnungsart == (int)Zeitberechnungsarten.Reinerzeittausch)
				{
					SubstractValue = 0;
					AddValue = 0;
				}
				else
					throw new NotSupportedException($"Die Berechnungsart '{(Zeitberechnungsarten)KindOfBooking.Berechnungsart}' wird in dieser Konstellation nicht unterstützt.");

			}
			else
			{
				AddValue = null;
				SubstractValue = null;
			}
			this.Changed(nameof(AddValue));
			this.Changed(nameof(SubstractValue));
		}
		/// <summary>
		/// Die Art der Buchung
		/// </summary>
		public Zeiterfassungsarten KindOfBooking
		{
			get
			{
				return _KindOfBooking;
			}
			set
			{
				_KindOfBooking = value;
				this.Changed(nameof(KindOfBooking));
				UpdateTimeValues();
			}
		}
		public Zeiterfassungsquellen? SourceOfBooking
		{
			get
			{
				return _SourceOfBooking;
			}
			set
			{
				_SourceOfBooking = value;
				this.Changed(nameof(SourceOfBooking));
			}
		}

		/// <summary>
		/// Gives one letter for the source, or "-" when the source is null or not one of the four
		/// handled values.
		/// </summary>
		public string SourceSign
		{
			get
			{
				if (SourceOfBooking.HasValue)
				{
					switch (SourceOfBooking)
					{
						case Zeiterfassungsquellen.Automatisch: return "A";
						case Zeiterfassungsquellen.Generiert: return "G";
						case Zeiterfassungsquellen.Importiert: return "I";
						case Zeiterfassungsquellen.Manuell: return "M";
					}
				}
				return "-";
			}
		}


		public double? AddValue { get => _AddValue; set { _AddValue = value; this.Changed(nameof(AddValue)); } }

		public double? SubstractValue { get => _SubstractValue; set { _SubstractValue = value; this.Changed(nameof(SubstractValue)); } }
		public string Notes { get => _Notes; set { _Notes = value; this.Changed(nameof(Notes)); } }


		/// <summary>
		/// Gives a short marker for the grid. None and any unlisted state show an empty string.
		/// </summary>
		public string EditState
		{
			get
			{
				switch (State)
				{
					case EditStates.New: return "*";
					case EditStates.Added: return "N";
					case EditStates.Edited: return "B";
					case EditStates.Error: return "!!";
				}
				return "";
			}
		}
		public string EditStateTipp
		{
			get
			{
				switch (State)
				{
					case EditStates.New: return "Hier neue Buchung eingeben";
					case EditStates.Added: return "Buchung hinzugefügt, nicht gespeichert";
					case EditStates.Edited: return "Buchung bearbeitet, nicht gespeichert";
					case EditStates.Error: return "Fehler in der Buchung. Prüfen Sie die Pflichtfelder.";
				}
				return "";
			}
		}

		/// <summary>
		/// The setter also notifies EditState and EditStateTipp, because both are derived from
		/// State.
		/// </summary>
		public EditStates State { get => _State; set { _State = value; this.Changed(nameof(State)); this.Changed(nameof(EditState)); this.Changed(nameof(EditStateTipp)); } }

		private Visibility _AddVisibility = Visibility.Collapsed;
		public Visibility AddVisibility { get => _AddVisibility; set { _AddVisibility = value; this.Changed(nameof(AddVisibility)); } }

		#endregion

		#region AddRows

		public RelayCommand<string> AddRowCommand { get; set; }


		/// <summary>
		/// The parameter string comes from the view. AddLine gets true for AddAbove and false for
		/// AddBelow, and unknown strings do nothing.
		/// </summary>
		private void AddRow(string Parameter)
		{
			switch (Parameter)
			{
				case "AddAbove": ParentKonto.AddLine(this, true); break;
				case "AddBelow": ParentKonto.AddLine(this, false); break;
				case "Delete": ParentKonto.DeleteActLine(this); break;
				default: break;
			}
		}

		/// <summary>
		/// Only the three known parameters can execute, so controls bound with any other string are
		/// disabled.
		/// </summary>
		private bool AddRowCanExecute(string Parameter)
		{
			switch (Parameter)
			{
				case "AddAbove":
				case "AddBelow":
				case "Delete": return true;
				default: return false;
			}
		}



		#endregion


	}
}
