/*
 * Builds the Entity Framework Core runtime metadata that maps the Zielvereinbarungen entity to SQL
 * Server: its columns, key, index, relationship and table. Create registers nine scalar properties
 * and three complex properties. Two of the complex properties are ZeitraumType periods and one is
 * a TechDatenType block, and each is built by a nested static class. Create also adds the ID
 * primary key and an index on TeilnahmeverlaufID. CreateForeignKey1 finds TeilnahmeverlaufID by
 * name, so Create must already have run on the declaring type. Every property is bound by
 * reflection, so renaming a property or its field breaks that lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Has only static members, and the metadata objects its methods build belong to the
    /// RuntimeModel passed into Create. The attribute marks the class as part of EF Core's internal
    /// surface rather than application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZielvereinbarungenEntityType
    {
        /// <summary>
        /// Registers the entity type in model and returns it. Callers pass the returned object on
        /// to CreateForeignKey1 and CreateAnnotations. baseEntityType defaults to null, which
        /// registers Zielvereinbarungen as a root type with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The name string is the CLR type's full name, and the three complex type names below
            // repeat it as their prefix, so a rename has to touch all four strings. Snapshot
            // tracking means EF finds changes by comparing current values against a copy of the
            // original values taken when the entity is attached.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Zielvereinbarungen",
                typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                9,
                3,
                5,
                0,
                0,
                1,
                1,
                0,
                1,
                0);

            // ID is the identity key. ValueGenerated.OnAdd with sentinel 0 means an entity whose
            // ID is still 0 counts as new, so the insert leaves ID out and the database supplies
            // the value, which EF then writes back. An ID set to a non-zero value before saving is
            // sent as is. afterSaveBehavior Throw makes SaveChanges throw if ID is changed on an
            // entity that was already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn marks the column as a SQL Server IDENTITY column, which is the source
            // of the OnAdd value described above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Eigenschaften is an optional string with no maxLength, unlike the user columns in
            // TechDaten. The Save behaviours mean it is written on insert and again whenever it
            // changes on update.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            // Strategy None states that the provider generates nothing for this column. Every
            // property in this type except ID carries the same annotation.
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuVTyp is a nullable int, so a row may hold NULL here and the CLR property reads
            // back as null.
            var luVTyp = runtimeEntityType.AddProperty(
                "LuVTyp",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuVTyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuVTyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luVTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuvAnlass is an optional free-length string, handled on save the same way as
            // Eigenschaften.
            var luvAnlass = runtimeEntityType.AddProperty(
                "LuvAnlass",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuvAnlass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuvAnlass>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luvAnlass.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuvEinwilligungTn is a bool?, so the column has three states: true, false, or NULL
            // when no answer was stored.
            var luvEinwilligungTn = runtimeEntityType.AddProperty(
                "LuvEinwilligungTn",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuvEinwilligungTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuvEinwilligungTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luvEinwilligungTn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuvEntscheidungsvorschlag is another optional string with no length limit set here.
            var luvEntscheidungsvorschlag = runtimeEntityType.AddProperty(
                "LuvEntscheidungsvorschlag",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuvEntscheidungsvorschlag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuvEntscheidungsvorschlag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luvEntscheidungsvorschlag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuvSettings is stored as a plain nullable string, and EF applies no conversion to
            // its content.
            var luvSettings = runtimeEntityType.AddProperty(
                "LuvSettings",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuvSettings", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuvSettings>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luvSettings.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LuvVorgängerID is a nullable int that CreateForeignKey1 does not link. The only
            // relationship set up here uses TeilnahmeverlaufID, so this column is saved as a bare
            // number.
            var luvVorgängerID = runtimeEntityType.AddProperty(
                "LuvVorgängerID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("LuvVorgängerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<LuvVorgängerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);

            luvVorgängerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is the required dependent column of the relationship built in
            // CreateForeignKey1. Sentinel 0 means EF reads 0 as not yet set. When a
            // Teilnahmeverlauf object is assigned through the navigation, EF copies the parent's
            // ID into this column. For example, a parent with ID 42 makes this column 42 on save.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);

            // No database generation is used, because the value always comes from the parent row
            // or from the caller.
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Gültigkeitszeitraum and Zeitraum both use the CLR type ZeitraumType. They stay
            // separate through their property names, their complex type names and their prefixed
            // column names.
            var gültigkeitszeitraum = Priletra.life.data.CompiledModels.ZielvereinbarungenEntityType.GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);

            // TechDaten adds the twelve TechDatenType columns to this entity's row.
            var techDaten = Priletra.life.data.CompiledModels.ZielvereinbarungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Zeitraum is built after the other two complex properties, and its Create call only
            // needs runtimeEntityType to exist.
            var zeitraum = Priletra.life.data.CompiledModels.ZielvereinbarungenEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key consists of the single ID column. It has to exist as a key object before
            // SetPrimaryKey can take it.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making it the primary key is what lets other types point at Zielvereinbarungen and
            // lets EF identify tracked instances by ID.
            runtimeEntityType.SetPrimaryKey(key);

            // The index on TeilnahmeverlaufID has no name and is not unique, so many rows may
            // share one TeilnahmeverlaufID. This matches the non-unique foreign key in
            // CreateForeignKey1 and supports lookups from a parent to its rows.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned type already holds its properties, complex properties, key and index.
            // Its foreign key and table annotations are added only when CreateForeignKey1 and
            // CreateAnnotations are called on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links declaringEntityType, the Zielvereinbarungen type built by Create, to
        /// principalEntityType, the Teilnahmeverlauf type. It adds the foreign key and one
        /// navigation on each side, then returns the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column is found by name, and the principal key is found through its ID
            // property. FindProperty and FindKey return null when these are absent, and the !
            // operator does not check for that. So the principal must already have an ID property
            // with a key. Cascade means deleting a Teilnahmeverlauf also deletes its
            // Zielvereinbarungen rows. unique false allows many rows per parent. required true
            // matches the non-nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent true makes this the reference navigation on the dependent side: each
            // Zielvereinbarungen reaches its single Teilnahmeverlauf through it. It is bound to
            // the auto-property's backing field.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // onDependent false makes this the collection navigation on the principal. EF uses
            // List<Zielvereinbarungen> as the collection type when it fills the property with
            // loaded rows.
            var zielvereinbarungen = principalEntityType.AddNavigation("Zielvereinbarungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Zielvereinbarungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Zielvereinbarungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Zielvereinbarungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // By the time the foreign key is returned, both navigations are already attached to
            // it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Places the entity in table ZALLELIO.Zielvereinbarungen. Function, SQL-query and view
        /// mappings are left empty, so queries and saves go straight to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Zielvereinbarungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not read back the
            // IDENTITY value through an OUTPUT clause on insert. It uses a different form of SQL
            // to return ID. Turning this on changes the statements EF sends for every save to this
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Builds the Gültigkeitszeitraum complex property. It is a ZeitraumType value held as two
        /// nullable date columns in the owning row, with no key of its own.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            /// <summary>
            /// Adds the complex property to declaringType, fills in its complex type, and returns
            /// the complex property to Create.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name ends in the owner path plus "#ZeitraumType". This keeps it
                // distinct from the Zeitraum complex type, which uses the same CLR type.
                // propertyCount 2 matches the Bis and Von properties added below, so it has to
                // change with them.
                var owner = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Zielvereinbarungen.Gültigkeitszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Gültigkeitszeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Gültigkeitszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);

                // Bis and Von are added to this complex type, not to the entity, so they belong to
                // this one value and not to Zeitraum.
                var runtimeComplexType = owner.ComplexType;

                // Bis is bound to ZeitraumType's field "bis" rather than to an auto-property
                // backing field, so EF reads and writes that field directly. Both Bis and Von are
                // nullable, which lets a period be open at either end.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                // The prefixed column name keeps this column apart from ZeitraumBis, which comes
                // from the same CLR property in the same table.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis, and it is bound to the field "von".
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                // GültigkeitszeitraumVon and ZeitraumVon differ only by this prefix. Dropping the
                // prefix would map two properties to one column name.
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the table and schema of its owner, because its columns
                // live in the same row of ZALLELIO.Zielvereinbarungen.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Zielvereinbarungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                // The complex property is returned with both columns and its table placement set.
                return owner;
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property, a TechDatenType block of twelve columns stored in
        /// the owning row. It groups the creation, change, archive and delete markers with V5
        /// values.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and returns it after all twelve properties and its
            /// table annotations are in place.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the AddProperty calls below. Adding or removing a
                // TechDatenType property means changing this number too.
                var owner = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Zielvereinbarungen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // TechDatenType properties are bound to underscore-prefixed fields such as
                // _archiviert, so EF bypasses the property setters when it loads rows.
                var runtimeComplexType = owner.ComplexType;

                // Archiviert is a non-nullable bool with no database generation. A new object's
                // false is written as is, and the column can never be NULL.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);

                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so an unarchived row can leave it empty.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits the column to four characters. On SQL Server a longer value
                // makes the save fail, and EF does not shorten it first. The other user columns in
                // this block have the same limit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);

                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime whose sentinel is default(DateTime).
                // Nothing generates it, so an object saved without a creation date stores that
                // default value.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));

                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only required string in the block. A null value cannot be
                // stored, and more than four characters fails just as ArchiviertUser does.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);

                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable, so a row that was never changed keeps NULL.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertUser follows the same four-character limit and nullability as
                // ArchiviertUser.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);

                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool that is saved like Archiviert. The row stays in
                // the table, and only this flag marks it.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);

                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is nullable and is empty on rows that are not marked deleted.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is a nullable string with the same four-character limit.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);

                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, much more than the four-character user
                // columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);

                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, and no foreign key here links it to anything.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The table and schema named here must stay equal to those in CreateAnnotations
                // and in the other two complex types. A change to the table name has to be made in
                // all four places.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Zielvereinbarungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                return owner;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property, the second ZeitraumType value in the entity. It is
        /// laid out the same way as Gültigkeitszeitraum but has its own column names.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Adds Zeitraum to declaringType and returns the finished complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name ending in "Zeitraum#ZeitraumType" separates this complex type from
                // Gültigkeitszeitraum. propertyCount 2 again matches Bis and Von.
                var owner = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Zielvereinbarungen.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);

                var runtimeComplexType = owner.ComplexType;

                // Bis is bound to the same ZeitraumType field "bis" as in Gültigkeitszeitraum.
                // Each entity instance has its own ZeitraumType value for each property.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                // The ZeitraumBis column holds this period's end, separate from
                // GültigkeitszeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);

                // The ZeitraumVon column holds this period's start, separate from
                // GültigkeitszeitraumVon.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Zielvereinbarungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                // The complex property is returned with both columns and its table placement set.
                return owner;
            }
        }
    }
}
