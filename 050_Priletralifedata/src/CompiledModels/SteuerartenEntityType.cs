/*
 * Builds the Entity Framework Core runtime metadata for the Steuerarten entity. It covers seven
 * scalar properties, a primary key on ID, an index on MandantID, and two complex properties
 * (Gueltigkeit and TechDaten) whose values are stored as extra columns of the same table. Create
 * registers the entity type and its members. CreateForeignKey1 then looks up MandantID on this
 * type and the ID key on the principal by name, so it needs Create to have run for both types
 * first. CreateAnnotations maps the type to the QCASH.Steuerarten table. Each nested static class
 * adds one complex property together with its inner properties, and gives those properties column
 * names prefixed with the property name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods that the runtime model calls with its own RuntimeModel and
    /// RuntimeEntityType objects. No instance of this class is ever created.
    /// </summary>
    [EntityFrameworkInternal]
    public class SteuerartenEntityType
    {
        /// <summary>
        /// With baseEntityType left null, Steuerarten has no inheritance parent. The count
        /// arguments size the entity's member collections up front. The property, complex property,
        /// foreign key, index and key counts equal the Add calls made in this file (7, 2, 1, 1, 1).
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Steuerarten",
                typeof(Steuerarten),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 2,
                navigationCount: 6,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Every property binds both to its public property and to the compiler-named
            // auto-property backing field, so EF can read and write the field directly. Sentinel 0
            // marks ID as unset: a new Steuerarten with ID 0 is inserted without a value and gets
            // one from the database. Throw means changing ID on an already saved entity raises an
            // exception instead of being saved.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Steuerarten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is where the OnAdd value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Has no nullable: true, so Bezeichnung is a required column. maxLength 200 limits the
            // column size, so a 201-character value cannot be stored.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Steuerarten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200,
                sentinel: null);
            // None on a non-key column means the value always comes from the application and never
            // from a database sequence or identity. The same holds for every later property with
            // this annotation.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, and with no maxLength, so the SQL Server column has no fixed length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Steuerarten).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // A non-nullable int; its sentinel of 0 is the CLR default, which EF treats as "not
            // set" when deciding whether to use a column default.
            var funktion = runtimeEntityType.AddProperty(
                "Funktion",
                typeof(int),
                propertyInfo: typeof(Steuerarten).GetProperty("Funktion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Funktion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            funktion.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required like Bezeichnung but limited to 50 characters.
            var kuerzel = runtimeEntityType.AddProperty(
                "Kuerzel",
                typeof(string),
                propertyInfo: typeof(Steuerarten).GetProperty("Kuerzel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Kuerzel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50,
                sentinel: null);
            kuerzel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The foreign key column that CreateForeignKey1 finds by the name "MandantID". If it
            // is renamed here, that lookup fails. The property is also the only member of the
            // index built below.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Steuerarten).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A double property, stored in SQL Server as a floating-point column. Sentinel 0d
            // follows the same default-value rule as the int properties.
            var satz = runtimeEntityType.AddProperty(
                "Satz",
                typeof(double),
                propertyInfo: typeof(Steuerarten).GetProperty("Satz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Satz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0d);
            satz.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The complex properties are added after all scalar properties. Their inner properties
            // get columns in the Steuerarten table rather than a table of their own.
            SteuerartenEntityType.GueltigkeitComplexProperty.Create(runtimeEntityType);
            SteuerartenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // A single-column primary key on ID. CreateForeignKey1 on other types that point at
            // Steuerarten would find this key through FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on MandantID. It backs lookups of all Steuerarten rows
            // for one Mandant and supports the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The returned type is what the caller passes on to CreateForeignKey1 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is Steuerarten and principalEntityType is Mandanten, as the
        /// navigation types below show. The principal must already have a key on its ID property
        /// for FindKey to locate it. Restrict blocks deleting a Mandanten row while Steuerarten
        /// rows still reference it, instead of cascading. required: true means every Steuerarten
        /// must have a MandantID that points to an existing Mandanten.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true,
                ownership: false);

            // The reference navigation on the dependent side. It lets Steuerarten.Mandant be
            // loaded or set, and EF keeps MandantID in sync with it. The binding flags include
            // NonPublic, so a non-public property is also accepted.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Steuerarten).GetProperty("Mandant", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Mandanten. EF fills this List<Steuerarten> with the rows
            // whose MandantID equals that Mandanten's ID.
            var steuerarten = principalEntityType.AddNavigation("Steuerarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Steuerarten>),
                propertyInfo: typeof(Mandanten).GetProperty("Steuerarten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<Steuerarten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key so the model can record it. Both navigations are already
            // attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Fixes the mapping to the table Steuerarten in schema QCASH. The null function, SQL query
        /// and view entries mean the type is mapped only to that table. With UseSqlOutputClause set
        /// to false, SQL Server saves read back the generated ID without an OUTPUT clause on the
        /// INSERT.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Steuerarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the Gueltigkeit property of type ZeitraumType as two nullable date columns in the
        /// Steuerarten row.
        /// </summary>
        public static class GueltigkeitComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // With collection and nullable both false, each Steuerarten has exactly one
                // ZeitraumType instance, which cannot be null. The type name in the string keeps
                // this complex type distinct from other uses of ZeitraumType. propertyCount 2
                // matches Bis and Von.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Gueltigkeit",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Steuerarten.Gueltigkeit#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(Steuerarten).GetProperty("Gueltigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Steuerarten).GetField("<Gueltigkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyCount: 2);

                // The inner properties are added to this complex type, not to the entity. They
                // still end up as columns of the owning table.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Binds to the private field "bis" rather than a compiler-named backing field, so
                // EF reads and writes that field directly.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Without this name the column would not carry the Gueltigkeit prefix. The prefix
                // keeps it apart from columns of other complex properties in the same table.
                bis.AddAnnotation("Relational:ColumnName", "GueltigkeitBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Both Bis and Von are nullable. A ZeitraumType with neither set is stored as NULL
                // in GueltigkeitVon and GueltigkeitBis, while the Gueltigkeit object itself still
                // exists.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "GueltigkeitVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // These repeat the entity's table annotations so that the complex type resolves to
                // the same QCASH.Steuerarten table. If the schema or table name changes, it has to
                // change here, in TechDaten, and in CreateAnnotations.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Steuerarten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
        /// <summary>
        /// Adds TechDaten, which holds creation, change, archive and delete values plus the V5
        /// fields, as twelve TechDaten-prefixed columns of the Steuerarten row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Non-nullable and single-valued like Gueltigkeit. propertyCount 12 matches the
                // twelve AddProperty calls that follow.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Steuerarten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Steuerarten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Steuerarten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // TechDatenType properties bind to underscore-named private fields such as
                // "_archiviert". A rename of those fields would break these lookups. Archiviert is
                // a non-nullable bool whose sentinel is false.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional timestamp. Only Archiviert is required among the three archive
                // columns, so ArchiviertDatum may be NULL while the flag is set.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, at most 4 characters. The same limit applies to the ErstelltUser,
                // GeaendertUser and GeloeschtUser columns.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The only non-nullable date in TechDaten. Its sentinel is DateTime's minimum
                // value (year 1, January 1, Unspecified kind), which EF treats as "not set".
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // No nullable flag, so ErstelltUser is required, unlike the other user columns. An
                // entity without it cannot be saved to a NOT NULL column.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both optional, so a row that was never
                // changed can hold NULL in both.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Another required bool with sentinel false. Together with GeloeschtDatum and
                // GeloeschtUser it is stored in the row itself, and the row is not removed.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable like the other optional timestamps.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional, at most 4 characters.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable and limited to 50 characters, unlike the 4-character user columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable int, so rows without a V5ID store NULL rather than 0.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Same table mapping as the entity and Gueltigkeit, so all twelve TechDaten
                // columns land in QCASH.Steuerarten.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Steuerarten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, whose ComplexType now holds all twelve inner
                // properties and their column names.
                return runtimeComplexProperty;
            }
        }
    }
}
