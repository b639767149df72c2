/*
 * Builds the EF Core runtime metadata for the Auftraege entity. It covers the scalar columns,
 * three complex properties whose members are flattened into columns of the same table, the primary
 * key, the indexes, the foreign keys with navigations on both ends, and the table mapping. Create
 * must run first: the CreateForeignKey methods find the dependent columns by name on the entity
 * type it returns, and they look up each principal key through its ID property. CreateAnnotations
 * only adds table-level settings. Every member is reached through a field found by reflection, so
 * renaming a property or its field makes that lookup return null.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal surface. The metadata calls it makes (AddEntityType,
    /// AddProperty, AddComplexProperty and the rest) belong to EF Core's internal runtime model
    /// API, so this class has to match the EF Core package the project references.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeEntityType
    {
        /// <summary>
        /// Registers Auftraege on the given model and returns the new entity type, which is then
        /// handed to CreateForeignKey1 through CreateForeignKey11 and to CreateAnnotations. With no
        /// baseEntityType argument, Auftraege gets no base type. The steps run in a fixed order:
        /// scalar properties first, then complex properties, then the key and the indexes. That
        /// order matters because AddKey and AddIndex take the property objects returned earlier,
        /// not property names.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: 30 AddProperty calls below, 3 complex
            // properties (Controlling, TechDaten, Zeitraum), 11 unnamed indexes, 1 key and 11
            // CreateForeignKey methods. Adding or removing a column, index or relationship means
            // changing the matching count here as well. sharedClrType false ties the CLR class
            // Auftraege to this single entity type. indexerPropertyInfo null means no property is
            // reached through an indexer.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Auftraege",
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 30,
                navigationCount: 48,
                complexPropertyCount: 3,
                foreignKeyCount: 11,
                unnamedIndexCount: 11,
                keyCount: 1);

            // Primary key column. With ValueGenerated.OnAdd and sentinel 0, a new Auftraege whose
            // ID is still 0 counts as having no key yet, so the insert leaves ID out and the
            // database supplies it. A nonzero ID is treated as already set. afterSaveBehavior
            // Throw makes EF Core raise an exception if ID is modified on an entity that has
            // already been saved, since the key identifies the tracked row.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("ID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, so the database assigns the number on
            // insert. EF Core reads the assigned value back into ID after the insert, so the
            // entity has its real key once SaveChanges returns. This is the only property in the
            // class with IdentityColumn.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // First of four nullable AghKonto integers (AghKontoFk, AghKontoMaE, AghKontoMkp,
            // AghKontoVz). Unlike the AghProdukt columns further down, they get no index and no
            // foreign key in this class. To EF Core they are plain numbers: a null is stored as
            // NULL, and no reference to another table is checked.
            var aghKontoFk = runtimeEntityType.AddProperty(
                "AghKontoFk",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghKontoFk", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghKontoFk>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // ValueGenerationStrategy None means SQL Server never generates this int column, so
            // the value always comes from the entity. Every property after ID carries the same
            // None setting, including non-integer ones, and only ID uses IdentityColumn.
            aghKontoFk.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AghKontoFk: an int that may be null and belongs to no relationship.
            var aghKontoMaE = runtimeEntityType.AddProperty(
                "AghKontoMaE",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghKontoMaE", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghKontoMaE>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghKontoMaE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var aghKontoMkp = runtimeEntityType.AddProperty(
                "AghKontoMkp",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghKontoMkp", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghKontoMkp>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghKontoMkp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var aghKontoVz = runtimeEntityType.AddProperty(
                "AghKontoVz",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghKontoVz", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghKontoVz>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghKontoVz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to Produkte, connected in CreateForeignKey1 and indexed near
            // the end of Create. It is one of five columns on Auftraege that point at Produkte
            // (AghProduktFkID, AghProduktMaeID, AghProduktMkpID, AghProduktVzID, ProdukteID). Each
            // has its own navigation pair, so Produkte keeps a separate inverse collection per
            // column, and an Auftraege can reference up to five different Produkte rows at once.
            var aghProduktFkID = runtimeEntityType.AddProperty(
                "AghProduktFkID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktFkID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktFkID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghProduktFkID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second Produkte reference, connected in CreateForeignKey2. A null value leaves the
            // AghProduktMae navigation empty.
            var aghProduktMaeID = runtimeEntityType.AddProperty(
                "AghProduktMaeID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktMaeID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktMaeID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghProduktMaeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Third Produkte reference, connected in CreateForeignKey3 through the AghProduktMkp
            // navigation.
            var aghProduktMkpID = runtimeEntityType.AddProperty(
                "AghProduktMkpID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktMkpID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktMkpID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghProduktMkpID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Fourth Produkte reference, connected in CreateForeignKey4 through the AghProduktVz
            // navigation.
            var aghProduktVzID = runtimeEntityType.AddProperty(
                "AghProduktVzID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktVzID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktVzID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghProduktVzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable reference to Rechnungen, connected in CreateForeignKey5. AghReVorlageTnID
            // below is a second, independent reference to the same Rechnungen table, so the two
            // may hold the same or different invoice IDs.
            var aghReVorlageID = runtimeEntityType.AddProperty(
                "AghReVorlageID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghReVorlageID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghReVorlageID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghReVorlageID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second Rechnungen reference, connected in CreateForeignKey6 with its own navigation
            // pair, so Rechnungen can tell which of its Auftraege point at it through this column.
            var aghReVorlageTnID = runtimeEntityType.AddProperty(
                "AghReVorlageTnID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghReVorlageTnID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghReVorlageTnID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            aghReVorlageTnID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable reference to Angebote, connected in CreateForeignKey7. A null value means
            // the Auftraege has no Angebot.
            var angeboteID = runtimeEntityType.AddProperty(
                "AngeboteID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AngeboteID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AngeboteID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            angeboteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a nullable double, so fractional values such as 12.5 are accepted. The
            // model has no rule tying it to AnzahlTnMin, so a minimum larger than the maximum is
            // stored as given.
            var anzahlTnMax = runtimeEntityType.AddProperty(
                "AnzahlTnMax",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AnzahlTnMax", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AnzahlTnMax>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            anzahlTnMax.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var anzahlTnMin = runtimeEntityType.AddProperty(
                "AnzahlTnMin",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AnzahlTnMin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AnzahlTnMin>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            anzahlTnMin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required text. No nullable argument is passed, so the column is NOT NULL and an
            // Auftraege needs a non-null Anzeigename when saved. maxLength 255 caps the column
            // width. It is one of only two required string columns on the entity itself;
            // Leistungstitel is the other.
            var anzeigename = runtimeEntityType.AddProperty(
                "Anzeigename",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Anzeigename", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Anzeigename>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 255);
            anzeigename.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of at most 50 characters. AuftragsNrIntern below has the same limits,
            // and neither column is indexed or unique in this model, so two Auftraege may carry
            // the same number.
            var auftragsNrDebitor = runtimeEntityType.AddProperty(
                "AuftragsNrDebitor",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AuftragsNrDebitor", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AuftragsNrDebitor>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            auftragsNrDebitor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var auftragsNrIntern = runtimeEntityType.AddProperty(
                "AuftragsNrIntern",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AuftragsNrIntern", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AuftragsNrIntern>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            auftragsNrIntern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable date. The sentinel is the default DateTime value, the value an unset
            // field holds. Because the column is not generated, an Auftraege created without
            // setting Auftragsdatum is saved with that default rather than a database-chosen date.
            var auftragsdatum = runtimeEntityType.AddProperty(
                "Auftragsdatum",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Auftragsdatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Auftragsdatum>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            auftragsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text with no maxLength, so no length limit is set, unlike the capped text
            // columns above. GesetzlicheGrundlage and Leistungsbeschreibung below follow the same
            // pattern.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Eigenschaften", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var gesetzlicheGrundlage = runtimeEntityType.AddProperty(
                "GesetzlicheGrundlage",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("GesetzlicheGrundlage", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<GesetzlicheGrundlage>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            gesetzlicheGrundlage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no index and no relationship in this class, so any number, or
            // null, is stored unchecked.
            var kostenstelle = runtimeEntityType.AddProperty(
                "Kostenstelle",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Kostenstelle", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Kostenstelle>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kostenstelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var leistungsbeschreibung = runtimeEntityType.AddProperty(
                "Leistungsbeschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Leistungsbeschreibung", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Leistungsbeschreibung>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            leistungsbeschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required text without a length limit. No nullable argument is passed, so the column
            // is NOT NULL, while its size is unbounded, unlike Anzeigename.
            var leistungstitel = runtimeEntityType.AddProperty(
                "Leistungstitel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Leistungstitel", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Leistungstitel>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);
            leistungstitel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int and the dependent side of the required, cascading relationship set
            // up in CreateForeignKey8. Sentinel 0 is the value an unset field holds. Since the
            // relationship is required, an Auftraege must point at an existing Mandanten row by
            // the time it is saved.
            var mandantenID = runtimeEntityType.AddProperty(
                "MandantenID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("MandantenID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<MandantenID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            mandantenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Fifth column pointing at Produkte, connected in CreateForeignKey9 through the plain
            // Produkt navigation and the Auftraege collection on Produkte.
            var produkteID = runtimeEntityType.AddProperty(
                "ProdukteID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("ProdukteID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<ProdukteID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            produkteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the column has three states: true, false and null. Code reading it
            // has to handle null separately from false.
            var schulferien = runtimeEntityType.AddProperty(
                "Schulferien",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Schulferien", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Schulferien>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            schulferien.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable reference to FirmenAdressen, connected in CreateForeignKey10 through the
            // Standort navigation.
            var standortID = runtimeEntityType.AddProperty(
                "StandortID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("StandortID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<StandortID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            standortID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable reference to AuftraegeTypen, connected in CreateForeignKey11 through the
            // Typ navigation.
            var typID = runtimeEntityType.AddProperty(
                "TypID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("TypID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<TypID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            typID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false, the default of an unset field, so a new
            // Auftraege that never sets it is saved with false.
            var verwendetStufen = runtimeEntityType.AddProperty(
                "VerwendetStufen",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("VerwendetStufen", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<VerwendetStufen>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            verwendetStufen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no index and no relationship, like Kostenstelle.
            var zeitmodell = runtimeEntityType.AddProperty(
                "Zeitmodell",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Zeitmodell", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Zeitmodell>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            zeitmodell.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The three complex properties are added after all 30 scalar columns. Each nested
            // Create reads its members from a separate value type class but maps them to columns
            // of the Auftraege table, so a single row holds the Controlling, TechDaten and
            // Zeitraum values side by side with the scalar columns.
            AuftraegeEntityType.ControllingComplexProperty.Create(runtimeEntityType);
            AuftraegeEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            AuftraegeEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // Single-column primary key on ID. The array form is the same one a composite key
            // would use.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // SetPrimaryKey takes the key object AddKey returned, so it must come after AddKey.
            // Without it, ID would be an alternate key and the entity would have no primary key.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on AghProduktFkID. It starts a run of eleven unnamed indexes, one
            // for each foreign key column used in the CreateForeignKey methods, which is what
            // unnamedIndexCount 11 above counts. Each takes the property object created earlier in
            // this method.
            var index = runtimeEntityType.AddIndex(
                new[] { aghProduktFkID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { aghProduktMaeID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { aghProduktMkpID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { aghProduktVzID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { aghReVorlageID });

            var index4 = runtimeEntityType.AddIndex(
                new[] { aghReVorlageTnID });

            var index5 = runtimeEntityType.AddIndex(
                new[] { angeboteID });

            // MandantenID is the only non-nullable column among the eleven indexed ones, matching
            // the one required relationship in CreateForeignKey8.
            var index6 = runtimeEntityType.AddIndex(
                new[] { mandantenID });

            var index7 = runtimeEntityType.AddIndex(
                new[] { produkteID });

            var index8 = runtimeEntityType.AddIndex(
                new[] { standortID });

            var index9 = runtimeEntityType.AddIndex(
                new[] { typID });

            // The caller receives the finished entity type and passes it on to the foreign key
            // methods and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AghProduktFkID to the ID key of Produkte. principalEntityType must be the Produkte
        /// entity type with its key on ID already added, and declaringEntityType must already
        /// contain AghProduktFkID from Create. ClientSetNull means that when a tracked Produkte is
        /// deleted, EF Core sets AghProduktFkID to null on the Auftraege it tracks. Rows not loaded
        /// are left alone, so the database can refuse the delete while such rows still point at it.
        /// unique false makes the link many-to-one.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghProduktFkID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // onDependent true places this reference navigation on Auftraege itself. Its
            // AghProduktFk property holds the loaded Produkte, or null when the key is null or the
            // reference has not been loaded.
            var aghProduktFk = declaringEntityType.AddNavigation("AghProduktFk",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktFk", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktFk>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            // Inverse side: a List of Auftraege on Produkte, named AuftraegeFk, holding each
            // loaded Auftraege whose AghProduktFkID equals that Produkte's ID. The property and
            // backing field are looked up on Produkte, not on Auftraege.
            var auftraegeFk = principalEntityType.AddNavigation("AuftraegeFk",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("AuftraegeFk", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<AuftraegeFk>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1 for AghProduktMaeID, with the AghProduktMae reference
        /// on Auftraege and the AuftraegeMae collection on Produkte. Giving each Produkte column
        /// its own pair of navigation names keeps the five relationships to Produkte apart in the
        /// model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghProduktMaeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var aghProduktMae = declaringEntityType.AddNavigation("AghProduktMae",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktMae", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktMae>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraegeMae = principalEntityType.AddNavigation("AuftraegeMae",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("AuftraegeMae", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<AuftraegeMae>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Third Produkte relationship, for AghProduktMkpID, optional and with ClientSetNull like
        /// the two before it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghProduktMkpID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var aghProduktMkp = declaringEntityType.AddNavigation("AghProduktMkp",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktMkp", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktMkp>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            // The AuftraegeMkp collection on Produkte lists only the Auftraege linked through
            // AghProduktMkpID. An Auftraege linked to the same Produkte through another column
            // appears in a different collection.
            var auftraegeMkp = principalEntityType.AddNavigation("AuftraegeMkp",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("AuftraegeMkp", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<AuftraegeMkp>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Fourth Produkte relationship, for AghProduktVzID, with the AghProduktVz reference and
        /// the AuftraegeVz collection.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghProduktVzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var aghProduktVz = declaringEntityType.AddNavigation("AghProduktVz",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghProduktVz", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghProduktVz>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraegeVz = principalEntityType.AddNavigation("AuftraegeVz",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("AuftraegeVz", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<AuftraegeVz>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AghReVorlageID to the ID key of Rechnungen. The principal here is Rechnungen, not
        /// Produkte, so the principal argument must be the Rechnungen entity type. The relationship
        /// is optional with ClientSetNull, like the Produkte ones.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghReVorlageID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var aghReVorlage = declaringEntityType.AddNavigation("AghReVorlage",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Rechnungen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghReVorlage", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghReVorlage>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            // The inverse property name contains the character ä, and both GetProperty and
            // GetField match names exactly. The spelling in the Rechnungen class must therefore be
            // identical, or the reflection lookups return null.
            var aufträgeAghRe = principalEntityType.AddNavigation("AufträgeAghRe",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetProperty("AufträgeAghRe", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetField("<AufträgeAghRe>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Second Rechnungen relationship, for AghReVorlageTnID, paired with AghReVorlageTn on
        /// Auftraege and AufträgeAghReTn on Rechnungen. It is independent of CreateForeignKey5, so
        /// clearing one key leaves the other untouched.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AghReVorlageTnID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var aghReVorlageTn = declaringEntityType.AddNavigation("AghReVorlageTn",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Rechnungen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("AghReVorlageTn", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<AghReVorlageTn>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var aufträgeAghReTn = principalEntityType.AddNavigation("AufträgeAghReTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetProperty("AufträgeAghReTn", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetField("<AufträgeAghReTn>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AngeboteID to Angebote. The reference on Auftraege is called Angebot, and the
        /// inverse collection on Angebote is called Auftraege. The relationship is optional, with
        /// ClientSetNull.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey7(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AngeboteID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var angebot = declaringEntityType.AddNavigation("Angebot",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Angebote),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Angebot", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Angebot>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraege = principalEntityType.AddNavigation("Auftraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Angebote).GetProperty("Auftraege", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Angebote).GetField("<Auftraege>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relationship here. MandantenID may not be null, and
        /// DeleteBehavior.Cascade means that deleting a tracked Mandanten makes EF Core mark its
        /// tracked Auftraege as deleted too, instead of setting their key to null. unique is not
        /// passed, so it keeps its default and the link stays many-to-one.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey8(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Mandant", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            // Mandanten, Angebote, Produkte, FirmenAdressen and AuftraegeTypen each get a
            // collection named Auftraege. The name repeats without clashing because each
            // navigation belongs to a different principal type.
            var auftraege = principalEntityType.AddNavigation("Auftraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Auftraege", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Auftraege>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ProdukteID to Produkte through the Produkt reference. On the Produkte side it uses
        /// the collection named Auftraege, separate from AuftraegeFk, AuftraegeMae, AuftraegeMkp
        /// and AuftraegeVz.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey9(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProdukteID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Produkt", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Produkt>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraege = principalEntityType.AddNavigation("Auftraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Auftraege", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Auftraege>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links StandortID to FirmenAdressen. The dependent navigation is named Standort, while
        /// its CLR type is FirmenAdressen. The relationship is optional, with ClientSetNull.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey10(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StandortID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var standort = declaringEntityType.AddNavigation("Standort",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Standort", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Standort>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraege = principalEntityType.AddNavigation("Auftraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("Auftraege", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<Auftraege>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TypID to AuftraegeTypen, with the Typ reference on Auftraege and the Auftraege
        /// collection on AuftraegeTypen. The relationship is optional, with ClientSetNull.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey11(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TypID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var typ = declaringEntityType.AddNavigation("Typ",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Typ", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Typ>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            var auftraege = principalEntityType.AddNavigation("Auftraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Auftraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Auftraege", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Auftraege>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the store mapping for Auftraege: table Auftraege in schema QBASE. Unlike Create, it
        /// adds only annotations and no properties, keys or navigations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are explicitly null, so the entity
            // maps only to the table, and not to a database function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Auftraege");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core does not use an OUTPUT clause in its SQL Server save
            // statements. It reads the IDENTITY value of ID back with a different statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds Controlling, a single ControllingType value on Auftraege (collection false) that
        /// holds two nested levels, L1 and L2.
        /// </summary>
        public static class ControllingComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name in the model. It embeds the path
                // Auftraege.Controlling, so this use of ControllingType gets its own complex type.
                // complexPropertyCount 2 matches the L1 and L2 calls below.
                var controlling = declaringType.AddComplexProperty(
                    "Controlling",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType),
                    "Priletra.life.data.EntityClasses.Auftraege.Controlling#ControllingType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Controlling", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Controlling>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    collection: false,
                    complexPropertyCount: 2);

                // L1 and L2 are added to this complex type, so they can only be created after
                // AddComplexProperty has returned it.
                var complexType = controlling.ComplexType;

                L1ComplexProperty.Create(complexType);
                L2ComplexProperty.Create(complexType);

                // Repeats schema QBASE and table Auftraege so that the complex type's members
                // resolve to columns of the entity's own table rather than a separate one.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Auftraege");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return controlling;
            }
            /// <summary>
            /// Maps level L1 of Controlling. The fields here are named private fields such as _l1
            /// and _benutzer, not auto-property backing fields, so renaming a field in
            /// ControllingType or ControllingLevelType needs the same change in these GetField
            /// calls.
            /// </summary>
            public static class L1ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The type name appends L1#ControllingLevelType to the Controlling path, which
                    // keeps this use apart from L2 even though both share the CLR type
                    // ControllingLevelType. propertyCount 6 matches the six AddProperty calls
                    // below.
                    var l1 = declaringType.AddComplexProperty(
                        "L1",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Auftraege.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        collection: false,
                        propertyCount: 6);

                    var complexType = l1.ComplexType;

                    // Nullable text with no length limit.
                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Each member gets an explicit column name with the prefix ControllingL1, so
                    // Benutzer becomes column ControllingL1Benutzer. L2 uses ControllingL2, which
                    // keeps the two copies of ControllingLevelType in separate columns of the same
                    // table.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Nullable date, stored in column ControllingL1StatusDatum.
                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Nullable double. The model sets no range, so values outside 0 to 100 are
                    // stored as given.
                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Nullable text without a length limit, stored in ControllingL1StatusText.
                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Nullable int, stored in ControllingL1StatusWert.
                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Nullable date, stored in ControllingL1Termin. No rule relates it to
                    // StatusDatum.
                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Points the L1 complex type at table Auftraege in QBASE, the same table as
                    // the entity and Controlling.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Auftraege");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return l1;
                }
            }
            /// <summary>
            /// Same six members as L1, with column prefix ControllingL2. Both levels read
            /// ControllingLevelType, so a member added to that type needs an AddProperty call in
            /// both classes and a higher propertyCount in both.
            /// </summary>
            public static class L2ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The type name ends in L2#ControllingLevelType and the field is _l2 on
                    // ControllingType, which are the two places that differ from the L1
                    // registration.
                    var l2 = declaringType.AddComplexProperty(
                        "L2",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Auftraege.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        collection: false,
                        propertyCount: 6);

                    var complexType = l2.ComplexType;

                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Column ControllingL2Benutzer. The member name is the same as in L1, but its
                    // column is not.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Nullable date in column ControllingL2StatusDatum.
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Nullable double in ControllingL2StatusProzent, with no range set, as in L1.
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Nullable text in ControllingL2StatusText.
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Nullable int in ControllingL2StatusWert.
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // Nullable date in ControllingL2Termin.
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Points the L2 complex type at the Auftraege table in QBASE as well.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Auftraege");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return l2;
                }
            }
        }
        /// <summary>
        /// Adds TechDaten, a single TechDatenType value flattened into twelve columns with the
        /// prefix TechDaten. They form four groups: an Erstellt date and user, a Geaendert date and
        /// user, flag-date-user triples for Archiviert and Geloescht, and the V5DbName and V5ID
        /// pair.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. The fields follow
                // the underscore naming, such as _archiviert.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Auftraege.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("TechDaten", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    collection: false,
                    propertyCount: 12);

                var complexType = techDaten.ComplexType;

                // Non-nullable bool with sentinel false, stored in TechDatenArchiviert. A new
                // Auftraege that never sets it is saved with false.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date, so it can stay null while Archiviert is false. Nothing in the
                // model forces the flag and the date to agree.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable user text capped at 4 characters. All four user columns in TechDaten
                // share this limit, so longer values do not fit the column.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only non-nullable date in TechDaten. The sentinel is the default DateTime,
                // so an unset ErstelltDatum is saved as that default value, because the column is
                // neither nullable nor generated.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required user text of at most 4 characters. It is the only TechDaten user column
                // without nullable true, so a null value is rejected when the row is saved.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date in TechDatenGeaendertDatum. Null is allowed, so a row that has
                // never been changed can leave it empty.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, 4-character user text paired with GeaendertDatum.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false, stored in TechDatenGeloescht, and paired
                // with GeloeschtDatum and GeloeschtUser in the same pattern as Archiviert.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date in TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, 4-character user text in TechDatenGeloeschtUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable text capped at 50 characters, paired with V5ID below.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with no index or relationship, so it is stored exactly as the
                // entity holds it.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Maps TechDaten to the Auftraege table in QBASE, like the other complex types.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Auftraege");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
        /// <summary>
        /// Adds Zeitraum, a single ZeitraumType value holding two nullable dates, stored in columns
        /// ZeitraumVon and ZeitraumBis. propertyCount 2 matches the two AddProperty calls below.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The member is looked up through the auto-property backing field of Zeitraum on
                // Auftraege. Inside ZeitraumType, though, the fields are named bis and von with no
                // underscore, unlike the other value types, and the GetField calls below must use
                // exactly those names.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Auftraege.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Zeitraum", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Zeitraum>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    collection: false,
                    propertyCount: 2);

                var complexType = zeitraum.ComplexType;

                // Nullable end date. The model does not compare it with Von, so a Bis earlier than
                // Von, or only one of the two being set, is stored as given.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Explicit column name ZeitraumBis, built as the Zeitraum prefix plus the member
                // name, like the Controlling and TechDaten columns.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable start date, read through the field von.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Maps the Zeitraum members to the Auftraege table in schema QBASE.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Auftraege");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create ignores this returned complex property, as it does the ones
                // from Controlling and TechDaten, because each is already attached to the entity
                // type.
                return zeitraum;
            }
        }
    }
}
