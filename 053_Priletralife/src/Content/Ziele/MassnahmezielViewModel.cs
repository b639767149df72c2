/*
 * Edit view model for the Massnahmeziele record of one participation, copying the entity's fields
 * into observable properties and back. ReadValues fills the properties and a new TechDaten, and
 * WriteValues pushes them onto an entity. UpdateItemAsync combines the two: it loads the stored
 * record, writes to it, saves and reads back. When a save fails, the user can retry, which repeats
 * the whole cycle on a new data context.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MassnahmePlanungStatus = Raldero.Types.Enums.MassnahmePlanungStatus;

namespace Priletra.life.Content.Ziele;

public class MassnahmezielViewModel(Massnahmeziele item) : SingleDbDataItemViewModel<Massnahmeziele>(item)
{
	public override bool SupportsTechDaten { get; } = true;

	public int TeilnahmeverlaufId { get => GetValue<int>(); set => SetValue(value); }

	public string? Ziel { get => GetValue<string?>(); set => SetValue(value); }

	public string? Förderbedarf { get => GetValue<string?>(); set => SetValue(value); }

	public bool? KomplexerFörderbedarf { get => GetValue<bool?>(); set => SetValue(value); }

	public bool? HSAvorgesehen { get => GetValue<bool?>(); set => SetValue(value); }

	public TechDatenType? TechDaten { get => GetValue<TechDatenType?>(); set => SetValue(value); }

	public override void ReadValues(Massnahmeziele Item)
	{
		TeilnahmeverlaufId = Item.TeilnahmeverlaufID;
		Ziel = Item.Ziel;
		Förderbedarf = Item.Foerderbedarf;
		KomplexerFörderbedarf = Item.KomplexerFoerderbedarf;
		HSAvorgesehen = Item.HSAvorgesehen;

		// TechDaten gets a new instance, which WriteTechDaten fills from the entity's TechDaten.
		TechDaten = new TechDatenType();
		WriteTechDaten(TechDaten, Item.TechDaten);
	}

	public override void WriteValues(Massnahmeziele Item)
	{
		// Each field is assigned only when it differs, so unchanged entity properties are left
		// untouched.
		if (!Equals(TeilnahmeverlaufId, Item.TeilnahmeverlaufID))
		{
			Item.TeilnahmeverlaufID = TeilnahmeverlaufId;
		}

		if (!Equals(Ziel, Item.Ziel))
		{
			Item.Ziel = Ziel;
		}

		if (!Equals(Förderbedarf, Item.Foerderbedarf))
		{
			Item.Foerderbedarf = Förderbedarf;
		}

		if (!Equals(KomplexerFörderbedarf, Item.KomplexerFoerderbedarf))
		{
			Item.KomplexerFoerderbedarf = KomplexerFörderbedarf;
		}

		if (!Equals(HSAvorgesehen, Item.HSAvorgesehen))
		{
			Item.HSAvorgesehen = HSAvorgesehen;
		}

		WriteTechDaten(TechDaten, Item.TechDaten);
	}

	public async Task<bool> UpdateItemAsync()
	{
		var Retry = false;

		do
		{
			try
			{
				await using (var db = ConnectionManager.NewDataContext("UpdateItemAsync"))
				{
					// SingleAsync throws when no record or more than one record matches, which
					// leads to the retry dialog below.
					var dbItem = await db.Massnahmeziele.SingleAsync(b => b.TeilnahmeverlaufID == TeilnahmeverlaufId);
					WriteValues(dbItem);

					// When nothing has changed the save is skipped, and the method still returns
					// true.
					if (HasChanges)
					{
						dbItem.TechDaten!.ChangedNow();
						await db.SaveChangesAsync();
						Log.Info($"Maßnahmeziel aktualisiert: TeilnahmeverlaufId {TeilnahmeverlaufId}");
						ReadValues(dbItem);
						// The saved entity becomes the new baseline and the change tracker is
						// reset, so later comparisons start from the stored state.
						OriginalItem = dbItem;
						ResetChangeTracker();
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Info("MassnahmezielViewModel::UpdateItemAsync()-Exception: " + ex.Message);
				// Retry runs the loop again with a fresh context; cancel ends it and the method
				// returns false.
				Retry = Msg.Show("Ablaufplanung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
			}
		} while (Retry);

		return false;
	}
}
