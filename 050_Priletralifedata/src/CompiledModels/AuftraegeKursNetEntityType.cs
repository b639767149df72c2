/*
 * Builds the Entity Framework Core runtime metadata that maps the AuftraegeKursNet entity class
 * onto the QBASE.AuftraegeKursNet table. Create registers the entity type with 29 scalar
 * properties, the TechDaten complex property (through the nested TechDatenComplexProperty.Create),
 * a primary key on ID and an index on AuftragID. CreateForeignKey1 needs the entity type from
 * Create and a principal entity type that already has an ID key, because it looks both up by name.
 * It links AuftragID to that key and adds the navigations on both sides. CreateAnnotations takes
 * the same entity type and attaches the table, schema and SQL Server save options.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as Entity Framework Core internal API, and EF Core's analyzer
    /// flags uses of such types from ordinary application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AuftraegeKursNetEntityType
    {
        /// <summary>
        /// Creates the runtime entity type for AuftraegeKursNet inside model and returns it.
        /// baseEntityType defaults to null, so unless a caller passes one the type has no base and
        /// owns its own primary key. The counts given to AddEntityType equal what this method adds
        /// below: 29 AddProperty calls, one complex property (TechDaten), one key and one unnamed
        /// index. Keep them in step with any property added or removed here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeKursNet",
                typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet),
                baseEntityType,
                propertyCount: 29,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1,
                skipNavigationCount: 0);

            // ID is the int primary key. ValueGenerated.OnAdd with sentinel 0 means EF Core treats
            // an ID still equal to 0 on a newly added entity as not yet set and expects the
            // database to supply it; any other value counts as already set. afterSaveBehavior
            // Throw makes EF Core throw if code changes ID after the entity has been saved.
            // Property and backing field are found by exact name through reflection, and
            // PreferField makes EF Core read and write the field directly, bypassing the property
            // accessors.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column, which is
            // where the OnAdd value comes from. Example: an AuftraegeKursNet added with ID 0 is
            // inserted without an ID, the database assigns one, and EF Core writes that number
            // back into the entity's backing field.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // After ID, the properties follow ordinal name order, in which uppercase letters sort
            // before lowercase, so AbschlussTyp comes before Abschlussart. AbschlussTyp is int?
            // and nullable, so a missing value is stored as NULL rather than 0.
            var abschlussTyp = runtimeEntityType.AddProperty(
                "AbschlussTyp",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("AbschlussTyp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<AbschlussTyp>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // ValueGenerationStrategy None, repeated on every property below, keeps the SQL Server
            // provider from treating that column as an identity or sequence; among the entity's
            // scalar properties only ID carries IdentityColumn.
            abschlussTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Abschlussart is a nullable string with no maxLength, so this metadata records no
            // length limit for it, unlike Abschlussbezeichnung just below.
            var abschlussart = runtimeEntityType.AddProperty(
                "Abschlussart",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Abschlussart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Abschlussart>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            abschlussart.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 255 is recorded as the column's length limit in the model. EF Core itself
            // does not shorten longer strings, so whether an over-long value fails is left to the
            // database column.
            var abschlussbezeichnung = runtimeEntityType.AddProperty(
                "Abschlussbezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Abschlussbezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Abschlussbezeichnung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            abschlussbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Anrechnung is a nullable string without a length limit in this model, like most of
            // the text properties that follow.
            var anrechnung = runtimeEntityType.AddProperty(
                "Anrechnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Anrechnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Anrechnung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            anrechnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AuftragID is a non-nullable int with no nullable flag, so the model treats it as
            // required; sentinel 0 is the value EF Core regards as unset. It is the foreign key
            // column that CreateForeignKey1 finds by the string "AuftragID" and the column of the
            // index added at the end of Create, so renaming it here means changing both of those
            // places as well.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("AuftragID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Behinderungen is a nullable string with no recorded length limit.
            var behinderungen = runtimeEntityType.AddProperty(
                "Behinderungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Behinderungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Behinderungen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            behinderungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Berechtigung allows up to 4000 characters, the same limit as Zusatzqualifikationen;
            // the other limited strings here use 50, 255 or 400.
            var berechtigung = runtimeEntityType.AddProperty(
                "Berechtigung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Berechtigung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Berechtigung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            berechtigung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bildungsart is int?, so null and 0 are distinct stored values.
            var bildungsart = runtimeEntityType.AddProperty(
                "Bildungsart",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Bildungsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Bildungsart>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            bildungsart.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eigenschaften is a nullable string without a length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property name and its backing field name contain an umlaut. GetProperty and
            // GetField match names exactly, so the spelling here must stay identical to the entity
            // class, or the reflection lookups find nothing.
            var förderung = runtimeEntityType.AddProperty(
                "Förderung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Förderung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Förderung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            förderung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Inhalte is a nullable string without a length limit.
            var inhalte = runtimeEntityType.AddProperty(
                "Inhalte",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Inhalte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Inhalte>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            inhalte.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kommentar is limited to 400 characters in the model.
            var kommentar = runtimeEntityType.AddProperty(
                "Kommentar",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Kommentar", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Kommentar>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 400);
            kommentar.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KursNetID is a string of at most 50 characters and is separate from the int key ID.
            // This file declares no key or index on it, so the model itself does not keep
            // KursNetID values unique.
            var kursNetID = runtimeEntityType.AddProperty(
                "KursNetID",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("KursNetID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<KursNetID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            kursNetID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kurstitel is a nullable string limited to 255 characters.
            var kurstitel = runtimeEntityType.AddProperty(
                "Kurstitel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Kurstitel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Kurstitel>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            kurstitel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kurstyp is a required int; with sentinel 0, an entity whose Kurstyp was never
            // assigned is saved with 0, since no value generation is configured for it.
            var kurstyp = runtimeEntityType.AddProperty(
                "Kurstyp",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Kurstyp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Kurstyp>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            kurstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LinkInfomaterial is a nullable string limited to 255 characters.
            var linkInfomaterial = runtimeEntityType.AddProperty(
                "LinkInfomaterial",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("LinkInfomaterial", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<LinkInfomaterial>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            linkInfomaterial.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RehaTrägerart is int?; like Förderung, its name carries an umlaut that the
            // reflection lookups must match exactly.
            var rehaTrägerart = runtimeEntityType.AddProperty(
                "RehaTrägerart",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("RehaTrägerart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<RehaTrägerart>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            rehaTrägerart.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Schulart is a nullable int.
            var schulart = runtimeEntityType.AddProperty(
                "Schulart",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Schulart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Schulart>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            schulart.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Serienelemente is a nullable string without a length limit.
            var serienelemente = runtimeEntityType.AddProperty(
                "Serienelemente",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Serienelemente", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Serienelemente>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            serienelemente.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is int? and StatusDatum below is DateTime?; each can be null on its own, and
            // nothing in this model ties one to the other.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StatusDatum is a nullable DateTime, so an unset value is stored as NULL rather than
            // as DateTime.MinValue.
            var statusDatum = runtimeEntityType.AddProperty(
                "StatusDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("StatusDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<StatusDatum>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Suchworte is a nullable string without a length limit.
            var suchworte = runtimeEntityType.AddProperty(
                "Suchworte",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Suchworte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Suchworte>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            suchworte.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Systematik is a nullable string without a length limit.
            var systematik = runtimeEntityType.AddProperty(
                "Systematik",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Systematik", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Systematik>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            systematik.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Version is a required int with sentinel 0. In this model it is an ordinary column:
            // no concurrency token and no value generation are set on it, so EF Core saves
            // whatever value the code has assigned and never changes it on its own.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Version>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Zertifizierungen is a nullable string without a length limit.
            var zertifizierungen = runtimeEntityType.AddProperty(
                "Zertifizierungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Zertifizierungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Zertifizierungen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            zertifizierungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Zielgruppe is a nullable string without a length limit.
            var zielgruppe = runtimeEntityType.AddProperty(
                "Zielgruppe",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Zielgruppe", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Zielgruppe>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            zielgruppe.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Zugang is a nullable string without a length limit.
            var zugang = runtimeEntityType.AddProperty(
                "Zugang",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Zugang", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Zugang>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            zugang.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Zusatzqualifikationen is the 29th and last scalar property, matching propertyCount
            // 29, and is limited to 4000 characters.
            var zusatzqualifikationen = runtimeEntityType.AddProperty(
                "Zusatzqualifikationen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Zusatzqualifikationen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Zusatzqualifikationen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            zusatzqualifikationen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property to the entity type built so far. Its 12
            // properties are counted by the complex type itself, not in the 29 above; the entity's
            // complexPropertyCount of 1 covers this one call.
            Priletra.life.data.CompiledModels.AuftraegeKursNetEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone, the single key announced by keyCount 1.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers the key; SetPrimaryKey marks it as the key EF Core uses to
            // identify and track AuftraegeKursNet instances.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds the single unnamed, non-unique index, on AuftragID. It covers the lookup of all
            // AuftraegeKursNet rows that belong to one Auftraege through the foreign key set up in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // The returned type is what CreateForeignKey1 expects as declaringEntityType and
            // CreateAnnotations expects as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the relationship from AuftraegeKursNet (declaringEntityType, which holds
        /// AuftragID) to Auftraege (principalEntityType, which holds the ID key). Both types must
        /// already exist in the model, because their properties and the principal key are found by
        /// name. Returns the new foreign key after adding a navigation to each side.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Each AuftraegeKursNet points at one Auftraege through AuftragID. unique false lets
            // several rows share one principal; required true means AuftragID must match an
            // existing Auftraege. Example: an Auftraege with ID 7 and three AuftraegeKursNet rows
            // with AuftragID 7; with DeleteBehavior.Cascade, deleting that Auftraege also deletes
            // all three dependent rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Adds the reference navigation Auftrag on the dependent side (onDependent true),
            // typed as the single Auftraege that AuftragID points at and read and written through
            // its auto-property backing field.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Auftrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Adds the collection navigation KursNetAngebot on Auftraege (onDependent false),
            // typed as List of AuftraegeKursNet. Both navigations share runtimeForeignKey, so
            // setting Auftrag on a dependent or adding it to KursNetAngebot describes the same
            // link, and EF Core's fix-up keeps AuftragID and both navigations in step for tracked
            // entities.
            var kursNetAngebot = principalEntityType.AddNavigation("KursNetAngebot",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.AuftraegeKursNet>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("KursNetAngebot", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<KursNetAngebot>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The foreign key is returned after both navigations are attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type returned by Create: it is stored in
        /// table AuftraegeKursNet of schema QBASE.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema annotations state that the
            // entity is not mapped to a function, a raw SQL query or a view, so queries and saves
            // both go to the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give QBASE.AuftraegeKursNet; the TechDaten complex
            // type repeats the same pair so its columns land in the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeKursNet");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause in its INSERT and UPDATE
            // commands for this table, so database-generated values such as ID are read back
            // without it.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property of AuftraegeKursNet. A complex property has no key
        /// of its own; its 12 values are stored as extra columns in the owning AuftraegeKursNet
        /// row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// declaringType must be the AuftraegeKursNet entity type, because the TechDaten
            /// property and its backing field are looked up on that CLR type. Returns the new
            /// complex property with all 12 properties and the table annotations attached.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type is named after its owner and property,
                // AuftraegeKursNet.TechDaten#TechDatenType, so the same TechDatenType used
                // elsewhere gets a separate complex type per owner. nullable false means an
                // AuftraegeKursNet must always carry a TechDaten instance; propertyCount 12
                // matches the AddProperty calls below.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeKursNet.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);
                // The 12 properties are added to the complex type, not to the entity. Unlike the
                // entity's auto-property fields, they bind to named private fields such as
                // _archiviert, which PreferField makes EF Core use directly.
                var complexType = complexProperty.ComplexType;

                // Archiviert is a non-nullable bool whose sentinel false is the default of an
                // unassigned bool.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                // Each TechDaten column name is the property name prefixed with TechDaten, for
                // example Archiviert maps to column TechDatenArchiviert. Changing a ColumnName
                // here changes which column EF Core reads and writes.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime stored in TechDatenArchiviertDatum.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is nullable and limited to 4 characters, the same limit as the
                // other three user columns.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime; its sentinel is 0001-01-01 00:00 with
                // unspecified kind, which is DateTime.MinValue, the default of an unassigned
                // field. No value generation is configured, so EF Core saves whatever the field
                // holds, including that default if the code never sets it.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: new global::System.DateTime(0001, 1, 1, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, so unlike ArchiviertUser, GeaendertUser and
                // GeloeschtUser the model treats it as required; it is limited to 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser below are both nullable, so a row that was
                // never changed can leave them NULL.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertUser is nullable and limited to 4 characters, stored in
                // TechDatenGeaendertUser.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false. Nothing in this file
                // filters queries on Geloescht or Archiviert; in this model they are plain
                // columns.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is a nullable DateTime stored in TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is nullable and limited to 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string limited to 50 characters.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is int?, the twelfth and last TechDaten property, matching propertyCount
                // 12.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping: QBASE.AuftraegeKursNet and
                // no function, SQL query or view. If CreateAnnotations is changed to another table
                // or schema, these annotations have to change with it so the TechDaten columns
                // stay in the same table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftraegeKursNet");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; it is also attached to declaringType and can be
                // found there by the name TechDaten.
                return complexProperty;
            }
        }
    }
}
