/*
 * Describes to Entity Framework Core's prebuilt runtime model how the
 * RechnungenZahlungsbedingungen entity maps onto the SQL Server table
 * RechnungenZahlungsbedingungen in schema QCASH. Create registers the entity type with the
 * RuntimeModel and adds ten scalar properties, each bound by reflection to a public property and
 * its backing field. It then attaches the TechDaten complex property through the nested class and
 * makes the identity column ID the primary key. CreateAnnotations needs the entity type that
 * Create returns, so it can only run after Create. The nested TechDatenComplexProperty adds the
 * twelve properties of TechDatenType, whose columns carry a TechDaten prefix and sit in the same
 * table as the owning row.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.Json;

    /// <summary>
    /// The attribute marks this as Entity Framework Core internal API surface. Application code is
    /// not expected to call it directly; the runtime model setup does.
    /// </summary>
    [EntityFrameworkInternal]
    public class RechnungenZahlungsbedingungenEntityType
    {
        /// <summary>
        /// Builds and returns the runtime entity type. When baseEntityType is left null, the entity
        /// is registered as a root type with no inheritance parent. Properties must exist before
        /// AddKey can reference them, which is why the key is defined last.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts are declared up front for the entity's metadata collections. The body
            // below adds ten scalar properties, one complex property and one key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen",
                typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 1,
                navigationCount: 3,
                keyCount: 1);

            // Each AddProperty call here looks up the public property with DeclaredOnly, so only
            // members declared on RechnungenZahlungsbedingungen itself are found, not inherited
            // ones. The field lookup uses the auto-property backing field name
            // "<ID>k__BackingField". If the property is renamed or gets an explicit field, the
            // lookup returns null, and the ! operator only silences the nullable warning. The
            // sentinel 0 marks an ID as unset, and OnAdd lets the database supply it on insert.
            // Throw makes a change to ID after saving fail at SaveChanges.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column. For
            // example, a new entity with ID 0 is inserted without an ID value, and the database's
            // number is read back into the entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // nullable is not set here, so the column is required. maxLength 200 sizes the string
            // column, and Save lets later changes be written.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Bezeichnung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // None tells SQL Server to generate no value for this column; the application always
            // supplies it. The same annotation recurs on every non-key property below.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true with no maxLength leaves this string column optional and without a
            // declared length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                nullable: true);
            // Same None strategy as Bezeichnung: no database-generated value.
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // For a non-nullable int, sentinel 0 is the value EF treats as "not set". Since no
            // value generation is configured, 0 is still written as an ordinary value.
            var modus = runtimeEntityType.AddProperty(
                "Modus",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Modus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Modus>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // No database-side generation for Modus.
            modus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with no length limit, mapped like Eigenschaften.
            var rechnungstext = runtimeEntityType.AddProperty(
                "Rechnungstext",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Rechnungstext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Rechnungstext>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                nullable: true);
            // No database-side generation for Rechnungstext.
            rechnungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A double column whose sentinel is 0.0, the default for double. An unset Skonto is
            // therefore stored as 0.0.
            var skonto = runtimeEntityType.AddProperty(
                "Skonto",
                typeof(double),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Skonto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Skonto>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0.0);
            // No database-side generation for Skonto.
            skonto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0. A value of 0 is stored as given, because nothing
            // generates a replacement.
            var skontoTage = runtimeEntityType.AddProperty(
                "SkontoTage",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("SkontoTage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<SkontoTage>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // No database-side generation for SkontoTage.
            skontoTage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int. Its meaning is defined by the entity class, not by this mapping.
            var zahlungsweise = runtimeEntityType.AddProperty(
                "Zahlungsweise",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Zahlungsweise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Zahlungsweise>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // No database-side generation for Zahlungsweise.
            zahlungsweise.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with default sentinel 0.
            var zahlungszielArt = runtimeEntityType.AddProperty(
                "ZahlungszielArt",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("ZahlungszielArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<ZahlungszielArt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // No database-side generation for ZahlungszielArt.
            zahlungszielArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other int properties, this one is int?. null can therefore be stored, and
            // it differs from 0.
            var zahlungszielTage = runtimeEntityType.AddProperty(
                "ZahlungszielTage",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("ZahlungszielTage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<ZahlungszielTage>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                nullable: true);
            // No database-side generation for ZahlungszielTage.
            zahlungszielTage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is added before the key. Its columns belong to this entity's
            // table rather than forming a separate entity.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The single-column key is built from the ID property object created above, so ID must
            // be added first.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary is what lets the identity value and the Throw after-save
            // rule on ID identify each row.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type is the object CreateAnnotations expects as its argument.
            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational mapping for the entity type that Create returned, so it must be
        /// called after Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are null. The entity is therefore
            // mapped only to a table, not to a function, raw SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the target QCASH.RechnungenZahlungsbedingungen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity class name. The complex type below repeats the
            // same name so its columns land in this table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "RechnungenZahlungsbedingungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false stops the SQL Server provider from using an OUTPUT clause when saving rows of
            // this table. Database-generated values such as the identity ID are then read back by
            // another statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Groups the setup of the TechDaten complex property. Create is called once from the
        /// entity's Create method with the entity type being built.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType, defines its twelve properties on the complex type,
            /// then returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, formed from the owning entity,
                // the property name and the CLR type after "#". It is unique per owner, so the
                // same TechDatenType can be reused on other entities. propertyCount 12 matches the
                // twelve AddProperty calls below, and complexPropertyCount 0 means no nested
                // complex types.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Every later AddProperty call targets this complex type, not declaringType, so
                // these properties belong to TechDaten.
                var techDatenType = techDaten.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType properties are backed by
                // named private fields such as _archiviert. Renaming a field breaks the GetField
                // lookup. A non-nullable bool with sentinel false is stored as false when unset.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Every column name is "TechDaten" plus the property name, so Archiviert becomes
                // TechDatenArchiviert. This keeps the columns distinct from the entity's own
                // columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so a row can have no value here.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                // Column TechDatenArchiviertDatum in the same table.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits this optional string column to four characters. The three
                // other user columns use the same limit.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    nullable: true);
                // Column TechDatenArchiviertUser.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime. Its sentinel, new DateTime(1, 1, 1) with Unspecified kind,
                // equals default(DateTime). An unset value is therefore that minimum date, which
                // is still written because no generation is configured.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Column TechDatenErstelltDatum, which may not be null.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // nullable: false together with maxLength 4 makes this a required string of at
                // most four characters. It is the only required string inside TechDaten.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    nullable: false);
                // Column TechDatenErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional DateTime, mapped like ArchiviertDatum.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                // Column TechDatenGeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string of at most four characters.
                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    nullable: true);
                // Column TechDatenGeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool with sentinel false, mapped like Archiviert.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Column TechDatenGeloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional DateTime.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                // Column TechDatenGeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string of at most four characters.
                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    nullable: true);
                // Column TechDatenGeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 50 characters, wider than the four-character user
                // columns.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50,
                    nullable: true);
                // Column TechDatenV5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, so null and 0 are distinct stored values.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                // Column TechDatenV5ID, the last of the twelve TechDaten columns.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These table annotations on the complex type repeat the owner's schema and table.
                // TechDaten columns are thus written into QCASH.RechnungenZahlungsbedingungen
                // alongside the entity's own columns.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QCASH");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "RechnungenZahlungsbedingungen");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. The entity's Create method does not use the return
                // value, since the property is already attached to declaringType.
                return techDaten;
            }
        }
    }
}
