/*
 * Page view model for editing Sozialanalyseprofile. Selecting a profile exposes its areas as a
 * list in Bereiche, and LoadProfile supplies a client's profiles from the data context. The load
 * and save hooks do nothing and report success.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Priletra.life.Pages.Qualifizierung
{
	public class SozialanalyseProfilBearbeitenPageViewModel : ListDataItemsViewModel<Sozialanalyseprofile>
	{
		public override void OnSelectedItemChanged()
		{
			// Bereiche becomes a copy of the selected profile's areas, or null when nothing is
			// selected or the profile has no area collection; the base handler runs afterwards.
			if (SelectedItem?.Bereiche != null)
			{
				Bereiche = SelectedItem.Bereiche.ToList();
			}
			else
			{
				Bereiche = null;
			}
			base.OnSelectedItemChanged();
		}		
		public List<SozialanalyseprofileBereiche> Bereiche
		{
			get { return GetValue<List<SozialanalyseprofileBereiche>>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// The profiles the page edits: the client's and the shared ones (no client), not deleted,
		/// with their areas and the areas' indicators that are not deleted.
		/// </summary>
		internal static Sozialanalyseprofile[] LoadProfile(Priletra.life.data.QlDataContext db, int ClientId)
		{
			// The filters inside Include limit which related rows are loaded, not which profiles
			// are returned, so a profile whose areas are all deleted still appears with an empty
			// Bereiche. For ClientId 7, profiles with MandantID 7 or null match.
			return db.Sozialanalyseprofile
				.Include(p => p.Bereiche.Where(b => b.TechDaten.Geloescht == false)).ThenInclude(b => b.Indikatoren.Where(i => i.TechDaten.Geloescht == false))
				.Where(p => p.TechDaten.Geloescht == false && (p.MandantID == ClientId || p.MandantID == null))
				.OrderBy(p => p.ID).ToArray();
		}

		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}
		public override void LoadData(LoadEventMessage data)
		{
		}

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return true;
		}

		public override bool SaveData(SaveEventMessage data)
		{
			return true;
		}
	}
}
