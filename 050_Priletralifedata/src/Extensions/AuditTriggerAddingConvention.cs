/*
 * During EF Core model finalization, registers a trigger named schema_table plus "Trigger" on each
 * entity type that maps to a table, has no named trigger yet, is not a derived type in a
 * table-per-hierarchy mapping and whose table is not in the exclusion list. A static set of names
 * already added is shared by every instance of the convention. Each registration is also written
 * to the console.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace Priletra.life.data.Extensions;

public class AuditTriggerAddingConvention : IModelFinalizingConvention
{
    /// <summary>
    /// Checked against the table name alone, case-sensitively, so the same name in any schema is
    /// excluded.
    /// </summary>
    readonly string[] TablesWithoutAudit = {"EMawEreignisse",
        "DokumenteDaten",
        "Banktransaktionen",
        "BankverbindungenUmsätze",
        "SchedulerResources",
        "Termine",
        "Certificates",
        "Log",
        "LogChanges",
        "LogAp",
        "AdressenTelefonIndex",
        "GetLeistungenByGroupIdResult" };
 /// <summary>
 /// Static, so the set lasts for the whole process and spans every model built in it.
 /// </summary>
 private static HashSet<string> addedTriggers = new HashSet<string>();
    public virtual void ProcessModelFinalizing(
        IConventionModelBuilder  modelBuilder,
        IConventionContext<IConventionModelBuilder> context)
    {
        foreach (var entityType in modelBuilder.Metadata.GetEntityTypes())
        {
            var table = StoreObjectIdentifier.Create(entityType,
                StoreObjectType.Table);
            // Derived table-per-hierarchy types share their root's table, so only the root passes:
            // with Base and Derived both mapped to one table, Derived fails the last test.
            if (table != null &&
                entityType.GetDeclaredTriggers()
                    .All(t => t.GetDatabaseName(table.Value) == null)
                && (entityType.BaseType == null
                    || entityType.GetMappingStrategy() != RelationalAnnotationNames.TphMappingStrategy))
            {
                if (!TablesWithoutAudit.Contains(table.Value.Name) &&
                    !addedTriggers.Contains(table.Value.Schema+"_"+table.Value.Name + "Trigger"))
                {
                    addedTriggers.Add(table.Value.Schema + "_" + table.Value.Name + "Trigger");
                    entityType.Builder.HasTrigger(table.Value.Schema+"_"+table.Value.Name + "Trigger");
                    Console.WriteLine($"TABLE Registered Trigger for: {table.Value.Schema}_{table.Value.Name}Trigger");
                }
            }
        }
    }
}
