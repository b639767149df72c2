/*
 * Holds the extra person and participant details for editing and writes them back through a new
 * database context. LoadData takes both parts from a navigation parameter of this same type.
 * SaveData loads or creates the matching entities, copies the values over, soft-deletes children
 * that were dropped, saves once, and reads the saved entities back into the view models.
 */
using System;
using System.Linq;
using System.Security;
using System.Windows;
using DevExpress.Xpf.DXBinding;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;

using Microsoft.EntityFrameworkCore;

using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.ViewModels;
using Raldero.Infrastructure.Messages;
using Raldero.Types;
using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using static Raldero.Infrastructure.Extensions.BoolExtensions;

namespace Priletra.life.Content.Personen.WeitereInfos.ViewModels
{
	public class InformationViewModel : NavigationAwareDataViewModelBase
	{
		public TeilnehmerInfosViewModel? TeilnehmerInfo
		{
			get => GetValue<TeilnehmerInfosViewModel?>();
			set => SetValue(value, TeilnehmerInfoChanged);
		}

		/// <summary>
		/// Runs on each assignment: it restarts change tracking for the new value and notifies the
		/// UI, because TeilnehmerInfoVisibility depends on this property.
		/// </summary>
		void TeilnehmerInfoChanged()
		{
			TeilnehmerInfo?.ResetChangeTracker();
			RaisePropertyChanged(nameof(TeilnehmerInfoVisibility));
		}

		public PersonInfoViewModel PersonInfo
		{
			get => GetValue<PersonInfoViewModel>();
			set => SetValue(value, PersonInfoChanged);
		}

		public Visibility TeilnehmerInfoVisibility => (TeilnehmerInfo != null).ToVisibility();

		void PersonInfoChanged()
		{
			PersonInfo.ResetChangeTracker();
		}

		public override void LoadData(LoadEventMessage data)
		{
			// Only a parameter that is itself an InformationViewModel is used; any other parameter
			// leaves both parts as they were.
			if ((NavigationParameter is InformationViewModel npivm))
			{
				PersonInfo = npivm.PersonInfo;
				TeilnehmerInfo = npivm.TeilnehmerInfo;
			}
		}

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return TeilnehmerInfo?.HasChanges == true || PersonInfo?.HasChanges == true;
		}

		public override bool SaveData(SaveEventMessage data)
		{
			using var db = ConnectionManager.NewDataContext();

			TeilnehmerInfos? tni = null;
			if (TeilnehmerInfo?.HasChanges == true)
			{
				// The entity is found by TeilnehmerID or created, and a new one becomes the
				// OriginalItem.
				tni = db.TeilnehmerInfos.SingleOrDefault(x => x.TeilnehmerID == TeilnehmerInfo.TeilnehmerID);
				if (tni == null)
				{
					tni = new TeilnehmerInfos()
					{
						TeilnehmerID = TeilnehmerInfo.TeilnehmerID
					};
					db.TeilnehmerInfos.Add(tni);
					TeilnehmerInfo.OriginalItem = tni;
				}

				TeilnehmerInfo.WriteValues(tni);
			}

			PersonenInfos? pi = null;
			// Edited children alone are enough to write the person part.
			if (PersonInfo.HasChanges || PersonInfo.Kinder.Any(x => x.HasChanges))
			{
				pi = db.PersonenInfos
					.Include("Kinder")
					.SingleOrDefault(x => x.PersonID == PersonInfo.PersonID);
				if (pi == null)
				{
					pi = new PersonenInfos()
					{
						PersonID = PersonInfo.PersonID
					};
					db.PersonenInfos.Add(pi);
					PersonInfo.OriginalItem = pi;
				}

				PersonInfo.WriteValues(pi);

				foreach (var KindItem in PersonInfo.Kinder)
				{
					PersonenInfosKinder kind;

					// ID 0 marks a child not yet stored, so its own entity is attached; the other
					// children must match a loaded child by ID, or Single throws.
					if (KindItem.ID == 0)
					{
						kind = KindItem.OriginalItem;
						pi.Kinder.Add(kind);
					}
					else
					{
						kind = pi.Kinder.Single(x => x.ID == KindItem.ID);
					}

					KindItem.WriteValues(kind);
				}

				// Löschen markierte Kinder
				foreach (var item in pi.Kinder.Where(x => !PersonInfo.Kinder.Select(y => y.ID).Contains(x.ID)))
				{
					// Example: loaded IDs 3 and 5 against list IDs 3 and 0 marks only 5, because 0
					// is in the list.
					item.TechDaten.Geloescht = true;
					item.TechDaten.GeloeschtDatum = DateTime.Now;
					item.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
				}
			}

			try
			{
				db.SaveChanges();
				if (tni != null)
				{
					TeilnehmerInfo.OriginalItem = tni;
					TeilnehmerInfo.ReadValues(tni);
				}

				if (pi != null)
				{
					PersonInfo.OriginalItem = pi;
					PersonInfo.ReadValues(pi);
				}
			}
			catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException dbex)
			{
				// A retry-limit failure is rethrown as its inner exception when it has one.
				if (dbex.InnerException != null)
					throw dbex.InnerException;
			}
			catch
			{
				throw;
			}

			return true;
		}
	}
}
