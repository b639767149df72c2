/*
 * Describes the AuftraegeInGeDaten entity to EF Core as a prebuilt RuntimeModel, so the model does
 * not have to be built by convention and reflection scanning at startup. Create registers the
 * entity type, its 22 scalar properties and its primary key on AuftragID, and returns the
 * RuntimeEntityType. CreateForeignKey1 then links that type one-to-one to the Auftraege type
 * through a shared AuftragID/ID key and adds a navigation on each side. CreateAnnotations maps the
 * type to table QBASE.AuftraegeInGeDaten. The two later methods take the type Create returned, and
 * CreateForeignKey1 also needs the Auftraege type to exist already with its key on ID.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal API: it is meant to be called while the runtime model is
    /// assembled, not by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeInGeDatenEntityType
    {
        /// <summary>
        /// Builds the entity type in one pass: add the type, add each property with its reflection
        /// accessors and facets, then declare the key. baseEntityType defaults to null, which
        /// leaves the type without an inheritance parent. Properties must be added before AddKey,
        /// because the key is built from the aUFTRAGID property object returned here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The type is registered under the full CLR name of the entity class. propertyCount 22
            // matches the 22 AddProperty calls below, and keyCount and foreignKeyCount each match
            // the single key here and the single foreign key added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeInGeDaten",
                typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten),
                baseEntityType,
                propertyCount: 22,
                navigationCount: 2,
                foreignKeyCount: 1,
                keyCount: 1);

            // AuftragID is both the primary key and, through CreateForeignKey1, the foreign key to
            // Auftraege, so an entity row shares its id with its Auftraege row. afterSaveBehavior
            // Throw makes SaveChanges fail if the key is changed on an entity that is already
            // saved. sentinel 0 is the value EF treats as "key not set", which is the CLR default
            // of an int.
            var aUFTRAGID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<AuftragID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0,
                nullable: false,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The strategy None means SQL Server does not generate this key (no IDENTITY). The
            // value has to be set before saving, in practice taken from the related Auftraege row.
            aUFTRAGID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Every property follows the same pattern: the public instance property declared
            // directly on the entity class, plus its auto-property backing field.
            // FieldDuringConstruction makes EF write the backing field when it materialises rows
            // from a query and go through the property at all other times. DeclaredOnly means a
            // property inherited from a base class would not be found by these lookups.
            var bamfZulassungsstatus = runtimeEntityType.AddProperty(
                "BamfZulassungsstatus",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("BamfZulassungsstatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<BamfZulassungsstatus>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // Each non-key property also carries strategy None, so SQL Server generates none of
            // these values; what the application sets is what gets stored.
            bamfZulassungsstatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 records a length limit on this string column in the model. The same
            // limit is used for DtzBogennummer and Kurskennung.
            var dtzAuftragsnummer = runtimeEntityType.AddProperty(
                "DtzAuftragsnummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("DtzAuftragsnummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<DtzAuftragsnummer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            dtzAuftragsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var dtzBogennummer = runtimeEntityType.AddProperty(
                "DtzBogennummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("DtzBogennummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<DtzBogennummer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            dtzBogennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is a nullable string with no maxLength, so the model records no length
            // limit for it, unlike the other string columns in this type.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Eigenschaften>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsDtz is a bool? and nullable, so the column can hold null as well as true and
            // false. This is different from the plain bool properties KompAS, MinVergütung and
            // Vergabe.
            var isDtz = runtimeEntityType.AddProperty(
                "IsDtz",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("IsDtz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<IsDtz>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            isDtz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KompAS is a non-nullable bool. sentinel false matches its CLR default, so EF treats
            // false as "not set" when it decides whether a value was supplied.
            var kompAS = runtimeEntityType.AddProperty(
                "KompAS",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("KompAS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<KompAS>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);
            kompAS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kursabschnitt = runtimeEntityType.AddProperty(
                "Kursabschnitt",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Kursabschnitt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Kursabschnitt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            kursabschnitt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kursart = runtimeEntityType.AddProperty(
                "Kursart",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Kursart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Kursart>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            kursart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Property names here contain non-ASCII letters such as ä. The name string has to
            // match the entity class member exactly, or GetProperty and GetField will not find it.
            var kursausprägung = runtimeEntityType.AddProperty(
                "Kursausprägung",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Kursausprägung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Kursausprägung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            kursausprägung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kurskennung = runtimeEntityType.AddProperty(
                "Kurskennung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Kurskennung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Kurskennung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            kurskennung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Meldedatum and MeldungDatum, below, are separate nullable DateTime properties, each
            // with its own backing field and column.
            var meldedatum = runtimeEntityType.AddProperty(
                "Meldedatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Meldedatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Meldedatum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            meldedatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var meldungDatum = runtimeEntityType.AddProperty(
                "MeldungDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("MeldungDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<MeldungDatum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            meldungDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 4 gives MeldungUser the shortest limit in this type.
            var meldungUser = runtimeEntityType.AddProperty(
                "MeldungUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("MeldungUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<MeldungUser>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 4);
            meldungUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like KompAS, MinVergütung is a non-nullable bool whose sentinel false equals its CLR
            // default.
            var minVergütung = runtimeEntityType.AddProperty(
                "MinVergütung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("MinVergütung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<MinVergütung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);
            minVergütung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var produktTeamTeaching = runtimeEntityType.AddProperty(
                "ProduktTeamTeaching",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("ProduktTeamTeaching", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<ProduktTeamTeaching>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            produktTeamTeaching.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var produktTeamTeachingPraxis = runtimeEntityType.AddProperty(
                "ProduktTeamTeachingPraxis",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("ProduktTeamTeachingPraxis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<ProduktTeamTeachingPraxis>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            produktTeamTeachingPraxis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Prüfungstag is a nullable DateTime, so rows without this date store null rather than
            // a default date.
            var prüfungstag = runtimeEntityType.AddProperty(
                "Prüfungstag",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Prüfungstag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Prüfungstag>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            prüfungstag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var teilnahmeFahrtkostenmodell = runtimeEntityType.AddProperty(
                "TeilnahmeFahrtkostenmodell",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("TeilnahmeFahrtkostenmodell", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<TeilnahmeFahrtkostenmodell>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            teilnahmeFahrtkostenmodell.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UeGesamt is a nullable double. No precision or scale is given for it in the model.
            var ueGesamt = runtimeEntityType.AddProperty(
                "UeGesamt",
                typeof(double?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("UeGesamt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<UeGesamt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            ueGesamt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Vergabe is the third non-nullable bool with sentinel false. It is separate from the
            // nullable decimal VergabeErstattungssatz that follows.
            var vergabe = runtimeEntityType.AddProperty(
                "Vergabe",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Vergabe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Vergabe>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);
            vergabe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VergabeErstattungssatz is a nullable decimal. precision and scale are left unset
            // here, so the model records no explicit values for them.
            var vergabeErstattungssatz = runtimeEntityType.AddProperty(
                "VergabeErstattungssatz",
                typeof(decimal?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("VergabeErstattungssatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<VergabeErstattungssatz>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            vergabeErstattungssatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is made from the single property object aUFTRAGID returned earlier, so it is
            // a single-column key and not a composite key.
            var key = runtimeEntityType.AddKey(
                new[] { aUFTRAGID });
            // Marking this key as primary is what lets CreateForeignKey1 use AuftragID as a unique
            // dependent key. It also stops AuftragID from being changed after saving, together
            // with the Throw behavior set above.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned type is the one later passed to CreateForeignKey1 as
            // declaringEntityType and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates a one-to-one link: this type (declaringEntityType) depends on the principal
        /// type, whose navigation target is Auftraege. Both types must already exist.
        /// FindProperty("AuftragID") needs Create to have run on this type, and
        /// principalEntityType.FindKey needs the principal's key on ID to be registered, or the
        /// lookups find nothing to build the link from.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent's AuftragID points at the principal's ID key. Cascade means deleting
            // an Auftraege row also deletes its AuftraegeInGeDaten row. required true means every
            // row needs a matching principal. unique true means at most one dependent per
            // principal, which already holds because AuftragID is also this type's primary key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            // Auftrag is the dependent-side navigation (onDependent true), typed as Auftraege.
            // eagerLoaded false keeps it out of queries unless it is requested. lazyLoadingEnabled
            // true allows it to load on first access when lazy loading is turned on for the
            // context.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten).GetField("<Auftrag>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // InGeDaten is the matching principal-side navigation on Auftraege (onDependent
            // false). It points back to a single AuftraegeInGeDaten, not a collection, because the
            // foreign key is unique. Both navigations use the same runtimeForeignKey, which is
            // what makes them the two ends of one relationship rather than two separate ones.
            var inGeDaten = principalEntityType.AddNavigation("InGeDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.EntityClasses.AuftraegeInGeDaten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("InGeDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<InGeDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned to the caller. The navigations created above stay
            // attached to it and to their entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping as annotations after the entity type already exists. Because
        /// these are plain annotation keys, a misspelt key name is not rejected here. It would
        /// simply be ignored when the model is read.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting the function name, SQL query, view name and view schema to null leaves the
            // table as the only mapping. EF therefore reads and writes this type through the table
            // named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema QBASE, so generated SQL refers to it as
            // QBASE.AuftraegeInGeDaten, not under the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is given explicitly and happens to match the entity class name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeInGeDaten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, the SQL Server provider builds INSERT and UPDATE statements
            // for this table without an OUTPUT clause. Any values it needs back are read in a
            // different way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
