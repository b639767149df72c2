/*
 * Builds the Entity Framework Core runtime metadata for TechDatenType as an owned type stored
 * inside EintraegeBase rows. Create registers the type and its thirteen properties, then sets a
 * primary key on EintraegeBaseID. CreateForeignKey1 links that key to the owner's ID as a required
 * one-to-one ownership and adds the TechDaten navigation on EintraegeBase. CreateAnnotations
 * places the type in the owner's schema and table. Create has to run before the other two methods,
 * because they look up properties and keys by name that exist only after Create has added them.
 * Each scalar property is bound by reflection to a public property and a private field declared
 * directly on TechDatenType, so renaming either member makes GetProperty or GetField return null.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;



using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods with no state of their own. The RuntimeEntityType that
    /// Create returns is the only thing passed between them.
    /// </summary>
    [EntityFrameworkInternal]
    public class TechDatenType0EntityType
    {
        /// <summary>
        /// The name joins the owner's full type name and the navigation with '#', which is how EF
        /// Core names a shared-type owned entity. With sharedClrType set, the same CLR type could
        /// back other owned navigations under different names. The counts 13, 1 and 1 match the
        /// properties, foreign keys and keys added in this file.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeBase.TechDaten#TechDatenType",
                typeof(TechDatenType),
                baseEntityType,
                sharedClrType: true,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 13,
                foreignKeyCount: 1,
                keyCount: 1);

            // This is a shadow property: it has no propertyInfo or fieldInfo, so the key exists
            // only in EF's tracking and in the column, and its value comes from the owner's ID
            // through the foreign key. Throw after save means the key cannot change once the row
            // is stored, and the sentinel 0L marks an unset key.
            var eintraegeBaseID = runtimeEntityType.AddProperty(
                "EintraegeBaseID",
                typeof(long),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // The strategy is None because the value is copied from the owner, so SQL Server must
            // not generate it through identity or a sequence.
            eintraegeBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel false equals the CLR default, so an unset flag and an explicit false
            // look the same. The _archiviert field binding gives EF a direct path to the stored
            // value.
            var archiviert = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: false);
            // The TechDaten prefix keeps these columns apart from the owner's own columns, which
            // share the same row.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is nullable and has no sentinel, so null means the entry has not been
            // archived.
            var archiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A maxLength of 4 sets the column width, so user values longer than four characters
            // do not fit the column.
            var archiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 4);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is 1/1/0001 00:00 with an unspecified kind, the same as
            // default(DateTime). A creation date that was never set therefore compares equal to
            // it.
            var erstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(DateTime),
                propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike ArchiviertUser, GeaendertUser and GeloeschtUser, this property omits
            // nullable: true, so its column is mapped as not null and a creation user is required.
            var erstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 4);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GeaendertDatum and GeaendertUser follow the same nullable date and four-character
            // user pattern as the archive pair.
            var geaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 4);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Geloescht, GeloeschtDatum and GeloeschtUser repeat the same pattern: a flag with
            // sentinel false, a nullable date and a nullable four-character user.
            var geloescht = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: false);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(DateTime?),
                propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 4);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This string property is nullable, like the user columns, but allows up to 50
            // characters.
            var v5DbName = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 50);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable int maps to a nullable column, so no sentinel is needed.
            var v5ID = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is the shadow EintraegeBaseID alone, so each owner row has at most one
            // TechDaten. This matches the unique foreign key added in CreateForeignKey1.
            var key = runtimeEntityType.AddKey(
                new[] { eintraegeBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal is the owner type carrying the ID key and the TechDaten property. The
        /// method reuses the EintraegeBaseID property created in Create and the principal's
        /// existing key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Setting unique, required and requiredDependent makes this a one-to-one link in which
            // neither side may be missing. Ownership marks TechDaten as owned, and Cascade removes
            // it together with its owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EintraegeBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation lives on the principal (onDependent false) and binds to the
            // auto-property's backing field. With PreferField, EF reads and writes that field
            // rather than calling the property. eagerLoaded means TechDaten is loaded together
            // with its owner in queries.
            var techDaten = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(TechDatenType),
                propertyInfo: typeof(EintraegeBase).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EintraegeBase).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true,
                lazyLoadingEnabled: true);

            // The caller receives the foreign key, while the navigation stays registered on the
            // principal.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Null function name, SQL query and view name leave the table as the type's only mapping,
        /// so it is not mapped to a function, a raw query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Uses the ZALLELIO schema, the same schema as the owner's table, which table
            // splitting depends on.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table splitting: the owner and this owned type both map to ZALLELIO.EintraegeBase, so
            // every TechDaten column sits in the entries row. Renaming the table here without the
            // owner's mapping would split the data into a second table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
