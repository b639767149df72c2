/*
 * Describes to Entity Framework Core, at runtime, how the view row type EntryLinkData is shaped
 * and where it is read from. Create adds the entity type with eleven scalar properties to the
 * given RuntimeModel, each bound by reflection to its public property and to that property's
 * backing field, and returns it. CreateAnnotations then takes the object that Create returned and
 * maps it to the view EntryLinksDataView in schema ZALLELIO. Create must therefore run before
 * CreateAnnotations. No key, foreign key or index is declared, so EF handles the type as keyless.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the runtime metadata of EntryLinkData; it has no state of its own, and all
    /// results go into the RuntimeModel passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class EntryLinkDataEntityType
    {
        /// <summary>
        /// When baseEntityType is left null, the type is registered as a root type. The properties
        /// are added in alphabetical order of their names.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here match what follows: eleven AddProperty calls and no keys,
            // foreign keys or indexes. Keep propertyCount in step when adding or removing a
            // property.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.TypedViewClasses.EntryLinkData",
                typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData),
                baseEntityType,
                propertyCount: 11,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 0);

            // Each property is found with DeclaredOnly, so it must be declared on EntryLinkData
            // itself and not inherited. The field name follows the C# naming of an auto-property's
            // hidden backing field, which lets EF set values without calling the setter. If the
            // member is not an auto-property, GetField finds nothing and returns null.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Every property gets strategy None, so SQL Server never treats any column of this
            // view as an identity or sequence-generated value.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var bis = runtimeEntityType.AddProperty(
                "Bis",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<Bis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable long properties omit nullable: true and declare 0L as their sentinel,
            // which is the CLR default that EF reads as "no value set".
            var childEntryId = runtimeEntityType.AddProperty(
                "ChildEntryId",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("ChildEntryId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<ChildEntryId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            childEntryId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var childEntryType = runtimeEntityType.AddProperty(
                "ChildEntryType",
                typeof(global::Raldero.Enums.EntryType),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("ChildEntryType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<ChildEntryType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // For enum properties the sentinel is given as the store-side value 0 and converted
            // back to the enum through the property's value conversion. So an EntryType whose
            // underlying number is 0 counts as unset.
            childEntryType.SetSentinelFromProviderValue(0);
            childEntryType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var details = runtimeEntityType.AddProperty(
                "Details",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("Details", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<Details>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            details.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Although it is named Id, this property does not back a key, because keyCount is 0.
            // Two rows with the same Id are therefore not tracked as the same entity.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var parentEntryId = runtimeEntityType.AddProperty(
                "ParentEntryId",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("ParentEntryId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<ParentEntryId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            parentEntryId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var parentEntryType = runtimeEntityType.AddProperty(
                "ParentEntryType",
                typeof(global::Raldero.Enums.EntryType),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("ParentEntryType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<ParentEntryType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            parentEntryType.SetSentinelFromProviderValue(0);
            parentEntryType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike ParentEntryType, this enum is nullable. It takes nullable: true and has no
            // provider-value sentinel.
            var specificParentEntryType = runtimeEntityType.AddProperty(
                "SpecificParentEntryType",
                typeof(global::Raldero.Enums.SpecificEntryType?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("SpecificParentEntryType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<SpecificParentEntryType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            specificParentEntryType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This id is an int?, not a long like the other ids, so it may be null when a row has
            // no linked value.
            var teilnahmeverlaufId = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("TeilnahmeverlaufId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<TeilnahmeverlaufId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            teilnahmeverlaufId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var von = runtimeEntityType.AddProperty(
                "Von",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.EntryLinkData).GetField("<Von>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The caller gets this object back and must pass it to CreateAnnotations to complete
            // the view mapping.
            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational mapping on the entity type returned by Create. Only the view
        /// annotations carry values; the others are set explicitly to null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // With function name, table name and SQL query all null, EF reads this type only from
            // the view named below, not from a table, a table-valued function or a raw query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", null);
            // No view definition SQL is held, so the model carries no SQL to create the view; the
            // view must come from the database itself.
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
            // Queries for EntryLinkData select from ZALLELIO.EntryLinksDataView. Renaming the view
            // or its schema in the database requires changing these two values together.
            runtimeEntityType.AddAnnotation("Relational:ViewName", "EntryLinksDataView");
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "ZALLELIO");
        }
    }
}
