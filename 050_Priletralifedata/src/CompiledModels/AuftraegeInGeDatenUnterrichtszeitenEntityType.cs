/*
 * Builds the Entity Framework Core runtime metadata for the AuftraegeInGeDatenUnterrichtszeiten
 * entity, which is mapped to table AuftraegeInGeDatenUnterrichtszeiten in schema QBASE. Create
 * registers five scalar properties, two ZeitraumType complex properties through the nested
 * classes, the ID primary key and an index on InGeDatenAuftragID. CreateForeignKey1 links that
 * column to the AuftragID key of AuftraegeInGeDaten and adds navigations on both sides. It finds
 * properties by name, so it relies on Create having run on this type and on the principal type
 * already having an AuftragID key. CreateAnnotations attaches the table mapping, and all three
 * methods write only into the model objects passed in.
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
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods and keeps no state of its own; everything it produces is
    /// stored in the RuntimeModel or entity types handed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeInGeDatenUnterrichtszeitenEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType describe what this class adds: five scalar properties
        /// and two complex properties here, one key and one unnamed index here, and the single
        /// foreign key and dependent-side navigation in CreateForeignKey1. A null baseEntityType
        /// registers the entity without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeInGeDatenUnterrichtszeiten",
                typeof(AuftraegeInGeDatenUnterrichtszeiten),
                baseEntityType,
                propertyCount: 5,
                complexPropertyCount: 2,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Sentinel 0 with OnAdd generation means a new entity whose ID is still 0 counts as
            // unset, so the database assigns the value on insert. The Throw after-save behaviour
            // makes saving a changed ID on an existing row raise an exception.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server identity column, which is where the generated value comes
            // from.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Field access makes Entity Framework Core read and write the auto-property's backing
            // field directly, so any logic in the property's accessors is skipped when rows are
            // loaded or saved.
            var Form = runtimeEntityType.AddProperty(
                "Form",
                typeof(int),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("Form", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<Form>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                sentinel: 0);
            // With strategy None the application must supply the value; 0 is also the sentinel for
            // this non-generated column.
            Form.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int, which fits the required relationship configured in
            // CreateForeignKey1: every row must name an existing parent.
            var InGeDatenAuftragID = runtimeEntityType.AddProperty(
                "InGeDatenAuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("InGeDatenAuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<InGeDatenAuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                sentinel: 0);
            InGeDatenAuftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared as int? and nullable, so no sentinel is given; null is the unset value.
            var Stundenzahl = runtimeEntityType.AddProperty(
                "Stundenzahl",
                typeof(int?),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("Stundenzahl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<Stundenzahl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            Stundenzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Wochentag = runtimeEntityType.AddProperty(
                "Wochentag",
                typeof(int),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("Wochentag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<Wochentag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                sentinel: 0);
            Wochentag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both complex properties use ZeitraumType but get separate complex types, so their
            // Von and Bis columns do not collide.
            PausenzeitComplexProperty.Create(runtimeEntityType);

            UnterrichtszeitComplexProperty.Create(runtimeEntityType);

            // The key object is reused by SetPrimaryKey. ID is the only key column.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // A name of null leaves the index name to the provider's conventions. This is the one
            // unnamed index counted in Create, and it serves lookups of rows by their parent.
            var index = runtimeEntityType.AddIndex(
                new[] { InGeDatenAuftragID },
                name: null);

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this only after both entity types exist and Create has added InGeDatenAuftragID. If
        /// AuftragID is missing on the principal, FindKey has no key to return and the foreign key
        /// cannot be built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete removes all of a parent's rows in this table when the parent is
            // deleted. required: true forbids rows without a parent, and ownership: false keeps
            // this a normal relationship, not an owned type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InGeDatenAuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AuftragID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // The reference navigation sits on the dependent (onDependent: true). eagerLoaded
            // means queries for this entity bring back its parent without an explicit Include.
            var InGeDaten = declaringEntityType.AddNavigation("InGeDaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeInGeDaten),
                propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("InGeDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<InGeDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                eagerLoaded: true);

            // The inverse collection lives on the principal as
            // List<AuftraegeInGeDatenUnterrichtszeiten>. Because it is also eager-loaded, querying
            // AuftraegeInGeDaten loads all of its rows from this table as well.
            var Unterrichtszeiten = principalEntityType.AddNavigation("Unterrichtszeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeInGeDatenUnterrichtszeiten>),
                propertyInfo: typeof(AuftraegeInGeDaten).GetProperty("Unterrichtszeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeInGeDaten).GetField("<Unterrichtszeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null entries state that the entity is not mapped to a function, raw SQL query or
        /// view, only to the named table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeInGeDatenUnterrichtszeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the SQL Server OUTPUT clause when saving, so values such as the identity
            // ID are read back by other means after inserts and updates.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds Pausenzeit as a non-nullable ZeitraumType, so an entity must always hold an
        /// instance. Snapshot tracking finds changes by comparing stored copies of Von and Bis with
        /// the current values.
        /// </summary>
        public static class PausenzeitComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Pausenzeit",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.AuftraegeInGeDatenUnterrichtszeiten.Pausenzeit#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("Pausenzeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<Pausenzeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2,
                    complexPropertyCount: 0);

                // The complex type created for this property; Von and Bis added below belong only
                // to Pausenzeit.
                var runtimeType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's own properties, the backing field here is the plain field
                // bis, which Entity Framework Core writes directly instead of going through the
                // Bis setter.
                var Bis = runtimeType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: true);
                // The column name prefix keeps this column apart from UnterrichtszeitBis in the
                // same table; without it both complex properties would map to the same column
                // name.
                Bis.AddAnnotation("Relational:ColumnName", "PausenzeitBis");
                Bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var Von = runtimeType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: true);
                // PausenzeitVon is the column for Von; a null DateTime? is stored as NULL.
                Von.AddAnnotation("Relational:ColumnName", "PausenzeitVon");
                Von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's table and schema, so the complex type's
                // columns are stored in the owning entity's table and not in a table of their own.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "AuftraegeInGeDatenUnterrichtszeiten");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Mirrors PausenzeitComplexProperty and differs only in the property name and the
        /// Unterrichtszeit column prefix. Any change to how ZeitraumType is mapped must be made in
        /// both classes.
        /// </summary>
        public static class UnterrichtszeitComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Unterrichtszeit",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.AuftraegeInGeDatenUnterrichtszeiten.Unterrichtszeit#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetProperty("Unterrichtszeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AuftraegeInGeDatenUnterrichtszeiten).GetField("<Unterrichtszeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2,
                    complexPropertyCount: 0);

                // A separate complex type instance, so the Von and Bis defined here do not share
                // metadata with those of Pausenzeit.
                var runtimeType = runtimeComplexProperty.ComplexType;

                var Bis = runtimeType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: true);
                // Writes to column UnterrichtszeitBis in the entity's table, next to
                // PausenzeitBis.
                Bis.AddAnnotation("Relational:ColumnName", "UnterrichtszeitBis");
                Bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var Von = runtimeType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.Field,
                    nullable: true);
                // Writes to column UnterrichtszeitVon; like Bis, it is nullable and not generated
                // by the database.
                Von.AddAnnotation("Relational:ColumnName", "UnterrichtszeitVon");
                Von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Places the complex type in the same QBASE table as the entity, matching
                // CreateAnnotations.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "AuftraegeInGeDatenUnterrichtszeiten");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value; the property is already attached to
                // declaringType by AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
