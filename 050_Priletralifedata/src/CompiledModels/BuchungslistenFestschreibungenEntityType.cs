/*
 * Builds the Entity Framework Core runtime metadata for the BuchungslistenFestschreibungen entity
 * and maps it to the QCASH.BuchungslistenFestschreibungen table on SQL Server. Create registers
 * the six scalar properties, the TechDaten complex property with its twelve columns, the primary
 * key on ID and an index on BuchungslisteID. CreateForeignKey1 then links BuchungslisteID to the
 * ID key of Buchungslisten and adds the navigations on both sides. It depends on Create having run
 * for both entity types, because it looks properties and keys up by name. CreateAnnotations adds
 * the table-level relational settings to the finished entity type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Only static members are used; the class holds no state of its own, and every call works on
    /// the RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class BuchungslistenFestschreibungenEntityType
    {
        /// <summary>
        /// Returns the entity type with its properties, complex property, key and index, but no
        /// foreign key and no navigation, so CreateForeignKey1 must be called on the result
        /// afterwards.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are sizes reserved in advance and match what this method and
            // CreateForeignKey1 add: six scalar properties (ID, Bemerkungen, BisBuchungsID,
            // BuchungslisteID, Grund, VonBuchungsID), one complex property, one navigation on this
            // side, one foreign key, one index and one key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungslistenFestschreibungen",
                typeof(BuchungslistenFestschreibungen),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With sentinel 0 and OnAdd generation, a new entity whose ID is still 0 counts as
            // having no key yet, so the identity column fills it on insert; once the row is saved,
            // any change to ID throws instead of being written.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The identity strategy lets SQL Server assign the value, and EF reads it back after
            // the insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DeclaredOnly restricts reflection to members declared on
            // BuchungslistenFestschreibungen itself, and the <Name>k__BackingField lookup lets EF
            // read and write the auto-property's field directly, without going through its setter.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // None marks the column as an ordinary value that SQL Server does not generate, unlike
            // ID.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BisBuchungsID and VonBuchungsID are plain required ints with no foreign key in this
            // model, so the database does not check them against any other table.
            var bisBuchungsID = runtimeEntityType.AddProperty(
                "BisBuchungsID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("BisBuchungsID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<BisBuchungsID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            bisBuchungsID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BuchungslisteID is the dependent side of the foreign key that CreateForeignKey1
            // adds. It is non-nullable, so every row must point to a Buchungslisten row.
            var buchungslisteID = runtimeEntityType.AddProperty(
                "BuchungslisteID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("BuchungslisteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<BuchungslisteID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            buchungslisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The value may be null; a non-null value is limited to 200 characters by the column
            // length.
            var grund = runtimeEntityType.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("Grund", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<Grund>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vonBuchungsID = runtimeEntityType.AddProperty(
                "VonBuchungsID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("VonBuchungsID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<VonBuchungsID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vonBuchungsID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is registered before the key and index. Its columns are stored
            // in this entity's own table, not in a table of their own.
            BuchungslistenFestschreibungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The single-column key on ID is also the key that other code can look up through
            // FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index lets queries that filter or join on BuchungslisteID avoid a full table
            // scan, which matters for the cascade deletes set up in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { buchungslisteID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs both entity types already built: FindProperty("BuchungslisteID") on the dependent
        /// type and FindKey on the principal's ID property. If either lookup comes back empty, a
        /// null is passed on despite the ! operators.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required: true means deleting a Buchungslisten row also deletes every
            // BuchungslistenFestschreibungen row whose BuchungslisteID matches. A row cannot exist
            // without its principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BuchungslisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference navigation: an instance's Buchungsliste property holds the
            // Buchungslisten row that its BuchungslisteID points to.
            var buchungsliste = declaringEntityType.AddNavigation("Buchungsliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(Buchungslisten),
                propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("Buchungsliste", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<Buchungsliste>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Principal-side collection navigation on Buchungslisten. EF fills its
            // List<BuchungslistenFestschreibungen> with the dependents of that row, so each row
            // added here is reachable from both ends.
            var festschreibungen = principalEntityType.AddNavigation("Festschreibungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BuchungslistenFestschreibungen>),
                propertyInfo: typeof(Buchungslisten).GetProperty("Festschreibungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungslisten).GetField("<Festschreibungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the whole entity type. Null values for function, SQL
        /// query and view mean the type is read from and written to the table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together give QCASH.BuchungslistenFestschreibungen, the
            // table used for every query and save.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungslistenFestschreibungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server inserts read the generated ID back
            // through a separate statement rather than through OUTPUT in the INSERT itself.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the mapping of the TechDaten value so that Create can add it to the entity type
        /// with one call.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of declaringType and maps each of its twelve
            /// members to a column with the TechDaten prefix in the owning table. It returns the
            /// property, and the entity type keeps the reference.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, made unique to this entity by
                // combining the entity's property path with TechDatenType. The propertyCount of 12
                // matches the properties added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.BuchungslistenFestschreibungen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(BuchungslistenFestschreibungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BuchungslistenFestschreibungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Properties are added to the complex type, not to the entity type, so they do not
                // count toward the entity's propertyCount of 6.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // TechDatenType uses explicit private fields such as _archiviert rather than
                // auto-property backing fields, and EF accesses those fields directly. Each
                // ColumnName annotation prefixes the column with TechDaten, so Archiviert is
                // stored as TechDatenArchiviert.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The date columns are nullable, so a row with Archiviert false can keep
                // ArchiviertDatum null; the model itself does not tie the two together.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns here and in the following properties hold at most 4 characters,
                // so longer values do not fit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is DateTime.MinValue
                // (0001-01-01). That is the value a new TechDatenType holds until it is set.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user column without nullable: true, so it is required,
                // unlike GeaendertUser, ArchiviertUser and GeloeschtUser.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser follow the same pattern as the other nullable
                // date and user pairs: optional values in their own prefixed columns.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain bool column with sentinel false. Nothing in this model
                // filters out rows where it is true, so queries still return them unless they
                // filter on it.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName, up to 50 characters, and V5ID are optional columns stored next to the
                // other TechDaten values.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The type is int?, so null is a valid stored value, and no sentinel is needed
                // because null already marks the unset case.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the same schema and table annotations as the entity,
                // which keeps its columns in QCASH.BuchungslistenFestschreibungen rather than in a
                // separate table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BuchungslistenFestschreibungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
