/*
 * Builds the read-only Entity Framework Core metadata for the AghBerichte entity and maps it to
 * the table AghBerichte in schema EMAW on SQL Server. Create adds seven scalar properties, four
 * complex properties whose inner values become prefixed columns of that same table, an identity
 * primary key on ID and unnamed indexes on AuftragID and FormularID. CreateForeignKey1 and
 * CreateForeignKey2 then link AuftragID to Auftraege and FormularID to Formulare, adding a
 * navigation on each side, and CreateAnnotations sets the table mapping. The foreign key methods
 * find properties and keys by name, so they depend on Create having run on this type and on each
 * principal type already having a key on its ID property.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Data.SqlClient;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;

    /// <summary>
    /// The attribute marks the class as an Entity Framework Core internal API that EF Core's own
    /// model loading uses, not application code, so its method signatures follow EF Core's runtime
    /// model types.
    /// </summary>
    [EntityFrameworkInternal]
    public class AghBerichteEntityType
    {
        /// <summary>
        /// Registers AghBerichte in the given runtime model and fills in what the type owns by
        /// itself: scalar properties, complex properties, the key and the indexes. Relationships
        /// are not added here; the two CreateForeignKey methods add them once the principal types
        /// exist. baseEntityType is passed straight through, and null means AghBerichte has no base
        /// type in the model. The new type is returned so the caller can pass it to the foreign key
        /// methods and to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts presize the type's member collections and match what the code adds: seven
            // AddProperty calls below, four complex property Create calls, the Auftrag and
            // Formular navigations and the two foreign keys from the CreateForeignKey methods, two
            // AddIndex calls and one key. Adding or removing a member means changing the matching
            // count here as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AghBerichte",
                typeof(AghBerichte),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is the primary key column. ValueGenerated.OnAdd with sentinel 0 means an entity
            // whose ID is still 0 when it is added counts as having no key yet, so the database
            // supplies one on insert; for example a new report with ID 0 is inserted without an ID
            // value and the identity value, say 42, is read back into the backing field. Throw as
            // after-save behavior makes EF Core raise an exception if ID is changed on an entity
            // that was already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AghBerichte).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity-column strategy tells the SQL Server provider that the database itself
            // generates ID values, so they come back from the insert rather than from a
            // client-side generator.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID holds the foreign key to Auftraege set up in CreateForeignKey1 and is
            // non-nullable, so every report belongs to exactly one Auftraege row. It is never
            // generated; sentinel 0 marks it as not yet set, and when the Auftrag navigation is
            // assigned EF Core copies that entity's ID into it during fixup. As with every
            // property here, PreferField makes EF Core read and write the auto-property's backing
            // field directly, so the property has to keep that backing field for the lookup to
            // find it.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AghBerichte).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None switches off SQL Server value generation for this column; every property added
            // after ID carries the same annotation, so all their values come only from the
            // application.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Berichttyp is a required int stored exactly as set; 0 is its sentinel, which is also
            // what an unset int field holds.
            var berichttyp = runtimeEntityType.AddProperty(
                "Berichttyp",
                typeof(int),
                propertyInfo: typeof(AghBerichte).GetProperty("Berichttyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<Berichttyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            berichttyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is an optional string with no maximum length set in this model, unlike
            // the four-character user columns of TechDaten further down. No sentinel is given, so
            // null is its unset value.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(AghBerichte).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Erledigungsdatum is a nullable DateTime, so a report may be saved without it; null
            // is both the unset value and what the column holds when no date is given.
            var erledigungsdatum = runtimeEntityType.AddProperty(
                "Erledigungsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(AghBerichte).GetProperty("Erledigungsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<Erledigungsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            erledigungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FormularID is the nullable foreign key to Formulare used by CreateForeignKey2; a
            // null value means the report is linked to no Formulare row, which is why that
            // relationship is optional.
            var formularID = runtimeEntityType.AddProperty(
                "FormularID",
                typeof(int?),
                propertyInfo: typeof(AghBerichte).GetProperty("FormularID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<FormularID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            formularID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TerminBis follows the same pattern as Erledigungsdatum: an optional date that stays
            // null until the application sets it.
            var terminBis = runtimeEntityType.AddProperty(
                "TerminBis",
                typeof(DateTime?),
                propertyInfo: typeof(AghBerichte).GetProperty("TerminBis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AghBerichte).GetField("<TerminBis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            terminBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each nested class adds one complex property with its inner columns, and the four
            // calls match complexPropertyCount above. Anforderung, Bericht and Erledigung all use
            // Ereignis, yet each call creates its own complex type and column names, so the three
            // values sit side by side in one row.
            AnforderungComplexProperty.Create(runtimeEntityType);
            BerichtComplexProperty.Create(runtimeEntityType);
            ErledigungComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the ID property added above, so it has to come after that
            // AddProperty call; SetPrimaryKey then marks it as the entity's primary key, the kind
            // of key FindKey looks up by its ID property in the foreign key methods below.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The two unnamed indexes cover the foreign key columns AuftragID and FormularID, so
            // finding the reports of one Auftraege or Formulare row, as the cascade deletes set up
            // below do, can use an index. They match unnamedIndexCount 2.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { formularID });

            // The returned type still lacks its relationships and table annotations; those come
            // from the methods below.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the required many-to-one link from AghBerichte.AuftragID to the ID key of
        /// Auftraege. declaringEntityType must be the type returned by Create and
        /// principalEntityType the Auftraege type, which must already have a key on its ID
        /// property, because both lookups are expected to succeed.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true matches the non-nullable AuftragID. With Cascade, deleting an
            // Auftraege row also deletes each AghBerichte row pointing at it; for example removing
            // the Auftraege row with ID 7 removes every report whose AuftragID is 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Auftrag is the reference navigation on the dependent side (onDependent: true), typed
            // Auftraege. These member lookups also take in non-public and static members, and the
            // field lookup has no !, so a missing backing field is passed as null.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AghBerichte).GetProperty("Auftrag", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static)!,
                fieldInfo: typeof(AghBerichte).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The inverse collection navigation AghBerichte lives on Auftraege as a
            // List<AghBerichte>; EF Core keeps it and Auftrag in step during fixup, so adding a
            // report to that list sets its Auftrag and AuftragID once changes are detected.
            var aghBerichte = principalEntityType.AddNavigation("AghBerichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AghBerichte>),
                propertyInfo: typeof(Auftraege).GetProperty("AghBerichte", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static)!,
                fieldInfo: typeof(Auftraege).GetField("<AghBerichte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the second relationship, from FormularID to the ID key of Formulare, in the same
        /// way as CreateForeignKey1 but without required: true, so the link is optional and agrees
        /// with the nullable FormularID. The same preconditions hold: Create must have added
        /// FormularID and Formulare must already have a key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade applies to this optional key too: deleting a Formulare row deletes the
            // reports that point at it rather than setting their FormularID to null. Reports whose
            // FormularID is null belong to no Formulare row and are not affected.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FormularID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // Formular is the dependent-side reference typed Formulare; a report whose FormularID
            // is null has no Formular to load.
            var formular = declaringEntityType.AddNavigation("Formular",
                runtimeForeignKey,
                onDependent: true,
                typeof(Formulare),
                propertyInfo: typeof(AghBerichte).GetProperty("Formular", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static)!,
                fieldInfo: typeof(AghBerichte).GetField("<Formular>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Formulare also has a property named AghBerichte; it is a separate navigation tied to
            // this foreign key, not the one on Auftraege, so the same name on two principal types
            // does not clash.
            var aghBerichte = principalEntityType.AddNavigation("AghBerichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AghBerichte>),
                propertyInfo: typeof(Formulare).GetProperty("AghBerichte", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static)!,
                fieldInfo: typeof(Formulare).GetField("<AghBerichte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping for the entity as a whole. The same schema and table
        /// annotations are repeated on each of the four complex types below and have to stay equal
        /// to these, because complex property columns are stored in the entity's own table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null entries for function, SQL query, view and view schema state that the entity
            // maps only to a table, not to a database function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name two lines down, this maps the entity to
            // EMAW.AghBerichte.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AghBerichte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false turns off the SQL Server OUTPUT clause for writes to this table, so EF Core
            // reads the generated ID back with separate SQL after the INSERT instead of from the
            // INSERT statement itself.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps the Anforderung complex property of type Ereignis. Bericht and Erledigung below use
        /// the same Ereignis type with the same three inner properties; they differ only in the
        /// complex type name and the column prefix, which keeps their values in separate columns of
        /// the same row.
        /// </summary>
        public static class AnforderungComplexProperty
        {
            /// <summary>
            /// Called from Create on the freshly added entity type; it adds three inner properties,
            /// matching propertyCount: 3, and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The string names the complex type in the model by entity, property and CLR type,
                // so this use of Ereignis gets a type of its own. nullable: false makes
                // Anforderung required, so a report is expected to always carry an Ereignis
                // instance here, and collection: false maps a single value rather than a list.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Anforderung",
                    typeof(Ereignis),
                    "Priletra.life.data.EntityClasses.AghBerichte.Anforderung#Ereignis",
                    typeof(Ereignis),
                    propertyInfo: typeof(AghBerichte).GetProperty("Anforderung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(AghBerichte).GetField("<Anforderung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 3);

                // The inner properties are added to this complex type, not to the entity type, so
                // they count toward propertyCount 3 and not toward the entity's seven.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Datum is read and written through the explicit field _datum of Ereignis rather
                // than an auto-property backing field, and stays null until a date is set.
                var datum = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // The column name joins the complex property name and the inner property name, for
                // example Anforderung plus Datum gives AnforderungDatum; the two other inner
                // columns below follow the same rule.
                datum.AddAnnotation("Relational:ColumnName", "AnforderungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Erledigt is a required bool whose sentinel is false, the value an unset field
                // holds, and it is backed by the field _erledigt.
                var erledigt = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "AnforderungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ID of Ereignis is a nullable Guid with no field given, so although PreferField
                // is set EF Core has no field to use and goes through the ID property for reading
                // and writing. It is a plain column here, with no key or index on it.
                var iD = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(Guid?),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: null,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                iD.AddAnnotation("Relational:ColumnName", "AnforderungID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's schema and table, EMAW.AghBerichte, so the
                // three Anforderung columns land in the same table as the rest of the report.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AghBerichte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Maps Bericht with the same layout as Anforderung; only the complex type name and the
        /// column prefix differ, giving BerichtDatum, BerichtErledigt and BerichtID.
        /// </summary>
        public static class BerichtComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Bericht",
                    typeof(Ereignis),
                    "Priletra.life.data.EntityClasses.AghBerichte.Bericht#Ereignis",
                    typeof(Ereignis),
                    propertyInfo: typeof(AghBerichte).GetProperty("Bericht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(AghBerichte).GetField("<Bericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 3);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                var datum = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Bericht plus Datum gives BerichtDatum, so this value never shares a column with
                // the Datum of the other two Ereignis uses.
                datum.AddAnnotation("Relational:ColumnName", "BerichtDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var erledigt = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "BerichtErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var iD = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(Guid?),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: null,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                iD.AddAnnotation("Relational:ColumnName", "BerichtID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AghBerichte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Maps Erledigung with the same layout as Anforderung, giving the columns ErledigungDatum,
        /// ErledigungErledigt and ErledigungID.
        /// </summary>
        public static class ErledigungComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Erledigung",
                    typeof(Ereignis),
                    "Priletra.life.data.EntityClasses.AghBerichte.Erledigung#Ereignis",
                    typeof(Ereignis),
                    propertyInfo: typeof(AghBerichte).GetProperty("Erledigung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(AghBerichte).GetField("<Erledigung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 3);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                var datum = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // ErledigungDatum is a column separate from the entity's own Erledigungsdatum
                // property; the two names differ only by the letter s, so both values are stored
                // independently.
                datum.AddAnnotation("Relational:ColumnName", "ErledigungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var erledigt = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "ErledigungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var iD = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(Guid?),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: null,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                iD.AddAnnotation("Relational:ColumnName", "ErledigungID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AghBerichte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Maps TechDaten of type TechDatenType, a required complex property whose twelve inner
        /// properties become columns prefixed TechDaten in the same table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount: 12 matches the twelve AddProperty calls below, from Archiviert to
                // V5ID. Each inner property is backed by an explicit underscore field of
                // TechDatenType.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AghBerichte.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AghBerichte).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(AghBerichte).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Archiviert and Geloescht each come as a required bool plus an optional date and
                // an optional user column, while Erstellt and Geaendert have only a date and a
                // user column. The bool sentinel false is what an unset field holds.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so a report that has never been archived can keep
                // it null.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength: 4 limits this column to four characters; the same limit applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser, so a five-character user value
                // such as abcde does not fit any of them.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date of TechDaten. Its sentinel is the
                // default DateTime, midnight on 1 January of year 1 with unspecified kind, which
                // is what an unset field holds; nothing generates this value, so if the
                // application never sets it that default is what gets saved.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user column marked non-nullable, so a report is
                // expected to carry a creator string of at most four characters when it is saved.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser below are both optional, so a report that has
                // not been changed can leave them null.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false; together with GeloeschtDatum
                // and GeloeschtUser it is stored as three ordinary columns, with nothing in this
                // model filtering rows on it.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of at most 50 characters and V5ID below an
                // optional int; both are ordinary columns with no key, index or relationship in
                // this file.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The same schema and table annotations as on the entity keep all twelve TechDaten
                // columns in EMAW.AghBerichte.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AghBerichte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
