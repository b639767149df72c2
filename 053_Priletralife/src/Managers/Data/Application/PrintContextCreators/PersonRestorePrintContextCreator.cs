/*
 * Produces a restore protocol by reusing the person-delete print context and swapping its title
 * and print sub id; its own print variables carry restore wording and the payload's reason.
 */
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators;

public class PersonRestorePrintContextCreator : PersonDeletePrintContextCreator
{
	public override async Task<PrintContext> CreatePrintContextAsync(PersonIdsPayload input)
	{
		return (await base.CreatePrintContextAsync(input))
			.WithTitle("Wiederherstellungsprotokoll")
			.WithPrintSubId(PrintSubIds.PersonRestore);
	}

	/// <summary>
	/// The reason comes from the payload; the remaining values are restore labels, the current time
	/// and the user's acronym.
	/// </summary>
	public override Dictionary<string, object> GetPrintVariables(PersonIdsPayload input)
	{
		return new()
		{
			{ "DateTime", DateTime.Now },
			{ "Initiator", MainModule.ActUser.Acronym },
			{ "Reason", input.Reason },
			{ "Titel", "Wiederherstellungsprotokoll" },
			{ "TypeDateTimeText", "Wiederhergestellt am:" },
			{ "TypeInitiatorText", "Wiederhergestellt durch:" },
			{ "TypeReasonText:", "Wiederherstellungsgrund:" },
		};
	}
}
