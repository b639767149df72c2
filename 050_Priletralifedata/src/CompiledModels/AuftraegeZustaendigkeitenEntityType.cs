/*
 * Builds the runtime metadata that maps the AuftraegeZustaendigkeiten entity to SQL Server for
 * Entity Framework Core. Create registers the entity type with its two scalar properties and an
 * index. CreateForeignKey1 and CreateForeignKey2 then link it to principal types and need the
 * properties Create added. CreateAnnotations sets the table, schema and SQL options. Every method
 * writes into the same RuntimeModel objects and returns them to the caller, which wires the model
 * together.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AuftraegeZustaendigkeitenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The capacities match what the methods below add: two AddProperty calls, one
            // navigation on this type (Auftrag; Zustaendigkeiten sits on the principal), two
            // foreign keys and one index.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeZustaendigkeiten",
                typeof(AuftraegeZustaendigkeiten),
                baseEntityType,
                discriminatorValue: "AuftraegeZustaendigkeiten",
                propertyCount: 2,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // EF writes the compiler backing field while materializing rows and uses the property
            // elsewhere; the sentinel 0 is the value that counts as "not set" for this int.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeZustaendigkeiten).GetProperty("AuftragID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeZustaendigkeiten).GetField("<AuftragID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: 0);
            // The strategy None means SQL Server neither generates nor assigns this column, so the
            // application supplies AuftragID.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kursform is an int? and nullable, so a NULL column maps to null with no sentinel
            // needed.
            var kursform = runtimeEntityType.AddProperty(
                "Kursform",
                typeof(int?),
                propertyInfo: typeof(AuftraegeZustaendigkeiten).GetProperty("Kursform", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeZustaendigkeiten).GetField("<Kursform>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            kursform.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the unnamed index reserved above; it covers AuftragID, the column the first
            // foreign key looks up.
            runtimeEntityType.AddIndex(new[] { auftragID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Needs Create to have run first, since it finds AuftragID by name, and the principal
            // must already have a key on its ID. With Cascade and required, deleting an Auftraege
            // row deletes its matching rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The dependent side gets a single Auftraege reference through the same foreign key.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AuftraegeZustaendigkeiten).GetProperty("Auftrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeZustaendigkeiten).GetField("<Auftrag>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The principal side gets the inverse collection, so one Auftraege holds many of these
            // rows through the same key.
            var zustaendigkeiten = principalEntityType.AddNavigation("Zustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeZustaendigkeiten>),
                propertyInfo: typeof(Auftraege).GetProperty("Zustaendigkeiten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Zustaendigkeiten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ID is not among the properties Create adds, so it must already be found on the
            // declaring type by this point. With unique set, each principal ID matches at most one
            // row here, a one-to-one link that cascades on delete.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries mean the entity maps only to the table
            // named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeZustaendigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false here, EF Core does not use an OUTPUT clause to read back values when it
            // writes to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
