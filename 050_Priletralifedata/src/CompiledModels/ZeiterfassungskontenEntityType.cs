/*
 * Describes one persisted record type to Entity Framework Core at runtime, so the model need not
 * be built by reflection and conventions at startup. Create registers the type with eleven scalar
 * columns, two complex properties whose members are flattened into extra columns of the same
 * table, an identity primary key on ID and one index per foreign-key column. CreateForeignKey1 and
 * CreateForeignKey2 then link PersonID and TeilnahmeverlaufID to the ID keys of two principal
 * types and add navigations in both directions. CreateAnnotations maps the type to a SQL Server
 * table, and every lookup by name here needs the entity classes' members to exist exactly as
 * named.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state, so each call works purely on the model
    /// objects passed in. The attribute marks it as part of Entity Framework Core's internal
    /// surface rather than application API.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ZeiterfassungskontenEntityType
    {
        /// <summary>
        /// Builds and returns the entity type with its scalar properties, complex properties, key
        /// and indexes, but without relationships or table mapping. The returned object must later
        /// be handed to CreateAnnotations and, with the principal types, to the two
        /// CreateForeignKey methods. baseEntityType is null unless the type takes part in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts state up front how many members of each kind the type will hold. The
            // eleven properties, two complex properties, one key and two indexes below match them.
            // The foreign keys are added later by CreateForeignKey1 and CreateForeignKey2.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Zeiterfassungskonten",
                typeof(Zeiterfassungskonten),
                baseEntityType,
                propertyCount: 11,
                complexPropertyCount: 2,
                navigationCount: 3,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Primary key, filled by the database on insert. The sentinel 0 is what EF compares
            // against to treat a new entity as having no key yet, so a new row with ID 0 gets a
            // database value. With PropertySaveBehavior.Throw, changing ID after the row is saved
            // makes SaveChanges throw. The reflection lookups use DeclaredOnly, so if the property
            // or its auto-property backing field moved to a base class or were renamed, these
            // lookups would return null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Maps ID to a SQL Server IDENTITY column. This is why ValueGenerated.OnAdd is set
            // above and why no value is sent for it on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable free-text column that the application sets itself; ValueGenerated.Never
            // means EF never expects the database to supply it.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            // Every non-key property in this file carries strategy None, which keeps the SQL
            // Server provider from treating it as identity or sequence backed.
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int so that an account row can exist without a person. It is the dependent
            // side of the relationship built in CreateForeignKey1, which finds it by the name
            // "PersonID", so renaming it here breaks that lookup.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional remark text. Unlike the two StartwertHaben and StartwertSoll doubles that
            // follow, it may be null.
            var startwertBemerkungen = runtimeEntityType.AddProperty(
                "StartwertBemerkungen",
                typeof(string),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("StartwertBemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<StartwertBemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            startwertBemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable double, so the column always holds a number. The sentinel 0.0 is the
            // CLR default, meaning an unset value and an explicit zero look the same to EF.
            var startwertHaben = runtimeEntityType.AddProperty(
                "StartwertHaben",
                typeof(double),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("StartwertHaben", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<StartwertHaben>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            startwertHaben.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var startwertSoll = runtimeEntityType.AddProperty(
                "StartwertSoll",
                typeof(double),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("StartwertSoll", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<StartwertSoll>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            startwertSoll.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key used by CreateForeignKey2 through its name. A null value means
            // the row is not tied to any Teilnahmeverlauf.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required double with the same zero sentinel as the other amount columns; nothing
            // here relates it arithmetically to WertHaben or WertSoll.
            var wert = runtimeEntityType.AddProperty(
                "Wert",
                typeof(double),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("Wert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<Wert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            wert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required date column whose sentinel is the default DateTime value with unspecified
            // kind. An entity created without setting WertDatum is therefore saved with that
            // default rather than null.
            var wertDatum = runtimeEntityType.AddProperty(
                "WertDatum",
                typeof(DateTime),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("WertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<WertDatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            wertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var wertHaben = runtimeEntityType.AddProperty(
                "WertHaben",
                typeof(double),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("WertHaben", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<WertHaben>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            wertHaben.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var wertSoll = runtimeEntityType.AddProperty(
                "WertSoll",
                typeof(double),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("WertSoll", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<WertSoll>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            wertSoll.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the Periode value object as a complex property; its two dates become nullable
            // columns of this same table, not a separate table.
            ZeiterfassungskontenEntityType.PeriodeComplexProperty.Create(runtimeEntityType);

            // Adds the TechDaten value object, whose twelve members likewise become columns of
            // this table.
            ZeiterfassungskontenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. CreateForeignKey1 and CreateForeignKey2 look up keys
            // on ID the same way, but on the principal types.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking this key as primary is what makes ID the identity by which EF tracks and
            // updates rows.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on PersonID so rows can be found by person; it covers the foreign key
            // added in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { personID });

            // Unnamed index on TeilnahmeverlaufID, covering the foreign key added in
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // Returned without foreign keys or table annotations; those are attached by the other
            // methods once all entity types exist.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links PersonID to the ID key of principalEntityType. It must run after Create has built
        /// both types, because FindProperty and FindKey return null if "PersonID" or a key on "ID"
        /// is not yet present. The principal's navigation is read from PersonenBase, so
        /// principalEntityType is expected to be the type mapped to PersonenBase.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull: when a tracked person is deleted, EF sets PersonID to null on the
            // tracked account rows it has loaded. The database itself is given no cascading
            // action, so untracked rows are not changed by EF.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side (onDependent: true), so an account
            // reaches its person via the Person property. The lookup accepts non-public properties
            // too, unlike the scalar properties above.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on PersonenBase. Its declared type is List<Zeiterfassungskonten>,
            // so the entity class must expose a property of that exact name and its backing field.
            var zeiterfassungskonten = principalEntityType.AddNavigation("Zeiterfassungskonten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Zeiterfassungskonten>),
                propertyInfo: typeof(PersonenBase).GetProperty("Zeiterfassungskonten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Zeiterfassungskonten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, applied to TeilnahmeverlaufID and a principal
        /// expected to be the Teilnahmeverlauf type; the same ordering rule applies, since both
        /// types must already exist with their properties and keys.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Also ClientSetNull, so deleting a tracked Teilnahmeverlauf nulls TeilnahmeverlaufID
            // on loaded accounts instead of deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference from an account to its Teilnahmeverlauf, stored in that property's
            // auto-property backing field.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(Zeiterfassungskonten).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeiterfassungskonten).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Teilnahmeverlauf also names its collection Zeiterfassungskonten. Both principals use
            // the same member name but declare it on different classes, so the two relationships
            // do not collide.
            var zeiterfassungskonten = principalEntityType.AddNavigation("Zeiterfassungskonten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Zeiterfassungskonten>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Zeiterfassungskonten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<Zeiterfassungskonten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Supplies the relational mapping for the type built by Create. Null function, SQL query
        /// and view entries mean the type is read from and written to a plain table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give QBASE.Zeiterfassungskonten as the SQL Server
            // table for every column in this file, including the flattened complex-property
            // columns.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Zeiterfassungskonten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause when saving this
            // table. The identity value of ID on insert is therefore read back by another
            // statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes Periode, a ZeitraumType value stored in two nullable columns of the owning
        /// table.
        /// </summary>
        public static class PeriodeComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The string argument is a unique name for this use of ZeitraumType, so the same
                // class can appear under other names in other entities. The property count of 2
                // matches Bis and Von.
                var periode = declaringType.AddComplexProperty(
                    "Periode", typeof(ZeitraumType), "Priletra.life.data.EntityClasses.Zeiterfassungskonten.Periode#ZeitraumType", typeof(ZeitraumType),
                    propertyInfo: typeof(Zeiterfassungskonten).GetProperty("Periode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Zeiterfassungskonten).GetField("<Periode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // Members are added to the complex type, not to the entity type, so they are found
                // through periode rather than runtimeEntityType.
                var runtimeComplexType = periode.ComplexType;

                // Nullable end of the period. The backing field is the explicit private field
                // "bis", so renaming that field breaks the lookup.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                // Without this column name the member would be mapped to a name derived by
                // convention; PeriodeBis is the column that actually holds the value.
                bis.AddAnnotation("Relational:ColumnName", "PeriodeBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable start of the period, stored in column PeriodeVon. No ordering between
                // Von and Bis is enforced here.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "PeriodeVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's table mapping on the complex type so its columns resolve to
                // the same QBASE.Zeiterfassungskonten table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Zeiterfassungskonten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return periode;
            }
        }

        /// <summary>
        /// Describes TechDaten, a TechDatenType value holding creation, change, archive and delete
        /// markers plus two V5 fields, all stored as prefixed columns of the owning table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Twelve matches the members added below: three flag-and-date-and-user groups for
                // archive, change and delete, one creation date-and-user pair, and V5DbName with
                // V5ID. They are mapped through private underscore-prefixed fields.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten", typeof(TechDatenType), "Priletra.life.data.EntityClasses.Zeiterfassungskonten.TechDaten#TechDatenType", typeof(TechDatenType),
                    propertyInfo: typeof(Zeiterfassungskonten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Zeiterfassungskonten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var runtimeComplexType = techDaten.ComplexType;

                // Required bool with sentinel false, so rows are never archived by default;
                // TechDatenArchiviertDatum and TechDatenArchiviertUser are nullable and may be
                // empty while this flag is false.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User columns are limited to four characters; EF's validation and the column type
                // both follow this maxLength, so longer values will not fit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Creation date is required, and its sentinel is the default DateTime value. A row
                // saved without setting it stores that default rather than null.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only user column without nullable: true, so ErstelltUser is required, while
                // the changed, archived and deleted user columns may be null.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable like GeaendertDatum, since a row may never have been changed.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Deletion flag stored as a required bool defaulting to false. These mappings only
                // store it; they do not filter deleted rows out of queries.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of up to 50 characters, stored in TechDatenV5DbName.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored in TechDatenV5ID; it has no key or index in this model.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the entity and Periode, keeping all twelve TechDaten
                // columns in QBASE.Zeiterfassungskonten.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Zeiterfassungskonten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property itself; its members are reached through its
                // ComplexType.
                return techDaten;
            }
        }
    }
}
