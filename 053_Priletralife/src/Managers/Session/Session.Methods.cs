/*
 * Persists a Session and records its logoff. Save runs under a lock. It either updates the stored
 * row that matches ID or inserts the base entity, then re-reads the saved values. Lock and Close
 * set Logoff from the database server time and then call Save.
 */
using System;
using System.Linq;
using System.Threading;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life.Managers.Session
{
	public partial class Session
	{
		/// <summary>
		/// Makes Save calls on the same instance run one at a time.
		/// </summary>
		private readonly System.Threading.Lock SyncObject = new();

		public Session()
		{
		}

		public Session(Sessions DbItem)
			: base(DbItem)
		{
		}

		public void Save()
		{
            using (SyncObject.EnterScope())
			using (QlDataContext DataContext = ConnectionManager.NewDataContext(nameof(Save)))
			{
				Sessions OriginalItem;

				if (ID != 0)
				{
					// Single throws if no row, or more than one row, has this ID.
					OriginalItem = DataContext.Sessions.Where(Item => Item.ID == ID).Single();
					WriteValues(OriginalItem);
				}
				else
				{
					// A new session adds the base entity directly, without calling WriteValues.
					OriginalItem = base.OriginalItem;
					DataContext.Sessions.Add(OriginalItem);
				}

				DataContext.SaveChanges();
				// Copies the saved entity's values back into the view model.
				ReadValues(OriginalItem);
			}
		}

		public void Lock(string Reason = null)
		{
			// Logoff is recorded only once, and only while a user is logged in. The log line below
			// is written in every case.
			if (Logoff == null && IdentityManager.IsLoggedIn)
			{
				using (QlDataContext DataContext = ConnectionManager.NewDataContext(nameof(Lock)))
				{
					Logoff = DataContext.ServerTime;
					Save();
				}
			}

			Log.Info($"{nameof(Session)}::{nameof(Lock)}() - {IdentityManager.User.UserName ?? "- kein Benutzer -"} ({Reason})");
		}

		/// <summary>
		/// Unlike Lock, Close sets Logoff every time, even when it is already set.
		/// </summary>
		internal void Close()
		{
			Log.Info($"{nameof(Session)}::{nameof(Close)}() - LOGOUT: {Name}");

			using (QlDataContext DataContext = ConnectionManager.NewDataContext(nameof(Close)))
			{
				Logoff = DataContext.ServerTime;
				Save();
			}
		}
	}
}
