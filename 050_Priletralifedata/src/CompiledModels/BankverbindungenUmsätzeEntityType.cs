/*
 * Builds the Entity Framework Core runtime metadata for the BankverbindungenUmsätze entity class
 * and registers it on a RuntimeModel. Create first adds the entity type to the model. It then adds
 * 35 scalar properties, each bound to its public property and its auto-property backing field.
 * Next it passes the same RuntimeEntityType to seven nested complex-property builders, and finally
 * it defines the primary key on ID and two non-unique indexes. The RuntimeProperty locals returned
 * by the AddProperty calls are what the key and index steps refer to, so every property must exist
 * before the key or index that names it.
 */
#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1861:Avoid constant arrays as arguments", Justification = "Auto-generated code.")]
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public partial class BankverbindungenUmsätzeEntityType
    {
        /// <summary>
        /// Registers one entity type on model and returns it once its properties, complex
        /// properties, key and indexes are attached. With baseEntityType left null the type is the
        /// root of its hierarchy. derivedTypesCount 0 and a null discriminator mean no inheritance
        /// mapping is set up. The returned object is the one stored in model, so later
        /// configuration of the type acts on this instance.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts set capacity for the type's collections. propertyCount 35 equals the 35
            // AddProperty calls below, complexPropertyCount 7 equals the seven nested Create
            // calls, and keyCount 1 and unnamedIndexCount 2 match the key and the two indexes.
            // This method adds none of the three navigations or two foreign keys that are counted.
            // When adding or removing a property, keep these numbers in step. Snapshot tracking
            // makes EF find changes by comparing current values with a snapshot taken at load, so
            // the entity class needs no change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BankverbindungenUmsätze",
                typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 35,
                navigationCount: 3,
                complexPropertyCount: 7,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1,
                derivedTypesCount: 0,
                discriminatorProperty: null,
                discriminatorValue: null,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                propertyBag: false);

            // ID is the store-generated key. ValueGenerated.OnAdd with sentinel 0 means that an
            // entity still holding 0 when added is treated as having no value, so the database
            // supplies one; a non-zero ID counts as set by the caller. PropertySaveBehavior.Throw
            // makes saving fail if ID is changed after the row exists. Each property binds the
            // public getter and the compiler-named <Name>k__BackingField. GetField returns null if
            // the property stops being an auto-property.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column. Together with OnAdd above,
            // this is what lets the database assign the key on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string capped at 12 characters; a null value is stored as a database null.
            var auftraggeberBankkennung = runtimeEntityType.AddProperty(
                "AuftraggeberBankkennung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("AuftraggeberBankkennung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<AuftraggeberBankkennung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 12);
            // Every non-key property gets SqlServerValueGenerationStrategy.None explicitly, so
            // none of them uses identity or sequence generation. This applies even to integer
            // columns such as BankverbindungID and Tageslaufnummer.
            auftraggeberBankkennung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with a maximum length of 50.
            var auftraggeberKontonummer = runtimeEntityType.AddProperty(
                "AuftraggeberKontonummer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("AuftraggeberKontonummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<AuftraggeberKontonummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            auftraggeberKontonummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional name field capped at 200 characters, the same limit as the two
            // Ultimate…Name properties further down.
            var auftraggeberName = runtimeEntityType.AddProperty(
                "AuftraggeberName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("AuftraggeberName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<AuftraggeberName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            auftraggeberName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so the property is non-nullable and its column
            // rejects null. Together with AuszugsnummerORG and Kontobezeichnung, it is one of the
            // three required strings in this type. The maximum length is 50.
            var auftragsreferenz = runtimeEntityType.AddProperty(
                "Auftragsreferenz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Auftragsreferenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Auftragsreferenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 50);
            auftragsreferenz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so no sentinel is given; for nullable types, null itself is the unset
            // value.
            var auszugJahr = runtimeEntityType.AddProperty(
                "AuszugJahr",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("AuszugJahr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<AuszugJahr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            auszugJahr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional integer. It is stored independently of the string AuszugsnummerORG that
            // follows, and nothing in this method links the two.
            var auszugsnummer = runtimeEntityType.AddProperty(
                "Auszugsnummer",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Auszugsnummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Auszugsnummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            auszugsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required string limited to 9 characters, which makes it the only length-9 column
            // here.
            var auszugsnummerORG = runtimeEntityType.AddProperty(
                "AuszugsnummerORG",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("AuszugsnummerORG", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<AuszugsnummerORG>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 9);
            auszugsnummerORG.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, at most 50 characters.
            var bankreferenz = runtimeEntityType.AddProperty(
                "Bankreferenz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Bankreferenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Bankreferenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            bankreferenz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0. It is not generated, so 0 is simply the default a new
            // entity starts with. The first index below is built on this property, and many rows
            // may share one value.
            var bankverbindungID = runtimeEntityType.AddProperty(
                "BankverbindungID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("BankverbindungID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<BankverbindungID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Explicit None keeps this integer column from being treated as an identity column.
            bankverbindungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional int, indexed by index0 below. Because the property is nullable, rows
            // without a value can exist side by side in that index.
            var belegID = runtimeEntityType.AddProperty(
                "BelegID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("BelegID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<BelegID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            belegID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maximum 50 characters.
            var bezugsreferenz = runtimeEntityType.AddProperty(
                "Bezugsreferenz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Bezugsreferenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Bezugsreferenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            bezugsreferenz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional integer with no sentinel, since null marks it as unset.
            var blattnummer = runtimeEntityType.AddProperty(
                "Blattnummer",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Blattnummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Blattnummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            blattnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string limited to 4 characters.
            var buchungsschlüssel = runtimeEntityType.AddProperty(
                "Buchungsschlüssel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Buchungsschlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Buchungsschlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            buchungsschlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maximum 50 characters.
            var buchungstext = runtimeEntityType.AddProperty(
                "Buchungstext",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Buchungstext", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Buchungstext>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            buchungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 35 characters, the same limit used for EndToEndId and
            // MandateId.
            var creditorId = runtimeEntityType.AddProperty(
                "CreditorId",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("CreditorId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<CreditorId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            creditorId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maximum 35 characters.
            var endToEndId = runtimeEntityType.AddProperty(
                "EndToEndId",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("EndToEndId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<EndToEndId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            endToEndId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. It is not generated, so a new entity starts as
            // false unless the code sets it.
            var geprüft = runtimeEntityType.AddProperty(
                "Geprüft",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Geprüft", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Geprüft>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            geprüft.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional integer; unlike the string code columns, it has no length limit.
            var geschäftsvorfallCode = runtimeEntityType.AddProperty(
                "GeschäftsvorfallCode",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("GeschäftsvorfallCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<GeschäftsvorfallCode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            geschäftsvorfallCode.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool with three states: true, false, or null when no value is recorded.
            var isDebit = runtimeEntityType.AddProperty(
                "IsDebit",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("IsDebit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<IsDebit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            isDebit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool stored separately from the required bool UmsatzIstStorno further down.
            // Nothing in this model keeps the two consistent.
            var isReversal = runtimeEntityType.AddProperty(
                "IsReversal",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("IsReversal", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<IsReversal>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            isReversal.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required string limited to 35 characters; the column rejects null.
            var kontobezeichnung = runtimeEntityType.AddProperty(
                "Kontobezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Kontobezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Kontobezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 35);
            kontobezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maximum 35 characters.
            var mandateId = runtimeEntityType.AddProperty(
                "MandateId",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("MandateId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<MandateId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            mandateId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string limited to 16 characters.
            var ownerRef = runtimeEntityType.AddProperty(
                "OwnerRef",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("OwnerRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<OwnerRef>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 16);
            ownerRef.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string limited to 10 characters.
            var primanotennummer = runtimeEntityType.AddProperty(
                "Primanotennummer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Primanotennummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Primanotennummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            primanotennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maximum 50 characters.
            var referenz = runtimeEntityType.AddProperty(
                "Referenz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Referenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Referenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            referenz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 34 characters.
            var supplementaryDetails = runtimeEntityType.AddProperty(
                "SupplementaryDetails",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("SupplementaryDetails", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<SupplementaryDetails>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 34);
            supplementaryDetails.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0 and no generation strategy, so the application must
            // supply any value other than 0.
            var tageslaufnummer = runtimeEntityType.AddProperty(
                "Tageslaufnummer",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Tageslaufnummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Tageslaufnummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            tageslaufnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is named textschlüssel but binds the property Textschlüsselergänzung. The
            // local is used only for the annotation on the next line. The value is optional and
            // limited to 3 characters.
            var textschlüssel = runtimeEntityType.AddProperty(
                "Textschlüsselergänzung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Textschlüsselergänzung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Textschlüsselergänzung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 3);
            textschlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional name field, maximum 200 characters.
            var ultimateOriginatorName = runtimeEntityType.AddProperty(
                "UltimateOriginatorName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("UltimateOriginatorName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<UltimateOriginatorName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            ultimateOriginatorName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional name field, maximum 200 characters.
            var ultimatePayeePayerName = runtimeEntityType.AddProperty(
                "UltimatePayeePayerName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("UltimatePayeePayerName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<UltimatePayeePayerName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            ultimatePayeePayerName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false, independent of the nullable IsReversal above.
            var umsatzIstStorno = runtimeEntityType.AddProperty(
                "UmsatzIstStorno",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("UmsatzIstStorno", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<UmsatzIstStorno>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            umsatzIstStorno.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required DateTime. The sentinel is default(DateTime) with DateTimeKind.Unspecified,
            // so a Valuta that is never assigned still holds this value when the entity is added.
            var valuta = runtimeEntityType.AddProperty(
                "Valuta",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Valuta", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Valuta>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            valuta.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string limited to 100 characters.
            var vermerk = runtimeEntityType.AddProperty(
                "Vermerk",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Vermerk", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Vermerk>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            vermerk.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with a 500-character limit, the largest length set on any property
            // in this type.
            var verwendungszweck = runtimeEntityType.AddProperty(
                "Verwendungszweck",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Verwendungszweck", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Verwendungszweck>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            verwendungszweck.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Each nested builder receives the same runtimeEntityType and attaches one complex
            // property to it. These calls run after all scalar properties and before the key, and
            // their number matches complexPropertyCount 7.
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.AktuellerValutensaldoComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.AnfangssaldoComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.SchlusssaldoComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            // Umsatz and Ursprungsumsatz are built by separate nested classes, so each becomes its
            // own complex property on this entity type.
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.UmsatzComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.UrsprungsumsatzComplexProperty.Create(runtimeEntityType);
            // This is the last of the seven builders. Adding another complex property means adding
            // a call here and raising complexPropertyCount.
            global::Priletra.life.data.CompiledModels.BankverbindungenUmsätzeEntityType.ZukünftigerValutensaldoComplexProperty.Create(runtimeEntityType);

            // The key is built from the iD local returned earlier, so it has to come after ID is
            // added. It is a single-column key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary means EF identifies tracked instances of this type by their
            // ID value.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on BankverbindungID. Rows may repeat a value; for example, several
            // rows can share BankverbindungID 7 without breaking the index.
            var index = runtimeEntityType.AddIndex(
                new[] { bankverbindungID },
                unique: false);

            // Second non-unique index, on the nullable BelegID. Repeated values and nulls are both
            // allowed by this definition.
            var index0 = runtimeEntityType.AddIndex(
                new[] { belegID },
                unique: false);

            // Returns the instance already registered in model, fully populated with properties,
            // complex properties, key and indexes.
            return runtimeEntityType;
        }
    }
}
