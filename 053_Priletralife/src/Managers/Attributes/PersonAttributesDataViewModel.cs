/*
 * Loads a person's attribute entries and, where found, the entries of a participation record, all
 * in one data context. The saves go through that same context. LoadDataAsync must run first
 * because it creates the context that ChangedItems and SaveData use. The person's concrete type
 * picks the AttributeDataTypes value.
 */
using System.Data;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Enumerations;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Managers.Attributes
{
	public class PersonAttributesDataViewModel : AttributesDataViewModelBase<FilterfelderTn>
	{
		/// <summary>
		/// Created in LoadDataAsync and shared by ChangedItems and SaveData, so entries loaded
		/// there are tracked and saved by this context.
		/// </summary>
		private QlDataContext db;

		internal override IEnumerable<FilterfelderTn> ChangedItems
		{
			get
			{
				// Combines the person's entries and the participation entries whose tracked state
				// is not Unchanged. A null list adds nothing.
				var changedItems = ((Items?.Where(x => db.Entry(x).State != EntityState.Unchanged)) ?? new List<FilterfelderTn>()).ToList();
				changedItems.AddRange(
					FilterfelderTnEntries?.Where(x => db.Entry(x).State != EntityState.Unchanged) ?? new List<FilterfelderTn>()
				);
				return changedItems;
			}
		}

		public override Type EntityType
		{
			get
			{
				return typeof(PersonenBase);
			}
		}

		public override Visibility HasNoItemsVisibility
		{
			get
			{
				// Shows the empty hint when no filter field is marked for participants or persons.
				return (!Listings.Filterfelder.Any(x => x.IstTeilnehmerfilter || x.IstPersonenfilter)).ToVisibility();
			}
		}

		public AttributeDataTypes PersonType
		{
			get
			{
				return GetValue<AttributeDataTypes>("PersonType");
			}
			set
			{
				SetValue(value, "PersonType");
			}
		}

		public List<FilterfelderTn> FilterfelderTnEntries
		{
			get
			{
				return GetValue<List<FilterfelderTn>>("FilterfelderTnEntries");
			}
			set
			{
				SetValue(value, "FilterfelderTnEntries");
			}
		}

		internal async override Task LoadDataAsync(int Id, int? SubId = null)
		{
			db = ConnectionManager.NewDataContext("LoadDataAsync");
			var personId = Id;
			// Loads the person with its FilterfelderTn included so that Items is filled from this
			// context.
			var person = await db.PersonenBase.Include("FilterfelderTn").SingleOrDefaultAsync(x => x.ID == Id);

			PersonType = EvaluatePersonDataType(person);


			// The participation lookup depends on whether the person is a Teilnehmer. When none is
			// found, FilterfelderTnEntries keeps its previous value.
			var personTv =
				await GetTv(person is Teilnehmer, personId);

			if (personTv != null)
			{
				FilterfelderTnEntries = personTv.FilterfelderTnEintraege;
			}

			Items = person.FilterfelderTn;

		}

		private async Task<Teilnahmeverlauf> GetTv(bool isTeilnehmer, int personId)
		{
			Teilnahmeverlauf teilnahmeverlauft = null;

			if (isTeilnehmer)
			{
				// For a Teilnehmer the active registration from MainModule is used, not personId.
				// With no active registration the result is null.
				var tvId = MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID;

				teilnahmeverlauft = tvId == null
					? null
					: await db.Teilnahmeverlauf.Include("FilterfelderTnEintraege")
						.SingleOrDefaultAsync(x => x.ID == tvId);
			}
			else
			{
				// Other persons are matched by TeilnehmerID among records not flagged as deleted.
				// SingleOrDefaultAsync throws if more than one matches.
				teilnahmeverlauft =
					await db.Teilnahmeverlauf.Include("FilterfelderTnEintraege")
						.SingleOrDefaultAsync(x => x.TeilnehmerID == personId && x.TechDaten.Geloescht == false);
			}

			return teilnahmeverlauft;
		}

		internal override bool SaveData(int Id, int? SubId = null)
		{
			// Loops until the save succeeds or the user cancels. Retry breaks out of the switch
			// and tries SaveChanges again.
			while (true)
			{
				try
				{
					db.SaveChanges();
					return true;
				}
				catch (Exception ex)
				{
					MsgResult msgRes = Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle, Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancel, MsgIcons.Critical, MsgResult.Cancel, ex);
					switch (msgRes)
					{
						case MsgResult.Ignore:
							return true;
						case MsgResult.Retry:
							break;
						case MsgResult.Cancel:
							return false;
					}
				}
			}

		}

		private AttributeDataTypes EvaluatePersonDataType(PersonenBase person)
		{
			// The specific subtypes are tested before PersonenBase, which catches any other
			// person. A null person matches no type and throws.
			return person switch
			{
				Teilnehmer _ => AttributeDataTypes.Teilnehmer,
				Fälle _ => AttributeDataTypes.Fall,
				Mitarbeiter _ => AttributeDataTypes.Mitarbeiter,
				Mitglieder _ => AttributeDataTypes.Mitglied,
				KontakteAnsprechpartner _ => AttributeDataTypes.Ansprechpartner,
				PersonenBase => AttributeDataTypes.PersonenAdresse,
				_ => throw new NotImplementedException("Type is not implemented.")
			};
		}
	}
}
