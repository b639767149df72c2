/*
 * Builds the Entity Framework Core runtime metadata for the DokumentPfade entity, stored in table
 * LIB.DokumentPfade on SQL Server. Create registers six scalar properties, the TechDaten complex
 * property, the primary key on ID and an index on DokumentkategorienId. CreateForeignKey1 then
 * links DokumentkategorienId to the ID key of Dokumentkategorien and adds a navigation on each
 * side, and CreateAnnotations attaches the table mapping. The foreign-key step looks up properties
 * and keys by name, so Create must already have run for this type and the principal type must
 * already carry its key on ID. Every member is bound to a property and a field found by
 * reflection, which EF uses to read and write entity values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders and keeps no state; everything they create lives in the
    /// RuntimeModel or entity type passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class DokumentPfadeEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills it in a fixed order: scalar properties, then
        /// the complex property, then the key and the index. The key and the index take the
        /// property objects returned by the earlier AddProperty calls, so they cannot be built
        /// first. The counts passed to AddEntityType set up room for the members added later: six
        /// AddProperty calls, one complex property, one key and one index follow here, while the
        /// foreign key is added later by CreateForeignKey1. The type is returned so the caller can
        /// attach relationships and annotations to it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.DokumentPfade",
                typeof(Priletra.life.data.EntityClasses.DokumentPfade),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // SQL Server fills ID on insert. With sentinel 0, an entity whose ID is still 0 counts
            // as having no key yet, so EF leaves the column out of the INSERT and reads the
            // generated value back. PropertySaveBehavior.Throw makes SaveChanges fail if ID is
            // changed on an entity that has already been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column. Every other scalar property below carries
            // None, so the database generates a value for none of them.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required text of at most 255 characters. No nullable: true is passed, so null is not
            // allowed.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column to Dokumentkategorien, which CreateForeignKey1 finds by this
            // exact name. It is a non-nullable int with sentinel 0, so 0 counts as unset and every
            // stored path must point at a category.
            var dokumentkategorienId = runtimeEntityType.AddProperty(
                "DokumentkategorienId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("DokumentkategorienId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<DokumentkategorienId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            dokumentkategorienId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // L and R are plain required ints. Sentinel 0 only marks 0 as the default value;
            // nothing is generated for either of them.
            var l = runtimeEntityType.AddProperty(
                "L",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("L", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<L>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            l.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LinkArt is the only nullable scalar property on this type, so a null long? is stored
            // as database NULL.
            var linkArt = runtimeEntityType.AddProperty(
                "LinkArt",
                typeof(long?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("LinkArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<LinkArt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            linkArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var r = runtimeEntityType.AddProperty(
                "R",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("R", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<R>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            r.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property before the key is built. Its columns belong to
            // this same row, so it has no key of its own.
            DokumentPfadeEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column primary key on ID. SetPrimaryKey makes it the key EF uses for identity
            // tracking, so two tracked DokumentPfade instances with the same ID conflict.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on DokumentkategorienId, matching unnamedIndexCount 1. It covers
            // lookups of paths by category and the column that the foreign key uses.
            var index = runtimeEntityType.AddIndex(
                new[] { dokumentkategorienId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Ties DokumentPfade.DokumentkategorienId to the ID key of Dokumentkategorien. Both
        /// lookups go by name, so Create must already have added DokumentkategorienId and the
        /// principal type must already have its key on ID. required: true matches the non-nullable
        /// int column. The returned foreign key is the same object that both navigations below
        /// hold.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a category does not delete its paths. For tracked paths
            // EF tries to clear DokumentkategorienId instead, which this required int column
            // cannot hold, so such a delete fails unless the paths are reassigned or removed
            // first.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentkategorienId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation on the dependent side: DokumentPfade.Dokumentkategorien holds
            // the category of a path. Its reflection lookups include NonPublic, so a non-public
            // property or backing field is still found.
            var dokumentkategorien = declaringEntityType.AddNavigation("Dokumentkategorien",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Dokumentkategorien),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("Dokumentkategorien", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<Dokumentkategorien>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side, Dokumentkategorien.DokumentPfade, typed
            // as List<DokumentPfade>. EF puts paths that are loaded or fixed up for a category
            // into this list.
            var dokumentPfade = principalEntityType.AddNavigation("DokumentPfade",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.DokumentPfade>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("DokumentPfade", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<DokumentPfade>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table DokumentPfade in schema LIB. The null function, SQL query and
        /// view entries mean that no function, raw query or view takes the table's place.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "LIB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DokumentPfade");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes EF write to this table without an SQL OUTPUT clause and read the
            // generated ID back by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes TechDaten, a TechDatenType value stored inline in DokumentPfade rows rather
        /// than in a table of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given entity type and fills its complex type with twelve
            /// properties, matching propertyCount 12. Each property is bound to a named private
            /// field such as _archiviert, so EF reads and writes that field directly instead of
            /// going through the property. Each column name is the property name prefixed with
            /// TechDaten; for example, Archiviert becomes TechDatenArchiviert.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // The complex type is named owner.property#type, which keeps this use of
                // TechDatenType apart from other entities that also embed it.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.DokumentPfade.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.DokumentPfade).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var complexType = techDaten.ComplexType;
                // Archiviert and Geloescht are non-nullable bools with sentinel false, so every
                // row stores either true or false for each.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The four user columns (ArchiviertUser, ErstelltUser, GeaendertUser,
                // GeloeschtUser) hold at most 4 characters each, and every one of them except
                // ErstelltUser allows null.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel, midnight
                // on 1 January of year 1, is the value a DateTime has when it has never been set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ErstelltUser has no nullable flag, so like ErstelltDatum it must be present on
                // every row, while the Geaendert, Geloescht and Archiviert values may stay null.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // V5DbName (up to 50 characters) and V5ID are both optional, and the database
                // generates neither of them.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats schema LIB and table DokumentPfade, so its twelve
                // columns resolve to the same table that CreateAnnotations sets for the entity's
                // own columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "LIB");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "DokumentPfade");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; Create above calls this method and does not use
                // the returned value.
                return techDaten;
            }
        }
    }
}
