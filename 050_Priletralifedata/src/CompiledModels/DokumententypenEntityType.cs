/*
 * Builds the Entity Framework Core runtime metadata for the Dokumententypen entity and maps it to
 * the table LIB.Dokumententypen on SQL Server. Create registers the five scalar properties, the
 * TechDaten complex property, the primary key on Id and an index on MandantenId. CreateForeignKey1
 * looks up MandantenId and the principal's key by name, so it can only run after Create has run
 * for both this type and the Mandanten type. It then links the two types with a required cascading
 * foreign key and a navigation on each side. CreateAnnotations and the nested
 * TechDatenComplexProperty.Create attach the relational table mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as meant for Entity Framework Core infrastructure and not for
    /// application code. All members are static and keep no state, so each call only changes the
    /// RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class DokumententypenEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations. baseEntityType is forwarded unchanged to AddEntityType; passing null
        /// makes Dokumententypen a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the entity type's member collections ahead of time.
            // propertyCount 5 covers the five AddProperty calls below, and complexPropertyCount 1
            // covers TechDaten.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Dokumententypen",
                typeof(Priletra.life.data.EntityClasses.Dokumententypen),
                baseEntityType,
                propertyCount: 5,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With PreferField, EF reads and writes the compiler-made backing field of the
            // auto-property and skips its accessors. Sentinel 0 with OnAdd means an Id of 0 counts
            // as not yet set, so EF leaves the value to the database; a nonzero Id counts as
            // already set. AfterSaveBehavior.Throw makes any change to Id after it has been saved
            // raise an error.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server produce Id on insert. This is how the OnAdd value
            // above is actually supplied.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);


            // No nullable argument is passed, so the default of false applies and Bezeichnung is
            // required. The model records 255 as its maximum length.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 255,
                sentinel: null);
            // Each non-key property is marked None so SQL Server does not try to generate values
            // for it.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


            // Dateierweiterungen is also required, with a recorded maximum length of 100.
            var dateierweiterungen = runtimeEntityType.AddProperty(
                "Dateierweiterungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("Dateierweiterungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<Dateierweiterungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 100,
                sentinel: null);
            dateierweiterungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


            // Icon is int?, and nullable: true lets rows store no value. No sentinel is set here.
            var icon = runtimeEntityType.AddProperty(
                "Icon",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("Icon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<Icon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            icon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


            // MandantenId is the foreign-key column used by CreateForeignKey1. It is required, and
            // its sentinel 0 marks an int that was never assigned.
            var mandantenId = runtimeEntityType.AddProperty(
                "MandantenId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("MandantenId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<MandantenId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            mandantenId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The TechDaten complex property is added before the key and index, and it lives
            // inside the same entity type and table.
            DokumententypenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key holds only Id. It must exist before another type can build a foreign
            // key that points at Dokumententypen.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on MandantenId, which backs lookups through the foreign key to
            // Mandanten. The variable is not used after this line.
            var index = runtimeEntityType.AddIndex(new[] { mandantenId });
            // At this point the type has properties, key and index but no relationships yet;
            // CreateForeignKey1 adds them.
            return runtimeEntityType;
        }

        /// <summary>
        /// principalEntityType must be the Mandanten entity type, already created, with a key on a
        /// property named "ID". FindProperty and FindKey look members up by name, so a renamed
        /// property on either side would break this lookup.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required means every Dokumententypen row must reference a Mandanten row. With
            // Cascade, deleting a Mandanten row also deletes its Dokumententypen rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenId") }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }), principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Mandant is the reference navigation on the dependent side (onDependent: true).
            // eagerLoaded false means queries do not include it automatically. lazyLoadingEnabled
            // true allows it to be loaded on first access when lazy loading is switched on for the
            // context.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    eagerLoaded: false,
                    lazyLoadingEnabled: true);

            // The inverse collection, typed as List<Dokumententypen>, sits on the Mandanten class
            // and is reached through its backing field. It shares the same foreign key object, so
            // changes on either side describe one relationship.
            var dokumententypenWhereMandant = principalEntityType.AddNavigation("Dokumententypen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Dokumententypen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Dokumententypen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Dokumententypen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    eagerLoaded: false,
                    lazyLoadingEnabled: true);

            // The caller gets back the foreign key with both navigations already attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// These annotations map the entity to a table only. The null function, SQL query, view and
        /// view schema entries mean no function, raw query or view is used.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema LIB together with table name Dokumententypen gives the target
            // LIB.Dokumententypen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "LIB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves for this entity use this table name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Dokumententypen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider skip the OUTPUT clause when saving, so the
            // generated identity value of Id is read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Groups the creation of the TechDaten complex property. Its twelve columns are stored in
        /// the owning entity's table rather than in a table of their own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from Create with the entity type under construction. Returns the complex
            /// property after its complex type has been filled in.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every Dokumententypen instance must carry a non-null
                // TechDaten value. Snapshot tracking finds changes by comparing current values
                // with copies taken when the entity was loaded or attached. propertyCount 12 sizes
                // the complex type for the twelve AddProperty calls that follow.
                var typeTechDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Dokumententypen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumententypen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    discriminatorProperty: null,
                    discriminatorValue: null,
                    propertyCount: 12);
                // The properties are added to the complex type itself and not to the property that
                // holds it.
                var complexType = typeTechDaten.ComplexType;

                // These members use explicitly named backing fields such as _archiviert instead of
                // auto-property fields, and PreferField writes them directly. Sentinel false means
                // the bool default counts as unset.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // The column names join the prefix TechDaten to the member name, so the complex
                // type's columns do not collide with the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                // The Datum members are DateTime? and nullable, so an unarchived row can keep this
                // column empty.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                // The User members have a recorded maximum length of 4. ArchiviertUser may be
                // null.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime. Its sentinel is the default value,
                // year 1, January 1, midnight, with Unspecified kind, which counts as not set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other User members, ErstelltUser gets no nullable: true, so it is
                // required, with a maximum length of 4.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                // Geloescht follows the same pattern as Archiviert: a bool flag with sentinel
                // false, plus a nullable date and a nullable user column after it.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                // V5DbName is an optional string with a recorded maximum length of 50, stored as
                // TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);


                // V5ID is an optional int? column, stored as TechDatenV5ID.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping, schema LIB and table
                // Dokumententypen, so its columns are read from and written to the same row as the
                // entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "LIB");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Dokumententypen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create discards this return value, because the property is already attached to
                // the entity type.
                return typeTechDaten;
            }
        }
    }
}
