/*
 * Builds the Entity Framework Core runtime metadata for the MietobjekteSperrzeiten entity. That
 * metadata covers four scalar columns and an identity primary key. It also covers two complex
 * properties whose inner values are flattened into columns of the same
 * QRENT.MietobjekteSperrzeiten table, an index, and a required cascading relationship to
 * Mietobjekte. Create adds the entity type with its properties, key and index, calling the two
 * nested classes to add the complex properties. CreateForeignKey1 then wires the relationship and
 * both navigations; it relies on Create having already added MietobjektRessourceID and on the
 * principal type already holding a key over RessourceID. CreateAnnotations attaches the table
 * mapping separately.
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

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods that fill a RuntimeModel and keeps no state; the attribute
    /// flags the class as Entity Framework internal API, which the EF analyzers warn about when it
    /// is used from ordinary application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class MietobjekteSperrzeitenEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and returns it. baseEntityType is passed straight
        /// through, so null makes this a root type with no inheritance parent. Properties are added
        /// before the key and index because AddKey and AddIndex take the property objects created
        /// here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what follows: four scalar properties, two complex properties,
            // one navigation (Mietobjekt, added later in CreateForeignKey1), one foreign key, one
            // unnamed index, no named index and one key. When members are added or removed below,
            // these numbers need to stay in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MietobjekteSperrzeiten",
                typeof(MietobjekteSperrzeiten),
                baseEntityType,
                propertyCount: 4,
                complexPropertyCount: 2,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // ID is the primary key. ValueGenerated.OnAdd with sentinel 0 means a new entity whose
            // ID is still 0 counts as having no value yet, so the database supplies one on insert;
            // for example, an entity created with ID 0 receives whatever identity value SQL Server
            // assigns. PropertySaveBehavior.Throw makes any change to ID after the row is saved
            // raise an exception instead of being written.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Ties the value generation to a SQL Server IDENTITY column rather than a sequence or
            // a client-side generator.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional column: it is marked nullable with sentinel null and has no maximum length
            // given, so an entity can be saved without Bemerkungen.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Every other scalar and inner complex property in this model carries strategy None,
            // so SQL Server generates none of their values; only ID uses IdentityColumn.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung has no nullable flag, so it maps to a required column of at most 200
            // characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column pointing at the RessourceID key of Mietobjekte, with no value
            // generation and sentinel 0. It must exist before CreateForeignKey1 looks it up by
            // name.
            var mietobjektRessourceID = runtimeEntityType.AddProperty(
                "MietobjektRessourceID",
                typeof(int),
                propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("MietobjektRessourceID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<MietobjektRessourceID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mietobjektRessourceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each complex property adds its inner properties to this same entity type, so their
            // columns land in this table. Both are declared non-nullable, so the model expects a
            // TechDaten and a Zeitraum value on every MietobjekteSperrzeiten instance.
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key is built from the ID property object created above rather than a lookup by
            // name; SetPrimaryKey then makes it the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index over the foreign-key column, which serves lookups of all rows for one
            // Mietobjekt. It is not declared unique, so many rows may share the same
            // MietobjektRessourceID.
            var index = runtimeEntityType.AddIndex(
                new[] { mietobjektRessourceID });

            // The returned type is the argument that CreateForeignKey1 takes as
            // declaringEntityType and that CreateAnnotations takes as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relationship from MietobjekteSperrzeiten (dependent) to Mietobjekte
        /// (principal). FindProperty and FindKey resolve by name, so both types must already be in
        /// the model. MietobjektRessourceID must already exist on this type, and the principal must
        /// already have a key over RessourceID, before this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // DeleteBehavior.Cascade means deleting a Mietobjekte row also deletes the
            // MietobjekteSperrzeiten rows that point to it. required: true means every row needs a
            // matching principal, which fits the non-nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MietobjektRessourceID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RessourceID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Dependent-side navigation: onDependent true puts a single Mietobjekte reference
            // named Mietobjekt on MietobjekteSperrzeiten, accessed through the property and its
            // <Mietobjekt>k__BackingField field.
            var mietobjekt = declaringEntityType.AddNavigation("Mietobjekt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mietobjekte),
                propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("Mietobjekt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<Mietobjekt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Principal-side navigation on Mietobjekte sharing the same foreign key. onDependent
            // false and the List type make it the collection of all MietobjekteSperrzeiten rows
            // for one Mietobjekte. Because both navigations hang off one foreign key, EF can keep
            // the reference and the collection consistent when either side changes.
            var sperrzeiten = principalEntityType.AddNavigation("Sperrzeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<MietobjekteSperrzeiten>),
                propertyInfo: typeof(Mietobjekte).GetProperty("Sperrzeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mietobjekte).GetField("<Sperrzeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the entity type exists: table MietobjekteSperrzeiten
        /// in schema QRENT. Function name, SQL query and both view settings are explicitly null, so
        /// reads and writes go to the table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QRENT");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MietobjekteSperrzeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause when saving this
            // entity and reads back values such as the generated ID through a different statement
            // form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes the TechDaten property of type TechDatenType. It is reached only through its
        /// Create method, which the entity's Create calls.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property with its twelve inner properties, matching propertyCount.
            /// The inner properties name private fields such as _archiviert instead of
            /// auto-property backing fields, so if a field in TechDatenType is renamed, its
            /// GetField lookup returns null.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.MietobjekteSperrzeiten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                var runtimeComplexType = runtimeProperty.ComplexType;

                // Every inner column gets the prefix TechDaten; for example, Archiviert becomes
                // column TechDatenArchiviert. This keeps the twelve flattened columns distinct
                // from the entity's own columns in the shared table.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum, like GeaendertDatum and GeloeschtDatum, is a nullable DateTime?
                // with sentinel null, so the row can hold NULL there. The model sets no rule
                // linking it to the Archiviert flag.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns are limited to 4 characters. ArchiviertUser, GeaendertUser and
                // GeloeschtUser are nullable, while ErstelltUser below is not.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is year 1, month 1, day
                // 1 at midnight with unspecified kind, which equals default(DateTime).
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // With no nullable flag, ErstelltUser maps to a required column of at most 4
                // characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    sentinel: null);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain bool column whose sentinel is false, the default for bool,
                // matching Archiviert above.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName (at most 50 characters) and V5ID below are both nullable, so a row can
                // exist with neither value set.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table and schema mapping, so its columns
                // sit in QRENT.MietobjekteSperrzeiten rather than in a separate table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QRENT");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "MietobjekteSperrzeiten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeProperty;
            }
        }

        /// <summary>
        /// Describes the Zeitraum property of type ZeitraumType, which holds two nullable dates,
        /// Von and Bis.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Follows the same steps as TechDatenComplexProperty.Create but with two inner
            /// properties, reached through the private fields bis and von.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.MietobjekteSperrzeiten.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(MietobjekteSperrzeiten).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(MietobjekteSperrzeiten).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                var runtimeComplexType = runtimeProperty.ComplexType;

                // Both ends are DateTime? with sentinel null, so either Von or Bis can be NULL,
                // and the model states no rule about their order.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                // Column names carry the prefix Zeitraum, giving ZeitraumBis and ZeitraumVon in
                // the shared table.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // As with TechDaten, mapping this complex type to the entity's own table and
                // schema keeps its two columns in the entity's row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QRENT");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "MietobjekteSperrzeiten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeProperty;
            }
        }
    }
}
#pragma warning restore 219, 612, 618
