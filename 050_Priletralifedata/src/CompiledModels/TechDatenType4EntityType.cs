/*
 * Describes to Entity Framework Core, at runtime, how the audit and legacy-reference data of type
 * TechDatenType is stored as an owned part of each Lehrpläne row. Create registers the entity type
 * with its thirteen properties and a primary key on the shadow column LehrpläneID.
 * CreateForeignKey1 then ties that column to the owner's ID key and adds the owner's TechDaten
 * navigation. CreateAnnotations puts the type in the owner's table. Create has to run before
 * CreateForeignKey1, because the foreign key finds LehrpläneID by name on the entity type that
 * Create built.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods that work on the RuntimeModel passed in, so the class
    /// keeps no state of its own between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class TechDatenType4EntityType
    {
        /// <summary>
        /// Returns the new entity type with its properties and primary key but no foreign key yet;
        /// the link to the owner is added later by CreateForeignKey1, which needs this result as
        /// its declaringEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The CLR type is shared, so EF tells this use apart by the name
            // "Lehrpläne.TechDaten#TechDatenType". The counts given here match what the method
            // adds: thirteen properties, one key, and one foreign key, which comes later from
            // CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Lehrpläne.TechDaten#TechDatenType",
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                baseEntityType,
                sharedClrType: true,
                derivedTypesCount: 0,
                propertyCount: 13,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                keyCount: 1,
                navigationCount: 0,
                servicePropertyCount: 0);

            // A shadow property with no CLR member: the value lives only in EF's change tracker.
            // It is both the primary key and the foreign key to the owner. A value of 0 counts as
            // unset, and Throw makes any change after the first save fail, so a TechDaten cannot
            // move to another owner.
            var lehrpläneID = runtimeEntityType.AddProperty(
                "LehrpläneID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Strategy None marks the key as not an identity column, so SQL Server does not
            // generate it and the value must come from the owner.
            lehrpläneID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF reads and writes the private field _archiviert directly, bypassing the public
            // property's setter. With false as the sentinel, a flag that was never set and one
            // explicitly set to false look the same to EF.
            var archiviert = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "Archiviert",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_archiviert",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            // Every column gets the prefix TechDaten because all of them share a table with the
            // owner's own columns, where plain names such as Archiviert could clash.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so a row that was never archived stores NULL here rather than a
            // placeholder date.
            var archiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "ArchiviertDatum",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_archiviertDatum",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The user columns hold at most 4 characters. For example, a five-character value does
            // not fit the column length declared here.
            var archiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "ArchiviertUser",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_archiviertUser",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: ValueGenerated.Never);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This column is not nullable. Its sentinel is the default DateTime, midnight on 1
            // January of year 1, so an unassigned creation date is the value that counts as unset.
            var erstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "ErstelltDatum",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_erstelltDatum",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the archive, change and delete user columns, this one is not marked nullable,
            // so every saved row must carry a creator value of up to 4 characters.
            var erstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "ErstelltUser",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_erstelltUser",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 4,
                valueGenerated: ValueGenerated.Never);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Together with GeaendertUser, this stays NULL until a change is recorded, just as the
            // archive and delete pairs do.
            var geaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "GeaendertDatum",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_geaendertDatum",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "GeaendertUser",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_geaendertUser",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: ValueGenerated.Never);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Works like Archiviert: a bool with false as its sentinel, read and written through
            // its private backing field.
            var geloescht = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "Geloescht",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_geloescht",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "GeloeschtDatum",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_geloeschtDatum",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "GeloeschtUser",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_geloeschtUser",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: ValueGenerated.Never);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Allows up to 50 characters, unlike the 4-character user columns. V5DbName and V5ID
            // below are both nullable, so rows without a legacy reference store NULL in both.
            var v5dbName = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "V5DbName",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_v5DbName",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                valueGenerated: ValueGenerated.Never);
            v5dbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5dbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int, so a missing legacy ID is NULL rather than 0.
            var v5iD = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty(
                    "V5ID",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField(
                    "_v5ID",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            v5iD.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has a single part, LehrpläneID, so each owner row holds at most one
            // TechDaten.
            var key = runtimeEntityType.AddKey(
                new[] { lehrpläneID });
            // Making this key primary is what lets the foreign key in CreateForeignKey1 be unique
            // on the same column.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs the result of Create as declaringEntityType, and a principal that already has a
        /// property named ID with a key on it, because both are looked up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unique and required make the link one-to-one: each TechDaten belongs to exactly one
            // Lehrpläne, and requiredDependent means each Lehrpläne must have its TechDaten.
            // Ownership marks TechDatenType as owned. Cascade deletes the owned data together with
            // its owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("LehrpläneID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation sits on the owner (onDependent is false), and EF fills it through the
            // compiler backing field of the auto-property TechDaten. eagerLoaded makes queries for
            // Lehrpläne load TechDaten without an explicit Include.
            var techDaten = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Lehrpläne).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Returns the foreign key so the caller can keep it in the model after the owner's
            // navigation is attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the owned type into the owner's table ZALLELIO.Lehrpläne rather than a table of its
        /// own, so every audit column sits on the curriculum row. The view schema "dbo" only
        /// matters if a view name is set; here it is null, so only the table mapping is used.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries mean the type is not read from a
            // table-valued function, a raw query or a view; only the table set below applies.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The schema and table name match the owner's, and that is what places these columns
            // on the Lehrpläne row. If either one differed, EF would expect a separate table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Lehrpläne");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // The schema has no effect while ViewName above stays null.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
