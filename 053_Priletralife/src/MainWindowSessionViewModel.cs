/*
 * Wraps one Sessions row for display. Setting DbEntry clears the library list and refreshes the
 * bindings. Name, OSVersion and NetFxVersion write through to the entry and ignore writes while no
 * entry is set. Name is split on '|' to give Kürzel and Benutzername. Libraries is guarded by a
 * lock, and its change notice is posted to the UI dispatcher, so it can be set from another
 * thread.
 */
using Raldero.Components.UI;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.life
{
	public class MainWindowSessionViewModel : ViewModelBase
	{
		private Sessions _DbEntry;
		public Sessions DbEntry
		{
			get => this._DbEntry;
			set
			{
				this._DbEntry = value;
				// Clearing Libraries first keeps the previous entry's list from staying attached
				// to the new one.
				this.Libraries = null;
				this.Refresh();
			}
		}

		public int ID => this.DbEntry is null ? 0 : this.DbEntry.ID;

		public string Name
		{
			get => this.DbEntry is null ? null : this.DbEntry.Name;
			set
			{
				if (this.DbEntry is not null)
				{
					this.DbEntry.Name = value;
					this.Changed(nameof(this.Name));
					this.Changed(nameof(this.Benutzername));
					this.Changed(nameof(this.Kürzel));
				}
			}
		}

		/// <summary>
		/// For "AB|user", Kürzel is "AB" and Benutzername is "user"; without a '|' both return the
		/// whole Name.
		/// </summary>
		public string Benutzername => this.Name?.Split('|')?.LastOrDefault();
		public string Kürzel => this.Name?.Split('|')?.FirstOrDefault();

		public string OSVersion
		{
			get => this.DbEntry is null ? null : this.DbEntry.OSVersion;
			set
			{
				if (this.DbEntry is not null)
				{
					this.DbEntry.OSVersion = value;
					this.Changed(nameof(this.OSVersion));
				}
			}
		}

		public string NetFxVersion
		{
			get => this.DbEntry is null ? null : this.DbEntry.NetFxVersion;
			set
			{
				if (this.DbEntry is not null)
				{
					this.DbEntry.NetFxVersion = value;
					this.Changed(nameof(this.NetFxVersion));
				}
			}
		}

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// ID has no setter, so its change notice is sent only through this method.
		/// </summary>
		public void RefreshID()
		{
			this.Changed(nameof(this.ID));
		}

		private IEnumerable<LibraryViewModel> _Libraries = [];
		public IEnumerable<LibraryViewModel> Libraries
		{
			get { lock (this) return _Libraries; }
			set
			{
				// A null value becomes an empty sequence, so the getter never returns null.
				value ??= [];

				lock (this)
				{
					_Libraries = value;
				}

				// BeginInvoke queues the notice on the UI thread without waiting for it.
				Application.Current.Dispatcher.BeginInvoke(() =>
					Changed(nameof(this.Libraries)));
			}
		}

		internal void Activate(Managers.Session.Session Session)
		{
			this.DbEntry = Session.OriginalItem;
		}

		internal void ClearDbEntry()
		{
			this.DbEntry = null;
		}
	}
}
