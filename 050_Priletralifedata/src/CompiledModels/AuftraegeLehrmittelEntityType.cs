/*
 * Describes the AuftraegeLehrmittel entity to EF Core's runtime model directly in code, with
 * properties, keys, indexes, relationships and table mapping spelled out rather than discovered at
 * startup. Create registers the eleven scalar properties, the TechDaten complex property through
 * the nested TechDatenComplexProperty.Create, the ID primary key and two indexes.
 * CreateForeignKey1 and CreateForeignKey2 then link the entity to Auftraege and Lehrmittel, and
 * CreateAnnotations attaches the table mapping. The foreign-key methods look properties and keys
 * up by name, so they only work once Create has run for this type and the principal types already
 * own an ID key.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marked as EF Core internal API, so it is meant to be called from the model-building code and
    /// not from application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeLehrmittelEntityType
    {
        /// <summary>
        /// Returns the entity type it adds to the model so that the relationship and annotation
        /// methods can later be called on that same instance; pass baseEntityType only when the
        /// entity derives from another mapped type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's member collections and match what this method and
            // the foreign-key methods add: eleven properties, the single TechDaten complex
            // property, two navigations on this type (Auftrag and Lehrmittel), two foreign keys,
            // two indexes and one key; adding or removing a member means keeping these in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeLehrmittel",
                typeof(AuftraegeLehrmittel),
                baseEntityType,
                propertyCount: 11,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // EF reads and writes ID through the auto-property's backing field. OnAdd with
            // sentinel 0 means a new entity whose ID is still 0 is treated as having no key yet,
            // so the database supplies one on insert. Throw makes SaveChanges fail if the key is
            // changed after it has been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server produce the ID values; for example, three new rows
            // saved with ID 0 come back with the identity values the table assigned.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var anzahl = runtimeEntityType.AddProperty(
                "Anzahl",
                typeof(decimal?),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Anzahl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Anzahl>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Scale 0 means the column keeps no fractional digits, so a quantity such as 2.5
            // cannot be stored as written.
            anzahl.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            // None on every non-key property means SQL Server produces no values for them;
            // whatever the entity holds is written as is.
            anzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Art is a non-nullable int, so a row always carries a value, with 0 as the CLR
            // default.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Art", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Art>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuftragID is a non-nullable int and becomes the required foreign key to Auftraege in
            // CreateForeignKey1; the index on it is added further down.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<AuftragID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with no maxLength, so no length limit is recorded in the model for
            // this column; Eigenschaften and Notiz below are the same.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 255 caps Bezeichnung at 255 characters in the model; Hersteller below
            // carries the same limit.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Bezeichnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Einzelpreis shares Anzahl's decimal(18,0) column type, so a price with cents also
            // loses its fractional part when stored in this column.
            var einzelpreis = runtimeEntityType.AddProperty(
                "Einzelpreis",
                typeof(decimal?),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Einzelpreis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Einzelpreis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            einzelpreis.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            einzelpreis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var hersteller = runtimeEntityType.AddProperty(
                "Hersteller",
                typeof(string),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Hersteller", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Hersteller>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            hersteller.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // int? makes LehrmittelID the optional link to Lehrmittel: null means the row points
            // at no Lehrmittel, which CreateForeignKey2 relies on for its ClientSetNull delete
            // behaviour.
            var lehrmittelID = runtimeEntityType.AddProperty(
                "LehrmittelID",
                typeof(int?),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("LehrmittelID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<LehrmittelID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lehrmittelID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var notiz = runtimeEntityType.AddProperty(
                "Notiz",
                typeof(string),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Notiz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Notiz>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            notiz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten as a complex property whose columns live in this entity's own table
            // rather than in a separate table; it has no key of its own.
            AuftraegeLehrmittelEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // A single-column key on ID; SetPrimaryKey then makes it the key that the principal
            // side of both relationships and change tracking use.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on AuftragID, since many AuftraegeLehrmittel rows can belong to one
            // Auftraege row.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID },
                unique: false);

            // Non-unique index on LehrmittelID; null values are allowed because the property is
            // nullable.
            var index0 = runtimeEntityType.AddIndex(
                new[] { lehrmittelID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the ID key of principalEntityType and adds navigations on both ends.
        /// Both arguments must already hold the named properties and key, since FindProperty and
        /// FindKey are used to get them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required and cascading: every row must reference an Auftraege row, and deleting that
            // Auftraege row also deletes its AuftraegeLehrmittel rows. unique: false lets one
            // Auftraege row own many of them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent side, so an AuftraegeLehrmittel instance
            // reaches its Auftraege through Auftrag.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Auftrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal: Auftraege exposes its rows as a
            // List<AuftraegeLehrmittel> named Lehrmittel. Despite the shared name, it holds
            // AuftraegeLehrmittel rows and is distinct from the Lehrmittel reference navigation
            // that CreateForeignKey2 puts on this entity.
            var lehrmittel = principalEntityType.AddNavigation("Lehrmittel",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeLehrmittel>),
                propertyInfo: typeof(Auftraege).GetProperty("Lehrmittel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Lehrmittel>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key so it can be kept with the rest of the model's
            // relationships.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the optional LehrmittelID to the ID key of principalEntityType and adds
        /// navigations on both ends; the same lookup requirements as CreateForeignKey1 apply.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Neither required nor unique here, so the link is optional and many rows may point at
            // one Lehrmittel. With ClientSetNull, deleting a Lehrmittel makes EF set LehrmittelID
            // to null on dependents it is tracking, while the database itself is not told to
            // cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrmittelID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation from this entity to its Lehrmittel, null whenever LehrmittelID
            // is null.
            var lehrmittel = declaringEntityType.AddNavigation("Lehrmittel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Lehrmittel),
                propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("Lehrmittel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeLehrmittel).GetField("<Lehrmittel>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal, letting a Lehrmittel list every
            // AuftraegeLehrmittel row that references it.
            var auftraegeLehrmittel = principalEntityType.AddNavigation("AuftraegeLehrmittel",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeLehrmittel>),
                propertyInfo: typeof(Lehrmittel).GetProperty("AuftraegeLehrmittel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Lehrmittel).GetField("<AuftraegeLehrmittel>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type returned by Create; without it EF
        /// would have no table or schema to map this type to.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view and view schema entries state that the entity
            // maps to neither a function, a raw query nor a view, so only the table below is used.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the QBASE schema; queries and updates address
            // QBASE.AuftraegeLehrmittel.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeLehrmittel");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false stops SQL Server updates from reading generated values such as ID back with a
            // plain OUTPUT clause, so EF Core uses a different statement form to retrieve them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Keeps the TechDaten complex property's setup apart from Create, which calls it once per
        /// model build.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the TechDaten complex property and its complex type's twelve properties to
            /// declaringType and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable: false means every AuftraegeLehrmittel must carry a TechDatenType
                // instance. propertyCount 12 matches the twelve AddProperty calls that follow, so
                // it must change with them.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeLehrmittel.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AuftraegeLehrmittel).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AuftraegeLehrmittel).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    indexerPropertyInfo: null,
                    nullable: false,
                    propertyCount: 12);

                // Properties are added to the complex type, not to the entity, so they are
                // addressed through TechDaten and not as direct entity members.
                var runtimeComplexType = complexProperty.ComplexType;
                // Unlike the entity's properties, these go through named fields such as
                // _archiviert, so EF reads and writes those fields directly.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each complex-type column gets the TechDaten prefix, so Archiviert lands in
                // column TechDatenArchiviert of the entity's table; the prefix keeps these names
                // apart from the entity's own columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 caps this user value at four characters, so a five-character value
                // exceeds the model's limit; the other user properties use the same limit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is non-nullable, and its sentinel is default(DateTime), the value
                // a field holds when never assigned.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // With no nullable argument, ErstelltUser counts as required, unlike the other
                // three user properties, which are marked nullable.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, mirroring Archiviert
                // above.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 50 allows longer text here than the four-character user properties.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is nullable, so rows without a value store null in TechDatenV5ID.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the entity's table mapping (schema QBASE, table
                // AuftraegeLehrmittel, no function, query or view), so its columns resolve to the
                // same table as the entity.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AuftraegeLehrmittel");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Create does not use the returned complex property; the entity type already holds
                // it after AddComplexProperty.
                return complexProperty;
            }
        }
    }
}
