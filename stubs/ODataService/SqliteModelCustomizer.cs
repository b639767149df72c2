// Stand-in (ODataService): SQLite in place of SQL Server for QlDataContext's model.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

namespace ODataService;

/// <summary>
/// SQLite has no nvarchar(max) and no GETDATE(): the model keeps its columns but drops the SQL Server
/// store types and takes CURRENT_TIMESTAMP for GETDATE() defaults.
/// </summary>
public sealed class SqliteModelCustomizer(ModelCustomizerDependencies dependencies) : RelationalModelCustomizer(dependencies)
{
    public override void Customize(ModelBuilder modelBuilder, DbContext context)
    {
        base.Customize(modelBuilder, context);
        foreach (var entityType in modelBuilder.Model.GetEntityTypes())
        {
            Adapt(entityType.GetProperties());
            foreach (var complex in entityType.GetComplexProperties())
                Adapt(complex);
        }
    }

    private static void Adapt(IMutableComplexProperty complex)
    {
        Adapt(complex.ComplexType.GetProperties());
        foreach (var inner in complex.ComplexType.GetComplexProperties())
            Adapt(inner);
    }

    private static void Adapt(IEnumerable<IMutableProperty> properties)
    {
        foreach (var property in properties)
        {
            property.SetColumnType(null);
            if (property.GetDefaultValueSql()?.Equals("GETDATE()", StringComparison.OrdinalIgnoreCase) == true)
                property.SetDefaultValueSql("CURRENT_TIMESTAMP");
        }
    }
}
