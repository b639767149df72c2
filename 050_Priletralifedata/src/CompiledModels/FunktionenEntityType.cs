/*
 * Registers the Funktionen entity in an EF Core runtime model and maps it to the QCLUB.Funktionen
 * table on SQL Server. Create builds the entity type, adds the ID, Bezeichnung, Eigenschaften and
 * LsbNr properties, and makes ID the primary key. CreateAnnotations then attaches the table
 * mapping to the object Create returned. Both methods work on the same RuntimeEntityType, so
 * Create has to run first.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.EntityClasses;


#pragma warning disable 219, 612, 618
#nullable disable annotations

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static members, so a model-building routine calls it rather than creating an
    /// instance.
    /// </summary>
    [EntityFrameworkInternal]
    public class FunktionenEntityType
    {
        /// <summary>
        /// Builds the entity type and its columns, reads each property and backing field by
        /// reflection, and returns the type for annotation and relationship setup.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Registers the type under its full CLR name with snapshot change tracking, so changes
            // are found by comparing against values copied when the entity was loaded.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Funktionen",
                typeof(Funktionen),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                4,
                0,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // The key is produced by the database on insert; with sentinel 0, an entity whose ID
            // is still 0 counts as unset, and ID cannot be modified after the save.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                typeof(Funktionen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Funktionen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is the source of the OnAdd value.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The property is not marked nullable, so Bezeichnung is a required string of at most
            // 500 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                typeof(Funktionen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Funktionen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional string that has no length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                typeof(Funktionen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Funktionen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional integer column; the model holds null when no value is stored.
            var lsbNr = runtimeEntityType.AddProperty(
                "LsbNr",
                typeof(int?),
                typeof(Funktionen).GetProperty("LsbNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Funktionen).GetField("<LsbNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                nullable: true);
            lsbNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on ID, which the Create method of each related type resolves
            // through FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs the entity type returned by Create and sets the table-level mapping, with no
        /// effect on the properties.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view entries below mean the entity maps only to the
            // table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Funktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this false, SQL Server saves do not use an OUTPUT clause to read back generated
            // values such as ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
