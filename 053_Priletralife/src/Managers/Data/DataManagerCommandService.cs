/*
 * Dispatches data-management commands to their handlers. A static dictionary maps each command
 * type to one shared handler instance, and the static constructor fills it before any member is
 * used. Both ExecuteAsync overloads find the handler by the command's runtime type, cast it to the
 * matching handler interface and return its task.
 */
using Priletra.life.Managers.Data.Application.Commands;
using Priletra.life.Managers.Data.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Zentraler Command-Handler für alle Datenverwaltungsbefehle
/// </summary>
public class DataManagerCommandService : IDataManagerCommandService
{
    /// <summary>
    /// Shared by all instances. Keys are exact command types, so a subclass of a registered command
    /// finds no entry.
    /// </summary>
    private static readonly Dictionary<Type, object> _commandHandlers = new();

    /// <summary>
    /// Lazy-Initialisierung der DataManagerCommandService-Instanz
    /// </summary>
    public static Lazy<IDataManagerCommandService> Instance = new(() => new DataManagerCommandService());

    static DataManagerCommandService()
    {
        // Runs once before Instance or any instance is first used, so the table is complete before
        // the first lookup.
        RegisterCommands();
    }

    /// <summary>
    /// Registriert alle Command-Handler explizit
    /// </summary>
    private static void RegisterCommands()
    {
        _commandHandlers.Clear();

        // Abschnitt-Commands
        _commandHandlers.Add(typeof(DeleteAbschnittCommand), new DeleteAbschnittCommandHandler());
        // Dictionary.Add throws on a duplicate key, so registering a command type twice makes type
        // initialization fail.
        _commandHandlers.Add(typeof(RestoreAbschnittCommand), new RestoreAbschnittCommandHandler());
        
        // Person-Commands
        _commandHandlers.Add(typeof(DeletePersonCommand), new DeletePersonCommandHandler());
        _commandHandlers.Add(typeof(RestorePersonCommand), new RestorePersonCommandHandler());
        
        // Teilnahme-Commands
        _commandHandlers.Add(typeof(DeleteTeilnahmenCommand), new DeleteTeilnahmenCommandHandler());
        _commandHandlers.Add(typeof(RestoreTeilnahmenCommand), new RestoreTeilnahmenCommandHandler());
        
        // BatchEdit-Commands
        _commandHandlers.Add(typeof(BatchEditTeilnahmenCommand), new BatchEditTeilnahmenCommandHandler());
        // The key type decides dispatch: BatchEditAbschnitteCommand goes to this handler
        // regardless of the handler's name.
        _commandHandlers.Add(typeof(BatchEditAbschnitteCommand), new BatchEditTeilnahmenAbschnittCommandHandler());
    }

    /// <summary>
    /// Führt einen Command aus (Query-Variante mit Rückgabe)
    /// </summary>
    public Task<TResult> ExecuteAsync<TCommand, TResult>(TCommand command) 
        where TCommand : IDataManagerCommand<TResult>
    {
        // Looks up by the runtime type. The cast throws InvalidCastException if the registered
        // handler does not implement the interface for exactly TCommand and TResult. A null
        // command throws here at GetType.
        var handler = (IDataManagerCommandHandler<TCommand, TResult>)GetHandler(command.GetType());
        return handler.HandleAsync(command);
    }

    /// <summary>
    /// Führt einen Command aus (Void-Variante ohne Rückgabe)
    /// </summary>
    public Task ExecuteAsync<TCommand>(TCommand command) 
        where TCommand : IDataManagerCommand
    {
        // Same lookup as the result overload, but cast to the interface without a result type.
        var handler = (IDataManagerCommandHandler<TCommand>)GetHandler(command.GetType());
        return handler.HandleAsync(command);
    }

    private object GetHandler(Type commandType)
    {
        if (!_commandHandlers.TryGetValue(commandType, out var handler))
        {
            // The message carries only the short type name, without its namespace.
            throw new KeyNotFoundException($"No handler registered for command type: {commandType.Name}");
        }
        
        return handler;
    }
}
