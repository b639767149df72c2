/*
 * Builds Entity Framework Core runtime metadata for the EintraegeBase entity: its eleven mapped
 * properties, primary key, two indexes, its two outgoing relationships and its table-level
 * settings, all registered on a RuntimeModel passed in by the caller. The class keeps no state of
 * its own; every method writes into the model or entity types it receives. Create must run first,
 * for this type and for its principal types, because the two foreign-key builders find properties
 * and keys by name. CreateAnnotations then records the schema, table and table-per-type mapping
 * strategy.
 */
namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable

    /// <summary>
    /// A static-only builder with no fields; the attribute marks it as Entity Framework
    /// infrastructure rather than application API.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class EintraegeBaseEntityType
    {
        /// <summary>
        /// Registers EintraegeBase under its full type name, adds its columns in the order shown,
        /// sets ID as primary key, adds two non-unique indexes and returns the new entity type so
        /// that callers can hang foreign keys and annotations on it. baseEntityType may be null,
        /// which makes this a root type in the hierarchy.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type's internal collections. The counts for properties
            // (11), foreign keys (2), unnamed indexes (2) and keys (1) match what this file adds.
            // Keep them in step when a column, key or relationship is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeBase",
                typeof(Priletra.life.data.EntityClasses.EintraegeBase),
                baseEntityType,
                discriminatorValue: "EintraegeBase",
                derivedTypesCount: 7,
                propertyCount: 11,
                complexPropertyCount: 0,
                navigationCount: 5,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1,
                triggerCount: 0);

            // ID is a long key filled by the database on insert. Sentinel 0L means a new entity
            // whose ID is still 0 counts as unset, so it is inserted without an ID and the value
            // the database assigns, say 42, is written back into the backing field. Because
            // afterSaveBehavior is Throw, changing 42 to 43 on a saved entity and then saving
            // raises an exception instead of issuing an update.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(long),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Collects per-table settings for the ID column, keyed by table identifier, for the
            // tables outside EintraegeBase's own table where this column also appears.
            var storeObjectDictionary = new Microsoft.EntityFrameworkCore.Metadata.StoreObjectDictionary<Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides>();
            // Each override entry passes false and null, so the ID column keeps its default name
            // in that table and no rename is recorded.
            var storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeAusbildungsdoku", "ZALLELIO");
            var runtimeRelationalPropertyOverrides = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            // The dictionary is keyed by table identifier, so each table can appear only once. A
            // second Add with the same table and schema would collide.
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeAusbildungsdoku", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides);
            // The same pattern repeats for each further table in schema ZALLELIO: build an
            // override for ID, then file it under that table's identifier.
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeGespraechsnotizen", "ZALLELIO");
            var runtimeRelationalPropertyOverrides0 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeGespraechsnotizen", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides0);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeNotizen", "ZALLELIO");
            var runtimeRelationalPropertyOverrides1 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeNotizen", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides1);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeSozpaedBetreuung", "ZALLELIO");
            var runtimeRelationalPropertyOverrides2 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeSozpaedBetreuung", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides2);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeVerlaufsErfolgskontrolle", "ZALLELIO");
            var runtimeRelationalPropertyOverrides3 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("EintraegeVerlaufsErfolgskontrolle", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides3);
            // The same override pattern also covers tables whose names do not start with
            // Eintraege. Seven tables receive an entry in all, matching derivedTypesCount.
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("MedDatPBetreuung", "ZALLELIO");
            var runtimeRelationalPropertyOverrides4 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("MedDatPBetreuung", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides4);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("MedDatTBetreuung", "ZALLELIO");
            var runtimeRelationalPropertyOverrides5 = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObjectIdentifier,
                false,
                null);
            storeObjectIdentifier = Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("MedDatTBetreuung", "ZALLELIO");
            storeObjectDictionary.Add(storeObjectIdentifier, runtimeRelationalPropertyOverrides5);

            // Attaching the dictionary lets relational lookups of the ID column in any of those
            // seven tables find an entry for that table.
            iD.AddAnnotation("Relational:RelationalOverrides", storeObjectDictionary);
            // IdentityColumn makes SQL Server assign ID on insert. This is the database side of
            // the OnAdd setting above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Aufwand is an optional int. Null is stored as a database NULL, and no value is
            // generated for it.
            var aufwand = runtimeEntityType.AddProperty(
                "Aufwand",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Aufwand", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Aufwand>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // None on every non-key column keeps SQL Server from treating it as an identity or
            // sequence column.
            aufwand.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AufwandEinheit is a non-nullable int, so the column is required. A value never
            // assigned in code is saved as 0, the sentinel.
            var aufwandEinheit = runtimeEntityType.AddProperty(
                "AufwandEinheit",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("AufwandEinheit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<AufwandEinheit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            aufwandEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Datum is a required DateTime. The sentinel is DateTime.MinValue with unspecified
            // kind, the value an entity holds if Datum was never set.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(System.DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Datum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eigenschaften is a nullable string with no length limit given here, so its column
            // width comes from the provider's default for strings.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike Eigenschaften and Thema, Eintrag is not marked nullable, so the column is
            // required and saving a null Eintrag fails.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Eintrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Eintrag>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LeistungID is an optional int that holds a value only. No relationship is configured
            // on it in this class.
            var leistungID = runtimeEntityType.AddProperty(
                "LeistungID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("LeistungID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<LeistungID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            leistungID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ParentEntryID is the optional long foreign key used by CreateForeignKey1. Null means
            // the entry has no parent entry.
            var parentEntryID = runtimeEntityType.AddProperty(
                "ParentEntryID",
                typeof(long?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("ParentEntryID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<ParentEntryID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            parentEntryID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Sichtbarkeit is stored as a nullable int, so no value and a value of 0 stay
            // distinct.
            var sichtbarkeit = runtimeEntityType.AddProperty(
                "Sichtbarkeit",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Sichtbarkeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Sichtbarkeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            sichtbarkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is a required int and the foreign key of CreateForeignKey2. An
            // entry left at the sentinel 0 has no valid Teilnahmeverlauf unless the navigation is
            // set before saving.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("TeilnahmeverlaufID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<TeilnahmeverlaufID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 500 caps Thema's column width, so longer strings are rejected by the
            // database rather than cut short by this model.
            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Thema", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Thema>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds the single property ID, and FindKey in the foreign-key builders of
            // types that point at this one finds it through ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Without SetPrimaryKey the key would exist only as an alternate key, and ID would not
            // identify tracked instances.
            runtimeEntityType.SetPrimaryKey(key);
            // The index on ParentEntryID speeds up looking up an entry's child entries through the
            // Dokumentationseinträge collection.
            var index = runtimeEntityType.AddIndex(
                new[] { parentEntryID },
                unique: false);

            // The index on TeilnahmeverlaufID supports loading all entries of one Teilnahmeverlauf
            // and the cascade delete set up in CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID },
                unique: false);

            // The caller passes this instance on to CreateForeignKey1, CreateForeignKey2 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links an entry to an optional parent of type EntryBase through ParentEntryID and adds
        /// navigations on both sides. declaringEntityType must already hold ParentEntryID and
        /// principalEntityType must already hold ID as a key, so Create must have run on both
        /// first.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required is false because ParentEntryID is nullable. ClientSetNull means that when a
            // parent is deleted, EF sets ParentEntryID to null on dependents it is tracking. The
            // database is not told to act on untracked rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentEntryID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // ParentEntry is the reference from the entry to its parent. It is typed EntryBase,
            // the class that declares the inverse collection.
            var parentEntry = declaringEntityType.AddNavigation("ParentEntry",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.EntryBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("ParentEntry", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<ParentEntry>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The inverse collection is defined on EntryBase, not on EintraegeBase. Renaming or
            // moving EntryBase's Dokumentationseinträge property, or its auto-property backing
            // field, breaks these reflection lookups.
            var listEintrags = principalEntityType.AddNavigation("Dokumentationseinträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EintraegeBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBase).GetProperty("Dokumentationseinträge", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBase).GetField("<Dokumentationseinträge>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The key is returned so that the caller can keep or further annotate the
            // relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links every entry to exactly one Teilnahmeverlauf through TeilnahmeverlaufID and adds
        /// navigations on both sides. As with CreateForeignKey1, Create must have run on both
        /// entity types first.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required is true, so every entry must point to a Teilnahmeverlauf. Cascade means
            // deleting a Teilnahmeverlauf also deletes its entries, for example all 12 entries of
            // one Teilnahmeverlauf. unique false allows many entries per Teilnahmeverlauf.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Teilnahmeverlauf is the reference from an entry to its owner record. With
            // PreferField, EF sets the backing field directly and does not call a setter.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Teilnahmeverlauf", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Teilnahmeverlauf>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Eintraege on Teilnahmeverlauf is the collection side. It is a List of EintraegeBase,
            // so entries of any subtype in the hierarchy can appear in it.
            var eintraege = principalEntityType.AddNavigation("Eintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EintraegeBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Eintraege", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Eintraege>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Returned for the caller in the same way as CreateForeignKey1's key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level settings: schema ZALLELIO and base table EintraegeBase; null function, query
        /// and view names mean the type maps only to tables.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // With TPT, each entity type in the hierarchy has its own table. A derived entry is
            // stored as a row in EintraegeBase plus a row in its own table, and the two rows share
            // the same ID.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The base table that holds the columns defined in Create; derived types' tables join
            // to it on ID.
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core's SQL Server provider does not read the generated ID back with a
            // plain OUTPUT clause on insert and uses another way to return it.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
