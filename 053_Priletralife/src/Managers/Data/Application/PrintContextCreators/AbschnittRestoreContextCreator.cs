using System.Threading.Tasks;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators
{
  /// <summary>
  /// Reuses the whole deletion report and only swaps the title and sub id, so the variables still
  /// carry the deletion captions.
  /// </summary>
  public class AbschnittRestoreContextCreator : AbschnittDeleteContextCreator
  {
    public override async Task<PrintContext> CreatePrintContextAsync(IdsPayload input)
    {
      var result = await base.CreatePrintContextAsync(input);
      return result.WithTitle("Wiederherstellungsprotokoll").WithPrintSubId(PrintSubIds.ParticipationPartRestore);
    }
  }
}
