/*
 * Exposes the client (Mandanten) list that a view binds to, plus a command for adding a client.
 * The list is queried afresh from the database on every read of the property. A global admin gets
 * all non-deleted clients. Any other user gets the clients reached through their own non-deleted
 * access records whose validity range includes the current time, limited to admin access when
 * GetOnlyAdminClients is set. After the add wizard succeeds, the command raises a change notice so
 * bindings read the list again.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
	public class MainWindowMandantDataViewModel : ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;

		private Mandanten _SelectedEntry;
		public bool CanAdd = true;

		public Mandanten SelectedEntry
		{
			get { return this._SelectedEntry; }
			set
			{
				this._SelectedEntry = value;
				Changed("SelectedEntry");
			}
		}

		public bool GetOnlyAdminClients { get; set; }

		public List<Mandanten> Mandanten
		{
			get
			{
				// Stays empty if loading throws, so after the error message the binding receives
				// an empty list.
				List<Mandanten> _Mandanten = [];
				var userRights = MainModule.GetRightsManager().User;

				try
				{
					using (var ctx = ConnectionManager.NewDataContext("Mandanten"))
					{
						if (userRights.IsGlobalAdmin)
						{
							_Mandanten = ctx.Mandanten.Where(m => m.TechDaten.Geloescht == false)
								.AsNoTracking().ToList();
						}
						else
						{
							// An access record with no Von and a Bis in the future is included,
							// and one whose Bis has passed is left out; with GetOnlyAdminClients
							// false, the IsAdmin flag is ignored.
							_Mandanten = ctx.MandantAccess.Where(m => m.UserID == userRights.UserId
								&& (GetOnlyAdminClients == false || m.IsAdmin == true)
								&& m.TechDaten.Geloescht == false
								&& m.Mandant.TechDaten.Geloescht == false
								&& (m.Gültigkeit.Von == null || m.Gültigkeit.Von < DateTime.Now == true)
								&& (m.Gültigkeit.Bis == null || m.Gültigkeit.Bis > DateTime.Now == true))
								.Select(m => m.Mandant)
								.AsNoTracking().ToList();
						}
					}
				}
				catch (Exception ex)
				{
					Msg.Show(Strings.TopError, "Fehler beim Laden der Daten", ex.Message);
				}

				return _Mandanten;
			}
		}

		public RelayCommand AddCommand { get; set; }

		public MainWindowMandantDataViewModel()
		{
			// The command can run only while a user is logged in who is a global admin, and only
			// while CanAdd is true.
			AddCommand = new RelayCommand(parameter =>
			{
				var wnd = new NeuerMandantWizardWindow(NeuerMandantWizardWindow.NeuerMandantModes.Auswahl);

				if (wnd.ShowDialog(false) == true)
				{
					// The getter queries again on each read, so this notice is enough to show the
					// new client.
					Changed("Mandanten");
				}
			}
			, parameter => MainModule.ActUser != null && IdentityManager.User.IsGlobalAdmin && CanAdd);
		}
	}
}
