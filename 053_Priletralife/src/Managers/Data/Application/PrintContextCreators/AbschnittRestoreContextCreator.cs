using System.Threading.Tasks;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators
{
  /// <summary>
  /// Reuses the whole deletion report and swaps the title, the title variable and the sub id, so
  /// the other variables still carry the deletion captions.
  /// </summary>
  public class AbschnittRestoreContextCreator : AbschnittDeleteContextCreator
  {
    public override async Task<PrintContext> CreatePrintContextAsync(IdsPayload input)
    {
      var result = await base.CreatePrintContextAsync(input);
      return result.WithTitle("Wiederherstellungsprotokoll").WithPrintSubId(PrintSubIds.ParticipationPartRestore);
    }

    public override Dictionary<string, object> GetPrintVariables(IdsPayload input)
    {
      var variables = base.GetPrintVariables(input);
      variables["Titel"] = "Wiederherstellungsprotokoll";
      return variables;
    }
  }
}
