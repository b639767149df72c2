/*
 * Builds the Entity Framework Core runtime metadata for the support-report entity, so the model
 * comes ready-made instead of being assembled from conventions at startup. Create registers the
 * entity's fourteen scalar properties. It then passes the same RuntimeEntityType to
 * TechDatenComplexProperty.Create, which adds the nested TechDaten value, and finally marks ID as
 * the primary key. CreateAnnotations needs the type that Create returns and attaches the table
 * mapping to it. The only state the steps share is the RuntimeModel and RuntimeEntityType being
 * filled in: each call adds to them, and none removes anything.
 */
namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable

    /// <summary>
    /// The attribute marks this class as EF Core internal surface, so application code that calls
    /// it directly draws an analyzer warning.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class PriletraSupportReportsEntityType
    {
        /// <summary>
        /// Adds the support-report entity to the given RuntimeModel and returns it with everything
        /// except its annotations. The order is fixed: scalar properties first, then the TechDaten
        /// complex property, then the key, because AddKey needs the iD property object created at
        /// the start. baseEntityType defaults to null; unless a caller passes one, the entity has
        /// no base type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The entity name string and the CLR type name the same class. The counts match what
            // this method adds: fourteen AddProperty calls, one complex property (TechDaten) and
            // one key. Adding or removing a mapped member therefore means changing the matching
            // count here as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PriletraSupportReports",
                typeof(Priletra.life.data.EntityClasses.PriletraSupportReports),
                baseEntityType,
                propertyCount: 14,
                complexPropertyCount: 1,
                keyCount: 1);

            // ID is an int that the database fills in on insert (OnAdd). With sentinel 0, an
            // entity whose ID is still 0 counts as having no value yet, so EF leaves the value to
            // the database. afterSaveBehavior Throw makes EF throw if code changes ID after the
            // entity has been saved. The lookups use DeclaredOnly, so the property and its
            // auto-property backing field must be declared on the entity class itself, not
            // inherited.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column. Inserts
            // therefore omit it, and the assigned number is read back into the entity. For
            // example, an entity added with ID 0 comes back from SaveChanges holding the value the
            // database chose.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AktivierungsNr passes no nullable argument, so it is required (NOT NULL). maxLength
            // 10 gives it a ten-character column, nvarchar(10) by default on SQL Server. An empty
            // string still counts as a value.
            var aktivierungsNr = runtimeEntityType.AddProperty(
                "AktivierungsNr",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("AktivierungsNr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<AktivierungsNr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 10);

            // Setting None here and on every later non-key property keeps the SQL Server provider
            // from applying an identity or sequence strategy to these columns; only ID uses
            // IdentityColumn.
            aktivierungsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // nullable: true makes BenutzerEMail optional, so a report can be saved without an
            // address; when one is present it may hold up to 100 characters.
            var benutzerEMail = runtimeEntityType.AddProperty(
                "BenutzerEMail",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("BenutzerEMail", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<BenutzerEMail>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 100);

            benutzerEMail.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No maxLength is given, so the comment column is unbounded (nvarchar(max) by default
            // on SQL Server), and it may also be null.
            var benutzerKommentar = runtimeEntityType.AddProperty(
                "BenutzerKommentar",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("BenutzerKommentar", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<BenutzerKommentar>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            benutzerKommentar.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BenutzerLoginName is required and limited to 50 characters, unlike the optional
            // e-mail and telephone fields next to it.
            var benutzerLoginName = runtimeEntityType.AddProperty(
                "BenutzerLoginName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("BenutzerLoginName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<BenutzerLoginName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50);

            benutzerLoginName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BenutzerTelefon is optional and holds at most 50 characters; since it is a string,
            // the model imposes no number format on it.
            var benutzerTelefon = runtimeEntityType.AddProperty(
                "BenutzerTelefon",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("BenutzerTelefon", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<BenutzerTelefon>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50);

            benutzerTelefon.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Benutzername is required and allows 200 characters, four times the login name's
            // limit of 50.
            var benutzername = runtimeEntityType.AddProperty(
                "Benutzername",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("Benutzername", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<Benutzername>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 200);

            benutzername.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Datum is a non-nullable DateTime that EF never generates, so the entity's current
            // value is written on insert. Its sentinel equals default(DateTime),
            // DateTime.MinValue, so a report whose Datum was never set is sent with that value
            // rather than being filled in by EF.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));

            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DbName is required and holds up to 50 characters. It is a separate column from
            // TechDaten.V5DbName, which has the same length limit but may be null.
            var dbName = runtimeEntityType.AddProperty(
                "DbName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<DbName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50);

            dbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MessageText is required but has no length limit, so it maps to an unbounded NOT NULL
            // column.
            var messageText = runtimeEntityType.AddProperty(
                "MessageText",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("MessageText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<MessageText>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            messageText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MsgGuid is not the key and is never generated, so EF creates no Guid for it; a
            // report saved without setting it stores the default Guid. Nothing in this model makes
            // the column unique.
            var msgGuid = runtimeEntityType.AddProperty(
                "MsgGuid",
                typeof(global::System.Guid),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("MsgGuid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<MsgGuid>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));

            msgGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PcEingenschaften is an optional, unbounded string; whatever structure it carries is
            // up to the code that writes it.
            var pcEingenschaften = runtimeEntityType.AddProperty(
                "PcEingenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("PcEingenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<PcEingenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            pcEingenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is stored as a plain int, with no value converter in this model. Sentinel 0
            // is just the int default, so a report created without setting Status is saved with 0.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);

            status.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Titel is required and has the largest bounded column of the entity, 500 characters.
            var titel = runtimeEntityType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("Titel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<Titel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 500);

            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property to this same entity type, after the fourteen
            // scalar properties and before the key. Its twelve properties become extra columns in
            // the report table, not a separate table.
            Priletra.life.data.CompiledModels.PriletraSupportReportsEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has a single part, ID. No alternate keys are defined, so keyCount 1 above
            // stays correct.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making that key primary lets EF track report instances by ID; tracking two instances
            // with the same key value in one context makes EF throw.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned type still has no table mapping until CreateAnnotations runs on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type that Create returned, so it must
        /// receive that object and run after Create.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema annotations mean the entity
            // maps to its table only, not to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema above, this places the entity in
            // SELTANIA.PriletraSupportReports; the table name is the same as the entity's class
            // name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraSupportReports");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not use a plain OUTPUT
            // clause when saving, so the IDENTITY value for ID is read back through another
            // statement form. SQL Server rejects a plain OUTPUT clause on tables that have enabled
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping for the TechDaten member. Its value type, TechDatenType, is stored
        /// inline in the report row rather than as a related entity with its own key.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and fills its complex type with twelve properties,
            /// each given a column name prefixed with TechDaten. It then gives the complex type the
            /// same table mapping as the entity.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The CLR type appears twice, once as the property's type and once as the complex
                // type's, and the name string identifies this particular use of TechDatenType.
                // nullable false means every report must carry a TechDaten instance. propertyCount
                // 12 matches the AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.PriletraSupportReports.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraSupportReports).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                // Every property of the block is added to this ComplexType object rather than to
                // the entity type, so each one belongs to TechDaten.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType's members map to explicitly
                // named private fields such as _archiviert. EF reads and writes these fields
                // directly, bypassing any logic in the property setters. Renaming one of the
                // fields means this lookup no longer finds it.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);

                // ColumnName gives each member a TechDaten prefix, so Archiviert lands in column
                // TechDatenArchiviert; all twelve members follow the same pattern.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime, so it needs no sentinel, and a report
                // that was never archived can leave it null.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser holds at most four characters; the other three user fields in the
                // block use the same limit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);

                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only date in the block that cannot be null. EF never fills
                // it, so a value that was never set is stored as DateTime.MinValue.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));

                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required, unlike the archive, change and delete user fields, and
                // it is limited to four characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);

                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum may be null, which leaves room for a block with no change time
                // recorded.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertUser is optional and shares the four-character limit.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);

                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, so a flag that was never
                // set is saved as false.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);

                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is optional, like ArchiviertDatum and GeaendertDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is optional and shares the four-character limit.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);

                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and holds up to 50 characters, the same size as the
                // entity's required DbName column.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 50);

                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int stored in TechDatenV5ID. It is an ordinary column, not a
                // key or foreign key, so this model defines no relationship through it.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(global::System.Nullable<int>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table so its columns resolve to
                // the same SELTANIA.PriletraSupportReports row. If the two annotations differ, the
                // audit columns would no longer map into the report table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "SELTANIA");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "PriletraSupportReports");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The entity's Create ignores this return value and calls the method only for what
                // it adds to declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
