using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Interface für den DataManagerCommandService.
/// Ermöglicht die Ausführung von Commands mit optionalen Rückgabetypen.
/// </summary>
public interface IDataManagerCommandService
{
    /// <summary>
    /// Führt einen Command aus, der einen Rückgabetyp hat.
    /// </summary>
    /// <typeparam name="TCommand">Der Typ des auszuführenden Commands.</typeparam>
    /// <typeparam name="TResult">Der Rückgabetyp des Commands.</typeparam>
    /// <param name="command">Die Instanz des Commands.</param>
    /// <returns>Ein Task, der das Ergebnis des Commands zurückgibt.</returns>
    Task<TResult> ExecuteAsync<TCommand, TResult>(TCommand command) where TCommand : IDataManagerCommand<TResult>;

    /// <summary>
    /// Führt einen Command ohne Rückgabetyp aus.
    /// </summary>
    /// <typeparam name="TCommand">Der Typ des auszuführenden Commands.</typeparam>
    /// <param name="command">Die Instanz des Commands.</param>
    Task ExecuteAsync<TCommand>(TCommand command) where TCommand : IDataManagerCommand;
}
