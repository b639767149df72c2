/*
 * Describes the ZuschlagNichtErhaltenGruende entity to Entity Framework Core as read-only runtime
 * metadata. The entity has an int identity key ID, a string Grund and a non-nullable complex
 * property TechDaten, whose twelve fields are flattened into TechDaten-prefixed columns of the
 * same QBASE table. Create registers the type on a RuntimeModel, adds the scalar properties, then
 * calls the nested TechDatenComplexProperty.Create, sets the primary key and returns the type.
 * CreateAnnotations takes that returned type and attaches its table mapping. Each member is bound
 * by reflection to a CLR property and backing field, so renaming or moving a property in the
 * entity classes must be mirrored here.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    // Marks the type as Entity Framework Core infrastructure, meant for the framework's own use
    // rather than for application code.
    [EntityFrameworkInternal]
    #pragma warning disable CS0612
    public class ZuschlagNichtErhaltenGruendeEntityType
    {
        /// <summary>
        /// Builds the entity type and its members on the given model and returns it so
        /// CreateAnnotations can be applied next; baseEntityType is passed through unchanged and
        /// may be null for a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the runtime type's storage up front. propertyCount 2 covers ID and
            // Grund, complexPropertyCount 1 covers TechDaten and keyCount 1 covers the primary
            // key, so adding or removing a member below means adjusting these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende",
                typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 2,
                complexPropertyCount: 1,
                navigationCount: 1,
                keyCount: 1);

            // The lookups use DeclaredOnly, so a property or backing field that moves to a base
            // class makes GetProperty or GetField return null. The field info lets EF read and
            // write the auto-property backing field directly when materializing rows.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetField("<ID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which fills the value on
            // insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable or maxLength argument is given, so Grund is registered as a required
            // string with no length limit in the model.
            var grund = runtimeEntityType.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetProperty("Grund", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetField("<Grund>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                beforeSaveBehavior: PropertySaveBehavior.Save);
            // None states explicitly that SQL Server generates no value for Grund; the application
            // always supplies it.
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Must run before SetPrimaryKey and the return, because the complex property is added
            // to the same runtimeEntityType whose complexPropertyCount was reserved above.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone, so two tracked instances with the same ID conflict in
            // one context.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the type returned by Create. These relational annotations decide which database
        /// object queries and SaveChanges target.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema mean the entity maps only to the
            // table named below, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table and schema together give QBASE.ZuschlagNichtErhaltenGruende;
            // TechDatenComplexProperty repeats both values so its columns resolve to the same
            // table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZuschlagNichtErhaltenGruende");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SaveChanges on SQL Server read back the generated ID without using an
            // OUTPUT clause on INSERT and UPDATE statements for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        #pragma warning disable CS0612
        /// <summary>
        /// Groups the metadata for TechDaten, a value held inside the entity. It has no key or
        /// table of its own; its fields are stored as extra columns of the owning row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property to declaringType and fills in its complex type, returning
            /// the property; the entity type must already exist on the model.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every entity row must carry a TechDaten value, and
                // collection false makes it a single value, not a list. propertyCount 12 reserves
                // room for exactly the twelve properties added below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.ZuschlagNichtErhaltenGruende).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: false,
                    collection: false,
                    propertyCount: 12);

                // All following AddProperty calls target the complex type, not the entity, so
                // their columns belong to TechDaten.
                var techDatenType = techDaten.ComplexType;

                // Unlike the entity's own properties, these bind to named private fields such as
                // _archiviert instead of compiler-generated backing fields, so renaming such a
                // field breaks the reflection lookup.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: false);
                // The ColumnName annotation prefixes each field with TechDaten, keeping names
                // unique in the shared table; for example, Archiviert is stored in column
                // TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The three nullable dates (ArchiviertDatum, GeaendertDatum, GeloeschtDatum) may
                // be null in the database, unlike the required ErstelltDatum.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 caps this string at four characters; the same limit applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime, so every row needs a value; the
                // sentinel is default(DateTime), 0001-01-01 with unspecified kind, marking the CLR
                // default.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable argument is given, so ErstelltUser is required, unlike the other
                // three user strings, which are declared nullable.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, like Archiviert; both are
                // plain stored values with no generation strategy.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null, a wider limit than the four
                // characters of the user fields.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, so rows may leave it empty; it is a plain column, not a
                // key or foreign key in this model.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These mirror the entity's table annotations so the complex type's columns
                // resolve to QBASE.ZuschlagNichtErhaltenGruende; changing the entity's table or
                // schema requires changing both places.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "ZuschlagNichtErhaltenGruende");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the property, not the complex type; callers reach the type through its
                // ComplexType member.
                return techDaten;
            }
        }
    }
}
