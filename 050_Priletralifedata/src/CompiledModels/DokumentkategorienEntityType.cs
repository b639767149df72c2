/*
 * Builds the Entity Framework Core runtime metadata for the Dokumentkategorien entity. This covers
 * its seven scalar properties, the TechDaten complex property with twelve columns, a primary key
 * on ID, an index on MandantenId, a foreign key to Mandanten, and the mapping to table
 * LIB.Dokumentkategorien. Create must run before CreateForeignKey1, because CreateForeignKey1
 * looks up the MandantenId property and the principal's ID key by name on types that must already
 * exist in the same RuntimeModel. CreateAnnotations adds the table and schema mapping as a
 * separate step. Each property and navigation is bound by reflection to a property and field
 * looked up by string, so these names must stay in step with the entity and value-type classes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Tagged with EF Core's EntityFrameworkInternal attribute, which the library uses to mark
    /// types outside its supported public API surface.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class DokumentkategorienEntityType
    {
        /// <summary>
        /// Adds the entity type to model and fills in its scalar properties, the TechDaten complex
        /// property, the key and the MandantenId index. It returns the same RuntimeEntityType so
        /// the caller can later pass it to CreateForeignKey1 and CreateAnnotations. baseEntityType
        /// defaults to null, which means the entity has no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts describe what is added afterwards: seven scalar properties below, one
            // complex property (TechDaten), one key on ID and one unnamed index on MandantenId.
            // The single foreign key is added later by CreateForeignKey1. When a member is added
            // or removed, update the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Dokumentkategorien",
                typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is the store-generated key. With ValueGenerated.OnAdd and sentinel 0, an entity
            // whose ID is still 0 counts as having no value yet, so the database supplies one on
            // insert. afterSaveBehavior Throw makes SaveChanges fail if ID is changed on an entity
            // that was already saved. PreferField makes EF read and write the auto-property's
            // backing field directly instead of going through the setter.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps value generation for ID to a SQL Server IDENTITY column; every other scalar
            // property below carries None, so the provider generates none of them.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is an optional string with no maxLength, so the model puts no length
            // limit on it, and a null value is stored as NULL.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung passes no nullable argument, so it is required, and maxLength 255 caps
            // its length in the model.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KategorieArt is a required int; sentinel 0 is its CLR default, the value EF compares
            // against to decide whether the property was set.
            var kategorieArt = runtimeEntityType.AddProperty(
                "KategorieArt",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("KategorieArt", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<KategorieArt>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kategorieArt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantenId is a nullable int? and is the foreign-key column to Mandanten, so null
            // means the category points at no Mandanten row. It is also the only column in the
            // index added further down.
            var mandantenId = runtimeEntityType.AddProperty(
                "MandantenId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("MandantenId", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<MandantenId>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            mandantenId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Reihenfolge, like KategorieArt, is a required int whose sentinel is 0.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("Reihenfolge", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<Reihenfolge>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RibbonAnzeige is a required bool whose sentinel is false, its CLR default.
            var ribbonAnzeige = runtimeEntityType.AddProperty(
                "RibbonAnzeige",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("RibbonAnzeige", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<RibbonAnzeige>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            ribbonAnzeige.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex property is added after the scalar properties and before the key. Its
            // twelve members are stored as columns of this same table, as the table annotations in
            // TechDatenComplexProperty.Create show.
            DokumentkategorienEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key spans only ID. The iD variable from above is reused, so the key refers to
            // the very property object already registered.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers a key; SetPrimaryKey makes it the key EF uses for identity
            // tracking and the principal key that foreign keys from other entities can target.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds a non-unique index on the foreign-key column MandantenId, so queries for all
            // categories of one Mandanten row can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantenId });

            // Returning the entity type lets the caller wire up foreign keys and annotations once
            // all entity types exist.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Dokumentkategorien (declaringEntityType, the dependent) to Mandanten
        /// (principalEntityType) and adds a navigation on each side. Both types must already have
        /// been built by their Create methods, because the property and key are found by name.
        /// FindProperty and FindKey return null when nothing matches, and the ! operator only
        /// silences the nullable warning without adding any check.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column MandantenId points at the principal's key on ID. ClientSetNull
            // means that when a tracked Mandanten is deleted, EF sets MandantenId to null on the
            // tracked categories in memory. The database is not configured to cascade or set null
            // on its own.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Mandant is the reference navigation on the dependent side (onDependent true), giving
            // each category its Mandanten entity through the MandantenId foreign key.
            var mandant = declaringEntityType.AddNavigation("Mandant", runtimeForeignKey, onDependent: true, typeof(global::Priletra.life.data.EntityClasses.Mandanten), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("Mandant", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), propertyAccessMode: PropertyAccessMode.PreferField);

            // The inverse collection Dokumentkategorien is added to Mandanten, not to this type,
            // and is typed as List<Dokumentkategorien>. It holds the categories whose MandantenId
            // equals that Mandanten's ID.
            var dokumentkategorien = principalEntityType.AddNavigation("Dokumentkategorien", runtimeForeignKey, onDependent: false, typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Dokumentkategorien>), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Dokumentkategorien", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Dokumentkategorien>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity. It maps to table Dokumentkategorien in
        /// schema LIB, and the null entries for function, SQL query, view and view schema record
        /// that it maps to none of those.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "LIB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Dokumentkategorien");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not use an OUTPUT clause
            // to read back store-generated values such as ID when saving this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup for the TechDaten complex property, whose TechDatenType members are
        /// stored as columns of the owning Dokumentkategorien row rather than as a separate entity.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and defines the twelve TechDatenType properties.
            /// Each property maps to a column named TechDaten plus the property name, so for
            /// example Archiviert becomes TechDatenArchiviert. Unlike the entity's own properties,
            /// these bind to named private fields such as _archiviert instead of auto-property
            /// backing fields.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type's name joins the owning entity, the property and, after '#',
                // the CLR type, which ties this type to this owner and property. propertyCount 12
                // matches the properties added below.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Dokumentkategorien.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetProperty("TechDaten", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumentkategorien).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // All further properties and annotations go on this complex type, not on the
                // complex property or on the entity type.
                var complexTypeComplexType = complexProperty.ComplexType;

                // Archiviert is a required bool whose sentinel is false.
                var archiviert = complexTypeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // The explicit column name prefixes the property name with TechDaten, keeping it
                // distinct from the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime?, so NULL is allowed in its column.
                var archiviertDatum = complexTypeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser, GeaendertUser and GeloeschtUser are nullable strings limited to
                // 4 characters; ErstelltUser has the same limit but is required.
                var archiviertUser = complexTypeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime whose sentinel is 1 January 0001 at
                // midnight with kind Unspecified, which equals DateTime's default value, so an
                // unassigned field matches the sentinel.
                var erstelltDatum = complexTypeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser passes no nullable argument, which makes it the only required
                // string in this complex type, with a 4-character cap.
                var erstelltUser = complexTypeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and the GeaendertUser property below are both nullable.
                var geaendertDatum = complexTypeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexTypeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false, paired with the nullable
                // GeloeschtDatum and GeloeschtUser below.
                var geloescht = complexTypeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexTypeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexTypeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string capped at 50 characters.
                var v5DbName = complexTypeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int? and, unlike the entity's ID, has no value generation.
                var v5ID = complexTypeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's table and schema, LIB.Dokumentkategorien,
                // because its columns live in that same table. Changing the table name in
                // CreateAnnotations means changing it here too.
                complexTypeComplexType.AddAnnotation("Relational:FunctionName", null);
                complexTypeComplexType.AddAnnotation("Relational:Schema", "LIB");
                complexTypeComplexType.AddAnnotation("Relational:SqlQuery", null);
                complexTypeComplexType.AddAnnotation("Relational:TableName", "Dokumentkategorien");
                complexTypeComplexType.AddAnnotation("Relational:ViewName", null);
                complexTypeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The outer Create discards this return value; it is still returned so a caller
                // can reach the complex property directly.
                return complexProperty;
            }
        }
    }
}
