/*
 * Carries the settings for one print, preview, design or export request. Properties are init-only,
 * so variations are made through AsDesign, WithTitle and WithPrintSubId. Each returns a new
 * context that copies every property and replaces one. Design has a private init, so outside this
 * class it can only become true through AsDesign.
 */
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data;

public class PrintContext
{
    public PrintContext()
    {
    }

    public PrintDocument Document { get; init; }
    public int? PrintSubId { get; init; }
    public object Data { get; init; } = null!;
    public EntityDataProvider.NavigationProperties NavigationProperties { get; init; }
    public Dictionary<string, object>? PrintVariables { get; init; }
    public bool Preview { get; init; }
    public bool Design { get; private init; } = false;
    public bool OneTimeDefinitionRequest { get; init; } = false;
    public bool Export { get; init; } = false;
    public string? Title { get; init; }

    public PrintContext AsDesign()
    {
        // The copy shares the same Data object and PrintVariables dictionary, so changing either
        // one affects both contexts.
        return new PrintContext
        {
            Document = this.Document,
            PrintSubId = this.PrintSubId,
            Data = this.Data,
            NavigationProperties = this.NavigationProperties,
            PrintVariables = this.PrintVariables,
            Preview = this.Preview,
            Design = true,
            Export = this.Export,
            Title = this.Title,
            OneTimeDefinitionRequest = this.OneTimeDefinitionRequest
        };
    }
    
    public PrintContext WithTitle(string? title)
    {
        return new PrintContext
        {
            Document = this.Document,
            PrintSubId = this.PrintSubId,
            Data = this.Data,
            NavigationProperties = this.NavigationProperties,
            PrintVariables = this.PrintVariables,
            Preview = this.Preview,
            Design = this.Design,
            Export = this.Export,
            Title = title,
            OneTimeDefinitionRequest = this.OneTimeDefinitionRequest
        };
    }
    
    /// <summary>
    /// A null id clears PrintSubId; otherwise the enum's underlying number is stored, e.g. a member
    /// with value 3 gives 3.
    /// </summary>
    public PrintContext WithPrintSubId(PrintSubIds? id)
    {
        return new PrintContext
        {
            Document = this.Document,
            PrintSubId = id == null ? null : (int)id.Value,
            Data = this.Data,
            NavigationProperties = this.NavigationProperties,
            PrintVariables = this.PrintVariables,
            Preview = this.Preview,
            Design = this.Design,
            Export = this.Export,
            Title = this.Title,
            OneTimeDefinitionRequest = this.OneTimeDefinitionRequest
        };
    }
}
