/*
 * Builds the runtime metadata for the Wirtschaftsjahre entity inside an EF Core RuntimeModel. That
 * metadata covers its scalar properties, four complex properties flattened into the same table,
 * its primary key, two indexes, two required foreign keys and its table mapping. Create runs first
 * on a model and returns the entity type. CreateForeignKey1 and CreateForeignKey2 then look up
 * properties by name on that returned type and on a principal type, so they depend on Create
 * having run and on the principal already holding a key on ID. CreateAnnotations attaches the
 * relational table mapping separately, and each nested static class adds one complex property
 * whose members map to prefixed columns of the Wirtschaftsjahre table in schema QCASH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;

#pragma warning disable 219, 649, 1573, 8600, 8601, 8602, 8603, 8604, 8618, 8620, 8631

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static-only holder of model-building steps; the attribute marks it as EF Core internal API,
    /// so its shape follows the EF Core runtime metadata classes it calls rather than application
    /// rules.
    /// </summary>
    [EntityFrameworkInternal]
    public class WirtschaftsjahreEntityType
    {
        /// <summary>
        /// Registers the entity type under its full CLR name, then adds scalar properties, complex
        /// properties, the key and the indexes in that order. AddKey and AddIndex take the property
        /// objects returned by AddProperty, so the properties must be added first. A null
        /// baseEntityType means the type has no base in the hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Size hints that match the calls in this class: propertyCount 8 equals the eight
            // AddProperty calls below, complexPropertyCount 4 the four complex Create calls,
            // foreignKeyCount 2 the two CreateForeignKey methods, unnamedIndexCount 2 the two
            // AddIndex calls and keyCount 1 the single AddKey. Adding or removing one of these
            // members means keeping the matching number in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Wirtschaftsjahre",
                typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 4,
                navigationCount: 9,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is read and written through the auto-property's backing field found by
            // reflection; GetField returns null if the property is renamed or stops being
            // auto-implemented. Sentinel 0 with ValueGenerated.OnAdd means an entity whose ID is
            // still 0 gets its key from the database on insert, e.g. new object with ID 0, saved,
            // then ID holds the assigned value. PropertySaveBehavior.Throw makes changing ID after
            // it was saved an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps the generated key to a SQL Server IDENTITY column, which is where the value for
            // an ID of 0 comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable argument is passed, so Bezeichnung is a required string; maxLength caps
            // its column at 100 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            // Strategy None on each non-key scalar column keeps SQL Server from generating a value
            // for it, so the application supplies every value.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontenrahmenID is the column CreateForeignKey1 finds by name and the first index
            // below covers; sentinel 0 is the int default EF compares against.
            var kontenrahmenID = runtimeEntityType.AddProperty(
                "KontenrahmenID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("KontenrahmenID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<KontenrahmenID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kontenrahmenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int with no value generation; the property name contains an umlaut and
            // GetProperty matches it character for character, so the CLR property must keep
            // exactly this spelling.
            var längeSachkonten = runtimeEntityType.AddProperty(
                "LängeSachkonten",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("LängeSachkonten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<LängeSachkonten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            längeSachkonten.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is the column CreateForeignKey2 finds by name and the second index below
            // covers.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SammelkontoDebitoren and SammelkontoKreditoren are plain required ints; neither
            // takes part in a key, index or foreign key built in this class.
            var sammelkontoDebitoren = runtimeEntityType.AddProperty(
                "SammelkontoDebitoren",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("SammelkontoDebitoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<SammelkontoDebitoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            sammelkontoDebitoren.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sammelkontoKreditoren = runtimeEntityType.AddProperty(
                "SammelkontoKreditoren",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("SammelkontoKreditoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<SammelkontoKreditoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            sammelkontoKreditoren.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WKZ is a required string whose column holds at most 3 characters.
            var wKZ = runtimeEntityType.AddProperty(
                "WKZ",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("WKZ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<WKZ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 3);
            wKZ.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Complex properties are added after the scalar ones and before the key. Their inner
            // members become columns of the same Wirtschaftsjahre table rather than a separate
            // table.
            KontobereichDebitorenComplexProperty.Create(runtimeEntityType);
            KontobereichKreditorenComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone; AddKey only declares it, and SetPrimaryKey makes it
            // the key EF uses for identity tracking and for the principal side of relationships.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on KontenrahmenID, the column of the foreign key built in
            // CreateForeignKey1; the index is identified by its property list rather than a name.
            var index = runtimeEntityType.AddIndex(
                new[] { kontenrahmenID });

            // Second unnamed index, on MandantID, matching the foreign key in CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The returned type is what the foreign-key methods and CreateAnnotations take as
            // their argument, since they look up KontenrahmenID and MandantID on it by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links KontenrahmenID to the ID key of principalEntityType, whose CLR class the inverse
        /// navigation reads as Standardkontenrahmen. Both navigations are registered against the
        /// same foreign key, so EF keeps them consistent with each other.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey return null when the name or key is absent, so this needs
            // Create to have run on declaringEntityType and the principal's key on ID to exist.
            // With Cascade, deleting a principal row also deletes its Wirtschaftsjahre rows;
            // required true means KontenrahmenID must reference an existing principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontenrahmenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true places the reference navigation Kontenrahmen on Wirtschaftsjahre,
            // read and written through its auto-property backing field.
            var kontenrahmen = declaringEntityType.AddNavigation("Kontenrahmen",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Standardkontenrahmen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Kontenrahmen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Kontenrahmen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // onDependent false places the inverse collection on the principal; its CLR type
            // List<Wirtschaftsjahre> is what EF fills with the dependents whose KontenrahmenID
            // equals that principal's ID.
            var wirtschaftsjahre = principalEntityType.AddNavigation("Wirtschaftsjahre",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Wirtschaftsjahre>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Standardkontenrahmen).GetProperty("Wirtschaftsjahre", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Standardkontenrahmen).GetField("<Wirtschaftsjahre>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1 for MandantID, with the principal's navigation read
        /// from the Mandanten class.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The same name lookups apply, so this also needs Create to have run first. Cascade
            // removes a Mandanten row's Wirtschaftsjahre with it, and required true makes every
            // Wirtschaftsjahre row belong to a principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation Mandant on the dependent, typed as Mandanten and bound through
            // its backing field.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Mandanten has its own collection named Wirtschaftsjahre; the name equals the one on
            // Standardkontenrahmen but lives on a different type, so the two do not collide.
            var wirtschaftsjahre = principalEntityType.AddNavigation("Wirtschaftsjahre",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Wirtschaftsjahre>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Wirtschaftsjahre", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Wirtschaftsjahre>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table Wirtschaftsjahre in schema QCASH. The null entries state that
        /// no function, SQL query or view is mapped, so queries and saves target the table
        /// directly.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Wirtschaftsjahre");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, EF Core does not read generated values such as ID
            // back through an OUTPUT clause when saving to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds KontobereichDebitoren, an IntegerRange value stored as two nullable int columns of
        /// the entity's own table.
        /// </summary>
        public static class KontobereichDebitorenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, built from entity name, property
                // name and '#' plus the CLR type name. This gives the two IntegerRange properties
                // separate complex types with their own column mappings. propertyCount 2 matches
                // From and To.
                var kontobereichDebitoren = declaringType.AddComplexProperty(
                    "KontobereichDebitoren",
                    typeof(Priletra.life.data.ValueTypeClasses.IntegerRange),
                    "Priletra.life.data.EntityClasses.Wirtschaftsjahre.KontobereichDebitoren#IntegerRange",
                    typeof(Priletra.life.data.ValueTypeClasses.IntegerRange),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("KontobereichDebitoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<KontobereichDebitoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                // Members are added to the complex type rather than to the entity, so EF reaches
                // them through the IntegerRange value held in KontobereichDebitoren.
                var complexType = kontobereichDebitoren.ComplexType;
                // From is bound through the private field _from instead of an auto-property
                // backing field, so IntegerRange must keep a field with exactly that name.
                // nullable true lets the column hold NULL.
                var from = complexType.AddProperty(
                    "From",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetProperty("From", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetField("_from", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column name carries the property name as prefix, e.g. From here becomes
                // KontobereichDebitorenFrom while the Kreditoren range maps its From to
                // KontobereichKreditorenFrom. Without distinct names both IntegerRange values
                // would target the same column.
                from.AddAnnotation("Relational:ColumnName", "KontobereichDebitorenFrom");
                from.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // To mirrors From: bound through field _to, nullable, stored in column
                // KontobereichDebitorenTo.
                var to = complexType.AddProperty(
                    "To",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetProperty("To", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetField("_to", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                to.AddAnnotation("Relational:ColumnName", "KontobereichDebitorenTo");
                to.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table, schema and null function, query and
                // view entries, so its columns resolve to the same QCASH.Wirtschaftsjahre table as
                // the scalar properties.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Wirtschaftsjahre");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return kontobereichDebitoren;
            }
        }

        /// <summary>
        /// Same shape as KontobereichDebitorenComplexProperty for KontobereichKreditoren; only the
        /// property name, complex type name and column prefixes differ.
        /// </summary>
        public static class KontobereichKreditorenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var kontobereichKreditoren = declaringType.AddComplexProperty(
                    "KontobereichKreditoren",
                    typeof(Priletra.life.data.ValueTypeClasses.IntegerRange),
                    "Priletra.life.data.EntityClasses.Wirtschaftsjahre.KontobereichKreditoren#IntegerRange",
                    typeof(Priletra.life.data.ValueTypeClasses.IntegerRange),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("KontobereichKreditoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<KontobereichKreditoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var complexType = kontobereichKreditoren.ComplexType;
                var from = complexType.AddProperty(
                    "From",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetProperty("From", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetField("_from", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The KontobereichKreditoren prefix keeps these columns apart from the Debitoren
                // range, which uses the same IntegerRange members.
                from.AddAnnotation("Relational:ColumnName", "KontobereichKreditorenFrom");
                from.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var to = complexType.AddProperty(
                    "To",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetProperty("To", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.IntegerRange).GetField("_to", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                to.AddAnnotation("Relational:ColumnName", "KontobereichKreditorenTo");
                to.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Wirtschaftsjahre");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return kontobereichKreditoren;
            }
        }

        /// <summary>
        /// Adds TechDaten, a TechDatenType value whose members each map to a column named TechDaten
        /// plus the member name.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below;
                // complexPropertyCount 0 means TechDatenType nests no further complex type.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Wirtschaftsjahre.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                var complexType = techDaten.ComplexType;
                // Archiviert is a required bool bound through field _archiviert; sentinel false is
                // the CLR default for bool.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime, so the column may be NULL.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns hold at most 4 characters. ArchiviertUser, GeaendertUser and
                // GeloeschtUser are nullable, while ErstelltUser below is not.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime; its sentinel is default(DateTime) with
                // unspecified kind, the CLR default for the type.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, so unlike the other user columns it is
                // required.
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

                // Geloescht mirrors Archiviert: a required bool followed by a nullable date and a
                // nullable user column.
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

                // V5DbName is a nullable string of at most 50 characters.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, stored as NULL when it has no value.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the entity, so the twelve TechDaten columns resolve to
                // QCASH.Wirtschaftsjahre like the range columns do.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Wirtschaftsjahre");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Adds Zeitraum, a ZeitraumType value stored as the two nullable DateTime columns
        /// ZeitraumBis and ZeitraumVon.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches Bis and Von; complexPropertyCount 0 means nothing
                // nested.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Wirtschaftsjahre.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var complexType = zeitraum.ComplexType;
                // Bis and Von bind through private fields named bis and von without underscore,
                // unlike the other value types. The reflection lookup is case-sensitive, so
                // ZeitraumType must keep exactly those field names.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Prefixing with Zeitraum gives columns ZeitraumBis and ZeitraumVon, distinct from
                // any other date column of the table.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the entity, so both Zeitraum columns resolve to
                // QCASH.Wirtschaftsjahre.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Wirtschaftsjahre");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return zeitraum;
            }
        }
    }
}
