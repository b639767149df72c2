/*
 * Addresses a single PriletraSupportReports entity on the service by path; it has no navigation
 * properties, so every constructor only hands its arguments to the base query.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraSupportReportsSingle in the schema.
/// </summary>
public partial class PriletraSupportReportsSingle : DataServiceQuerySingle<PriletraSupportReports>
{
    /// <summary>
    /// The path is resolved against the context's service root.
    /// </summary>
    public PriletraSupportReportsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// isComposable is kept by the base; navigation getters elsewhere throw when it is false.
    /// </summary>
    public PriletraSupportReportsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query with the same context and path.
    /// </summary>
    public PriletraSupportReportsSingle(DataServiceQuerySingle<PriletraSupportReports> query)
        : base(query)
    {
    }


}
