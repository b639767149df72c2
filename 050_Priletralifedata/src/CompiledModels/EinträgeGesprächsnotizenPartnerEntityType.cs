/*
 * Builds the Entity Framework Core runtime metadata for the EinträgeGesprächsnotizenPartner
 * entity. Create registers the entity with six scalar properties, an identity primary key, an
 * index on GesprächsnotizenID and the TechDaten complex property, whose twelve values are stored
 * as prefixed columns of the same table. CreateForeignKey1 must run after Create has run for both
 * this entity and EintraegeGespraechsnotizen, because it finds GesprächsnotizenID and the
 * principal's ID key by name and then adds a navigation on each side. CreateAnnotations maps the
 * entity to a schema and table, and TechDatenComplexProperty.Create repeats that mapping for the
 * complex type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class EinträgeGesprächsnotizenPartnerEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds to the entity: six AddProperty calls, one
            // complex property, one key and one unnamed index here, plus the foreign key and the
            // dependent-side navigation in CreateForeignKey1. If members are added or removed,
            // these numbers must be changed with them.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EinträgeGesprächsnotizenPartner",
                typeof(EinträgeGesprächsnotizenPartner),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // OnAdd with sentinel 0 means an entity whose Id is still 0 is treated as new, and the
            // database supplies the value on insert. PropertySaveBehavior.Throw makes EF throw if
            // Id is changed after the row has been saved.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that Id is an IDENTITY column, so the
            // key comes from the database and not from the client.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Eigenschaften is nullable and has no maxLength, so the SQL Server provider gives it
            // its default string column type, nvarchar(max).
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This long column is the foreign key that CreateForeignKey1 finds by the string
            // "GesprächsnotizenID". Renaming it means changing that lookup too, and its type must
            // stay compatible with the principal's ID key.
            var gesprächsnotizenID = runtimeEntityType.AddProperty(
                "GesprächsnotizenID",
                typeof(long),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("GesprächsnotizenID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<GesprächsnotizenID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            gesprächsnotizenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Quelle and QuelleId are plain non-nullable int columns. No relationship is declared
            // for them in this class.
            var quelle = runtimeEntityType.AddProperty(
                "Quelle",
                typeof(int),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<Quelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var quelleId = runtimeEntityType.AddProperty(
                "QuelleId",
                typeof(int),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("QuelleId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<QuelleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            quelleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Rolle does not pass nullable: true, so it is a required string. maxLength 200 caps
            // its column, and longer values will not fit.
            var rolle = runtimeEntityType.AddProperty(
                "Rolle",
                typeof(string),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("Rolle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<Rolle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            rolle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is added during entity creation, so the complex type and its
            // columns exist before the key and index are defined and before the entity is
            // returned.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is defined on Id alone. It is added first and then marked as
            // primary, because SetPrimaryKey takes an existing key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed, non-unique index on the foreign key column lets lookups of all partner
            // rows for one note use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { gesprächsnotizenID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The foreign key links GesprächsnotizenID to the key on the principal's "ID" property,
        /// and the lookup is by that exact spelling. Cascade means deleting a note deletes its
        /// partner rows. required: true means every partner row must reference an existing note.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GesprächsnotizenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the dependent-side reference navigation. Each partner entry exposes its
            // single EintraegeGespraechsnotizen parent through the auto-property Gesprächsnotizen
            // and its backing field.
            var gesprächsnotizen = declaringEntityType.AddNavigation("Gesprächsnotizen",
                runtimeForeignKey,
                onDependent: true,
                typeof(EintraegeGespraechsnotizen),
                propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("Gesprächsnotizen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<Gesprächsnotizen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse collection navigation on the principal.
            // EintraegeGespraechsnotizen.Gesprächspartner is typed as
            // List<EinträgeGesprächsnotizenPartner>, so EF fills or fixes up that list with the
            // related partner rows.
            var gesprächspartner = principalEntityType.AddNavigation("Gesprächspartner",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<EinträgeGesprächsnotizenPartner>),
                propertyInfo: typeof(EintraegeGespraechsnotizen).GetProperty("Gesprächspartner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EintraegeGespraechsnotizen).GetField("<Gesprächspartner>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null FunctionName, SqlQuery, ViewName and ViewSchema values mean the entity is
        /// mapped only to a table, not to a function, a raw SQL query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All tables of this entity live in the ZALLELIO schema; the table name contains umlauts
            // and must be created with exactly this spelling.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EinträgeGesprächsnotizenPartner");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause set to false, the SQL Server provider does not use an OUTPUT
            // clause in its save commands for this table, and reads generated values such as the
            // identity Id back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Defines the TechDaten complex property. Its values are stored as columns of the owning
        /// entity's table, each renamed with the prefix TechDaten, for example Archiviert becomes
        /// TechDatenArchiviert.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // TechDatenType is both the property type and the complex type, and the name after
                // '#' identifies this use of it. propertyCount 12 matches the twelve AddProperty
                // calls that follow.
                var techDaten = declaringType.AddComplexProperty(
            "TechDaten",
            typeof(TechDatenType),
            "Priletra.life.data.EntityClasses.EinträgeGesprächsnotizenPartner.TechDaten#TechDatenType",
            typeof(TechDatenType),
            propertyInfo: typeof(EinträgeGesprächsnotizenPartner).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(EinträgeGesprächsnotizenPartner).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyCount: 12);

                var complexType = techDaten.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType properties are backed by
                // named private fields such as _archiviert, and EF reads and writes those fields
                // directly. If a field is renamed, the GetField lookup no longer finds it.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The ColumnName annotation sets the actual column name. Without it the column
                // name would not carry the TechDaten prefix used for all twelve columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so a row that has never been archived can store
                // NULL here.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns allow at most 4 characters. ArchiviertUser, GeaendertUser and
                // GeloeschtUser are nullable, but ErstelltUser is not.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime. Its sentinel is new DateTime(1, 1, 1)
                // with kind Unspecified, which equals default(DateTime), so an unset value is seen
                // as the CLR default.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser leaves out nullable: true, which makes it required. Every row must
                // have a creating-user value of at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The GeaendertDatum and GeaendertUser pair is nullable, like the archive pair, so
                // rows that were never changed can keep NULL in both.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false. Its date and user
                // companions are nullable and hold values only when they are set.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string limited to 50 characters. V5ID below is a nullable
                // int, so both can be NULL together.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's schema and table name on the complex type,
                // so its twelve columns are placed in the same ZALLELIO table as the entity's own
                // columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "EinträgeGesprächsnotizenPartner");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
    }
}
