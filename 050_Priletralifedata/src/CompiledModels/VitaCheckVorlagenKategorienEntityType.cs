/*
 * Describes the VitaCheckVorlagenKategorien entity to the EF Core runtime model: its three scalar
 * columns, the TechDaten complex type flattened into the same table, its primary key, an index and
 * a required cascading link to VitaCheckVorlagen. Create must run first, because it adds the
 * properties and key that the other methods look up. CreateForeignKey1 then needs the
 * VitaCheckVorlagen entity type already built with its ID key, since it wires navigations on both
 * sides. CreateAnnotations maps the entity to its SQL Server table, and the complex type carries
 * the same table settings so its columns land in that table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The EF Core attribute marks this class as framework-internal surface that application code
    /// is not meant to call directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class VitaCheckVorlagenKategorienEntityType
    {
        /// <summary>
        /// Builds the entity type and returns it unfinished: relationships and table annotations
        /// are added later by CreateForeignKey1 and CreateAnnotations. The order inside matters,
        /// since the key and index take the property objects created here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what this class adds: three scalar properties (ID, Bezeichnung,
            // VorlageID), one complex property, one key, one unnamed index and one foreign key.
            // When members are added or removed below, these numbers should be kept in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VitaCheckVorlagenKategorien",
                typeof(VitaCheckVorlagenKategorien),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled by the database on insert; sentinel 0 means a new entity whose ID is
            // still 0 is treated as having no value, so the insert leaves the column to SQL
            // Server. Throw after save means changing the ID of an already saved row makes
            // SaveChanges fail.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server assign ID from an identity column; for example,
            // after an insert EF Core reads back the new number and writes it into the entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bezeichnung has no nullable flag, so it is required, and maxLength 100 bounds the
            // column; a 101-character value does not fit.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            // None keeps SQL Server from generating values for this column; EF Core sends whatever
            // the entity holds.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VorlageID is the foreign key column to VitaCheckVorlagen.ID; it is a plain int, so
            // every category row must point at a template.
            var vorlageID = runtimeEntityType.AddProperty(
                "VorlageID",
                typeof(int),
                propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("VorlageID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<VorlageID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vorlageID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property's columns are added to this same entity type, so they share its
            // table rather than getting one of their own.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is the single ID column; CreateForeignKey1 on other entity types
            // finds keys the same way, by their property list.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on VorlageID speeds lookups of all categories of one template, which the
            // Kategorien navigation and cascade deletes both rely on.
            var iX_VitaCheckVorlagenKategorien_VorlageID = runtimeEntityType.AddIndex(
                new[] { vorlageID });

            // Returned before relationships exist; callers hold this object to pass it into
            // CreateForeignKey1 later.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity (dependent) to VitaCheckVorlagen (principal) and adds the navigation
        /// on each side. Both entity types must already exist, and the principal must already have
        /// a key on ID, or FindKey finds nothing.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade plus required means deleting a VitaCheckVorlagen row also deletes its
            // categories, and a category cannot be saved without a template.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorlageID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Vorlage lives on the dependent and points to one template; EF Core reads and writes
            // it through the auto-property's backing field.
            var vorlage = declaringEntityType.AddNavigation("Vorlage",
                runtimeForeignKey,
                onDependent: true,
                typeof(VitaCheckVorlagen),
                propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("Vorlage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<Vorlage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Kategorien is the collection side on VitaCheckVorlagen, typed as List, so loading a
            // template can fill all its categories into this list.
            var kategorien = principalEntityType.AddNavigation("Kategorien",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VitaCheckVorlagenKategorien>),
                propertyInfo: typeof(VitaCheckVorlagen).GetProperty("Kategorien", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagen).GetField("<Kategorien>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The same foreign key object backs both navigations, so fixing up one side keeps the
            // other consistent.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity; it works on the type returned by Create and
        /// only adds annotations, so it can run after the relationships.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view names state that the entity maps to a table only,
            // named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table sits in the ZALLELIO schema, not the default one.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VitaCheckVorlagenKategorien");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves are done without an OUTPUT clause, so generated values
            // such as ID are read back by a separate statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping of the TechDaten complex type shared by rows of this entity.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property and its twelve members, each mapped to a
            /// TechDaten-prefixed column of the entity's table.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Unlike the entity's properties, TechDatenType's members use explicitly named
                // fields such as _archiviert instead of auto-property backing fields.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.VitaCheckVorlagenKategorien.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // All properties below go on the complex type, not on the entity, so they are
                // found through TechDaten rather than the entity type.
                var runtimeType = runtimeComplexProperty.ComplexType;

                // Archiviert is a non-nullable flag; sentinel false treats false as the unset
                // value. Its column name TechDatenArchiviert keeps it distinct from other tables'
                // columns.
                var archiviert = runtimeType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archive date is nullable, so a row that was never archived stores NULL here.
                var archiviertDatum = runtimeType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 bounds the user column; a 5-character user value does not fit. The
                // same limit holds for ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = runtimeType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required; its sentinel is DateTime's default value, 0001-01-01
                // with no kind, which counts as unset.
                var erstelltDatum = runtimeType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, ErstelltUser has no nullable flag, so every row
                // must carry a creating user.
                var erstelltUser = runtimeType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum stays NULL until a row has been changed, like the other optional
                // dates.
                var geaendertDatum = runtimeType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a flag stored in the row, with GeloeschtDatum and GeloeschtUser
                // beside it.
                var geloescht = runtimeType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be NULL.
                var v5DbName = runtimeType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, so rows without a value store NULL rather than 0.
                var v5ID = runtimeType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These table annotations repeat the entity's own settings, because the complex
                // type's columns live in ZALLELIO.VitaCheckVorlagenKategorien. If one side changes,
                // the other must change with it.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "VitaCheckVorlagenKategorien");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property lets the caller reach TechDaten's members; Create
                // itself ignores the return value.
                return runtimeComplexProperty;
            }
        }
    }
}
