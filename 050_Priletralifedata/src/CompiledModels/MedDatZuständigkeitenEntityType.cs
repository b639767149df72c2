/*
 * Builds the Entity Framework Core runtime metadata for the MedDatZuständigkeiten entity: two
 * properties, an index, two foreign keys with their navigations, and the table mapping. Create
 * registers the type on the RuntimeModel and has to run first, because both foreign-key methods
 * look up properties by name on the type it returns. Those methods also need the principal type to
 * already have its key on ID. CreateAnnotations then attaches the relational mapping to that same
 * RuntimeEntityType.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class MedDatZuständigkeitenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added afterwards. There are two properties and one
            // unnamed index here, two foreign keys from the CreateForeignKey methods, and one
            // navigation, Person, on this type. keyCount 0 means this type declares no key of its
            // own.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MedDatZuständigkeiten",
                typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                discriminatorValue: "MedDatZuständigkeiten",
                propertyCount: 2,
                complexPropertyCount: 0,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 0,
                triggerCount: 0,
                servicePropertyCount: 0);

            // PreferField makes EF read and write the auto-property's backing field directly,
            // bypassing any setter logic. The value may be null and is limited to 200 characters.
            var fachbereich = runtimeEntityType.AddProperty(
                "Fachbereich",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetProperty("Fachbereich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetField("<Fachbereich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            // Strategy None tells SQL Server mapping that this column is not an identity or
            // otherwise generated column.
            fachbereich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With sentinel 0, a PersonID of 0 counts as not yet set, so an entity with PersonID 0
            // is treated as lacking a value.
            var personId = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // The CLR property PersonID is stored in the column TeilnehmerID, so raw SQL must use
            // that column name.
            personId.AddAnnotation("Relational:ColumnName", "TeilnehmerID");
            personId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This non-unique index on PersonID covers the many-to-one foreign key built in
            // CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { personId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links this type's ID to the principal's ID with unique true, so each principal row
            // matches at most one row here (one-to-one). Deleting the principal deletes that row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Without unique, many rows may point to the same PersonenBase ID. Required plus
            // Cascade means a row cannot exist without its person and is deleted with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // FieldDuringConstruction fills the backing field while materializing query results
            // and uses the property afterwards.
            var navigationToPrincipal = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten).GetField("<Person>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction);
            // This adds the inverse collection on PersonenBase, typed as a List, so both ends of
            // the PersonID relationship can be navigated.
            var navigationToDependent = principalEntityType.AddNavigation("MedDatZuständigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.MedDatZuständigkeiten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("MedDatZuständigkeiten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<MedDatZuständigkeiten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the entity mapped only to
            // the table set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is addressed as ZALLELIO.MedDatZuständigkeiten, not under the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MedDatZuständigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, saves do not use the SQL Server OUTPUT clause, which that server rejects
            // on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
