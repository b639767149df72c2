/*
 * Builds the Entity Framework Core runtime metadata for the Banktransaktionen entity and registers
 * it in a RuntimeModel. Create first adds the entity type, then its 21 scalar properties. Each
 * property is bound to its public property and its auto-property backing field, and gets its
 * nullability, maximum length and SQL Server value-generation annotation. Next it hands the new
 * entity type to nine nested complex-property builders. It ends with the single-column primary key
 * on ID and four single-column indexes. The order matters because the key and the indexes take the
 * property objects returned earlier, so those properties must exist before they are referenced.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class BanktransaktionenEntityType
    {
        /// <summary>
        /// Takes the model to register into and an optional base entity type, and returns the
        /// finished RuntimeEntityType. Each call adds a new entity type under the same name, so it
        /// is meant to run once per model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's member collections and have to match what gets added
            // to it. In this method that is 21 scalar properties, nine complex properties, one key
            // and four unnamed indexes, and no named indexes or skip navigations. The navigation
            // and foreign-key counts (5 and 4) are reserved here, but this method adds none of
            // them.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Banktransaktionen",
                typeof(Priletra.life.data.EntityClasses.Banktransaktionen),
                baseEntityType,
                propertyCount: 21,
                complexPropertyCount: 9,
                navigationCount: 5,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                namedIndexCount: 0,
                keyCount: 1,
                skipNavigationCount: 0);

            // ID is the only store-generated property here. ValueGenerated.OnAdd with sentinel 0
            // means an entity whose ID still holds 0 on insert gets its value from the database.
            // PropertySaveBehavior.Throw makes EF raise an error if a saved entity's ID is
            // changed, because it is the primary key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the ID column is an IDENTITY
            // column. This is what makes OnAdd generation possible; without it, inserts would have
            // to supply ID values themselves.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable int whose sentinel is its CLR default of 0. Because no value
            // generation is configured, EF writes whatever value the entity holds, including 0.
            var auftragstyp = runtimeEntityType.AddProperty(
                "Auftragstyp",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Auftragstyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Auftragstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None explicitly rules out identity or sequence generation for this column. Every
            // property after ID carries the same annotation, so ID stays the only generated
            // column.
            auftragstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true lets the string column hold NULL, and maxLength: 35 caps the column
            // length. Longer values are not trimmed by this metadata; what happens to them depends
            // on the database column.
            var bankTransaktionsCode = runtimeEntityType.AddProperty(
                "BankTransaktionsCode",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("BankTransaktionsCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<BankTransaktionsCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            bankTransaktionsCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the 35- and 10-character strings, Bemerkungen is nullable but has no
            // maxLength, so no length limit is recorded for it.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is the only string property declared here without nullable: true, so the
            // metadata marks it as required. It also has no maxLength.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Checknummer follows the same pattern as BankTransaktionsCode: an optional string
            // limited to 35 characters.
            var checknummer = runtimeEntityType.AddProperty(
                "Checknummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Checknummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Checknummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            checknummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int (int?), so NULL marks "no value" and no sentinel is needed. It is
            // indexed further down.
            var debitorBankverbindungID = runtimeEntityType.AddProperty(
                "DebitorBankverbindungID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("DebitorBankverbindungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<DebitorBankverbindungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            debitorBankverbindungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var endToEndId = runtimeEntityType.AddProperty(
                "EndToEndId",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("EndToEndId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<EndToEndId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            endToEndId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool whose sentinel is false, the CLR default. An entity that never
            // sets it and one that sets it to false look the same to EF.
            var istSammler = runtimeEntityType.AddProperty(
                "IstSammler",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("IstSammler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<IstSammler>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            istSammler.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, like DebitorBankverbindungID, and it also gets its own index below.
            var kreditorBankverbindungID = runtimeEntityType.AddProperty(
                "KreditorBankverbindungID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("KreditorBankverbindungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<KreditorBankverbindungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kreditorBankverbindungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0. It is indexed below, so queries that filter on it
            // alone can use that index.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mandatIdentifikation = runtimeEntityType.AddProperty(
                "MandatIdentifikation",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("MandatIdentifikation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<MandatIdentifikation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            mandatIdentifikation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int that holds the ID of another row of this same entity type, or NULL when
            // there is none. It gets its own index below.
            var parentBanktransaktionID = runtimeEntityType.AddProperty(
                "ParentBanktransaktionID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("ParentBanktransaktionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<ParentBanktransaktionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            parentBanktransaktionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // byte[] maps to a binary column. It is nullable and has no maxLength, so no size
            // limit is recorded in this metadata.
            var sepaXml = runtimeEntityType.AddProperty(
                "SepaXml",
                typeof(byte[]),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("SepaXml", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<SepaXml>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sepaXml.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0, treated the same way as Auftragstyp.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The Textschlüssel, Textschlüsselergänzung and VerwendungszweckSchlüssel strings are
            // capped at 10 characters rather than 35. All three are nullable.
            var textschlüssel = runtimeEntityType.AddProperty(
                "Textschlüssel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Textschlüssel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Textschlüssel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            textschlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var textschlüsselergänzung = runtimeEntityType.AddProperty(
                "Textschlüsselergänzung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Textschlüsselergänzung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Textschlüsselergänzung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            textschlüsselergänzung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var transaktionsIdentifikation = runtimeEntityType.AddProperty(
                "TransaktionsIdentifikation",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("TransaktionsIdentifikation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<TransaktionsIdentifikation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 35);
            transaktionsIdentifikation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second nullable, unbounded binary property, with the same mapping as SepaXml.
            var transaktionsprotokoll = runtimeEntityType.AddProperty(
                "Transaktionsprotokoll",
                typeof(byte[]),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Transaktionsprotokoll", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Transaktionsprotokoll>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            transaktionsprotokoll.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with no length limit, like Bemerkungen.
            var verwendungszweck = runtimeEntityType.AddProperty(
                "Verwendungszweck",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Verwendungszweck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Verwendungszweck>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            verwendungszweck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var verwendungszweckSchlüssel = runtimeEntityType.AddProperty(
                "VerwendungszweckSchlüssel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("VerwendungszweckSchlüssel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<VerwendungszweckSchlüssel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            verwendungszweckSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each nested builder attaches its own complex type to runtimeEntityType. The nine
            // calls match the complexPropertyCount of 9 declared above. These calls come after the
            // scalar properties, and that order keeps the entity's own properties together.
            BanktransaktionenEntityType.BetragBestätigtComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.BetragGesendetComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.DebitorComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.DebitorAgentComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.DebitorKontoComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.KreditorComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.KreditorAgentComplexProperty.Create(runtimeEntityType);

            BanktransaktionenEntityType.KreditorKontoComplexProperty.Create(runtimeEntityType);

            // TechDatenComplexProperty is the last of the nine complex-property builders, so the
            // entity's full property set exists before keys and indexes are added.
            BanktransaktionenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the iD object returned by AddProperty, so ID must already have
            // been added. Passing a property that is not on this entity would fail.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Adding a key does not make it the primary key on its own; this call makes it the
            // primary key. The keyCount of 1 means this is the only key.
            runtimeEntityType.SetPrimaryKey(key);

            // Four unnamed single-column indexes follow, one each on DebitorBankverbindungID,
            // KreditorBankverbindungID, MandantID and ParentBanktransaktionID. Their total of four
            // matches unnamedIndexCount. None of them is marked unique, so duplicate values are
            // allowed.
            var index = runtimeEntityType.AddIndex(
                new[] { debitorBankverbindungID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { kreditorBankverbindungID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The last index covers the self-referencing ParentBanktransaktionID. The index
            // variables are not used afterwards in this method.
            var index2 = runtimeEntityType.AddIndex(
                new[] { parentBanktransaktionID });

            // Returns the fully populated entity type. It is also already registered in the model,
            // because AddEntityType added it at the start.
            return runtimeEntityType;
        }
    }
}
