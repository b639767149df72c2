/*
 * Declares the print data kinds and a contract for printable objects. Each printable object holds
 * its print document, data type, optional sub id and two flags, supplies navigation parameters,
 * variables and data, and handles design and print events. ITeilnahmeSaveOption only exposes a
 * TnvId.
 */
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Printing;

namespace Priletra.life.Printing;

public enum PrintDataTypes
{
    None = 0,
    Person = 1,
    Auftrag = 2,
    Mandant = 3,
    Teilnahme = 4,
}

/// <summary>
/// Implizierter Vertrag zum Drucken eines Objektes
/// </summary>
public interface ISupportPrinting
{
    PrintDocument PrintDocument { get; set; }
    PrintDataTypes PrintDataType { get; set; }
    int? PrintSubId { get; set; }
    bool OneTimeDefinitionRequest { get; set; }
    bool IsExport { get; set; }

    public Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties GetPrintNavigationParameter();
    public Dictionary<string, object> GetPrintVariables();
    public Task<object> GetPrintDataAsync();
    void BeforeDesignExecute(object sender, BeforeDesignEventArgs e);
    /// <summary>
    /// BeforePrintExecute is the only one of the event handlers that returns a Task, so only it can
    /// be awaited.
    /// </summary>
    Task BeforePrintExecute(object sender, BeforePrintEventArgs e);
    void AfterPrintExecute(object sender, AfterPrintEventArgs e);
    void PrintFinished(object sender, EventArgs e);
}

/// <summary>
/// Implizierter Vertrag einer Teilnahme ID
/// </summary>
public interface ITeilnahmeSaveOption
{
    int TnvId { get; set; }
}
