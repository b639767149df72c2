/*
 * Builds the Entity Framework Core runtime metadata for the HaushaltPositionen entity, so the
 * model can be loaded without running model-building conventions at startup. Create registers the
 * eleven scalar properties, the TechDaten complex property, the primary key on ID and an index on
 * HaushaltID. CreateForeignKey1 then links HaushaltID to the Haushalt entity's ID key and adds
 * navigations in both directions, and CreateAnnotations maps the type to a SQL Server table.
 * CreateForeignKey1 looks HaushaltID up by name, so Create must already have run on the same
 * entity type, and the Haushalt entity type must already have its key. The TechDaten values are
 * stored in the same table row, each under its own explicit column name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as part of EF Core's internal surface: it is called while the runtime model
    /// is assembled, not by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class HaushaltPositionenEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and returns it. baseEntityType is passed only
        /// when the entity derives from another mapped type; it defaults to null.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity type's storage and must match what is added here and
            // in CreateForeignKey1: 11 scalar properties, 1 complex property (TechDaten), 1
            // navigation on this side (Haushalt), 1 foreign key, 1 unnamed index and 1 key. Adding
            // a mapped column here means raising propertyCount as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.HaushaltPositionen",
                typeof(HaushaltPositionen),
                baseEntityType,
                propertyCount: 11,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the compiler-generated backing field directly,
            // so setter logic is bypassed when entities are materialized. With OnAdd and sentinel
            // 0, an ID of 0 counts as unset and the database supplies the value on insert. Throw
            // means that changing ID on an entity that is already saved fails at SaveChanges.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is where the OnAdd value comes from.
            // A position created with ID 0 gets its number from the database after the insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // #nullable disable is in force, so nullability is stated only through this nullable
            // argument. A null Bemerkungen is stored as NULL, and with no maxLength the column
            // length is left to the provider's default.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None tells the SQL Server provider that this column gets no identity or
            // sequence value. The same annotation recurs on every non-key column below.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional amount: a null decimal? is stored as NULL, which is distinct from 0.
            var betragBericht = runtimeEntityType.AddProperty(
                "BetragBericht",
                typeof(decimal?),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("BetragBericht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<BetragBericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Pins the column to 18 digits, 2 of them after the point. For example, 1234.5 is
            // stored as 1234.50, and at most 16 digits fit before the point.
            betragBericht.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            betragBericht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Built exactly like BetragBericht: an optional decimal with its own column and the
            // same access through the backing field.
            var betragVorschlag = runtimeEntityType.AddProperty(
                "BetragVorschlag",
                typeof(decimal?),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("BetragVorschlag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<BetragVorschlag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Uses the same decimal(18,2) type as BetragBericht, so both amounts are held at the
            // same precision and scale.
            betragVorschlag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            betragVorschlag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given, so Bezeichnung is required and maps to a NOT NULL
            // column, and saving a null value fails. maxLength 500 bounds the column; a longer
            // string is rejected by SQL Server on save.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text without a length limit in the metadata, handled like Bemerkungen.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column for the Haushalt relationship wired up in CreateForeignKey1. It
            // is a non-nullable int whose sentinel 0 is the CLR default; when the Haushalt
            // navigation is assigned, EF fills this value from the related entity's ID.
            var haushaltID = runtimeEntityType.AddProperty(
                "HaushaltID",
                typeof(int),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("HaushaltID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<HaushaltID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            haushaltID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable flag; sentinel false equals the CLR default, so an unset flag and an
            // explicit false look the same to EF.
            var istBeginnGruppierung = runtimeEntityType.AddProperty(
                "IstBeginnGruppierung",
                typeof(bool),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("IstBeginnGruppierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<IstBeginnGruppierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istBeginnGruppierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another required flag with false as its sentinel, mapped to its own bit column.
            var istImBericht = runtimeEntityType.AddProperty(
                "IstImBericht",
                typeof(bool),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("IstImBericht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<IstImBericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istImBericht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Third required flag, configured the same way as IstImBericht.
            var istImVorschlag = runtimeEntityType.AddProperty(
                "IstImVorschlag",
                typeof(bool),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("IstImVorschlag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<IstImVorschlag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istImVorschlag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with 0 as its default. No index or key covers it here, so this metadata
            // does not stop two positions of one Haushalt from sharing a Reihenfolge value.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Runs the nested builder, which adds the TechDaten complex property and its twelve
            // columns to this entity type. That accounts for the single complex property reserved
            // above.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Creates a single-column key on ID. FindKey on the same one-element property array
            // returns this key, which is how CreateForeignKey1 locates the key on the Haushalt
            // side.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Promotes the key to primary key, which gives change tracking its identity for each
            // position.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds an unnamed, non-unique index on HaushaltID, so all positions of one Haushalt
            // can be found by index lookup. This is the one index reserved by unnamedIndexCount.
            var haushaltPositionIdx = runtimeEntityType.AddIndex(
                new[] { haushaltID });

            // The returned type is the declaringEntityType that CreateForeignKey1 and
            // CreateAnnotations expect.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires a one-to-many relationship in which each position belongs to exactly one Haushalt
        /// and a Haushalt holds many positions. declaringEntityType must be this entity type after
        /// Create, and principalEntityType must be the Haushalt type with its primary key on ID
        /// already added; otherwise FindProperty or FindKey finds nothing to pass on.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting a Haushalt also deletes its positions. required: true means a
            // position cannot be saved without a parent, so HaushaltID must hold an existing
            // Haushalt ID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("HaushaltID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the reference from a position to its parent on the dependent side. It is
            // reached through the auto-property's backing field, like the scalar properties.
            var haushalt = declaringEntityType.AddNavigation("Haushalt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Haushalt),
                propertyInfo: typeof(HaushaltPositionen).GetProperty("Haushalt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HaushaltPositionen).GetField("<Haushalt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds the inverse collection on Haushalt. Its declared type is
            // List<HaushaltPositionen>, and EF adds loaded or fixed-up positions to that list.
            var positionen = principalEntityType.AddNavigation("Positionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<HaushaltPositionen>),
                propertyInfo: typeof(Haushalt).GetProperty("Positionen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Haushalt).GetField("<Positionen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returning the key lets the caller keep the relationship for later lookups.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the table-mapping annotations separately from Create, so the entity type must
        /// already exist when this runs.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null values for function, SQL query, view name and view schema mean the type maps
            // only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below, this places rows in QCLUB.HaushaltPositionen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "HaushaltPositionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves without an OUTPUT clause and reads
            // generated values such as the identity ID in a different way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Static holder that groups the builder for the TechDaten complex property.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the TechDaten complex property to declaringType, fills its complex type with
            /// twelve columns plus table annotations, and returns the property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name ending in #TechDatenType identifies this use of TechDatenType within
                // HaushaltPositionen. No nullable argument is given, so the property is required.
                // propertyCount 12 must equal the AddProperty calls that follow.
                var techDatenType = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.HaushaltPositionen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(HaushaltPositionen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(HaushaltPositionen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Columns are added to the complex type, not to the entity, so they belong to
                // TechDaten while being stored in the owner's row.
                var techDatenTypeType = techDatenType.ComplexType;

                // Uses the private field _archiviert. Unlike its siblings it gives no access mode,
                // so it falls back to the model's default.
                var techDatenTypeArchiviert = techDatenTypeType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The explicit column name, prefixed with TechDaten, decides the column in the
                // owner's table; the same pattern applies to every TechDaten column below.
                techDatenTypeArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                techDatenTypeArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp: null is stored as NULL.
                var techDatenTypeArchiviertDatum = techDatenTypeType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                techDatenTypeArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenTypeArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user code limited to 4 characters; a longer value does not fit the
                // column.
                var techDatenTypeArchiviertUser = techDatenTypeType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                techDatenTypeArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenTypeArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required timestamp. Its sentinel is default(DateTime), the value an unassigned
                // field holds.
                var techDatenTypeErstelltDatum = techDatenTypeType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                techDatenTypeErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenTypeErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required user code of at most 4 characters; it has no nullable argument, so null
                // cannot be saved.
                var techDatenTypeErstelltUser = techDatenTypeType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                techDatenTypeErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenTypeErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp, set up like ArchiviertDatum.
                var techDatenTypeGeaendertDatum = techDatenTypeType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                techDatenTypeGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenTypeGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional 4-character user code, set up like ArchiviertUser.
                var techDatenTypeGeaendertUser = techDatenTypeType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                techDatenTypeGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenTypeGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required flag stored as a bit column, with false as its sentinel.
                var techDatenTypeGeloescht = techDatenTypeType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                techDatenTypeGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenTypeGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp that pairs with the flag above in the same row.
                var techDatenTypeGeloeschtDatum = techDatenTypeType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                techDatenTypeGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenTypeGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional 4-character user code, like the other user columns except ErstelltUser.
                var techDatenTypeGeloeschtUser = techDatenTypeType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                techDatenTypeGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenTypeGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional text limited to 50 characters.
                var techDatenTypeV5DbName = techDatenTypeType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true);
                techDatenTypeV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenTypeV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int: null is stored as NULL rather than 0.
                var techDatenTypeV5ID = techDatenTypeType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                techDatenTypeV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenTypeV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the owner's mapping, so the complex type's columns are
                // placed in the same QCLUB.HaushaltPositionen table instead of a table of their
                // own.
                techDatenTypeType.AddAnnotation("Relational:FunctionName", null);
                techDatenTypeType.AddAnnotation("Relational:Schema", "QCLUB");
                techDatenTypeType.AddAnnotation("Relational:SqlQuery", null);
                techDatenTypeType.AddAnnotation("Relational:TableName", "HaushaltPositionen");
                techDatenTypeType.AddAnnotation("Relational:ViewName", null);
                techDatenTypeType.AddAnnotation("Relational:ViewSchema", null);

                // Create does not use this return value; it is the handle to the complex property
                // and, through ComplexType, to its columns.
                return techDatenType;
            }
        }
    }
}
