/*
 * Builds the Entity Framework Core runtime metadata for the Leistungsarten entity directly in
 * code, so the model does not have to be discovered by convention at startup. Create adds the
 * scalar columns, the TechDaten complex property, the primary key and two indexes to a
 * RuntimeModel. CreateForeignKey1 and CreateForeignKey2 then tie MandantID and SteuerartID to the
 * ID key of Mandanten and Steuerarten and add navigations on both ends. CreateAnnotations maps the
 * type to a SQL Server schema and table. The foreign key methods look properties and keys up by
 * name, so Create must already have run for this type and for both principal types.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the factory methods that describe Leistungsarten to EF Core. The attribute
    /// marks it as EF Core infrastructure, and it holds no state of its own: each method works only
    /// on the runtime types it is passed.
    /// </summary>
    [EntityFrameworkInternal]
    public class LeistungsartenEntityType
    {
        /// <summary>
        /// Registers Leistungsarten on the model and returns the new runtime type, which the caller
        /// then passes to the foreign key and annotation methods. baseEntityType is null unless the
        /// type takes part in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many members of each kind to expect, so that
            // its internal collections can be sized up front. Here propertyCount 8 equals the
            // eight scalar AddProperty calls below, and complexPropertyCount 1 equals TechDaten.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Leistungsarten",
                typeof(Leistungsarten),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 5,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Each property is bound both to its public CLR property and to the compiler's
            // auto-property backing field. With PreferField, EF reads and writes the field
            // directly, so setter logic is skipped when entities are materialized. An ID of 0 is
            // the sentinel for "not set": on insert the database supplies the value. Changing ID
            // after the entity has been saved throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Leistungsarten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Maps ID to a SQL Server IDENTITY column. For example, inserting an entity whose ID
            // is still 0 leaves the value to the database, which writes it back into the entity
            // after SaveChanges.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required text column of at most 200 characters. A null value fails the non-nullable
            // rule, and the length limit becomes part of the column type.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Leistungsarten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 200);
            // None means EF sets up no identity or sequence for this column, so the value written
            // is whatever the application assigns. The same annotation is repeated on every other
            // non-key column.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Konto, Kostenstelle and Kostenträger are optional int? columns. null is a valid
            // stored value, so they carry no sentinel, and none of them is a foreign key in this
            // type.
            var konto = runtimeEntityType.AddProperty(
                "Konto",
                typeof(int?),
                propertyInfo: typeof(Leistungsarten).GetProperty("Konto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Konto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            konto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kostenstelle = runtimeEntityType.AddProperty(
                "Kostenstelle",
                typeof(int?),
                propertyInfo: typeof(Leistungsarten).GetProperty("Kostenstelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Kostenstelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kostenstelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kostentraeger = runtimeEntityType.AddProperty(
                "Kostenträger",
                typeof(int?),
                propertyInfo: typeof(Leistungsarten).GetProperty("Kostenträger", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Kostenträger>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kostentraeger.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is required and is used later as the foreign key to Mandanten. The
            // sentinel 0 is only how EF recognises an unset int; because no value generation is
            // configured, a 0 left in place is written as it stands.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Leistungsarten).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string column of at most one character. An empty or null value passes this
            // metadata only to the extent that non-null allows it: null is rejected, while the
            // database decides about longer input.
            var sH = runtimeEntityType.AddProperty(
                "SH",
                typeof(string),
                propertyInfo: typeof(Leistungsarten).GetProperty("SH", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<SH>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 1);
            sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SteuerartID is required and becomes the foreign key to Steuerarten in
            // CreateForeignKey2. Like MandantID, it has a sentinel of 0 and no generated value.
            var steuerartID = runtimeEntityType.AddProperty(
                "SteuerartID",
                typeof(int),
                propertyInfo: typeof(Leistungsarten).GetProperty("SteuerartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<SteuerartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            steuerartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten value object, whose twelve columns are stored in the same row as
            // the entity. The nested class below builds it.
            var techDaten = TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists only of ID. Both foreign key methods rely on the principal
            // types having an equivalent single-column key on their own ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // These non-unique indexes on the two foreign key columns let many Leistungsarten rows
            // share one Mandant or one Steuerart. They also speed up joins and cascade deletes
            // from the principal side.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID },
                unique: false);

            var index0 = runtimeEntityType.AddIndex(
                new[] { steuerartID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Leistungsarten.MandantID to the ID key of Mandanten and adds the navigations on
        /// both ends. principalEntityType must already have an ID property and a key on it;
        /// otherwise FindKey returns nothing to attach the relationship to.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true means each Leistungsarten row must reference an existing Mandant.
            // Cascade means that deleting a Mandant also deletes its dependent Leistungsarten
            // rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, typed Mandanten. It is lazy-loadable, so
            // with a lazy-loading proxy or loader in place, reading it can trigger a query.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Leistungsarten).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            // Inverse collection on Mandanten, typed List<Leistungsarten>. EF keeps this list and
            // the Mandant reference in step when it fixes up tracked entities.
            var leistungsarten = principalEntityType.AddNavigation("Leistungsarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Leistungsarten>),
                propertyInfo: typeof(Mandanten).GetProperty("Leistungsarten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<Leistungsarten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but it ties SteuerartID to the ID key of Steuerarten.
        /// It also relies on Create having run for both types beforehand.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required and cascades, so deleting a Steuerart removes every
            // Leistungsarten row that references it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SteuerartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var steuerart = declaringEntityType.AddNavigation("Steuerart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Steuerarten),
                propertyInfo: typeof(Leistungsarten).GetProperty("Steuerart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<Steuerart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            // Steuerarten also gets a collection named Leistungsarten. This does not clash with
            // the one on Mandanten, because navigation names only need to be unique within their
            // declaring type.
            var leistungsarten = principalEntityType.AddNavigation("Leistungsarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Leistungsarten>),
                propertyInfo: typeof(Steuerarten).GetProperty("Leistungsarten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<Leistungsarten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity once its members exist. It is kept apart from
        /// Create so that it runs as a separate step when the model is assembled.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view names mean the type is mapped only to a table, so
            // queries and saves go straight to that table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table set here determine the SQL name the entity reads from and
            // writes to. Both names must match the database as deployed; nothing in this code
            // checks that against the entity name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Kostenarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SQL Server saves return database-set values, such as the identity ID,
            // without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes the TechDaten complex property: a single TechDatenType value whose members are
        /// stored as columns of the owning table rather than as a separate entity.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type by its owner and its path. This keeps
                // it apart from any other use of TechDatenType in the model. collection: false
                // means one value per row, and propertyCount 12 matches the AddProperty calls
                // below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Leistungsarten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Leistungsarten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Leistungsarten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    collection: false,
                    propertyCount: 12);

                // The properties are added to the complex type itself, not to the entity, so every
                // AddProperty below goes through runtimeType.
                var runtimeType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, these members are bound to explicitly named
                // private fields such as _archiviert. With PreferField, EF reads and writes these
                // fields rather than the property accessors.
                var archiviert = runtimeType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                // Each complex member gets an explicit column name prefixed with TechDaten. For
                // example, Archiviert is stored in TechDatenArchiviert, which keeps the flattened
                // columns apart from the entity's own columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertUser = runtimeType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is DateTime's default value,
                // so EF treats an unset value as 0001-01-01 with an unspecified kind.
                var erstelltDatum = runtimeType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required and limited to four characters. The other user columns
                // allow null but share the same four-character limit.
                var erstelltUser = runtimeType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloescht = runtimeType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName, a string of at most 50 characters, and V5ID, an int?, are both
                // optional. Null is a stored value for them, so no sentinel is set.
                var v5DbName = runtimeType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table, so its columns resolve to
                // the same table as the entity that contains it.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "Kostenarten");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property to Create. Create keeps it only as a local, because
                // the property is already attached to the entity type.
                return runtimeComplexProperty;
            }
        }
    }
}
