/*
 * Builds the restore protocol by reusing the delete protocol's print context with a new title and
 * print sub id, and supplies restore wording as print variables.
 */
using Priletra.life.Managers.Data.Application.PrintContextPayloads;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators;

public class TeilnahmeRestoreContextCreator : TeilnahmeDeleteContextCreator
{
  public override async Task<PrintContext> CreatePrintContextAsync(IdsPayload input)
  {
    return (await base.CreatePrintContextAsync(input)).WithTitle("Wiederherstellungsprotokoll").WithPrintSubId(PrintSubIds.DocumentationRestore);
  }

  public override Dictionary<string, object> GetPrintVariables(IdsPayload input)
  {
    // DateTime is the local time taken when the variables are built, and Initiator is the current
    // user's acronym.
    return new Dictionary<string, object>
    {
      {
        "DateTime",
        DateTime.Now
      },
      {
        "Initiator",
        MainModule.ActUser.Acronym
      },
      {
        "Reason",
        input.Reason
      },
      {
        "Titel",
        "Wiederherstellungsprotokoll"
      },
      {
        "TypeDateTimeText",
        "Wiederhergestellt am:"
      },
      {
        "TypeInitiatorText",
        "Wiederhergestellt durch:"
      },
      {
        "TypeReasonText:",
        "Wiederherstellungsgrund:"
      }
    };
  }
}
