/*
 * Builds the EF Core runtime metadata that maps the Beziehungsarten entity class onto the
 * QBASE.Beziehungsarten table in SQL Server. Create registers the entity type on a RuntimeModel
 * and adds its seven scalar properties with column names, lengths and nullability. It then
 * attaches the TechDaten complex property through the nested TechDatenComplexProperty class, makes
 * ID the primary key and returns the type. CreateAnnotations takes that returned type and adds the
 * table-level mapping, so it can only run on what Create produced. Every property is bound by
 * reflection to a named backing field and read and written through that field, so the entity and
 * value-type classes must keep those member names for the lookups to find them.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core infrastructure rather than application API. Both
    /// methods are static, and the only state they touch is the model objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class BeziehungsartenEntityType
    {
        /// <summary>
        /// A null baseEntityType means Beziehungsarten has no base type in the model. The steps run
        /// in order: the properties come first, because AddKey needs the iD property object. The
        /// key is set last, and the finished type is handed back for CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The entity is registered under its full type name and CLR type. Snapshot tracking
            // means EF finds changes by comparing current field values with a copy taken when the
            // entity was loaded or attached, so the class needs no change notifications of its
            // own.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Beziehungsarten",
                typeof(Priletra.life.data.EntityClasses.Beziehungsarten),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0, 7, 1, 1, 0, 0, 0, 0, 0, 1, 0);

            // ID is read through the auto-property backing field named here. A new entity whose ID
            // is still 0 matches the sentinel, so EF treats the key as unset and leaves it for the
            // database on insert. Because afterSaveBehavior is Throw, saving a change to ID on an
            // entity that is already stored (for example from 7 to 9) raises an exception instead
            // of updating the key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server assign the ID. EF reads the generated value back
            // after the insert, so callers see the real key only after saving.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The male form of the first label is required and limited to 200 characters. Its
            // column length comes from maxLength, so longer values will not fit the column.
            var bezeichnung1Männlich = runtimeEntityType.AddProperty(
                "Bezeichnung1Männlich",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("Bezeichnung1Männlich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<Bezeichnung1Männlich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // The column is named Bezeichnung1, not after the property, so raw SQL and
            // database-side code must use Bezeichnung1 while LINQ queries use the property name.
            bezeichnung1Männlich.AddAnnotation("Relational:ColumnName", "Bezeichnung1");
            // None tells the SQL Server provider that no identity or sequence fills this column;
            // the value always comes from the object.
            bezeichnung1Männlich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The female form is optional (nullable) with the same 200-character limit. With no
            // ColumnName annotation, its column keeps the property name, unlike the male form
            // above.
            var bezeichnung1Weiblich = runtimeEntityType.AddProperty(
                "Bezeichnung1Weiblich",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("Bezeichnung1Weiblich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<Bezeichnung1Weiblich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // As with the other non-key properties, the value is never generated by the database.
            bezeichnung1Weiblich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The male form of the second label is required and at most 200 characters, mirroring
            // Bezeichnung1Männlich.
            var bezeichnung2Männlich = runtimeEntityType.AddProperty(
                "Bezeichnung2Männlich",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("Bezeichnung2Männlich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<Bezeichnung2Männlich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // This column is mapped to Bezeichnung2, so its database name differs from the
            // property name just as Bezeichnung1 does.
            bezeichnung2Männlich.AddAnnotation("Relational:ColumnName", "Bezeichnung2");
            // No database generation; the stored value is whatever the entity holds when saved.
            bezeichnung2Männlich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The optional female form of the second label has no ColumnName annotation, so its
            // column is named like the property.
            var bezeichnung2Weiblich = runtimeEntityType.AddProperty(
                "Bezeichnung2Weiblich",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("Bezeichnung2Weiblich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<Bezeichnung2Weiblich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // No database generation applies to this column.
            bezeichnung2Weiblich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InternArt is a nullable int with no length limit. A null on the object is stored as
            // SQL NULL, and no sentinel is given, so there is no "unset" marker other than null.
            var internArt = runtimeEntityType.AddProperty(
                "InternArt",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("InternArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<InternArt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Without this None setting, an int column could be considered for identity
            // generation; here it is always written from the entity.
            internArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name is required and at most 200 characters, with its column named after the
            // property.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // Name is never database-generated.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nested class adds TechDaten directly onto runtimeEntityType, so the returned
            // complex property does not need to be kept here.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of the single ID property. Passing the same iD object created above
            // ties the key to that property instance.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary is what EF uses for identity resolution and for the WHERE
            // clause of updates and deletes.
            runtimeEntityType.SetPrimaryKey(key);

            // The same instance must later be given to CreateAnnotations so that its table mapping
            // is attached.
            return runtimeEntityType;
        }

        /// <summary>
        /// This method only adds annotations to an entity type already built by Create; it adds no
        /// properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query and view name mean the entity is mapped to a table,
            // not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns, including the TechDaten ones, live in the QBASE schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity name; changing it here alone would not rename the
            // database table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Beziehungsarten");
            // With no view and no view schema, reads and writes both go to the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false tells the SQL Server provider not to use an OUTPUT clause when saving to this
            // table, so generated values such as ID are read back by other statements instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// The static nested class groups the TechDaten mapping. It is reached only through its
        /// Create method, which needs the declaring entity type.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// The complex property is attached to declaringType, and its twelve properties are
            /// added to the complex type it creates. The method returns the property so callers can
            /// reach it, but the entity type already holds it.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // TechDaten is non-nullable, so every Beziehungsarten row is expected to carry a
                // TechDatenType value. propertyCount is 12, which matches the twelve AddProperty
                // calls below, so it should be kept in step with them if properties are added or
                // removed.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Beziehungsarten.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Beziehungsarten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);

                // Each following property is added to this complex type, not to the entity type,
                // which is why the reflection lookups below target TechDatenType.
                var complexType = complexProperty.ComplexType;

                // Unlike the entity properties, these fields are explicit private fields such as
                // _archiviert. Renaming such a field in TechDatenType breaks this lookup by name.
                // The archive flag is required, and false is its sentinel.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Every TechDaten column carries a TechDaten prefix. For example, Archiviert is
                // stored as TechDatenArchiviert, which keeps its name apart from the entity's own
                // columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // Nothing in TechDaten is generated by the database.
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is optional; null means no archive date is stored.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // The column is TechDatenArchiviertDatum, following the prefix rule.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archiving user is optional and limited to 4 characters in the column.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // This property is stored in the TechDatenArchiviertUser column.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required. Its sentinel equals default(DateTime), which is the
                // value an ErstelltDatum has when it was never assigned.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // The creation date is stored in the TechDatenErstelltDatum column.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The creating user is required and limited to 4 characters, unlike the archive,
                // change and delete user fields, which are optional.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored as TechDatenErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable; a row that was never changed can hold null here.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored as TechDatenGeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The changing user is optional and limited to 4 characters.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored as TechDatenGeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with false as its sentinel. The flag is an ordinary
                // column, so rows marked this way stay in the table, and queries must filter on it
                // themselves.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Stored as TechDatenGeloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The deletion date is optional.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored as TechDatenGeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The deleting user is optional and limited to 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored as TechDatenGeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and allows up to 50 characters, the only TechDaten string
                // wider than 4.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                // Stored as TechDatenV5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no sentinel, so null is its only "empty" value.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored as TechDatenV5ID.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's mapping: QBASE schema, the Beziehungsarten
                // table, and no function, query or view. Its columns therefore sit in the same row
                // as the entity's own columns, not in a separate table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Beziehungsarten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller receives the complex property, although it is already registered on
                // declaringType at this point.
                return complexProperty;
            }
        }
    }
}
