/*
 * Builds the Entity Framework Core runtime metadata for the Beendigungsgruende entity, mapped to
 * the SQL Server table EMAW.Beendigungsgruende. Create registers the scalar properties, the
 * embedded TechDaten complex property, the primary key on ID and one index for each of the four
 * foreign-key columns. The CreateForeignKey methods then link AbschnittID, AuftragID,
 * AuftragstypID and MandantID to the ID key of their principal types and add navigations on both
 * sides. They look up properties by name, so they work only after Create and after each principal
 * type has its ID key. CreateAnnotations adds the table-level mapping.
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
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and keeps no state. The order of calls matters: Create
    /// must run before any CreateForeignKey method, because each of those finds the foreign-key
    /// property by name and dereferences the result with the null-forgiving operator.
    /// CreateAnnotations sets the table and schema the entity maps to.
    /// </summary>
    [EntityFrameworkInternal]
    public class BeendigungsgruendeEntityType
    {
        /// <summary>
        /// Returns the new RuntimeEntityType after adding every scalar property, the TechDaten
        /// complex property, the key and the indexes. The foreign keys are not added here; the
        /// CreateForeignKey methods add them afterwards. baseEntityType is passed through
        /// unchanged, and when left null the entity has no base type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts describe how many members this type is expected to hold. Twelve matches
            // the scalar properties added below, from ID through TypEmaw, and four matches the
            // indexes added at the end. When a property, index, navigation or key is added or
            // removed, keep these numbers in step with the calls.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Beendigungsgruende",
                typeof(Beendigungsgruende),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 12,
                complexPropertyCount: 1,
                navigationCount: 6,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // The primary-key column. PreferField makes EF read and write the auto-property
            // backing field directly instead of calling the property accessors. Sentinel 0 means
            // an entity whose ID is still 0 counts as unsaved, so on insert the database supplies
            // the value. For example, a new object with ID 0 is inserted and comes back with the
            // identity value the server assigned. Because afterSaveBehavior is Throw, changing ID
            // on an entity that is already saved makes SaveChanges fail.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, so the value comes from the database and
            // not from the client.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional foreign key to the Abschnitt navigation, declared in CreateForeignKey1. A
            // null value means the row has no Abschnitt. The property and field lookups depend on
            // exact names: renaming the property, or giving it a hand-written body, makes these
            // reflection calls return null.
            var abschnittID = runtimeEntityType.AddProperty(
                "AbschnittID",
                typeof(int?),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("AbschnittID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<AbschnittID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            // Strategy None means SQL Server generates nothing for this column, neither identity
            // nor sequence. The same annotation appears on every other non-key property in this
            // type.
            abschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key behind the Auftrag navigation in CreateForeignKey2. Null leaves
            // the row without an Auftrag.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key behind the Auftragstyp navigation in CreateForeignKey3. Null
            // leaves the row without an Auftragstyp.
            var auftragstypID = runtimeEntityType.AddProperty(
                "AuftragstypID",
                typeof(int?),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("AuftragstypID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<AuftragstypID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            auftragstypID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional free text. nullable true allows NULL in the column, and no maximum length
            // is set.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required text. nullable false makes the column NOT NULL, so saving with a null
            // Bezeichnung is rejected. No maximum length is set.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text column with no length limit. The value is stored as a plain string,
            // and no converter is attached here.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required flag. The sentinel false matches the CLR default. Because the property is
            // never generated, the value in the object is what gets written, including false.
            var istUnbestimmt = runtimeEntityType.AddProperty(
                "IstUnbestimmt",
                typeof(bool),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("IstUnbestimmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<IstUnbestimmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                valueGeneratorFactory: null!);
            istUnbestimmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required short text limited to 20 characters. A value longer than 20 does not fit
            // the column, and a null value breaks the NOT NULL rule.
            var kuerzel = runtimeEntityType.AddProperty(
                "Kuerzel",
                typeof(string),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Kuerzel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<Kuerzel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                valueGeneratorFactory: null!,
                maxLength: 20);
            kuerzel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key behind the Mandant navigation in CreateForeignKey4. Null leaves
            // the row without a Mandant.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required ordering number that EF treats as generated on add. Because its sentinel is
            // 0, an entity saved with Reihenfolge 0 leaves the column out of the INSERT and the
            // database default applies. For example, a new row with 0 is stored with the default
            // 0, while a new row with 5 is written as 5.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            // Declares the column default as 0. This is the value the database fills in when the
            // insert leaves Reihenfolge out, as described for the sentinel above.
            reihenfolge.AddAnnotation("Relational:DefaultValue", 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 200 characters.
            var typEmaw = runtimeEntityType.AddProperty(
                "TypEmaw",
                typeof(string),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("TypEmaw", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Beendigungsgruende).GetField("<TypEmaw>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                valueGeneratorFactory: null!,
                maxLength: 200);
            typEmaw.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten as a complex property whose values live in columns of this same
            // table. It has to be added before the method returns, because the
            // complexPropertyCount of 1 above counts it.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. Each CreateForeignKey method on the principal side
            // finds its principal key the same way, through FindKey on a single ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marks the ID key as primary, so EF uses it for identity resolution and change
            // tracking of Beendigungsgruende rows.
            runtimeEntityType.SetPrimaryKey(key);

            // One single-column index for each foreign-key column, four in all, matching
            // unnamedIndexCount. They have no names, are not unique and have no filter.
            var index = runtimeEntityType.AddIndex(
                new[] { abschnittID });

            // Index on AuftragID, the column behind the Auftrag relationship.
            var index0 = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // Index on AuftragstypID, the column behind the Auftragstyp relationship.
            var index1 = runtimeEntityType.AddIndex(
                new[] { auftragstypID });

            // Index on MandantID, the column behind the Mandant relationship.
            var index2 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The caller keeps this instance and passes it later to the CreateForeignKey methods
            // and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AbschnittID to the ID key of principalEntityType and adds navigations in both
        /// directions. The navigation types show that the principal is AuftraegeStufen. Both entity
        /// types must already have been created. Otherwise FindProperty or FindKey returns null,
        /// and the null-forgiving operator passes that null on.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign-key property comes first, then the principal key found through its
            // single ID property, then the principal type itself. No delete behavior or required
            // flag is passed, so the relationship uses the defaults of AddForeignKey.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbschnittID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // A reference navigation on the dependent side. Beendigungsgruende.Abschnitt points to
            // one AuftraegeStufen row through AbschnittID. eagerLoaded false means it is filled
            // only when a query asks for it, for example with Include, or when the related entity
            // is already tracked.
            var abschnitt = declaringEntityType.AddNavigation("Abschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeStufen),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Abschnitt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Beendigungsgruende).GetField("<Abschnitt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse collection on AuftraegeStufen. Its property name is spelled with the
            // umlaut, Beendigungsgründe, and the reflection lookups must match that exact
            // spelling, or they return null. Its CLR type is List of Beendigungsgruende.
            var beendigungsgruende = principalEntityType.AddNavigation("Beendigungsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Beendigungsgruende>),
                propertyInfo: typeof(AuftraegeStufen).GetProperty("Beendigungsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeStufen).GetField("<Beendigungsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The caller receives the foreign key. The navigations are already attached to both
            // entity types, so nothing else needs to be wired.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, applied to AuftragID. The principal is Auftraege, as
        /// the navigation types show, and it must already have its ID key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key pairs the nullable AuftragID with the principal's ID key, so the
            // relationship is optional.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Beendigungsgruende.Auftrag references the single Auftraege row selected by
            // AuftragID. It is not loaded eagerly.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Beendigungsgruende).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse collection Auftraege.Beendigungsgründe, spelled with the umlaut, lists
            // every Beendigungsgruende row whose AuftragID matches that Auftraege row's ID.
            var beendigungsgruende = principalEntityType.AddNavigation("Beendigungsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Beendigungsgruende>),
                propertyInfo: typeof(Auftraege).GetProperty("Beendigungsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Beendigungsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern for AuftragstypID, with AuftraegeTypen as the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key pairs the nullable AuftragstypID with the principal's ID key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragstypID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Beendigungsgruende.Auftragstyp references the AuftraegeTypen row selected by
            // AuftragstypID. It is not loaded eagerly.
            var auftragstyp = declaringEntityType.AddNavigation("Auftragstyp",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeTypen),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Auftragstyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Beendigungsgruende).GetField("<Auftragstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse collection AuftraegeTypen.Beendigungsgründe, spelled with the umlaut and
            // typed as List of Beendigungsgruende.
            var beendigungsgruende = principalEntityType.AddNavigation("Beendigungsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Beendigungsgruende>),
                propertyInfo: typeof(AuftraegeTypen).GetProperty("Beendigungsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeTypen).GetField("<Beendigungsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern for MandantID, with Mandanten as the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key pairs the nullable MandantID with the principal's ID key, so a row
            // may have no Mandant.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Beendigungsgruende.Mandant references the Mandanten row selected by MandantID. It is
            // not loaded eagerly.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Beendigungsgruende).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Beendigungsgruende).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse collection Mandanten.Beendigungsgründe holds every Beendigungsgruende
            // row that belongs to that Mandanten row.
            var beendigungsgruende = principalEntityType.AddNavigation("Beendigungsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Beendigungsgruende>),
                propertyInfo: typeof(Mandanten).GetProperty("Beendigungsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<Beendigungsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping for the whole entity: a plain table in schema EMAW. The null
        /// entries state that it is not mapped to a database function, a raw SQL query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema for all columns of this entity, including the TechDaten columns, which
            // repeat the same schema below.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name has no umlaut, unlike the Beendigungsgründe navigation names used on
            // the principal types.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Beendigungsgruende");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core's SQL Server provider does not use a plain OUTPUT
            // clause to read back generated values, such as ID, when it saves rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested helper that builds the TechDaten complex property. It is called only from Create,
        /// with the entity type that is being built.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten with twelve mapped properties and returns it. Each of them uses an
            /// explicit column name starting with TechDaten, and the complex type is mapped to the
            /// same table as its owner.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every Beendigungsgruende entity must carry a TechDaten
                // value when it is saved. Snapshot change tracking detects edits by comparing the
                // current values with a copy taken when the entity was loaded or attached. Unlike
                // the scalar properties above, the backing fields here are named private fields
                // such as _archiviert, so renaming them breaks the reflection lookups.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Beendigungsgruende.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Beendigungsgruende).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Beendigungsgruende).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    indexerPropertyInfo: default,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The properties below are added to the complex type and not to the entity type,
                // so they are reached only through TechDaten.
                var complexType = techDaten.ComplexType;

                // Required flag for the archived state. Like every TechDaten member, it gets an
                // explicit column name so it does not clash with the entity's own columns.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!);
                // Stores the flag in column TechDatenArchiviert. The prefix keeps the TechDaten
                // columns apart from the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp that goes with Archiviert. Null means no date has been
                // recorded.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text limited to 4 characters. ErstelltUser, GeaendertUser and
                // GeloeschtUser use the same limit, so a longer value does not fit in any of these
                // columns.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required creation timestamp. The sentinel is the earliest DateTime value, which
                // is also what an unset DateTime field holds. The value is never generated, so
                // whatever the object holds is what gets written.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required creator text, limited to 4 characters. Unlike the other user columns it
                // is NOT NULL, so it must be set before the first save.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp of the last change. Null means no change date has been
                // recorded.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text for the last change, limited to 4 characters.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required deletion flag. It is stored as an ordinary column, and nothing in this
                // mapping filters rows by it.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp that goes with Geloescht.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text that goes with Geloescht, limited to 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional text limited to 50 characters, stored in column TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    valueGeneratorFactory: null!,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional integer stored in column TechDatenV5ID. No index is declared on it
                // here.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                // The explicit column name stays necessary even for a nullable int, because every
                // column of the complex type shares the owner's table.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the owner's mapping on the complex type, so its columns resolve to
                // the table EMAW.Beendigungsgruende and not to a function, query or view.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Must stay identical to the owner's table name in CreateAnnotations. Otherwise
                // the TechDaten columns would point at a different table from the entity.
                complexType.AddAnnotation("Relational:TableName", "Beendigungsgruende");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Its ComplexType now holds all twelve properties
                // that propertyCount announced.
                return techDaten;
            }
        }
    }
}
