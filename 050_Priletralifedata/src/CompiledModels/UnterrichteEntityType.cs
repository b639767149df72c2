/*
 * Describes to Entity Framework Core's runtime model how the Unterrichte entity class maps to the
 * SQL Server table Unterrichte in schema ZALLELIO. Create builds the entity type with its ten
 * scalar properties, its two complex properties TechDaten and Zeitraum, the primary key on ID and
 * one index per foreign key column. The two nested ComplexProperty classes add the complex
 * properties and the columns of their members. The five CreateForeignKey methods then join the
 * nullable ID columns to the ID keys of their principal types and add navigations on both ends, so
 * they rely on Create having added those columns and on the principals already having keys.
 * CreateAnnotations places the type in its table.
 */
using System;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal surface, so application code that calls
    /// these methods falls outside EF's usual compatibility rules.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class UnterrichteEntityType
    {
        /// <summary>
        /// Adds Unterrichte to model in a fixed order: scalar properties, complex properties, key,
        /// then indexes. The order matters because the key and indexes are built from the property
        /// objects that the earlier AddProperty calls return. A null baseEntityType makes
        /// Unterrichte a root type with no parent in an inheritance hierarchy. Foreign keys and
        /// navigations are left out because they need the principal entity types. The
        /// CreateForeignKey methods look up AuftragID and the other ID columns by name on their
        /// declaringEntityType, so that type must be one this method has built.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Most counts match what this class adds to the type: 10 scalar properties (ID plus
            // nine more), 2 complex properties, 5 foreign keys, 5 unnamed indexes and 1 key.
            // sharedClrType false ties the Unterrichte class to this single entity type.
            // indexerPropertyInfo null means no property is reached through an indexer. After ID,
            // the properties below come in ordinal name order, so a new one is easiest to find if
            // it is added in its place.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Unterrichte",
                typeof(Priletra.life.data.EntityClasses.Unterrichte),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 10,
                complexPropertyCount: 2,
                navigationCount: 10,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // ID is the int key column. PreferField makes EF read and write the auto-property's
            // backing field <ID>k__BackingField directly instead of calling the getter and setter,
            // so the string passed to GetField must match that field's name. ValueGenerated.OnAdd
            // with sentinel 0 treats an ID of 0 as "no key yet". For example, a new Unterrichte
            // with ID 0 is inserted without an ID and receives the number the database assigns.
            // afterSaveBehavior Throw makes SaveChanges throw if ID is changed on an entity that
            // has already been saved.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Lets SQL Server generate ID as an identity column, which is where the OnAdd value
            // for a new row comes from; it is the only column in this class with IdentityColumn.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is the first of five nullable int foreign key columns: AuftragID,
            // KategorieID, LehrkraftID, LehrplanID and ProduktID. CreateForeignKey1 finds this
            // column by its exact name, so renaming it here breaks that lookup. Because the type
            // is int? and nullable is true, an Unterrichte can exist with no Auftraege and null in
            // the column. ValueGenerated.Never means EF sends whatever value the entity holds and
            // expects nothing back from the database.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("AuftragID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Strategy None appears on every column except ID, both here and in the complex types.
            // It keeps SQL Server from treating any of those columns as an identity or sequence.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text with no maxLength, so the model sets no length limit and null is
            // allowed.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung is the only required string among the entity's own scalar properties,
            // since nullable is false. It is also the only one with a length cap, maxLength 200,
            // so a 200-character value fits and a 201-character value does not.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional and without a length limit, like Bemerkungen.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key column that CreateForeignKey2 joins to the ID key of
            // UnterrichteKategorien; null means the Unterrichte has no Kategorie.
            var kategorieID = runtimeEntityType.AddProperty(
                "KategorieID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("KategorieID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<KategorieID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            kategorieID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key column that CreateForeignKey3 joins to the ID key of
            // PersonenBase; null means no Lehrkraft is set.
            var lehrkraftID = runtimeEntityType.AddProperty(
                "LehrkraftID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("LehrkraftID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<LehrkraftID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            lehrkraftID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key column that CreateForeignKey4 joins to the ID key of Lehrpläne;
            // null means no Lehrplan is set.
            var lehrplanID = runtimeEntityType.AddProperty(
                "LehrplanID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("LehrplanID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<LehrplanID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            lehrplanID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with no length limit. It sits in name order among the ID columns,
            // but no foreign key or index refers to it.
            var lernziel = runtimeEntityType.AddProperty(
                "Lernziel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Lernziel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Lernziel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            lernziel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key column that CreateForeignKey5 joins to the ID key of Produkte;
            // null means no Produkt is set.
            var produktID = runtimeEntityType.AddProperty(
                "ProduktID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("ProduktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<ProduktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            produktID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property, whose twelve members become columns of this
            // same Unterrichte row. The nested class returns the property, but this line does not
            // keep it because it needs nothing from it.
            UnterrichteEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            // Adds Zeitraum, which contributes the two nullable date columns ZeitraumVon and
            // ZeitraumBis to the row.
            UnterrichteEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // Builds the key from the id object returned above, so this step must come after ID is
            // added. The CreateForeignKey methods find principal keys the same way, by passing
            // their ID property to FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // keyCount is 1, so this single key is also the primary key. Change tracking uses it
            // to tell one Unterrichte from another, and each foreign key that points at
            // Unterrichte would target it.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds one non-unique, single-column index for each foreign key column. No name is
            // passed to AddIndex, so these five indexes fill unnamedIndexCount 5, and the local
            // variable names stay in this method. A non-unique index fits a many-to-one relation:
            // for example, three Unterrichte can all hold AuftragID 7.
            var iX_Unterrichte_Auftrag = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var iX_Unterrichte_Kategorie = runtimeEntityType.AddIndex(
                new[] { kategorieID });

            var iX_Unterrichte_Lehrkraft = runtimeEntityType.AddIndex(
                new[] { lehrkraftID });

            var iX_Unterrichte_Lehrplan = runtimeEntityType.AddIndex(
                new[] { lehrplanID });

            var iX_Unterrichte_Produkt = runtimeEntityType.AddIndex(
                new[] { produktID });

            // The type comes back with its properties, complex properties, key and indexes in
            // place. It has no foreign keys, navigations or table annotations yet; the other
            // methods of this class add those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Unterrichte, the dependent passed as declaringEntityType, to Auftraege, the
        /// principal, through AuftragID and the principal's key on ID. It then adds the reference
        /// navigation Auftrag on Unterrichte and the collection navigation Unterrichte on
        /// Auftraege. FindProperty and FindKey look everything up by name, so both types must
        /// already have their properties and keys. CreateForeignKey2 to 5 repeat the same steps for
        /// the other four ID columns.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Under ClientSetNull, deleting a tracked Auftraege makes EF set AuftragID to null on
            // the tracked Unterrichte that point to it. For example, deleting the Auftraege with
            // ID 7 while two Unterrichte with AuftragID 7 are tracked nulls both of them in the
            // same SaveChanges. No cascade delete is set in the model. unique false makes the
            // relation many-to-one, and required false matches the nullable column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the dependent side, since onDependent is true, typed
            // Auftraege and backed by its auto-property field. eagerLoaded false means a query
            // loads it only when asked, for example through Include.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Auftrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Inverse collection typed List<Unterrichte>. It is added to principalEntityType, so
            // this call changes Auftraege and not the Unterrichte type. DeclaredOnly skips
            // inherited members, so GetProperty and GetField find Unterrichte only if Auftraege
            // declares it itself.
            var unterrichte = principalEntityType.AddNavigation("Unterrichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Unterrichte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("Unterrichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<Unterrichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same steps as CreateForeignKey1, for KategorieID with UnterrichteKategorien as the
        /// principal, the reference Kategorie and the inverse collection
        /// UnterrichteKategorien.Unterrichte.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one relation with ClientSetNull: deleting a tracked
            // UnterrichteKategorien clears KategorieID on the tracked Unterrichte that refer to
            // it, and leaves those Unterrichte in place.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KategorieID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference from an Unterrichte to its UnterrichteKategorien, loaded only when a query
            // asks for it.
            var kategorie = declaringEntityType.AddNavigation("Kategorie",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.UnterrichteKategorien),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Kategorie", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Kategorie>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Collection of all Unterrichte that share one KategorieID, held on the
            // UnterrichteKategorien side.
            var unterrichte = principalEntityType.AddNavigation("Unterrichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Unterrichte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKategorien).GetProperty("Unterrichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKategorien).GetField("<Unterrichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same steps for LehrkraftID, with PersonenBase as the principal. The inverse collection
        /// Unterrichte is looked up with DeclaredOnly on PersonenBase itself, so it has to be
        /// declared there and not on a class derived from PersonenBase.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one relation with ClientSetNull: deleting a tracked PersonenBase
            // entry sets LehrkraftID to null on the tracked Unterrichte that point to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrkraftID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // The reference navigation is named Lehrkraft, but its type is PersonenBase, the same
            // type the foreign key above uses as principal.
            var lehrkraft = declaringEntityType.AddNavigation("Lehrkraft",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Lehrkraft", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Lehrkraft>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Collection of Unterrichte for one PersonenBase entry; like every navigation in this
            // class, it is not eager loaded.
            var unterrichte = principalEntityType.AddNavigation("Unterrichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Unterrichte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Unterrichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Unterrichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same steps for LehrplanID, with Lehrpläne as the principal, the reference Lehrplan and
        /// the inverse collection Lehrpläne.Unterrichte.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one relation with ClientSetNull: deleting a tracked Lehrpläne entry
            // clears LehrplanID on the tracked Unterrichte that refer to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrplanID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            var lehrplan = declaringEntityType.AddNavigation("Lehrplan",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Lehrpläne),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Lehrplan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Lehrplan>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Inverse collection on Lehrpläne; its backing field name must match the auto-property
            // declared on Lehrpläne.
            var unterrichte = principalEntityType.AddNavigation("Unterrichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Unterrichte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Unterrichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Unterrichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same steps for ProduktID, with Produkte as the principal, the reference Produkt and the
        /// inverse collection Produkte.Unterrichte.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one relation with ClientSetNull: deleting a tracked Produkte clears
            // ProduktID on the tracked Unterrichte that refer to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Produkt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Produkt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Inverse collection on Produkte, added to principalEntityType like the other four
            // inverse navigations.
            var unterrichte = principalEntityType.AddNavigation("Unterrichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Unterrichte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetProperty("Unterrichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetField("<Unterrichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the table Unterrichte in schema ZALLELIO. The null function, query and
        /// view annotations mean that reads and writes both go straight to the table.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place the rows in ZALLELIO.Unterrichte. Both complex
            // types repeat these two values so that their columns land in the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Unterrichte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this false, SaveChanges does not use an OUTPUT clause to read back values the
            // database generates, such as the identity ID; EF uses a different statement form to
            // get them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps TechDaten, a TechDatenType value stored inline in the Unterrichte row rather than
        /// in a table of its own. Each of its members gets its own column, named TechDaten followed
        /// by the member name.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name inside the model: the owner type
                // and the property, followed by # and the type name. nullable false means every
                // Unterrichte must carry a TechDaten instance, and collection false makes it a
                // single value. Snapshot tracking keeps a copy of the values when an entity is
                // loaded and compares against that copy at SaveChanges to find changes.
                // propertyCount 12 matches the members added below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Unterrichte.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The members below are added to the complex type, not to the entity type, so they
                // do not count toward the entity's propertyCount of 10.
                var complexType = techDaten.ComplexType;

                // The TechDatenType members use named private fields such as _archiviert rather
                // than auto-property fields, so renaming a field in TechDatenType means changing
                // its string here too. sentinel false makes false the default value of this bool.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                // Sets the column name explicitly, with no separator between TechDaten and the
                // member name; the other eleven members follow the same pattern.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional DateTime, so a row can hold null here whatever Archiviert holds.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional string of at most 4 characters. ErstelltUser, GeaendertUser and
                // GeloeschtUser have the same cap of 4.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required DateTime whose sentinel is default(DateTime). Because value generation
                // is Never, EF does not fill it, so a new Unterrichte whose ErstelltDatum was
                // never set is saved with that default value.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only required user string. ArchiviertUser, GeaendertUser and
                // GeloeschtUser accept null, but this one does not, and it also holds at most 4
                // characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional DateTime, the same shape as ArchiviertDatum and GeloeschtDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional, capped at 4 characters like the other user fields.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool with sentinel false, like Archiviert, stored in its own column
                // TechDatenGeloescht.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional DateTime, the same shape as ArchiviertDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional user string, capped at 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional string of at most 50 characters, the largest cap among the TechDaten
                // members.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Plain nullable int column; no key, index or foreign key in this class refers to
                // it.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These are the same table annotations that CreateAnnotations sets on the entity,
                // so the twelve TechDaten columns map to ZALLELIO.Unterrichte and not to a
                // separate table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Unterrichte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create does not use the returned complex property; the member
                // columns are already attached to it.
                return techDaten;
            }
        }

        /// <summary>
        /// Maps Zeitraum, a ZeitraumType value stored inline in the Unterrichte row. Its two
        /// nullable DateTime members, Von and Bis, become the columns ZeitraumVon and ZeitraumBis.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable false means the Zeitraum instance itself must exist, even when both of
                // its dates are null. propertyCount 2 matches the two members added below.
                // Snapshot tracking finds changes the same way as for TechDaten.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Unterrichte.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Unterrichte).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var complexType = zeitraum.ComplexType;

                // Members are added in name order, so Bis comes before Von. The backing fields are
                // named plainly bis and von, and the string in each GetField call must match the
                // field's name.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                // Sets the column name explicitly as ZeitraumBis, with no separator, following the
                // same scheme as the TechDaten columns.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional start date. The model sets no order between Von and Bis, so a Von later
                // than Bis is stored as given.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table mapping so that ZeitraumVon and ZeitraumBis are
                // columns of ZALLELIO.Unterrichte.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Unterrichte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return zeitraum;
            }
        }
    }
}
