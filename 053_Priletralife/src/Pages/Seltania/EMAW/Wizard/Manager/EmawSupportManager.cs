/*
 * Both public methods set every selected message in a support process to one fixed status. They
 * add a matching Dateilog entry to each message and then save through the process's data context.
 */
using Priletra.life.Enumerations;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using Priletra.life.Identity;
using Dateilog = Priletra.emaw.data.EntityClasses.Dateilog;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Manager;

public class EmawSupportManager
{
	public async Task ResetMessagesAsync(EmawSupportProcess data)
	{
		var newState = DateiLogStatus.Downloaded;

		await UpdateMessagesAsync(data, newState);
	}

	public async Task StopMessagesAsync(EmawSupportProcess data)
	{
		var newState = DateiLogStatus.OutOfJurisdiction;

		await UpdateMessagesAsync(data, newState);
	}

	private async Task UpdateMessagesAsync(EmawSupportProcess data, DateiLogStatus newState)
	{
		// One log text is shared by all messages. It holds the current user's acronym, the status
		// description, the Vorgangsnummer and the Reason.
		var logText = $"Der Status wurde von {IdentityManager.User.Acronym} mit dem EMAW-Support Assistent auf {newState.GetEnumDescription(true)} gesetzt.";

		logText += " Vorgang: " + data.Vorgangsnummer + " Grund: " + data.Reason;

		// Only messages with IsSelected set are changed.
		foreach (var message in data.Messages.Where(x => x.IsSelected).ToArray())
		{
			message.Daten.Status = (int)newState;

			// TraegerID is copied from the newest log entry that has one. It is null when no entry
			// has one.
			message.Daten.Dateilog.Add(new Dateilog()
			{
				Datum = DateTime.Now,

				Status = (int)newState,

				Details = logText,

				TraegerID = message.Daten.Dateilog.OrderByDescending(x => x.Datum).Where(x => x.TraegerID != null)
						.Select(x => x.TraegerID).FirstOrDefault(),
			});
		}

		// One save after the loop writes all changes. data.db must be the context that loaded the
		// messages, or the changes are not saved.
		await data.db.SaveChangesAsync();
	}
}
