/*
 * Connects the untyped IPrintContextCreator contract to creators that each handle one payload type
 * T. Subclasses implement the typed CreatePrintContextAsync, GetNavigationProperties and
 * GetPrintVariables. The untyped CreatePrintContextAsync checks the runtime type of the incoming
 * payload and passes it on to the typed overload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Priletra.life.Managers.Data.Models.PrintModels;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Managers.Data.Abstractions;

public abstract class PrintContextCreatorBase<T> : IPrintContextCreator where T : IPrintContextCreatorPayload
{
    /// <summary>
    /// Subclasses implement this typed entry point. Callers reach it through the untyped overload
    /// below once the payload type has been checked.
    /// </summary>
    public abstract Task<PrintContext> CreatePrintContextAsync(T input);


    public abstract NavigationProperties GetNavigationProperties(T input);

    /// <summary>
    /// Gibt prefilled Print-Variablen zurück, um Daten zu verarbeiten, die nicht in der Daten-abblidenden-Datei erzeugt werden können
    /// </summary>
    public abstract Dictionary<string, object> GetPrintVariables(T input);

    public Task<PrintContext> CreatePrintContextAsync(IPrintContextCreatorPayload input)
    {
        // The pattern match tests and casts in one step. A payload of any other type fails here
        // with an ArgumentException that names both the expected and the received type, so the
        // subclass never sees it.
        if (input is not T typedInput)
        {
            throw new ArgumentException(
                $"Type mismatch: This Context-Creator requires {typeof(T).Name}, but received {input.GetType().Name}.",
                nameof(input));
        }

        return CreatePrintContextAsync(typedInput);
    }
}
