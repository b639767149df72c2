/*
 * Builds the runtime metadata that Entity Framework Core uses to map the Buchungen entity class
 * onto the SQL Server table Buchungen in schema QCASH. Create registers the scalar columns, the
 * embedded TechDaten complex property, the primary key on ID and five single-column indexes.
 * CreateForeignKey1 to CreateForeignKey5 then link the entity to its principal types and add a
 * navigation on each side. CreateAnnotations attaches the table, schema and save options. The
 * foreign-key methods look up properties and keys by name, so they can only run after Create has
 * been called for this type and for every principal type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and keeps no state; the model-building code calls them in
    /// a fixed order. The attribute marks the class as Entity Framework internal API, so calling it
    /// from application code raises analyzer warnings.
    /// </summary>
    [EntityFrameworkInternal]
    public class BuchungenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it so the caller can pass it into the
        /// foreign-key and annotation methods. The counts handed to AddEntityType must agree with
        /// what is added below: 21 scalar properties, 1 complex property, 1 key and 5 indexes in
        /// this method, plus 5 foreign keys and 5 dependent-side navigations from the
        /// CreateForeignKey methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The string is the entity type's model name. The foreign-key methods never use it;
            // they reach this type through the RuntimeEntityType object this method returns.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Buchungen",
                typeof(Buchungen),
                baseEntityType,
                propertyCount: 21,
                navigationCount: 5,
                complexPropertyCount: 1,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // Each AddProperty call binds a column both to the public property and to its
            // compiler-named auto-property backing field, so EF Core can set values without going
            // through the setter. A property registered as nullable: false, or registered without
            // nullable (such as SH, WKZ and the plain int columns), is treated as required.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Buchungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Only ID is an identity column. With ValueGenerated.OnAdd and sentinel 0, a new row
            // whose ID is still 0 is inserted without an ID and the database assigns one, say 42,
            // which EF Core copies back. Because afterSaveBehavior is Throw, changing ID to
            // another value once the row is saved makes SaveChanges throw.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int that serves as the optional foreign key to Dokumente in
            // CreateForeignKey1; null means the row has no linked document.
            var belegID = runtimeEntityType.AddProperty(
                "BelegID",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("BelegID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<BelegID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Every column except ID carries the strategy None, so SQL Server never generates its
            // value and EF Core saves whatever the entity holds.
            belegID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits the column to 50 characters; Belegfeld2 below has the same
            // limit.
            var belegfeld1 = runtimeEntityType.AddProperty(
                "Belegfeld1",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("Belegfeld1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Belegfeld1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            belegfeld1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var belegfeld2 = runtimeEntityType.AddProperty(
                "Belegfeld2",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("Belegfeld2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Belegfeld2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            belegfeld2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name keeps its umlaut, and the reflection lookups must use exactly that
            // spelling. A different spelling makes GetProperty and GetField find nothing.
            var buchungsschluessel = runtimeEntityType.AddProperty(
                "Buchungsschlüssel",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("Buchungsschlüssel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Buchungsschlüssel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            buchungsschluessel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int, so it is always sent on insert and cannot be null. It is the
            // required foreign key of CreateForeignKey2, which cascades deletes from
            // Buchungsstapel.
            var buchungsstapelID = runtimeEntityType.AddProperty(
                "BuchungsstapelID",
                typeof(int),
                propertyInfo: typeof(Buchungen).GetProperty("BuchungsstapelID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<BuchungsstapelID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            buchungsstapelID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var buchungstext = runtimeEntityType.AddProperty(
                "Buchungstext",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("Buchungstext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Buchungstext>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            buchungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a nullable DateTime; null is allowed in both the class and the column.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime?),
                propertyInfo: typeof(Buchungen).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var firmaID = runtimeEntityType.AddProperty(
                "FirmaID",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("FirmaID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<FirmaID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var gegenkonto = runtimeEntityType.AddProperty(
                "Gegenkonto",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("Gegenkonto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Gegenkonto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            gegenkonto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Herkunft is a required int with sentinel 0, while HerkunftID below is a separate
            // nullable int. No key or index in this class uses either of them.
            var herkunft = runtimeEntityType.AddProperty(
                "Herkunft",
                typeof(int),
                propertyInfo: typeof(Buchungen).GetProperty("Herkunft", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Herkunft>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            herkunft.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var herkunftID = runtimeEntityType.AddProperty(
                "HerkunftID",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("HerkunftID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<HerkunftID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            herkunftID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var konto = runtimeEntityType.AddProperty(
                "Konto",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("Konto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Konto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            konto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kostenstelle and Kostenträger are both strings limited to 10 characters.
            var kostenstelle = runtimeEntityType.AddProperty(
                "Kostenstelle",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("Kostenstelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Kostenstelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            kostenstelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kostentraeger = runtimeEntityType.AddProperty(
                "Kostenträger",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("Kostenträger", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Kostenträger>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            kostentraeger.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Buchungen).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SH has no nullable flag, so as a string it is required, and maxLength 1 limits it to
            // a single character.
            var sH = runtimeEntityType.AddProperty(
                "SH",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("SH", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<SH>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 1);
            sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Umsatz is stored as a nullable double, not as decimal.
            var umsatz = runtimeEntityType.AddProperty(
                "Umsatz",
                typeof(double?),
                propertyInfo: typeof(Buchungen).GetProperty("Umsatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Umsatz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            umsatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WKZ is a required string of at most 3 characters, paired with the required int
            // WKZBasisFaktor below.
            var wKZ = runtimeEntityType.AddProperty(
                "WKZ",
                typeof(string),
                propertyInfo: typeof(Buchungen).GetProperty("WKZ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<WKZ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 3);
            wKZ.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var wKZBasisFaktor = runtimeEntityType.AddProperty(
                "WKZBasisFaktor",
                typeof(int),
                propertyInfo: typeof(Buchungen).GetProperty("WKZBasisFaktor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<WKZBasisFaktor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            wKZBasisFaktor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last scalar property; it is the required foreign key of CreateForeignKey5, which
            // cascades deletes from Wirtschaftsjahre.
            var wirtschaftsjahrID = runtimeEntityType.AddProperty(
                "WirtschaftsjahrID",
                typeof(int),
                propertyInfo: typeof(Buchungen).GetProperty("WirtschaftsjahrID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<WirtschaftsjahrID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            wirtschaftsjahrID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Adds TechDaten as a complex property. Its twelve members become extra columns of
            // this same table rather than a separate entity, so they need no key or foreign key of
            // their own.
            BuchungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key contains only ID. CreateForeignKey1 to 5 on other types look up their
            // principal key the same way, through FindKey on the ID property, so each principal
            // type must have a key of that exact shape.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Setting the key as primary makes ID the identity EF Core uses to track each
            // Buchungen instance.
            runtimeEntityType.SetPrimaryKey(key);

            // Five single-column indexes follow, one per foreign-key column: BelegID,
            // BuchungsstapelID, FirmaID, PersonID and WirtschaftsjahrID. HerkunftID has none.
            var index = runtimeEntityType.AddIndex(
                new[] { belegID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { buchungsstapelID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { firmaID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { personID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { wirtschaftsjahrID });

            // The returned object is the declaringEntityType later handed to CreateForeignKey1 to
            // 5 and the argument for CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BelegID to the ID key of the principal type and adds the two navigations
        /// Buchungen.Beleg and Dokumente.Buchungen. The principalEntityType argument must be the
        /// entity type mapped to Dokumente, because the principal-side navigation is read from
        /// Dokumente by reflection.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey only look up metadata that already exists, so Create must
            // have run for both types before this call. No deleteBehavior or required argument is
            // passed, so this relationship is optional and uses AddForeignKey's default delete
            // behavior.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BelegID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Dependent-side reference navigation: onDependent true puts it on Buchungen, typed as
            // the single related Dokumente.
            var beleg = declaringEntityType.AddNavigation("Beleg",
                runtimeForeignKey,
                onDependent: true,
                typeof(Dokumente),
                propertyInfo: typeof(Buchungen).GetProperty("Beleg", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Beleg>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Principal-side collection navigation: onDependent false puts it on Dokumente, typed
            // List<Buchungen>. The Dokumente class must therefore have a public Buchungen
            // auto-property of that type.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Buchungen>),
                propertyInfo: typeof(Dokumente).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links BuchungsstapelID to the ID key of the principal type and adds
        /// Buchungen.Buchungsstapel together with Buchungsstapel.Buchungen. The principalEntityType
        /// argument must be the type mapped to Buchungsstapel.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required true matches the non-nullable int column. With Cascade, deleting the
            // Buchungsstapel with ID 7 also deletes every Buchungen row whose BuchungsstapelID is
            // 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BuchungsstapelID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation and its principal class share the name Buchungsstapel;
            // typeof here is the class, and the GetProperty string is the navigation property on
            // Buchungen.
            var buchungsstapel = declaringEntityType.AddNavigation("Buchungsstapel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Buchungsstapel),
                propertyInfo: typeof(Buchungen).GetProperty("Buchungsstapel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Buchungsstapel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Buchungen>),
                propertyInfo: typeof(Buchungsstapel).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungsstapel).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from FirmaID to the principal's ID key, with navigations Buchungen.Firma
        /// and FirmenBase.Buchungen. The reflection lookups use FirmenBase, so principalEntityType
        /// must be the type mapped to that class. Without Cascade, deleting a firm does not remove
        /// its Buchungen rows through this relationship.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // BindingFlags.DeclaredOnly means the property must be declared on Buchungen itself;
            // an inherited Firma property would not be found.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                propertyInfo: typeof(Buchungen).GetProperty("Firma", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Firma>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection is looked up on FirmenBase with DeclaredOnly, so it must be declared
            // on that class and not on a subclass.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Buchungen>),
                propertyInfo: typeof(FirmenBase).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenBase).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from PersonID to the principal's ID key, with navigations Buchungen.Person
        /// and PersonenBase.Buchungen. It has the same structure as CreateForeignKey3, and
        /// principalEntityType must be the type mapped to PersonenBase.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Buchungen).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // As with FirmenBase, the collection has to be declared directly on PersonenBase for
            // the DeclaredOnly lookup to succeed.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Buchungen>),
                propertyInfo: typeof(PersonenBase).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from WirtschaftsjahrID to the ID key of the type mapped to
        /// Wirtschaftsjahre, with navigations Buchungen.Wirtschaftsjahr and
        /// Wirtschaftsjahre.Buchungen.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // As in CreateForeignKey2, Cascade combined with required true means deleting a
            // Wirtschaftsjahre row deletes every Buchungen row that references it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WirtschaftsjahrID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var wirtschaftsjahr = declaringEntityType.AddNavigation("Wirtschaftsjahr",
                runtimeForeignKey,
                onDependent: true,
                typeof(Wirtschaftsjahre),
                propertyInfo: typeof(Buchungen).GetProperty("Wirtschaftsjahr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungen).GetField("<Wirtschaftsjahr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the fifth principal-side collection named Buchungen, each on a different
            // principal class. Together with the five dependent-side references, they match
            // navigationCount 5 declared in Create for the dependent side.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Buchungen>),
                propertyInfo: typeof(Wirtschaftsjahre).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Wirtschaftsjahre).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity. It must receive the entity type returned by
        /// Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema leave the entity mapped
            // only to a table, so queries and saves go straight to QCASH.Buchungen.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together give the qualified target QCASH.Buchungen; the
            // TechDaten complex type repeats both values so its columns land in the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Buchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause on INSERT and
            // UPDATE and reads generated values such as ID in another way. Changing this changes
            // the SQL sent for every save of this entity.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the metadata for the TechDaten complex property; Create calls its Create method
        /// once, before the key and indexes are added.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and fills its complex type with twelve properties,
            /// each mapped to a column of the owning table. Unlike the entity properties, these
            /// bind to explicit private fields such as _archiviert instead of auto-property backing
            /// fields.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // PreferField makes EF Core read and write the TechDaten value through its backing
                // field instead of the property accessors. propertyCount 12 must match the twelve
                // AddProperty calls below.
                var runtimeProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Buchungen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    typeof(Buchungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Buchungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // All member properties and table annotations below are added to this complex
                // type, not to the entity type.
                var complexType = runtimeProperty.ComplexType;

                // Archiviert and Geloescht are required bools with sentinel false, so false is
                // treated as the CLR default value.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Column names are the member name prefixed with TechDaten, so for example
                // TechDaten.Archiviert is stored in column TechDatenArchiviert of Buchungen.
                // Renaming a member without updating this annotation breaks the mapping to
                // existing columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns ArchiviertUser, ErstelltUser, GeaendertUser and GeloeschtUser
                // all allow at most 4 characters.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is DateTime's default value,
                // 0001-01-01 00:00 with Unspecified kind, which EF Core treats as not set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, so unlike the other three user columns it is
                // required.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, GeloeschtDatum and GeloeschtUser form a flag, date and user trio in
                // the same pattern as the Archiviert columns.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of up to 50 characters stored in
                // TechDatenV5DbName; V5ID below is an optional int.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the entity's table mapping so the complex type's columns resolve to
                // QCASH.Buchungen; a different table or schema here would split the mapping.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Buchungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The return value is not used in BuchungenEntityType.Create; the complex property
                // is already attached to declaringType.
                return runtimeProperty;
            }
        }
    }
}
