/*
 * Reads team data through short-lived, non-tracking data contexts: the current client's teams that
 * a person is assigned to, and the person ids assigned to a team.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;
using static Priletra.life.Identity.IdentityManager;

namespace Priletra.life.Managers
{
	using Teams = Priletra.life.data.EntityClasses.Teams;
	public class TeamManager
	{
		/// <summary>
		/// Results are materialized with ToArray before the context is disposed. Deleted teams and
		/// teams of other clients are left out.
		/// </summary>
		public IEnumerable<Teams> GetTeamForUser(int UserId)
		{
			int ActMandantID;
			using (var db = ConnectionManager.NewDataContext())
			{
				ActMandantID = ClientId;

				return db.Teams
				.AsNoTracking()
				.Where(x =>
						x.Zuordnungen.Any(y => y.PersonID == UserId)
						&& x.MandantenID == ActMandantID
						&& x.TechDaten.Geloescht == false
					).ToArray();
			}
		}

		/// <summary>
		/// Not filtered by client or deletion; an unknown team id yields an empty array.
		/// </summary>
		public int[] GetUserIdsFromTeam(int TeamId)
		{
			using (var db = ConnectionManager.NewDataContext())
				return db.TeamZuordnung
					.AsNoTracking()
					.Where(x => x.TeamID == TeamId)
					.Select(x => x.PersonID)
					.ToArray();
		}
	}
}
