/*
 * Represents a lock on a database row named by table and key, serialized to JSON as its reason and
 * user fields only. A fake lock carries just a reason and skips unlocking on dispose, while a real
 * one calls DataManager.Unlock or UnlockAsync. A zero key or Create(bool) yields a fake lock.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.ModernUI;
using Raldero.Infrastructure.Extensions;
using Raldero.life.Administration;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Priletra.life.Managers.Data
{
	public class TransactionLock : IAsyncDisposable, IDisposable
	{
		private const string KeyZeroReason = "Der Eintrag kann nicht gesperrt werden, da er nicht gespeichert ist.";

		public bool IsDisposed;

		[JsonIgnore]
		public Guid Id { get; internal set; }

		[JsonIgnore] //the internal data record of TransactionLock
		public LockEntry DbItem { get; set; }

		[JsonIgnore] //the row entry from which the lock was realised
		public CommonEntityBase OriginDbItem { get; internal set; }

		[JsonIgnore]
		public string PrimaryKeyTableName { get; }

		[JsonIgnore]
		public long PrimaryKeyValue { get; }

		public string Reason { get; set; }
		/// <summary>
		/// Read from the current user at construction; deserialized locks get these defaults first,
		/// and then the JSON values overwrite them.
		/// </summary>
		public string UserAcronym { get; set; } = MainModule.ActUser.Acronym;
		public string UserFullname { get; set; } = MainModule.ActUser.FullName;

		[JsonIgnore]
		public bool IsFakeLock { get; set; }

		public TransactionLock()
		{
		}

		public TransactionLock( CommonEntityBase originDbItem, string Table, long Key ) : this()
		{
			OriginDbItem = originDbItem;
			PrimaryKeyTableName = Table;
			PrimaryKeyValue = Key;

			// Key 0 turns the lock fake, so disposing it unlocks nothing.
			if ( Key == 0 )
				CreateFakeLock( this, KeyZeroReason );
		}

		public TransactionLock( bool isFakeLock, string Reason ) : this()
		{
			IsFakeLock = isFakeLock;
			this.Reason = Reason;
		}

		public static TransactionLock Create( string SerializedLock, bool IsFake )
		{
			var result = JsonSerializer.Deserialize<TransactionLock>( SerializedLock );

			if ( IsFake )
				CreateFakeLock( result, $"Der Benutzer {result.UserAcronym} führt die Funktion \"{result.Reason}\" aus." );

			return result;
		}

		private static void CreateFakeLock( TransactionLock result, string Reason )
		{
			result.IsFakeLock = true;
			result.Reason = Reason;
		}

		/// <summary>
		/// Always returns a fake lock with the unsaved-entry reason, whatever IsFake holds.
		/// </summary>
		public static TransactionLock Create( bool IsFake )
			=> new( true, KeyZeroReason );

		public override string ToString()
		{
			// Only Reason, UserAcronym and UserFullname are written; every other member is either
			// ignored or a field.
			return JsonSerializer.Serialize( this );
		}

		public async ValueTask DisposeAsync()
		{
			if ( !IsFakeLock )
				await DataManager.UnlockAsync( this ).ConfigureAwait( false );
			IsDisposed = true;
			GC.SuppressFinalize( this );
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			if ( !disposing )
				return;

			if ( !IsFakeLock )
				DataManager.Unlock( this );
			IsDisposed = true;
		}
	}
}
