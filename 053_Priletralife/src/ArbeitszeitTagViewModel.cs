/*
 * Wraps one stored working-time row for a weekday and exposes its time range to the UI. Setting
 * DbEntry triggers a refresh. When the owning rule two levels up uses a regular working time and
 * the row is not an exception, Zeitraum reads and writes that rule's shared RegelmäßigeArbeitszeit
 * instead of the row's own Zeit. Editing any such row therefore changes the time shown for every
 * regular weekday.
 */
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
	public class ArbeitszeitTagViewModel : Raldero.Components.UI.ViewModelBase
	{

		#region Fields

		/// <summary>
		/// Marks a placeholder row created only to give an empty weekday an input slot; empty
		/// placeholders are skipped during validation.
		/// </summary>
		internal bool IsDummy;

		/// <summary>
		/// True until the row has been added to the rule's stored Tage list during finalization,
		/// which then resets it.
		/// </summary>
		internal bool IsNewEntry;

		ArbeitszeitenTage _DbEntry;

		#endregion

		#region Properties	

		public ArbeitszeitWochenTagViewModel Parent { get; set; }

		#endregion

		#region Indexer



		#endregion

		#region Overriden properties



		#endregion

		#region Construction

		public ArbeitszeitTagViewModel(ArbeitszeitWochenTagViewModel Parent, ArbeitszeitenTage Entry)
		{
			this.Parent = Parent;
			DbEntry = Entry;
		}

		public ArbeitszeitTagViewModel(ArbeitszeitWochenTagViewModel Parent, ArbeitszeitenTage Entry, bool IsNewEntry, bool IsDummy)
		{
			this.Parent = Parent;
			this.IsNewEntry = IsNewEntry;
			this.IsDummy = IsDummy;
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

		public ArbeitszeitenTage DbEntry 
		{ 
			get { return _DbEntry; }
			set 
			{
				_DbEntry = value;
				Refresh();
			}
		}

		public bool IstRegelmäßig
		{
			// False when there is no row yet, so Zeitraum falls back to DbEntry.Zeit.
			get { return DbEntry is not null && (Parent.Parent.IstRegelmäßigeArbeitszeit && !DbEntry.IstAusnahme); }
		}

		public ZeitraumType Zeitraum
		{
			get
			{
				if (IstRegelmäßig)
					return Parent.Parent.DbEntry.RegelmäßigeArbeitszeit;
				else
					return DbEntry.Zeit;
			}
			// Writes go to the same target the getter reads from, so in regular mode this
			// overwrites the shared time for all regular weekdays.
			set
			{
				if (IstRegelmäßig)
					Parent.Parent.DbEntry.RegelmäßigeArbeitszeit = value;
				else
					DbEntry.Zeit = value;
			}
		}

		protected override bool ChangeTrackingEnabled => false;
	}

}
