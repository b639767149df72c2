/*
 * Describes the FeiertageBundesländer entity to Entity Framework Core's runtime model: four scalar
 * columns, an identity primary key, two indexes, a TechDaten complex property flattened into
 * twelve prefixed columns, and two required foreign keys with navigations on both ends. Create
 * must run first, because both foreign-key methods look up BundeslandID and FeiertagID by name on
 * the entity it builds. Each foreign-key method also needs its principal type to already have a
 * key on ID, or FindKey returns nothing. CreateAnnotations maps the entity to table
 * FeiertageBundesländer in schema QBASE, and the complex type repeats that mapping so its columns
 * land in the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds static builder methods only and no state; every member writes its result into the
    /// RuntimeEntityType or RuntimeModel passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class FeiertageBundesländerEntityType
    {
        /// <summary>
        /// Registers the entity type and its own columns, key and indexes, and returns it so the
        /// foreign-key methods can be called on it. The counts passed to AddEntityType match what
        /// gets added: four properties and one complex property here, two unnamed indexes and one
        /// key here, and two foreign keys and two dependent-side navigations in CreateForeignKey1
        /// and CreateForeignKey2. Keep these counts in step when adding or removing members.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FeiertageBundesländer",
                typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer),
                baseEntityType,
                propertyCount: 4,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is filled by the database on insert. The sentinel 0 marks an unsaved entity, so a
            // new object with ID 0 gets a database value, while a nonzero ID is sent as given.
            // PropertySaveBehavior.Throw makes any change to ID after the row is saved raise an
            // error. The field name is the one C# gives an auto-property's backing field, so ID
            // must stay an auto-property.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is how the OnAdd value is produced.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bemerkungen is an optional string with no maxLength, so no length limit is set in
            // the model; null is both allowed and the sentinel.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: (object)null);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BundeslandID is a non-nullable int and the foreign-key column used by
            // CreateForeignKey1. Its sentinel 0 counts as unset, so a row that still holds 0 here
            // has not been linked to a Bundeslaender row.
            var bundeslandID = runtimeEntityType.AddProperty(
                "BundeslandID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("BundeslandID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<BundeslandID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            bundeslandID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FeiertagID is the non-nullable foreign-key column used by CreateForeignKey2, with
            // the same 0 sentinel as BundeslandID.
            var feiertagID = runtimeEntityType.AddProperty(
                "FeiertagID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("FeiertagID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<FeiertagID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            feiertagID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property before the key and indexes; it is the one
            // complex property counted in AddEntityType above.
            Priletra.life.data.CompiledModels.FeiertageBundesländerEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The single key is on ID alone, so ID by itself identifies a row, not the
            // BundeslandID and FeiertagID pair.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on BundeslandID, one of the two counted in AddEntityType, so lookups
            // and joins from the Bundeslaender side can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { bundeslandID });

            // Second unnamed index, on FeiertagID, serving the Feiertage side the same way.
            var index0 = runtimeEntityType.AddIndex(
                new[] { feiertagID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links BundeslandID to the ID key of the principal type, whose navigation below is
        /// declared on Bundeslaender. Required means every row must point at an existing
        /// Bundeslaender row. Restrict means deleting that row does not cascade here; referencing
        /// rows block or must be removed first. The method returns the foreign key after adding
        /// both navigations.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BundeslandID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            // Reference navigation on the dependent side: each FeiertageBundesländer row exposes
            // its one Bundeslaender row through the auto-property Bundesland.
            var bundesland = declaringEntityType.AddNavigation("Bundesland",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Bundeslaender),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("Bundesland", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<Bundesland>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse side on Bundeslaender: the Feiertage property is a List of
            // FeiertageBundesländer rows, not of holidays, so reaching a Feiertage row means going
            // through each item's Feiertag navigation.
            var feiertage = principalEntityType.AddNavigation("Feiertage",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FeiertageBundesländer>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("Feiertage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Bundeslaender).GetField("<Feiertage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1 for FeiertagID against the ID key of the principal
        /// type, whose navigation below is declared on Feiertage. It is required, and deletes are
        /// Restrict, not cascaded.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FeiertagID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            // Reference navigation Feiertag from each FeiertageBundesländer row to its Feiertage
            // row.
            var feiertag = declaringEntityType.AddNavigation("Feiertag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Feiertage),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("Feiertag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<Feiertag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Feiertage named Bundesländer; its type is List of
            // FeiertageBundesländer, so each item is a link row whose Bundesland navigation holds
            // the state.
            var bundeslaender = principalEntityType.AddNavigation("Bundesländer",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FeiertageBundesländer>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Feiertage).GetProperty("Bundesländer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Feiertage).GetField("<Bundesländer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-mapping annotations for the entity. The null function, SQL query and view entries
        /// leave it mapped only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FeiertageBundesländer");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this false, the SQL Server provider does not use an OUTPUT clause when saving
            // this table. The database-assigned ID is then read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property; its only member, Create, is called from the outer
        /// Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of TechDatenType and fills in its twelve
            /// columns. The propertyCount of 12 equals the AddProperty calls below: Archiviert,
            /// ArchiviertDatum, ArchiviertUser, ErstelltDatum, ErstelltUser, GeaendertDatum,
            /// GeaendertUser, Geloescht, GeloeschtDatum, GeloeschtUser, V5DbName and V5ID.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                        "TechDaten",
                        typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                        "Priletra.life.data.EntityClasses.FeiertageBundesländer.TechDaten#TechDatenType",
                        typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                        propertyInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(Priletra.life.data.EntityClasses.FeiertageBundesländer).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 12);

                // The properties are added to the complex type, not to the entity, so the entity's
                // own propertyCount of 4 stays correct.
                var runtimeType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType members map to explicitly
                // named private fields such as _archiviert. Renaming a field makes GetField return
                // null for it. Archiviert is a non-nullable bool whose sentinel false is its
                // default.
                var archiviert = runtimeType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each TechDaten column gets a TechDaten prefix, so TechDatenArchiviert and its
                // siblings cannot clash with the entity's own columns in the same table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is an optional DateTime?; null is both allowed and the sentinel.
                var archiviertDatum = runtimeType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is an optional string limited by maxLength 4, so longer values
                // exceed the model's limit.
                var archiviertUser = runtimeType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime whose sentinel is default(DateTime), the
                // value an unset field holds.
                var erstelltDatum = runtimeType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser omits nullable: true, so unlike the other user columns it is
                // required. It also has maxLength 4 and a sentinel of null.
                var erstelltUser = runtimeType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: (object)null,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is an optional DateTime? with null sentinel, like
                // ArchiviertDatum.
                var geaendertDatum = runtimeType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertUser is optional and limited to 4 characters, matching ArchiviertUser.
                var geaendertUser = runtimeType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool, mapped to TechDatenGeloescht, with sentinel
                // false.
                var geloescht = runtimeType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is an optional DateTime?, mapped to TechDatenGeloeschtDatum.
                var geloeschtDatum = runtimeType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is an optional string of at most 4 characters, mapped to
                // TechDatenGeloeschtUser.
                var geloeschtUser = runtimeType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and the only TechDaten string allowed up to 50 characters
                // instead of 4.
                var v5DbName = runtimeType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int?; null is both allowed and the sentinel, so 0 is stored
                // as a real value.
                var v5ID = runtimeType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: (object)null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the same table, schema and null view or query
                // annotations as the entity, which keeps its twelve columns in table
                // FeiertageBundesländer of schema QBASE. Changing the entity's table in
                // CreateAnnotations requires the same change here.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "FeiertageBundesländer");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the finished complex property; the outer Create ignores the result,
                // since AddComplexProperty already attached it to the entity.
                return runtimeComplexProperty;
            }
        }
    }
}
