using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Mandant.Models;
using Raldero.Types.Enums;

namespace Priletra.life;

/// <summary>
/// A user's access to a tenant (MandantAccess), with the user's lock state and the tenant the
/// user's employee record belongs to (ActiveMandant).
/// </summary>
public class UserWithAccess
{
	public int UserId { get; init; }
	public int PersonId { get; init; }
	public int MandantId { get; init; }
	public int ActiveMandant { get; init; }
	public bool MandantActive { get; init; }
	public int LockReasonNumber { get; init; }
}

public static class MandantAccessQueries
{
	extension(QlDataContext db)
	{
		public IQueryable<UserWithAccess> UserWithAccess => db.Access(db.MandantAccess);

		/// <summary>Access rows of users signed in through an external identity.</summary>
		public IQueryable<UserWithAccess> ExternalUserWithAccess => db.Access(db.MandantAccess.Where(a => a.User.ExternalUserID != null));

		private IQueryable<UserWithAccess> Access(IQueryable<MandantAccess> access) => access
			.Select(a => new UserWithAccess
			{
				UserId = a.UserID,
				PersonId = a.UserID,
				MandantId = a.MandantID,
				ActiveMandant = db.Mitarbeiter.Where(m => m.ID == a.UserID).Select(m => m.MandantID).FirstOrDefault(),
				MandantActive = !a.Mandant.TechDaten.Geloescht,
				LockReasonNumber = a.User.LockReason
			});

		/// <summary>IDs of the users with access to the tenant; locked users only with includeLocked.</summary>
		public Task<int[]> UserWithAccessAsync(int mandantId, bool includeLocked = false) => db.UserWithAccess
			.Where(u => u.MandantId == mandantId && (includeLocked || u.LockReasonNumber <= (int)LockReason.AktivAuto))
			.Select(u => u.UserId)
			.Distinct()
			.ToArrayAsync();

		public Task<UserWithAccess[]> ExternalUserWithAccessAsync(int mandantId) => db.ExternalUserWithAccess
			.Where(u => u.MandantId == mandantId)
			.ToArrayAsync();

		public Task<CertificateModel[]> CertificatesAsync(object[] userIds)
		{
			int[] ids = [.. userIds.Cast<int>()];
			return db.Certificates
				.Where(c => ids.Contains(c.UserID))
				.Select(c => new CertificateModel { UserId = c.UserID, Sec = c.IsProtected })
				.ToArrayAsync();
		}

		public Task<AnschriftKommunikationModel[]> AnschriftKommunikation(int[] personIds) => db.PersonenAdressen
			.Where(a => personIds.Contains(a.PersonID))
			.Select(a => new AnschriftKommunikationModel
			{
				PersonId = a.PersonID,
				IstHA = a.IstHauptanschrift,
				Anschrift = a.Anschrift,
				IstKA = a.IstKorrespondenzanschrift,
				Kommunikation = a.Kommunikation
			})
			.ToArrayAsync();
	}
}

public static class ModelOperations
{
	/// <summary>The filter field entries (with their field) of each employee, by person ID.</summary>
	public static async Task<Dictionary<int, IEnumerable<FilterfelderTn>>> GetFilterfelderZuordnungenByEmployeeAsync(int[] mitarbeiterIds)
	{
		await using var db = ConnectionManager.NewDataContext();
		FilterfelderTn[] rows = await db.FilterfelderTn
			.AsNoTracking()
			.Include(f => f.Filterfeld)
			.Where(f => f.PersonID != null && mitarbeiterIds.Contains(f.PersonID.Value))
			.ToArrayAsync();
		return rows.GroupBy(f => f.PersonID!.Value).ToDictionary(g => g.Key, g => g.AsEnumerable());
	}
}
