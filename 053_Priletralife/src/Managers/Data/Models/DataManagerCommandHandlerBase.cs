/*
 * Shared base for data-manager command handlers. Subclasses implement HandleAsync, use GetReason
 * to prompt the user for a justification, and use PrintProtocolAsync to print a protocol through
 * the shared print-context and print services.
 */
using System.Threading.Tasks;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Exceptions;
using Priletra.life.Managers.Data.Services;

namespace Priletra.life.Managers.Data.Models
{
    public abstract class DataManagerCommandHandlerBase<TCommand> : IDataManagerCommandHandler<TCommand>
        where TCommand : IDataManagerCommand
    {
        public abstract Task HandleAsync(TCommand command);

        public virtual async Task PrintProtocolAsync(PrintSubIds subIds, IPrintContextCreatorPayload payload)
        {
            // Both services are fetched from their Instance members on every call. The context is
            // built from the sub-ID and the payload, then handed to the print service.
            var printContextProvider = PrintContextService.Instance.Value;
            var printService = DataManagerPrintService.Instance.Value;
            
            var printContext = await printContextProvider.CreatePrintContextAsync(subIds, payload);
            await printService.PrintAsync(printContext);
        }

        protected string GetReason(string detailText)
        {
            var reason = string.Empty;
            // Show fills reason through ref and returns whether the dialog was confirmed. Because
            // reason starts empty, leaving the field untouched counts as an empty reason.
            var ok = seltania.controlsWPF.Input.Show("Bestandsmanager", detailText, ref reason);
            // An empty reason throws UserCanceledActionException before ok is checked, so
            // confirming with a blank field also cancels the action.
            if (reason == null || string.IsNullOrEmpty(reason))
            {
                throw new UserCanceledActionException();
            }

            // This point is reached only with a non-empty reason. The method returns null when
            // Show returned false.
            if (!ok)
            {
                return null; // Benutzer hat abgebrochen
            }

            return reason;
        }
    }
}
