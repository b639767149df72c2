/*
 * Describes one entity class to Entity Framework Core as a prebuilt runtime model and maps it to
 * one SQL Server table. The table holds twenty-four scalar columns, two complex properties whose
 * members become prefixed columns of the same row, an identity primary key, five indexes and five
 * foreign keys. Create must run first, because each CreateForeignKey method finds by name the
 * columns that Create adds. Each of those methods also needs its principal entity type already
 * built with the key it targets. CreateAnnotations then sets the table mapping on the same
 * RuntimeEntityType. No method keeps state of its own; everything built lives in the RuntimeModel
 * and RuntimeEntityType objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The class holds only static methods and nested static classes, so it has no instances or
    /// fields. The attribute marks it as Entity Framework Core infrastructure rather than API meant
    /// for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class PriletraVerträgeBedingungenEntityType
    {
        /// <summary>
        /// Registers the entity type with every scalar and complex member on the given model and
        /// returns it, so the caller can pass it on to the foreign key methods and to
        /// CreateAnnotations. With baseEntityType left null the type has no base entity type. The
        /// key and indexes are added only after every property exists, because AddKey and AddIndex
        /// take the property objects created earlier in this method.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string and the CLR type both identify the entity class. Each count equals
            // what is added here and in the five CreateForeignKey methods: 24 scalar properties, 5
            // dependent-side navigations, 1 key, 5 foreign keys, 5 indexes and 2 complex
            // properties. Adding or removing a member means changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen",
                typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen),
                baseEntityType,
                propertyCount: 24,
                navigationCount: 5,
                keyCount: 1,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                complexPropertyCount: 2);

            // ID is the primary key. ValueGenerated.OnAdd with sentinel 0 means an entity whose ID
            // is still 0 at insert counts as having no key yet, so the value comes from the
            // database. The Throw after-save behavior makes changing ID on an already saved entity
            // an error at SaveChanges. PreferField, used on every member in this file, makes EF
            // read and write the backing field directly instead of the property accessors.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which is where the value for
            // the OnAdd generation above comes from. It is the only column here with a generation
            // strategy other than None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each fieldInfo lookup names the hidden backing field that C# gives an auto-property,
            // here <AnzahlInklLizenzen>k__BackingField. If the property is rewritten with an
            // explicit field, this string must change as well, since GetField returns null when no
            // field has that name. DeclaredOnly limits both lookups to members declared on the
            // entity class itself and excludes inherited ones.
            var anzahlInklLizenzen = runtimeEntityType.AddProperty(
                "AnzahlInklLizenzen",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("AnzahlInklLizenzen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<AnzahlInklLizenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // The None strategy means SQL Server generates nothing for this column. Every column
            // except ID carries the same annotation, including the complex members, so their
            // values come only from the application.
            anzahlInklLizenzen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true is what lets this int? column hold NULL. A property added without it
            // is mapped as required, as the bool and plain int columns further down are.
            var anzahlLizenzen = runtimeEntityType.AddProperty(
                "AnzahlLizenzen",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("AnzahlLizenzen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<AnzahlLizenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            anzahlLizenzen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreateForeignKey1 finds BasisProduktId by this exact name and points it at the ID
            // key of Produkte. Because the column is nullable, a row may leave it NULL and
            // reference no Produkte row at all.
            var basisProduktId = runtimeEntityType.AddProperty(
                "BasisProduktId",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("BasisProduktId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<BasisProduktId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // BasisProduktId is also the column of the first single-column index added in Create.
            basisProduktId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Beschreibung has no maxLength. Nothing in this metadata limits its length, unlike
            // Modul, which is capped at 50, and the user members of TechDaten, which are capped at
            // 4.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DatenbankID is an optional reference to PriletraVerträgeDatenbanken. NULL means the
            // condition applies to no particular database entry.
            var datenbankID = runtimeEntityType.AddProperty(
                "DatenbankID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("DatenbankID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<DatenbankID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // DatenbankID gets a single-column index in Create and a foreign key in
            // CreateForeignKey2. The index is built from this property object, and the foreign key
            // finds the property by its exact name.
            datenbankID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is a second nullable string with no length limit in this metadata.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IstAktivBedingung starts a run of seven bool flags, ending with IstTnBedingung. None
            // of them has a nullable argument, so each column is required and a row always stores
            // true or false. Each sentinel is false, the default of bool.
            var istAktivBedingung = runtimeEntityType.AddProperty(
                "IstAktivBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstAktivBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstAktivBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // These flags have no value generation, so on insert EF sends whatever the backing
            // field holds. A new entity that never sets a flag therefore stores false for it.
            istAktivBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IstBenutzerBedingung and the flags after it repeat the shape of IstAktivBedingung: a
            // required bool with sentinel false and no generation strategy.
            var istBenutzerBedingung = runtimeEntityType.AddProperty(
                "IstBenutzerBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstBenutzerBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstBenutzerBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istBenutzerBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istMitarbeiterBedingung = runtimeEntityType.AddProperty(
                "IstMitarbeiterBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstMitarbeiterBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstMitarbeiterBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istMitarbeiterBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istNichtTnvBedingung = runtimeEntityType.AddProperty(
                "IstNichtTnvBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstNichtTnvBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstNichtTnvBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istNichtTnvBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istStoBedingung = runtimeEntityType.AddProperty(
                "IstStoBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstStoBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstStoBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istStoBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istTextBedingung = runtimeEntityType.AddProperty(
                "IstTextBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstTextBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstTextBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istTextBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istTnBedingung = runtimeEntityType.AddProperty(
                "IstTnBedingung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("IstTnBedingung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<IstTnBedingung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istTnBedingung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is a nullable int. Unlike BasisProduktId, DatenbankID, ModulProduktId and
            // SpeicherProduktId, it has no index and no foreign key in this class, so this model
            // links it to no other table.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("MandantID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 caps Modul in this model and shapes its column mapping. EF itself does
            // not check the length before saving, so an overlong value is rejected, if at all, by
            // the database.
            var modul = runtimeEntityType.AddProperty(
                "Modul",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Modul", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Modul>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            modul.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ModulProduktId is the second column pointing at Produkte and is used by
            // CreateForeignKey3. BasisProduktId, ModulProduktId and SpeicherProduktId all
            // reference the same principal type, and each has its own pair of navigations.
            var modulProduktId = runtimeEntityType.AddProperty(
                "ModulProduktId",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("ModulProduktId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<ModulProduktId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // ModulProduktId gets its own single-column index in Create.
            modulProduktId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Preis is a nullable decimal. A NULL stays NULL and is not turned into 0, since the
            // property type is decimal?.
            var preis = runtimeEntityType.AddProperty(
                "Preis",
                typeof(decimal?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Preis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Preis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // decimal(18,2) keeps two digits after the point and up to sixteen before it. For
            // example, 1234.5 is stored and read back as 1234.50, and a value with seventeen whole
            // digits does not fit.
            preis.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            preis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PreisProAnzahl and PreisProSpeicherplatz get the same decimal(18,2) column type as
            // Preis, so all three price columns share one precision and scale. Changing one
            // without the others would give them different rounding limits.
            var preisProAnzahl = runtimeEntityType.AddProperty(
                "PreisProAnzahl",
                typeof(decimal?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("PreisProAnzahl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<PreisProAnzahl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            preisProAnzahl.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            preisProAnzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var preisProSpeicherplatz = runtimeEntityType.AddProperty(
                "PreisProSpeicherplatz",
                typeof(decimal?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("PreisProSpeicherplatz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<PreisProSpeicherplatz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            preisProSpeicherplatz.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            preisProSpeicherplatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SpeicherProduktId is the third reference to Produkte. It is used by
            // CreateForeignKey4 and gets its own index in Create.
            var speicherProduktId = runtimeEntityType.AddProperty(
                "SpeicherProduktId",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("SpeicherProduktId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<SpeicherProduktId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            speicherProduktId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike most numeric columns here, Speicherplatz is a non-nullable int with sentinel
            // 0. Every row stores a number, and an entity that never sets it saves 0.
            var speicherplatz = runtimeEntityType.AddProperty(
                "Speicherplatz",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Speicherplatz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Speicherplatz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            speicherplatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VertragVersion and VertragsNr together form the foreign key to Verträge in
            // CreateForeignKey5. Both are required ints, so every row carries both values and
            // points at one Verträge row by its VertragsNr and Version.
            var vertragVersion = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("VertragVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<VertragVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            vertragVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // After ID, the properties follow ordinal name order. That order puts VertragVersion
            // before VertragsNr, because capital V sorts before lowercase s, and SpeicherProduktId
            // before Speicherplatz. New properties can be placed by the same rule.
            var vertragsNr = runtimeEntityType.AddProperty(
                "VertragsNr",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("VertragsNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<VertragsNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            vertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Both complex properties are registered on this entity type before it is returned.
            // Their members are stored as columns of the same row, not in a separate table.
            GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. It is the only key on this type, which is why keyCount
            // is 1.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey makes this key the identity EF uses to track instances of this type,
            // so two tracked entities with the same ID conflict.
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the four nullable reference columns gets a single-column index, so rows for
            // a given Produkte or PriletraVerträgeDatenbanken ID can be found through the index.
            // These four together with the composite index below make the five in
            // unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { basisProduktId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { datenbankID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { modulProduktId });

            var index2 = runtimeEntityType.AddIndex(
                new[] { speicherProduktId });

            // The composite index lists VertragsNr before VertragVersion, the same order as the
            // foreign key in CreateForeignKey5. A filter on VertragsNr 1001 alone can use the
            // leading column, and a filter on VertragsNr 1001 with VertragVersion 3 uses both
            // columns.
            var index3 = runtimeEntityType.AddIndex(
                new[] { vertragsNr, vertragVersion });

            // The returned type still lacks its foreign keys and its table annotations. Those come
            // from the CreateForeignKey methods and from CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BasisProduktId to the ID key of principalEntityType. That type must be Produkte,
        /// because the inverse navigation below reflects on the Produkte class. No delete behavior
        /// or required flag is passed, so the library defaults apply and the relationship stays
        /// optional, matching the nullable column.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey return null when a name or key is not found. The !
            // operators only silence the nullable checker and add no run-time check, so both names
            // must match properties that already exist: BasisProduktId from Create, and an ID key
            // on the principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BasisProduktId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // The reference navigation on the dependent side, onDependent: true, reaches the
            // Produkte row from a loaded entity of this class. EF keeps it in step with
            // BasisProduktId when it fixes up tracked entities.
            var basisProdukt = declaringEntityType.AddNavigation("BasisProdukt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("BasisProdukt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<BasisProdukt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Produkte is a List of this entity. Its name ties it to
            // BasisProduktId only, so it is separate from the two other collections that point at
            // the same Produkte rows through ModulProduktId and SpeicherProduktId.
            var basisQlVertragsBedingungen = principalEntityType.AddNavigation("BasisQlVertragsBedingungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetProperty("BasisQlVertragsBedingungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetField("<BasisQlVertragsBedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but for DatenbankID. Here principalEntityType must be
        /// PriletraVerträgeDatenbanken, because the inverse collection reflects on that class, and
        /// the relationship is again optional with the default delete behavior.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The column is looked up by name, so it must match the DatenbankID property added in
            // Create. The principal must already have a key made of its ID property alone.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatenbankID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Datenbank is the reference from a row here to its PriletraVerträgeDatenbanken entry
            // and is filled from DatenbankID.
            var datenbank = declaringEntityType.AddNavigation("Datenbank",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Datenbank", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Datenbank>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection on the principal is named after this entity class and, like the other
            // inverse collections in this class, is a List reached through an auto-property
            // backing field.
            var priletraVerträgeBedingungen = principalEntityType.AddNavigation("PriletraVerträgeBedingungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken).GetProperty("PriletraVerträgeBedingungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken).GetField("<PriletraVerträgeBedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ModulProduktId to the ID key of Produkte. This is a second foreign key to the same
        /// principal type as CreateForeignKey1, told apart only by its column and navigation names.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ModulProduktId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // ModulProdukt is a dependent-side reference to Produkte, filled from ModulProduktId.
            var modulProdukt = declaringEntityType.AddNavigation("ModulProdukt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("ModulProdukt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<ModulProdukt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // ModulQlVertragsBedingungen on Produkte collects only the rows whose ModulProduktId
            // holds that Produkte ID.
            var modulQlVertragsBedingungen = principalEntityType.AddNavigation("ModulQlVertragsBedingungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetProperty("ModulQlVertragsBedingungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetField("<ModulQlVertragsBedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links SpeicherProduktId to the ID key of Produkte, the third relationship to that
        /// principal type. It is optional and uses the default delete behavior like the other two.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SpeicherProduktId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var speicherProdukt = declaringEntityType.AddNavigation("SpeicherProdukt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("SpeicherProdukt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<SpeicherProdukt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Example across the three Produkte relationships: a row with BasisProduktId 7,
            // ModulProduktId 9 and SpeicherProduktId NULL appears in BasisQlVertragsBedingungen of
            // Produkte 7 and in ModulQlVertragsBedingungen of Produkte 9. It appears in no
            // SpeicherQlVertragsBedingungen collection. A row holding the same ID in two columns
            // appears in two collections of one Produkte.
            var speicherQlVertragsBedingungen = principalEntityType.AddNavigation("SpeicherQlVertragsBedingungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetProperty("SpeicherQlVertragsBedingungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetField("<SpeicherQlVertragsBedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relationship of the five. It joins the pair VertragsNr and
        /// VertragVersion to a key on Verträge made of VertragsNr and Version. principalEntityType
        /// must therefore be Verträge, and that two-part key must already exist on it in that
        /// order.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Properties pair up by position: VertragsNr with VertragsNr, and VertragVersion with
            // Version. A row holding 1001 and 3 refers to the Verträge row with VertragsNr 1001
            // and Version 3. Cascade means deleting that Verträge entity also deletes the rows
            // that refer to it. required: true matches the two non-nullable int columns.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragsNr")!, declaringEntityType.FindProperty("VertragVersion")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("VertragsNr")!, principalEntityType.FindProperty("Version")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Vertrag is the reference from a row to its one Verträge entity. It is the only
            // dependent-side navigation here whose foreign key is required.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Vertrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Vertrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // On the contract version, PriletraBedingungen holds the conditions of that version
            // only. Fixup fills it on both sides through the composite key.
            var priletraBedingungen = principalEntityType.AddNavigation("PriletraBedingungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("PriletraBedingungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<PriletraBedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity: a named table in a named schema, and no
        /// function, SQL query or view. It neither reads nor adds members, so it only needs the
        /// entity type to exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null values for FunctionName, SqlQuery, ViewName and ViewSchema state that the type
            // is not mapped to a table-valued function, a raw SQL query or a view. That leaves the
            // table as its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns of this entity, including those of both complex properties, live in
            // table PriletraVerträgeBedingungen in schema SELTANIA. The same schema and table name
            // are repeated on each complex type below and have to stay in step with these.
            runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraVerträgeBedingungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false makes the SQL Server provider read back the generated ID without a plain
            // OUTPUT clause. SQL Server rejects a plain OUTPUT clause on tables with enabled
            // triggers, so the setting must stay false if the table has such triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps the Gültigkeitszeitraum property, of type ZeitraumType, as a complex type. Its two
        /// nullable dates are stored as columns of this entity's own row.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names this use of ZeitraumType after the entity and property,
                // so the same CLR type used elsewhere gets a complex type of its own. No nullable
                // argument is given, so the Gültigkeitszeitraum object itself is required and only
                // Von and Bis may be null. propertyCount 2 matches those two members.
                var gültigkeitszeitraum = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen.Gültigkeitszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("Gültigkeitszeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<Gültigkeitszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // Members are added to complexType, not to declaringType. They belong to the
                // complex type while still mapping to columns of the entity's table.
                var complexType = gültigkeitszeitraum.ComplexType;

                // ZeitraumType keeps its values in ordinary private fields named bis and von.
                // PreferField makes EF read and write those fields directly, so logic in the Bis
                // and Von setters does not run when rows are loaded.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Each column name joins the property name and the member name, so Bis is stored
                // in GültigkeitszeitraumBis. Renaming either property in code does not rename the
                // column while this annotation stays.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Von maps to GültigkeitszeitraumVon. Both members are nullable, so a row may
                // store NULL for Von, for Bis or for both.
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "SELTANIA");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PriletraVerträgeBedingungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return gültigkeitszeitraum;
            }
        }

        /// <summary>
        /// Maps TechDaten, of type TechDatenType, as a second complex type stored in the same row.
        /// Each of its twelve members is stored in a column named TechDaten followed by the member
        /// name.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Follows the same steps as GültigkeitszeitraumComplexProperty.Create. Here each
            /// lookup names a private TechDatenType field with a leading underscore, such as
            /// _archiviert, instead of an auto-property backing field.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the members added below. As with Gültigkeitszeitraum,
                // the complex type is named after this entity and property, and the TechDaten
                // object itself is required.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                var complexType = techDaten.ComplexType;

                // Archiviert is one of two required bool members, the other being Geloescht. Both
                // have sentinel false, the default of bool, and are saved as whatever their fields
                // hold.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // The TechDaten prefix keeps these column names apart from the entity's own
                // columns. Archiviert, for example, is stored in TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The Datum members are nullable DateTime values, except ErstelltDatum, which is a
                // required DateTime.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 caps each of the four User members. ArchiviertUser, GeaendertUser
                // and GeloeschtUser may be NULL.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required, and its sentinel equals default(DateTime), the value
                // an unset DateTime field holds. No value generation is set, so that default is
                // what gets saved unless the application sets the date.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable argument, which makes it the only required string
                // of the complex type. Every row needs a value of at most four characters here.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht mirrors Archiviert: a required bool with sentinel false that maps to
                // its own prefixed column.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string capped at 50 characters, the same limit as Modul.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no index and no foreign key, so this model ties it
                // to no other table.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The table annotations of TechDaten carry the same schema and table as the entity
                // and as Gültigkeitszeitraum, so all three describe one row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "SELTANIA");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PriletraVerträgeBedingungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
    }
}
