/*
 * Builds the runtime Entity Framework Core metadata for the entity class Produkte, mapped to table
 * QBASE.Produkte on SQL Server. Create registers the 21 scalar properties, the two complex
 * properties, the primary key on ID and three indexes. CreateForeignKey1, CreateForeignKey2 and
 * CreateForeignKey3 then link OriginalProduktID, ProduktgruppenID and SteuerartID to the ID key of
 * their principal entity types and add the navigations on both sides. CreateAnnotations sets the
 * table, schema and insert behaviour. Create must run on this entity type before any
 * CreateForeignKey method, because each of those finds its columns by name with FindProperty, and
 * the principal types need their ID key in place before FindKey can return it.
 */
#pragma warning disable 219, 612

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal API; it only holds static builder methods
    /// that all work on a RuntimeEntityType passed in by the caller and keep no state of their own.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ProdukteEntityType
    {
        /// <summary>
        /// Registers Produkte in the given model and returns the new entity type, with scalar
        /// properties, complex properties, key and indexes attached but no relationships yet. A
        /// null baseEntityType means Produkte has no mapped base entity type. The returned object
        /// is the declaringEntityType the CreateForeignKey methods later need, and the one
        /// CreateAnnotations decorates.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type's collections ahead of time. Here they match what
            // this method adds: 21 AddProperty calls, two complex properties, three AddIndex calls
            // and one key, and three CreateForeignKey methods. A property, index or key added or
            // removed below should come with a matching change to its count here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Produkte",
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                baseEntityType,
                propertyCount: 21,
                complexPropertyCount: 2,
                navigationCount: 21,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is the primary key, filled by SQL Server when a row is inserted. Sentinel 0 means
            // an entity whose ID is still 0 is treated as having no key yet, so EF leaves the
            // column out of the INSERT and reads back the database value; for example a new
            // Produkte with ID 0 gets, say, 57 after SaveChanges. afterSaveBehavior Throw makes
            // any attempt to change ID on a saved entity fail at save time. The field lookup uses
            // the hidden backing field of the auto-property, so turning ID into a property with
            // its own named field would make GetField return null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn ties ID to a SQL Server IDENTITY column; ID is the only property in
            // this entity given a generation strategy other than None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is an optional string with no maximum length set here; sentinel null is
            // the unset value for a reference type.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Strategy None tells the SQL Server provider that this column has no identity or
            // sequence, so the value the entity carries is what gets written; every remaining
            // scalar and complex property below repeats this annotation.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung has no nullable argument, so it is a required column: a Produkte with a
            // null Bezeichnung cannot be saved. Its length is capped at 500 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // An optional integer; because the CLR type is int?, null rather than 0 marks "no
            // value".
            var buchungsschlüssel = runtimeEntityType.AddProperty(
                "Buchungsschlüssel",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Buchungsschlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Buchungsschlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            buchungsschlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional free-text string with no length cap given, in the same form as
            // Beschreibung.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Einheit is optional and limited to 20 characters, so a unit text of 21 characters
            // exceeds the column.
            var einheit = runtimeEntityType.AddProperty(
                "Einheit",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Einheit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Einheit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            einheit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another optional integer column; null is both the stored and the unset value.
            var erlöskonto = runtimeEntityType.AddProperty(
                "Erlöskonto",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Erlöskonto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Erlöskonto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            erlöskonto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IstVariante is a required bool column; sentinel false is the bool default, so a
            // freshly constructed Produkte starts with this flag off.
            var istVariante = runtimeEntityType.AddProperty(
                "IstVariante",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("IstVariante", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<IstVariante>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            istVariante.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required bool in the same form as IstVariante; the property name keeps its umlaut
            // and must match the CLR property exactly for GetProperty to find it.
            var istÄnderung = runtimeEntityType.AddProperty(
                "IstÄnderung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("IstÄnderung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<IstÄnderung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            istÄnderung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional integer column in the same form as Erlöskonto.
            var kostenkonto = runtimeEntityType.AddProperty(
                "Kostenkonto",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Kostenkonto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Kostenkonto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            kostenkonto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kostenstelle is the string form of this value, limited to 10 characters; note that
            // its column is not named Kostenstelle.
            var kostenstelle = runtimeEntityType.AddProperty(
                "Kostenstelle",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Kostenstelle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Kostenstelle>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 10);
            // Remaps the string property to column KostenstelleStr, because the column named
            // Kostenstelle is taken by KostenstelleAlt below. Example: setting Kostenstelle to
            // "K100" writes "K100" into KostenstelleStr.
            kostenstelle.AddAnnotation("Relational:ColumnName", "KostenstelleStr");
            kostenstelle.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KostenstelleAlt is the integer form of the same idea and stays nullable, so rows may
            // carry the string form, the integer form, both or neither.
            var kostenstelleAlt = runtimeEntityType.AddProperty(
                "KostenstelleAlt",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("KostenstelleAlt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<KostenstelleAlt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Maps the integer property onto the column literally named Kostenstelle. Example:
            // KostenstelleAlt = 42 writes 42 into column Kostenstelle, while the property called
            // Kostenstelle goes elsewhere; renaming either mapping must keep the two column names
            // distinct.
            kostenstelleAlt.AddAnnotation("Relational:ColumnName", "Kostenstelle");
            kostenstelleAlt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kostentraeger follows the same pattern as Kostenstelle: a string property of at most
            // 10 characters whose column carries a Str suffix.
            var kostentraeger = runtimeEntityType.AddProperty(
                "Kostentraeger",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Kostentraeger", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Kostentraeger>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 10);
            // Column KostentraegerStr holds the string property, leaving column Kostentraeger free
            // for the integer property below.
            kostentraeger.AddAnnotation("Relational:ColumnName", "KostentraegerStr");
            kostentraeger.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The integer form of the value is spelled with an umlaut in the property name but, as
            // the next mapping shows, not in its column name.
            var kostenträgerAlt = runtimeEntityType.AddProperty(
                "KostenträgerAlt",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("KostenträgerAlt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<KostenträgerAlt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // KostenträgerAlt is stored in column Kostentraeger, without the umlaut, so property
            // name and column name differ in both spelling and meaning; queries written against
            // the database see the integer here.
            kostenträgerAlt.AddAnnotation("Relational:ColumnName", "Kostentraeger");
            kostenträgerAlt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kurzbezeichnung is required, since no nullable argument is given, and limited to 100
            // characters.
            var kurzbezeichnung = runtimeEntityType.AddProperty(
                "Kurzbezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Kurzbezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Kurzbezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 100);
            kurzbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional decimal quantity; its SQL type is pinned by the annotation that follows.
            var mengeProEinheit = runtimeEntityType.AddProperty(
                "MengeProEinheit",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("MengeProEinheit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<MengeProEinheit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // decimal(18,4) allows 18 digits, 4 of them after the point, so at most 14 digits
            // before it. Example: 2.5 is stored as 2.5000, and a value with five decimal places
            // does not keep the fifth.
            mengeProEinheit.AddAnnotation("Relational:ColumnType", "decimal(18,4)");
            mengeProEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OriginalProduktID is an optional integer that CreateForeignKey1 turns into a foreign
            // key back to another Produkte row; null means the product has no original.
            var originalProduktID = runtimeEntityType.AddProperty(
                "OriginalProduktID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("OriginalProduktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<OriginalProduktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            originalProduktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Preis is optional; null means no price, distinct from a price of 0.
            var preis = runtimeEntityType.AddProperty(
                "Preis",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Preis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Preis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // decimal(18,2) keeps two decimal places and up to 16 digits before the point; for
            // example 19.9 is stored as 19.90, while a third decimal digit is not kept.
            preis.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            preis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional product number string, at most 50 characters.
            var produktNr = runtimeEntityType.AddProperty(
                "ProduktNr",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("ProduktNr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<ProduktNr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            produktNr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProduktgruppenID is a plain int, so every product has a group value;
            // CreateForeignKey2 makes it a required foreign key. Sentinel 0 is the int default, so
            // a new product whose group was never set still carries 0.
            var produktgruppenID = runtimeEntityType.AddProperty(
                "ProduktgruppenID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("ProduktgruppenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<ProduktgruppenID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            produktgruppenID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional foreign key column, linked to Steuerarten in CreateForeignKey3; null means
            // no tax type is assigned.
            var steuerartID = runtimeEntityType.AddProperty(
                "SteuerartID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("SteuerartID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<SteuerartID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            steuerartID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the Gültigkeit complex property; its two members become columns of this same
            // table rather than a separate table.
            GültigkeitComplexProperty.Create(runtimeEntityType);

            // Adds the TechDaten complex property with its twelve columns; both complex properties
            // must be added here, because complexPropertyCount above reserves room for exactly
            // two.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Builds the key from the ID property created at the top of the method, so the key
            // depends on that variable being set before this point.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Makes the ID key the primary key; FindKey on ID in the CreateForeignKey methods
            // looks up this key when Produkte acts as principal, as it does in CreateForeignKey1.
            runtimeEntityType.SetPrimaryKey(key);

            // Index on OriginalProduktID; it backs the self-referencing foreign key added in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { originalProduktID });

            // Index on ProduktgruppenID, matching the foreign key of CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { produktgruppenID });

            // Index on SteuerartID, matching the foreign key of CreateForeignKey3; these three
            // AddIndex calls account for unnamedIndexCount 3.
            var index1 = runtimeEntityType.AddIndex(
                new[] { steuerartID });

            // The returned entity type has properties, key and indexes, but no foreign keys,
            // navigations or table annotations yet; those come from the other static methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the self-referencing relationship: declaringEntityType and principalEntityType
        /// are both Produkte, as the navigation types below show. A product points to its original
        /// through OriginalProduktID, and the original lists its changed versions. It needs Create
        /// to have run on that entity type, because it looks up OriginalProduktID and ID by name.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The foreign key uses OriginalProduktID against the principal's ID key. ClientSetNull
            // means that when an original product is deleted, EF sets OriginalProduktID to null on
            // dependents it is tracking, without relying on a database cascade. unique false makes
            // this one-to-many: one original may have many changed versions.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OriginalProduktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // OriginalProdukt is the reference on the dependent side; onDependent true places it
            // on the product that holds the foreign key.
            var originalProdukt = declaringEntityType.AddNavigation("OriginalProdukt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("OriginalProdukt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<OriginalProdukt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // ProduktÄnderungen is the collection side, held as List<Produkte> on the principal
            // product. Its PropertyInfo is read from Produkte because the principal is Produkte
            // itself; this only works while principalEntityType really is that same entity type.
            var produktÄnderungen = principalEntityType.AddNavigation("ProduktÄnderungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Produkte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("ProduktÄnderungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<ProduktÄnderungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can hold on to it; the two navigations are
            // already attached to their entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links each product to its product group in Produktgruppen through ProduktgruppenID and
        /// adds the navigations on both sides.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required true matches the non-nullable int column: every product must belong to a
            // group. Cascade means deleting a Produktgruppen row also deletes its products, and
            // with them anything that cascades from those products.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktgruppenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Produktgruppe is the reference navigation on Produkte, typed as Produktgruppen.
            var produktgruppe = declaringEntityType.AddNavigation("Produktgruppe",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produktgruppen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Produktgruppe", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Produktgruppe>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Produkte is the collection on Produktgruppen, typed List<Produkte>; its reflection
            // lookups run against Produktgruppen, so that class must declare a public Produkte
            // auto-property of its own.
            var produkte = principalEntityType.AddNavigation("Produkte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Produkte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produktgruppen).GetProperty("Produkte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produktgruppen).GetField("<Produkte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the product-group foreign key after both navigations are attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links each product to an optional tax type in Steuerarten through SteuerartID and adds
        /// the navigations on both sides.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull with an optional key: deleting a Steuerarten row makes EF clear
            // SteuerartID on tracked products rather than deleting them; unique false allows many
            // products per tax type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SteuerartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // Steuerart is the reference navigation on the dependent Produkte, typed as
            // Steuerarten.
            var steuerart = declaringEntityType.AddNavigation("Steuerart",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Steuerarten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Steuerart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Steuerart>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // A second navigation named Produkte, this time on Steuerarten; the local is called
            // produkte0 only to avoid clashing with the variable of the same name in
            // CreateForeignKey2, and its reflection lookups go to Steuerarten.
            var produkte0 = principalEntityType.AddNavigation("Produkte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Produkte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Steuerarten).GetProperty("Produkte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Steuerarten).GetField("<Produkte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the tax-type foreign key with both navigations attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Puts the relational mapping on the entity type: a table, not a function, query or view.
        /// It only adds annotations, so it does not depend on the foreign keys being in place.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema annotations state that the
            // entity is not read from a table-valued function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table schema QBASE together with table name Produkte gives QBASE.Produkte, the table
            // the complex types below also point to.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Produkte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not fetch
            // database-generated values such as ID through an OUTPUT clause on INSERT and UPDATE
            // statements for this table, and uses another way to read them back.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Gültigkeit complex property, a ZeitraumType value stored as two date columns
        /// in the product row.
        /// </summary>
        public static class GültigkeitComplexProperty
        {
            /// <summary>
            /// Adds the complex property to the given entity type and returns it; called from
            /// Create with the Produkte entity type, and it expects a Produkte CLR type that has a
            /// Gültigkeit auto-property.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the name of the complex type, built from entity name,
                // property name and ZeitraumType; propertyCount 2 reserves room for Bis and Von.
                // PreferField makes EF read and write the backing field rather than go through the
                // property.
                var gültigkeit = declaringType.AddComplexProperty(
                    "Gültigkeit",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Produkte.Gültigkeit#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Gültigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Gültigkeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // Further properties are added to the complex type, not to the entity type, so
                // they belong to ZeitraumType within Produkte.
                var complexType = gültigkeit.ComplexType;

                // Bis uses the private field bis of ZeitraumType directly; renaming that field
                // would make GetField return null.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                // Column GültigkeitBis in the Produkte table; without this name the column would
                // not carry the Gültigkeit prefix.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis: a nullable DateTime read through field von, so a validity
                // period may be open at either end.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                // Column GültigkeitVon, paired with GültigkeitBis in the same row.
                von.AddAnnotation("Relational:ColumnName", "GültigkeitVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's table mapping on the complex type, so its
                // columns resolve to QBASE.Produkte.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Produkte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; Create ignores the value, since the property is
                // already attached to the entity type.
                return gültigkeit;
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property, a TechDatenType value whose twelve members become
        /// columns with the TechDaten prefix in the product row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given entity type and returns it; the fields it looks up are
            /// explicit private fields of TechDatenType, each named with an underscore.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below; adding or removing
                // a member needs this number changed with it.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Produkte.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // All following properties attach to TechDatenType within Produkte, not to the
                // entity itself.
                var complexType = techDaten.ComplexType;

                // Archiviert is a required bool, stored through field _archiviert; false is both
                // its default and its sentinel.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional archive timestamp; null when the row was never archived.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser holds at most 4 characters, so a four-letter user code fits and a
                // five-letter one is too long for the column.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is DateTime.MinValue, year 1,
                // the value a new TechDatenType holds until a creation time is set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required, with no nullable argument, and limited to 4
                // characters, the same length as the other user columns.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional change timestamp, null until the row is changed.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional change user, at most 4 characters, column TechDatenGeaendertUser.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool flag stored in column TechDatenGeloescht; the row
                // itself stays in the table whatever its value.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional deletion timestamp through field _geloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional deletion user, capped at 4 characters like the other user columns.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of at most 50 characters, column
                // TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is an optional integer with null as its unset value, column TechDatenV5ID;
                // unlike ID it has strategy None, so the database does not generate it.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // As with Gültigkeit, the complex type repeats the QBASE.Produkte table mapping so
                // its twelve columns land in the product table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Produkte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the TechDaten complex property, already attached to the entity type by
                // AddComplexProperty.
                return techDaten;
            }
        }
    }
}
