/*
 * Builds the Entity Framework Core runtime metadata for the AuftraegeKursNetVeranstaltungen
 * entity: its scalar properties, two complex properties, primary key, indexes, foreign keys and
 * table mapping. Create registers the entity type on a RuntimeModel, adds every scalar member, and
 * calls each nested ComplexProperty.Create to add the TechDaten and Zeitraum column groups before
 * it declares the key and indexes. CreateForeignKey1 and CreateForeignKey2 wire the relationships
 * to AuftraegeKursNet and AdressenBase. Both look up properties and keys by name, so Create must
 * already have run for this type, and each principal type needs a key over its ID property.
 * CreateAnnotations then fixes the table and schema, which both complex types repeat so that their
 * columns stay in the same row.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal surface. Its members are
    /// static builders that take the metadata objects they work on as arguments and keep nothing
    /// between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeKursNetVeranstaltungenEntityType
    {
        /// <summary>
        /// Fills the new entity type in a fixed order: scalar properties first, then complex
        /// properties, then the key and indexes, because AddKey and AddIndex take the property
        /// objects returned by the earlier AddProperty calls. baseEntityType is passed straight
        /// through, so the default null registers the type without a base type. Foreign keys,
        /// navigations and table annotations are not added here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's member collections and track what the methods of this
            // class add: 34 scalar AddProperty calls, 2 complex properties, 1 key, 2 indexes, and
            // 2 foreign keys from CreateForeignKey1 and CreateForeignKey2. Adding or removing a
            // mapped member means changing the matching count as well. sharedClrType false ties
            // the CLR class to this single entity type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen",
                typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 34,
                complexPropertyCount: 2,
                navigationCount: 3,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is the key property. ValueGenerated.OnAdd with sentinel 0 means an entity
            // inserted while ID is still 0 gets its value from the database, and a value other
            // than 0 is treated as set by the caller. afterSaveBehavior Throw makes EF raise an
            // exception if ID is changed on an entity that has already been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                nullable: false,
                sentinel: 0);
            // Marks ID as a SQL Server identity column, which is where the OnAdd value comes from.
            // Every other property and complex member in this class gets the strategy None
            // instead.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound both to its public instance property and to that
            // auto-property's backing field, and both are found by exact name with DeclaredOnly.
            // Reflection returns null if a member is renamed or moved to a base class, so this
            // mapping has to be kept in step with the entity class. Nullable value types such as
            // this DateTime? take no sentinel, because their unset value is null.
            var ablaufdatum = runtimeEntityType.AddProperty(
                "Ablaufdatum",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Ablaufdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Ablaufdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None keeps the SQL Server provider from treating this column as generated,
            // so the value the entity holds is the value that is written.
            ablaufdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var anmeldeschluss = runtimeEntityType.AddProperty(
                "Anmeldeschluss",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Anmeldeschluss", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Anmeldeschluss>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            anmeldeschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column for the required relationship built in
            // CreateForeignKey1. Because it is a non-nullable int, every row must refer to an
            // AuftraegeKursNet row, and sentinel 0 is the value EF treats as not yet set.
            var auftragKursNetID = runtimeEntityType.AddProperty(
                "AuftragKursNetID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("AuftragKursNetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<AuftragKursNetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            auftragKursNetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A string without maxLength or column type, such as this one, gets the SQL Server
            // provider's default string type, nvarchar(max).
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 255 limits the column width, so a 256-character value does not fit this
            // column. The same limit applies to LinkInfomaterial below.
            var bestellnummerIntern = runtimeEntityType.AddProperty(
                "BestellnummerIntern",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("BestellnummerIntern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<BestellnummerIntern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            bestellnummerIntern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var freigabedatum = runtimeEntityType.AddProperty(
                "Freigabedatum",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Freigabedatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Freigabedatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            freigabedatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No property here has a ColumnName annotation, so the property name is used as the
            // column name exactly as written. The table must therefore have columns with these
            // exact names, umlaut or ß included, such as FürAzubisGeeignet, KostenWährung and
            // Maßnahmenummer.
            var fürAzubisGeeignet = runtimeEntityType.AddProperty(
                "FürAzubisGeeignet",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("FürAzubisGeeignet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<FürAzubisGeeignet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            fürAzubisGeeignet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // For non-nullable bools the sentinel is the CLR default, false, and EF treats that
            // value as not set. This rule applies to each bool property in this block.
            var hatPraxisanteil = runtimeEntityType.AddProperty(
                "HatPraxisanteil",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("HatPraxisanteil", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<HatPraxisanteil>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            hatPraxisanteil.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var individuellerEinstieg = runtimeEntityType.AddProperty(
                "IndividuellerEinstieg",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("IndividuellerEinstieg", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<IndividuellerEinstieg>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            individuellerEinstieg.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istBerufsbegleitend = runtimeEntityType.AddProperty(
                "IstBerufsbegleitend",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("IstBerufsbegleitend", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<IstBerufsbegleitend>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            istBerufsbegleitend.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istInhouse = runtimeEntityType.AddProperty(
                "IstInhouse",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("IstInhouse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<IstInhouse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            istInhouse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kommentar = runtimeEntityType.AddProperty(
                "Kommentar",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Kommentar", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Kommentar>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kommentar.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kostenBemerkungen = runtimeEntityType.AddProperty(
                "KostenBemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("KostenBemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<KostenBemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kostenBemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ColumnType fixes the store type at decimal(18,2), which allows 18 digits in total
            // with 2 after the point. The largest value is therefore 9999999999999999.99, and an
            // amount such as 12.345 cannot keep its third decimal place.
            var kostenBetrag = runtimeEntityType.AddProperty(
                "KostenBetrag",
                typeof(Nullable<decimal>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("KostenBetrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<KostenBetrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kostenBetrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            kostenBetrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 3 limits the column to three characters, so a four-character value such as
            // ABCD does not fit.
            var kostenWährung = runtimeEntityType.AddProperty(
                "KostenWährung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("KostenWährung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<KostenWährung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 3);
            kostenWährung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This identifier is a nullable string capped at 50 characters, unlike the int
            // AuftragKursNetID. It takes no part in the key, the indexes or the foreign keys set
            // up in this class.
            var kursNetID = runtimeEntityType.AddProperty(
                "KursNetID",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("KursNetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<KursNetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            kursNetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var linkInfomaterial = runtimeEntityType.AddProperty(
                "LinkInfomaterial",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("LinkInfomaterial", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<LinkInfomaterial>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            linkInfomaterial.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var maßnahmenummer = runtimeEntityType.AddProperty(
                "Maßnahmenummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Maßnahmenummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Maßnahmenummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            maßnahmenummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var prüfendeStelle = runtimeEntityType.AddProperty(
                "PrüfendeStelle",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("PrüfendeStelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<PrüfendeStelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            prüfendeStelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Because the type is Nullable<int>, null and 0 are stored as distinct values. The
            // same holds for TnMax, TnMin, Unterrichtszeit, VeranstaltungsortID and
            // ZulassungFörderung.
            var qualiKurzarbeit = runtimeEntityType.AddProperty(
                "QualiKurzarbeit",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("QualiKurzarbeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<QualiKurzarbeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            qualiKurzarbeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnMax = runtimeEntityType.AddProperty(
                "TnMax",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("TnMax", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<TnMax>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tnMax.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnMin = runtimeEntityType.AddProperty(
                "TnMin",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("TnMin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<TnMin>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tnMin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var umfang = runtimeEntityType.AddProperty(
                "Umfang",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Umfang", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Umfang>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            umfang.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var unterrichtBemerkungen = runtimeEntityType.AddProperty(
                "UnterrichtBemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("UnterrichtBemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<UnterrichtBemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            unterrichtBemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unterrichtsform is a non-nullable int with no value converter attached, so the
            // number the entity holds is written unchanged. Sentinel 0 is its unset value.
            var unterrichtsform = runtimeEntityType.AddProperty(
                "Unterrichtsform",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Unterrichtsform", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Unterrichtsform>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            unterrichtsform.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnterrichtsformText is a separate column capped at 50 characters. Nothing in this
            // mapping derives it from Unterrichtsform or keeps the two in step.
            var unterrichtsformText = runtimeEntityType.AddProperty(
                "UnterrichtsformText",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("UnterrichtsformText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<UnterrichtsformText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            unterrichtsformText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var unterrichtszeit = runtimeEntityType.AddProperty(
                "Unterrichtszeit",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Unterrichtszeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Unterrichtszeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            unterrichtszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unterrichtszeiten is an unbounded string column, a different column from the
            // nullable int Unterrichtszeit above.
            var unterrichtszeiten = runtimeEntityType.AddProperty(
                "Unterrichtszeiten",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Unterrichtszeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Unterrichtszeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            unterrichtszeiten.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var veranstaltungsablauf = runtimeEntityType.AddProperty(
                "Veranstaltungsablauf",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Veranstaltungsablauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Veranstaltungsablauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            veranstaltungsablauf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column for the optional link built in CreateForeignKey2. A
            // null value means the row has no Veranstaltungsort.
            var veranstaltungsortID = runtimeEntityType.AddProperty(
                "VeranstaltungsortID",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("VeranstaltungsortID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<VeranstaltungsortID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            veranstaltungsortID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Zeitrahmen is a non-nullable int, so a row always stores a number here, and 0 is the
            // value EF treats as unset.
            var zeitrahmen = runtimeEntityType.AddProperty(
                "Zeitrahmen",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Zeitrahmen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Zeitrahmen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            zeitrahmen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zulassungFörderung = runtimeEntityType.AddProperty(
                "ZulassungFörderung",
                typeof(Nullable<int>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("ZulassungFörderung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<ZulassungFörderung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zulassungFörderung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after all scalar members and before the key. Their
            // members become columns of this entity's table, as set by the annotations in each
            // nested Create.
            var techDaten = Priletra.life.data.CompiledModels.AuftraegeKursNetVeranstaltungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            var zeitraum = Priletra.life.data.CompiledModels.AuftraegeKursNetVeranstaltungenEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key has the single column ID. AddKey only declares the key, and SetPrimaryKey
            // makes it the primary key. A FindKey over an ID property, as done on the principal
            // types in CreateForeignKey1 and CreateForeignKey2, resolves to a key declared this
            // way.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            // These are two non-unique indexes, one on each foreign key column. With them, loading
            // the rows for one AuftraegeKursNet or for one address can seek on the column instead
            // of scanning the table.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragKursNetID });
            var index0 = runtimeEntityType.AddIndex(
                new[] { veranstaltungsortID });

            // The type is returned without foreign keys, navigations or table annotations. The
            // caller has to pass it to CreateForeignKey1, CreateForeignKey2 and CreateAnnotations
            // before the entity is fully described.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragKursNetID to the key over ID on principalEntityType, which the navigations
        /// below type as AuftraegeKursNet, and adds the navigation on each end. FindProperty and
        /// FindKey look members up by name, so both entity types must already have been built by
        /// their Create methods. If the principal has no key over ID, FindKey yields null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means that deleting an AuftraegeKursNet also deletes its dependent rows
            // here. required true matches the non-nullable AuftragKursNetID. unique false makes
            // the relationship one-to-many: a parent with ID 7 can have any number of rows whose
            // AuftragKursNetID is 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragKursNetID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // This is the reference navigation on the dependent side (onDependent true). It is
            // read and written through the AuftragKursNet auto-property and its backing field,
            // found by exact name.
            var auftragKursNet = declaringEntityType.AddNavigation("AuftragKursNet",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("AuftragKursNet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<AuftragKursNet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse collection on the principal. It is typed as a List of this
            // entity, so AuftraegeKursNet must declare a Veranstaltungen property of that type
            // itself, with a matching backing field, for the lookups to succeed.
            var veranstaltungen = principalEntityType.AddNavigation("Veranstaltungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetProperty("Veranstaltungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNet).GetField("<Veranstaltungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same pattern as CreateForeignKey1, but builds the link from
        /// VeranstaltungsortID to the key over ID on the AdressenBase type. The same order rules
        /// apply: Create must already have run for both types.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that when a tracked address is deleted, EF sets
            // VeranstaltungsortID to null on the tracked dependent rows instead of deleting them;
            // the database is not asked to cascade. required is not passed, so the relationship is
            // optional, which fits the nullable foreign key column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VeranstaltungsortID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false);

            // This reference navigation to AdressenBase sits on this entity. It is null whenever
            // VeranstaltungsortID is null.
            var veranstaltungsort = declaringEntityType.AddNavigation("Veranstaltungsort",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AdressenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Veranstaltungsort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Veranstaltungsort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse navigation is declared on AdressenBase and typed as a List of this
            // entity, so one address can be linked to many rows.
            var auftragKursNetVeranstaltung = principalEntityType.AddNavigation("AuftragKursNetVeranstaltung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetProperty("AuftragKursNetVeranstaltung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetField("<AuftragKursNetVeranstaltung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table AuftraegeKursNetVeranstaltungen in schema QBASE. The null
        /// FunctionName, SqlQuery, ViewName and ViewSchema entries state that no function, raw SQL
        /// query or view backs the entity, so queries and saves go only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name here must match the annotations on the TechDaten and
            // Zeitraum complex types, because those types have no table of their own.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeKursNetVeranstaltungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // UseSqlOutputClause false tells the SQL Server provider not to use an OUTPUT clause
            // when saving to this table. The generated ID of an inserted row is then read back by
            // another statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the builder for the TechDaten complex property. Its twelve members are stored as
        /// TechDaten-prefixed columns in the owning entity's table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from Create with the entity type that is being built. Returns the complex
            /// property once all twelve members and the table annotations have been added.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The string is the complex type's model name, made up of the owning entity, the
                // property and the CLR type, so each entity that uses TechDatenType gets its own
                // complex type. propertyCount 12 matches the AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Members are added to techDaten.ComplexType, not to declaringType, so the entity
                // reaches them only through its TechDaten property.
                var techDatenType = techDaten.ComplexType;
                // TechDatenType members bind to explicitly named private fields such as
                // _archiviert, not to auto-property backing fields. Renaming either the property
                // or its field in TechDatenType breaks the matching lookup here.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Each TechDaten member gets an explicit column name with the TechDaten prefix, so
                // Archiviert is stored in the column TechDatenArchiviert of the entity's table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // All four user members (ArchiviertUser, ErstelltUser, GeaendertUser and
                // GeloeschtUser) are capped at 4 characters, so a five-character value such as
                // ABCDE does not fit.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel is
                // default(DateTime), the same as DateTime.MinValue with unspecified kind, and EF
                // treats that value as not set.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only TechDaten string with nullable false, so its column
                // TechDatenErstelltUser is mapped as non-nullable.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain non-nullable bool column with sentinel false. This mapping
                // attaches no query filter or other behaviour to it.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string capped at 50 characters, and V5ID below is an
                // optional int. Both follow the same prefix rule: they are stored in
                // TechDatenV5DbName and TechDatenV5ID.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(Nullable<int>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // These annotations place the complex type in the same schema and table as the
                // owning entity. TechDaten columns are therefore read and written as part of the
                // entity row rather than through a separate table.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "AuftraegeKursNetVeranstaltungen");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Holds the builder for the Zeitraum complex property: two nullable dates stored as the
        /// columns ZeitraumBis and ZeitraumVon of the owning table.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the two members added below. As with TechDaten, the
                // model name includes the owning entity and the property, so the complex type
                // belongs to this entity alone.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeKursNetVeranstaltungen).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var zeitraumType = zeitraum.ComplexType;
                // ZeitraumType binds to the plain lowercase fields bis and von, which are named
                // differently from both TechDatenType's underscored fields and auto-property
                // backing fields. Each name must match ZeitraumType exactly.
                var bis = zeitraumType.AddProperty(
                    "Bis",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Either end of the range may be null. A range with only Von set, for example, is
                // stored with ZeitraumBis as NULL, and nothing in this mapping checks that Von
                // comes before Bis.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = zeitraumType.AddProperty(
                    "Von",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The table and schema repeat those from CreateAnnotations, because the complex
                // type has no table of its own and its columns sit in the entity's row.
                zeitraumType.AddAnnotation("Relational:FunctionName", null);
                zeitraumType.AddAnnotation("Relational:Schema", "QBASE");
                zeitraumType.AddAnnotation("Relational:SqlQuery", null);
                zeitraumType.AddAnnotation("Relational:TableName", "AuftraegeKursNetVeranstaltungen");
                zeitraumType.AddAnnotation("Relational:ViewName", null);
                zeitraumType.AddAnnotation("Relational:ViewSchema", null);

                return zeitraum;
            }
        }
    }
}
