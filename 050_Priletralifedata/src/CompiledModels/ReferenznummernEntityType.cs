/*
 * Builds a prebuilt Entity Framework Core runtime model entry that maps the Referenznummern entity
 * to the QBASE.Referenznummern table in SQL Server. The entry has thirteen scalar properties, a
 * TechDaten complex value stored in prefixed columns of the same row, a primary key on ID and a
 * non-unique index on each of ten reference columns. Create builds the entity type and must run
 * first, because the ten CreateForeignKey methods look up the properties it added, by name, on the
 * type they are given. Each CreateForeignKey method ties one column to the ID key of another
 * entity type, which must already be in the model, and pairs a reference navigation on
 * Referenznummern with a Referenznummern collection on the other side. CreateAnnotations adds the
 * table, schema and save settings. Every member reaches entity data by reflection on fields and
 * properties, so renaming or moving a property on the entity classes must be matched here.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    /// <summary>
    /// Static holder for the build steps of one entity type. The attribute marks it as Entity
    /// Framework internal surface, so application code is not meant to call it directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class ReferenznummernEntityType
    {
        /// <summary>
        /// Registers Referenznummern in the runtime model and adds its scalar columns, its
        /// TechDaten complex property, its key and its indexes, in that order. No relationships are
        /// added here: those come from the CreateForeignKey methods, which need the properties
        /// defined below. baseEntityType stays null unless a caller supplies a base type, and the
        /// entity declares no discriminator and no derived types. The returned entity type is the
        /// handle a caller passes on to CreateForeignKey and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts here match what is added later. There are 13 scalar properties, from ID
            // to Wert, and one complex property, TechDaten. There are ten foreign keys and ten
            // navigations, one of each per CreateForeignKey method. There are ten unnamed indexes,
            // from index through index8, and one key. Any property, index or relationship added or
            // removed must be reflected in these numbers. Snapshot tracking means changes are
            // found by comparing current values with a copy of the original values taken when the
            // entity was attached.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Referenznummern",
                typeof(Referenznummern),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                derivedTypesCount: 0,
                propertyCount: 13,
                complexPropertyCount: 1,
                navigationCount: 10,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 10,
                unnamedIndexCount: 10,
                namedIndexCount: 0,
                keyCount: 1,
                triggerCount: 0);

            // The primary key is a 64-bit value produced by the database on insert. Sentinel 0L is
            // the "not yet set" value. For example, a new Referenznummern with ID 0 gets its ID
            // from the identity column, while a nonzero ID is sent as given. afterSaveBehavior
            // Throw makes Entity Framework reject any change to ID once the row has been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(long),
                propertyInfo: typeof(Referenznummern).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Declares ID as a SQL Server IDENTITY column, which is the source of the OnAdd value
            // generation above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the first of the optional reference columns. AkquiseID, AngebotID,
            // AuftragID, AusschreibungID, FirmaID, LehrplanID, PersonID and RechnungID follow the
            // same pattern below: a nullable int, never generated, and writable both before and
            // after saving. Null means the reference number is not linked to that kind of record.
            // PreferField reads and writes the auto-property's backing field instead of calling
            // its getter and setter.
            var adresseID = runtimeEntityType.AddProperty(
                "AdresseID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("AdresseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<AdresseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // None keeps SQL Server from treating this int column as an identity or sequence
            // column. Each plain column in this file repeats the annotation for the same reason.
            adresseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var akquiseID = runtimeEntityType.AddProperty(
                "AkquiseID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("AkquiseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<AkquiseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            akquiseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var angebotID = runtimeEntityType.AddProperty(
                "AngebotID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("AngebotID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<AngebotID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            angebotID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other reference columns, ArtID is a non-nullable int. Every
            // Referenznummern must therefore point to a Referenznummerarten row, matching the
            // required, cascading foreign key built in CreateForeignKey4. Sentinel 0 is the value
            // Entity Framework treats as unset for this column.
            var artID = runtimeEntityType.AddProperty(
                "ArtID",
                typeof(int),
                propertyInfo: typeof(Referenznummern).GetProperty("ArtID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<ArtID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // ArtID is a foreign key, so it gets no database-side value generation.
            artID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ausschreibungID = runtimeEntityType.AddProperty(
                "AusschreibungID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("AusschreibungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<AusschreibungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            ausschreibungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is optional free text of at most 200 characters. maxLength feeds the column
            // type and any length checks the provider performs.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Referenznummern).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // None marks this string column as plain stored data with no generation.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is one of the optional reference columns. Null leaves the row unlinked, and
            // CreateForeignKey7 ties it to the ID of FirmenBase.
            var firmaID = runtimeEntityType.AddProperty(
                "FirmaID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("FirmaID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<FirmaID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lehrplanID = runtimeEntityType.AddProperty(
                "LehrplanID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("LehrplanID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<LehrplanID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            lehrplanID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is an optional reference column. CreateForeignKey9 links it to the ID key of
            // PersonenBase.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var rechnungID = runtimeEntityType.AddProperty(
                "RechnungID",
                typeof(int?),
                propertyInfo: typeof(Referenznummern).GetProperty("RechnungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<RechnungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            rechnungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Wert is the only required string on the entity. It cannot be null, and it is capped
            // at 50 characters, a quarter of the Bemerkungen limit.
            var wert = runtimeEntityType.AddProperty(
                "Wert",
                typeof(string),
                propertyInfo: typeof(Referenznummern).GetProperty("Wert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Wert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            wert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This adds the TechDaten value object, whose twelve columns are declared on its own
            // complex type. That is why they are not part of the 13 in propertyCount.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The only key is the single column ID. Each CreateForeignKey method finds the other
            // entity's key the same way, through a property called ID, so those principal types
            // need a matching key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Promoting the key to primary makes ID the identity Entity Framework uses to track
            // rows and to match them against foreign keys that point here.
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own non-unique index, in the same order as the
            // properties were declared. Non-unique allows many reference numbers to share the same
            // target. For example, two rows can both carry AdresseID 7. No index is declared on
            // Wert or Bemerkungen.
            var index = runtimeEntityType.AddIndex(
                new[] { adresseID },
                unique: false);

            var index0 = runtimeEntityType.AddIndex(
                new[] { akquiseID },
                unique: false);

            var index1 = runtimeEntityType.AddIndex(
                new[] { angebotID },
                unique: false);

            // This index covers the required ArtID column. It keeps lookups of all reference
            // numbers of one kind, and the cascade delete from Referenznummerarten, from scanning
            // the whole table.
            var index2 = runtimeEntityType.AddIndex(
                new[] { artID },
                unique: false);

            var index3 = runtimeEntityType.AddIndex(
                new[] { auftragID },
                unique: false);

            var index4 = runtimeEntityType.AddIndex(
                new[] { ausschreibungID },
                unique: false);

            var index5 = runtimeEntityType.AddIndex(
                new[] { firmaID },
                unique: false);

            var index6 = runtimeEntityType.AddIndex(
                new[] { lehrplanID },
                unique: false);

            var index7 = runtimeEntityType.AddIndex(
                new[] { personID },
                unique: false);

            // This is the tenth and last index, for RechnungID. It brings the total to the
            // unnamedIndexCount of 10 declared at the start.
            var index8 = runtimeEntityType.AddIndex(
                new[] { rechnungID },
                unique: false);

            // The type is returned without relationships or table annotations. The caller still
            // has to run the CreateForeignKey methods and CreateAnnotations on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AdresseID to the ID key of AdressenBase and adds the navigations on both ends.
        /// declaringEntityType must be the type built by Create, and principalEntityType must
        /// already have its ID key. Both FindProperty and FindKey look things up by name, so they
        /// rely on that earlier setup.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This is an optional many-to-one relationship, since unique is false. With
            // ClientSetNull, deleting an address sets AdresseID to null only on Referenznummern
            // rows already tracked in the context. The database itself is not told to change or
            // delete referencing rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AdresseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // This is the reference from a reference number to its address. onDependent true
            // places it on the side that holds the foreign key. It is never loaded automatically
            // with the entity, but it may be lazy-loaded where lazy loading is active for the
            // context.
            var adresse = declaringEntityType.AddNavigation("Adresse",
                runtimeForeignKey,
                onDependent: true,
                typeof(AdressenBase),
                propertyInfo: typeof(Referenznummern).GetProperty("Adresse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Adresse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the inverse collection on AdressenBase. DeclaredOnly means the
            // Referenznummern property and its backing field must be declared on AdressenBase
            // itself, not inherited from a base class, or the reflection lookup finds nothing.
            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(AdressenBase).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdressenBase).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned so the caller can keep a handle on it. The navigations
            // are already attached to the two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, applied to AkquiseID and the ID key of Akquise. The
        /// relationship is optional, with ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AkquiseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // This is the reference from a reference number to its Akquise row. The
            // Referenznummern collection on Akquise, built below, is its inverse.
            var akquise = declaringEntityType.AddNavigation("Akquise",
                runtimeForeignKey,
                onDependent: true,
                typeof(Akquise),
                propertyInfo: typeof(Referenznummern).GetProperty("Akquise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Akquise>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Akquise must itself declare a Referenznummern property of type List<Referenznummern>
            // backed by an auto-property field.
            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Akquise).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Akquise).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties AngebotID to the ID key of Angebote. It is optional, and deleting an Angebote row
        /// nulls the column only on tracked dependents.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AngebotID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // The navigation type Angebote must be the same CLR type as the principal passed in,
            // because the inverse collection below is looked up on Angebote.
            var angebot = declaringEntityType.AddNavigation("Angebot",
                runtimeForeignKey,
                onDependent: true,
                typeof(Angebote),
                propertyInfo: typeof(Referenznummern).GetProperty("Angebot", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Angebot>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Angebote).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Angebote).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties ArtID to Referenznummerarten, and this is the only relationship in this file with
        /// different rules.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required true means every reference number must have a type. Deleting a
            // Referenznummerarten row also deletes all Referenznummern of that type, both tracked
            // ones and, through the database relationship, stored ones.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ArtID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // This is the navigation to the reference number's type. Because the foreign key is
            // required, this points to an existing Referenznummerarten once loaded.
            var art = declaringEntityType.AddNavigation("Art",
                runtimeForeignKey,
                onDependent: true,
                typeof(Referenznummerarten),
                propertyInfo: typeof(Referenznummern).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the inverse collection on Referenznummerarten. It lists every reference
            // number of one type, and cascade deletes act on exactly that set.
            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Referenznummerarten).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummerarten).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties AuftragID to the ID key of Auftraege. It is optional, with ClientSetNull on delete,
        /// like the other links except ArtID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // This navigation gives a reference number its Auftraege row, and the collection below
            // gives the reverse view.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(Referenznummern).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Auftraege).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties AusschreibungID to the ID key of Ausschreibungen. It is optional, with
        /// ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AusschreibungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // Both navigations in this method use Ausschreibungen for reflection. The principal
            // type passed in must be that entity, or the inverse collection will not match.
            var ausschreibung = declaringEntityType.AddNavigation("Ausschreibung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Ausschreibungen),
                propertyInfo: typeof(Referenznummern).GetProperty("Ausschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Ausschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Ausschreibungen).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ausschreibungen).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties FirmaID to the ID key of FirmenBase. It is optional, with ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey7(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // The property is named Firma, but its CLR type is FirmenBase. The navigation name and
            // the property type are set independently.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                propertyInfo: typeof(Referenznummern).GetProperty("Firma", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Firma>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(FirmenBase).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenBase).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties LehrplanID to the ID key of Lehrpläne. It is optional, with ClientSetNull on
        /// delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey8(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrplanID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // The type name Lehrpläne contains a non-ASCII letter, and the same spelling is needed
            // in both reflection lookups for the navigations to resolve.
            var lehrplan = declaringEntityType.AddNavigation("Lehrplan",
                runtimeForeignKey,
                onDependent: true,
                typeof(Lehrpläne),
                propertyInfo: typeof(Referenznummern).GetProperty("Lehrplan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Lehrplan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Lehrpläne).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Lehrpläne).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties PersonID to the ID key of PersonenBase. It is optional, with ClientSetNull on
        /// delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey9(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // This navigation gives a reference number its person. It is not eagerly loaded, so it
            // stays null until it is included in a query, loaded explicitly or lazy-loaded.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Referenznummern).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(PersonenBase).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties RechnungID to the ID key of Rechnungen. This is the last of the ten relationships
        /// counted in foreignKeyCount and navigationCount.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey10(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RechnungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // This navigation gives a reference number its Rechnungen row. The matching collection
            // is added on Rechnungen right after it.
            var rechnung = declaringEntityType.AddNavigation("Rechnung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Rechnungen),
                propertyInfo: typeof(Referenznummern).GetProperty("Rechnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Referenznummern).GetField("<Rechnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var referenznummern = principalEntityType.AddNavigation("Referenznummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Referenznummern>),
                propertyInfo: typeof(Rechnungen).GetProperty("Referenznummern", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Referenznummern>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Like the other nine methods, this returns only the foreign key. Nothing here calls
            // the other CreateForeignKey methods, so each one must be invoked on its own.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational and SQL Server settings for the whole entity. It is separate from
        /// Create, so a caller has to invoke it for the table mapping to be present.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries mean the entity is read from and written
            // to a table, not a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the QBASE schema. The TechDaten complex type repeats the same
            // schema and table further down.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // This is the table name. The TechDaten columns are stored in this same table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Referenznummern");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to read back generated values, such as the
            // identity ID, through an OUTPUT clause when it inserts or updates rows in this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup of the TechDaten complex property, which is called from Create while the
        /// entity's own properties are being added.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Attaches TechDaten to the given entity type and declares its twelve columns. Each
            /// column gets an explicit TechDaten-prefixed column name, so the values are stored
            /// inline in the owner's row. Each column also uses a named private field of
            /// TechDatenType, not an auto-property field.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // TechDaten cannot be null and is a single value, not a collection. Its properties
                // must therefore be materialized for every Referenznummern row. The third argument
                // is the complex type's name inside the model, built from the owner and the
                // property path. propertyCount 12 must match the properties added below.
                var techDaten = declaringType.AddComplexProperty("TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Referenznummern.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Referenznummern).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Referenznummern).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    indexerPropertyInfo: null,
                    propertyBag: false,
                    discriminatorProperty: null,
                    discriminatorValue: null,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Every column below is added to the complex type itself, not to the entity. That
                // is why the entity's propertyCount does not include them.
                var techDatenType = techDaten.ComplexType;

                // This is a required flag with sentinel false. It maps to the column
                // TechDatenArchiviert, which has no value generation.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // This column name overrides the default name the provider would derive for a
                // complex-type property.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional timestamp, so null means no archive date is stored. It is
                // read and written through the _archiviertDatum field.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional user code of at most 4 characters. The same limit applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable timestamp here, so every row must carry a
                // creation date. Its sentinel is DateTime's default value, midnight on 1 January
                // of year 1, with an unspecified kind.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // The creation date maps to TechDatenErstelltDatum and, like the other dates, is
                // never generated by the database.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is the one required user code, at most 4 characters. A Referenznummern
                // cannot be saved with a null ErstelltUser.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional change timestamp, so null means no change date is stored.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional user code for the last change, capped at 4 characters and
                // stored in TechDatenGeaendertUser.
                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is a required deletion flag with sentinel false. It is stored in
                // TechDatenGeloescht, next to the optional deletion date and user that follow.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional deletion timestamp, read and written through the
                // _geloeschtDatum field.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is an optional user code for the deletion, capped at 4 characters like the
                // other user columns.
                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of up to 50 characters, longer than the
                // 4-character user columns. It maps to TechDatenV5DbName.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int, the last of the twelve properties declared in
                // propertyCount.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These entries repeat the entity's mapping: no function, query or view, in schema
                // QBASE. They tie the complex type's columns to the same storage as the owning
                // entity.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                // This uses the same table name as the owner, which is what keeps the TechDaten
                // columns in the Referenznummern row rather than in a separate table.
                techDatenType.AddAnnotation("Relational:TableName", "Referenznummern");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // The complex property is returned to Create, which does not use the value, since
                // the property is already attached to the entity type.
                return techDaten;
            }
        }
    }
}
