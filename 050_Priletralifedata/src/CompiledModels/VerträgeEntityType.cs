/*
 * Describes the Verträge entity to Entity Framework Core as prebuilt runtime metadata. Create
 * registers the type on a RuntimeModel with 21 scalar properties, three complex value objects
 * stored in the same row, a composite primary key and four single-column indexes, and returns the
 * RuntimeEntityType that every other method here works on. CreateForeignKey1 to CreateForeignKey4
 * then link that type to its principal entity types and add navigations on both ends; they find
 * columns by name, so Create must have run first. CreateAnnotations and each complex type's own
 * annotations map all of it to one schema and table.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of Entity Framework Core's internal API rather than as
    /// an application-facing type, so application code should not depend on its shape.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class VerträgeEntityType
    {
        /// <summary>
        /// Builds the entity in a fixed order: the type, then the scalar properties, then the three
        /// complex properties, then the key and the indexes. The order is needed because AddKey and
        /// AddIndex take the property objects created above. Relationships are not added here,
        /// since their principal types may not exist yet; the CreateForeignKey methods add them.
        /// baseEntityType stays null unless a caller passes one, and then Verträge is a root type
        /// with no inheritance.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The name string equals the CLR type's full name, and sharedClrType is false, so this
            // is the only entity type the model maps to the Verträge class. Snapshot change
            // tracking makes the context keep a copy of each loaded entity's values and find
            // changes by comparing against that copy on DetectChanges or SaveChanges, so the class
            // needs no change-notification interfaces.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Verträge",
                typeof(Priletra.life.data.EntityClasses.Verträge),
                baseEntityType,
                false,
                Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                21,
                3,
                13,
                0,
                0,
                4,
                4,
                0,
                1,
                0);

            // First half of the composite primary key built near the end of Create. GetProperty
            // with DeclaredOnly finds the property only when it is declared on Verträge itself,
            // and GetField looks for the hidden field C# creates for an auto-property; moving the
            // property to a base class or giving it a hand-written field makes a lookup return
            // null. PropertySaveBehavior.Throw makes the context throw when a saved, tracked
            // contract gets a new VertragsNr, so renumbering means removing the entity and adding
            // a new one.
            var vertragsNr = runtimeEntityType.AddProperty("VertragsNr", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("VertragsNr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<VertragsNr>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // ValueGenerationStrategy None means SQL Server does not generate this value, for
            // example through an IDENTITY column, so the application must assign VertragsNr before
            // SaveChanges. Every scalar and complex property in this type carries the same
            // annotation with None.
            vertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Version completes the key, so one contract number can have many rows, one per
            // Version. Example: (VertragsNr 1001, Version 1) and (1001, 2) are separate rows,
            // while the context refuses to track a second entity whose key is also (1001, 2). Like
            // VertragsNr, it cannot change once saved.
            var version = runtimeEntityType.AddProperty("Version", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Version", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Version>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Auftragsdatum is required, and its sentinel equals default(DateTime), the value a
            // new entity holds until it is set. An entity whose date was never set therefore looks
            // the same to the context as one set to that minimum value.
            var auftragsdatum = runtimeEntityType.AddProperty("Auftragsdatum", typeof(System.DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Auftragsdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Auftragsdatum>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
            auftragsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string with no maxLength, so the model places no length limit on
            // BedingungenText and a null value is stored as NULL. Bemerkungen, Eigenschaften,
            // Präamble and Änderungsgrund follow the same pattern.
            var bedingungenText = runtimeEntityType.AddProperty("BedingungenText", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("BedingungenText", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<BedingungenText>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bedingungenText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var bemerkungen = runtimeEntityType.AddProperty("Bemerkungen", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty("Eigenschaften", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A required bool whose sentinel is false, the value a new Verträge has unless set.
            // Nothing in this type ties the flag to RahmenvertragsNr: the model accepts
            // IstRahmenvertrag false with a RahmenvertragsNr present, or true with it null, and
            // enforces no rule between the two.
            var istRahmenvertrag = runtimeEntityType.AddProperty("IstRahmenvertrag", typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("IstRahmenvertrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<IstRahmenvertrag>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            istRahmenvertrag.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KundeID is the required foreign key column used by CreateForeignKey1, which finds it
            // with FindProperty("KundeID"). Renaming the property here without changing that
            // string makes FindProperty return null there. It is non-nullable, which matches
            // required: true, and sentinel 0 is its unset value.
            var kundeID = runtimeEntityType.AddProperty("KundeID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("KundeID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<KundeID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            kundeID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LaufzeitMonate is an int?, so a missing value is stored as NULL rather than 0. The
            // model sets no range on it, so zero or negative values are accepted as they are.
            var laufzeitMonate = runtimeEntityType.AddProperty("LaufzeitMonate", typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("LaufzeitMonate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<LaufzeitMonate>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            laufzeitMonate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProduktID is the required foreign key behind CreateForeignKey2 and the Produkt
            // navigation. Like KundeID, it is non-nullable and gets its own index below.
            var produktID = runtimeEntityType.AddProperty("ProduktID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("ProduktID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<ProduktID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            produktID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Names such as Präamble, Verträge and Änderungsgrund contain non-ASCII letters.
            // GetProperty and GetField compare names ordinally, so the umlaut must use the same
            // Unicode form in these strings and in the class, a single precomposed character in
            // both or a letter plus combining mark in both. Otherwise the lookup returns null.
            var präamble = runtimeEntityType.AddProperty("Präamble", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Präamble", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Präamble>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            präamble.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RahmenvertragsNr is a nullable int with no foreign key and no index in this type.
            // The model does not check that the number refers to an existing contract; it only
            // stores the value or NULL.
            var rahmenvertragsNr = runtimeEntityType.AddProperty("RahmenvertragsNr", typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("RahmenvertragsNr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<RahmenvertragsNr>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            rahmenvertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Rechnungsform is stored as a plain nullable int with no value converter set here, so
            // the column holds whatever integer the class property carries.
            var rechnungsform = runtimeEntityType.AddProperty("Rechnungsform", typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Rechnungsform", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Rechnungsform>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            rechnungsform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 500 is the size the model gives the Tarifbezeichnung column. The context
            // does not truncate longer text itself, so a longer value only fails if the database
            // column enforces that size.
            var tarifbezeichnung = runtimeEntityType.AddProperty("Tarifbezeichnung", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Tarifbezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Tarifbezeichnung>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            tarifbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Versionshistory is the only scalar string here marked nullable: false. Its column is
            // therefore NOT NULL, and a Verträge saved with a null Versionshistory is rejected by
            // the database rather than stored empty.
            var versionshistory = runtimeEntityType.AddProperty("Versionshistory", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Versionshistory", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Versionshistory>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false);
            versionshistory.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VertragsartID is the required foreign key for CreateForeignKey3 and the Vertragsart
            // navigation. It is non-nullable, has sentinel 0 and is indexed below.
            var vertragsartID = runtimeEntityType.AddProperty("VertragsartID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("VertragsartID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<VertragsartID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            vertragsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WebBenutzername and WebbPasswort below are nullable strings limited to 50 characters
            // by the model. The property name WebbPasswort, with its double b, must stay spelled
            // exactly as in the class for the reflection lookups to succeed.
            var webBenutzername = runtimeEntityType.AddProperty("WebBenutzername", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("WebBenutzername", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<WebBenutzername>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            webBenutzername.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var webbPasswort = runtimeEntityType.AddProperty("WebbPasswort", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("WebbPasswort", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<WebbPasswort>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            webbPasswort.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ZahlPeriode works like LaufzeitMonate: a nullable int stored as NULL when unset,
            // with no range check and no conversion.
            var zahlPeriode = runtimeEntityType.AddProperty("ZahlPeriode", typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("ZahlPeriode", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<ZahlPeriode>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            zahlPeriode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ZahlungsbedingungID is the only nullable foreign key column in this type, which
            // matches the optional relationship declared in CreateForeignKey4. Null means no
            // RechnungenZahlungsbedingungen row is linked, and the Zahlungsbedingung navigation
            // then stays null.
            var zahlungsbedingungID = runtimeEntityType.AddProperty("ZahlungsbedingungID", typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("ZahlungsbedingungID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<ZahlungsbedingungID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            zahlungsbedingungID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var änderungsgrund = runtimeEntityType.AddProperty("Änderungsgrund", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Änderungsgrund", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Änderungsgrund>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            änderungsgrund.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex properties are added after all scalar properties and before the key,
            // each by its own nested class. Their values are stored in this same row under
            // explicitly named columns rather than in separate tables. The key and the indexes
            // below use only scalar properties.
            GeplanterZeitraumComplexProperty.Create(runtimeEntityType);

            TechDatenComplexProperty.Create(runtimeEntityType);

            VertragszeitraumComplexProperty.Create(runtimeEntityType);

            // The key order is VertragsNr, then Version. That order sets the column order of the
            // primary key and of the key values the context compares, and any FindKey call for
            // this key has to pass the properties in the same order.
            var key = runtimeEntityType.AddKey(
                new[] { vertragsNr, version });
            // SetPrimaryKey makes this composite key the entity's identity for change tracking,
            // and the context targets updates and deletes at a row by both values.
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign key column gets its own unnamed single-column index, first KundeID and
            // then ProduktID, VertragsartID and ZahlungsbedingungID. They serve lookups of all
            // contracts that belong to one principal row, for example every contract of one Kunde.
            var index = runtimeEntityType.AddIndex(
                new[] { kundeID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { produktID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { vertragsartID });

            // ZahlungsbedingungID may be null, and this non-unique index holds no uniqueness rule,
            // so many contracts can share the same value or NULL.
            var index2 = runtimeEntityType.AddIndex(
                new[] { zahlungsbedingungID });

            // The returned type has no relationships and no table annotations yet. The
            // CreateForeignKey methods and CreateAnnotations add those to this same object.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each contract to the FirmenBase row whose ID equals KundeID. Both entity types
        /// must already hold their properties and keys, because FindProperty("KundeID") is read on
        /// this type and FindKey on the principal's ID property. If either lookup fails, nothing
        /// valid reaches AddForeignKey.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // DeleteBehavior.Cascade together with required: true means deleting a FirmenBase also
            // deletes its contracts: tracked dependents are deleted by the context, and untracked
            // rows by the database when its constraint cascades. Every row with a matching KundeID
            // goes, whatever its Version.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KundeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent: true puts the Kunde reference navigation on Verträge, typed as
            // FirmenBase. When both ends are tracked, the context fills it and keeps KundeID in
            // step with it.
            var kunde = declaringEntityType.AddNavigation("Kunde",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Kunde", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Kunde>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection sits on FirmenBase as List<Verträge>, and both navigations
            // share runtimeForeignKey. Adding a contract to a company's Verträge list therefore
            // sets that contract's KundeID to the company's ID when changes are detected. Example:
            // a FirmenBase with ID 7 gains a contract in its list, and that contract's KundeID
            // becomes 7.
            var verträge = principalEntityType.AddNavigation("Verträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Verträge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Verträge", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<Verträge>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but for ProduktID and the Produkte type: a required
        /// relationship that cascades, the Produkt navigation on the contract and a Verträge list
        /// on Produkte. Deleting one product therefore removes all of its contracts.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The Produkt reference navigation is typed as Produkte and read through its own
            // auto-property field, like Kunde.
            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Produkt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Produkt>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // Produkte's inverse list is also named Verträge, but it is declared on a different
            // principal type, so it does not clash with the collections on FirmenBase,
            // Vertragsarten or RechnungenZahlungsbedingungen.
            var verträge = principalEntityType.AddNavigation("Verträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Verträge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetProperty("Verträge", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Produkte).GetField("<Verträge>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links VertragsartID to the ID of Vertragsarten with the same required, cascading setup,
        /// so deleting a Vertragsarten row deletes every contract that refers to it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragsartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The Vertragsart navigation on the contract is typed as Vertragsarten; the collection
            // added next is its inverse.
            var vertragsart = declaringEntityType.AddNavigation("Vertragsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Vertragsarten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Vertragsart", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Vertragsart>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            var verträge = principalEntityType.AddNavigation("Verträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Verträge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Vertragsarten).GetProperty("Verträge", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Vertragsarten).GetField("<Verträge>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// The optional relationship from ZahlungsbedingungID to the ID of
        /// RechnungenZahlungsbedingungen, with navigations on both ends like the other three.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // No deleteBehavior or required argument is passed, so both take AddForeignKey's
            // defaults. The relationship is optional, which matches the int? column, and unlike
            // the three relationships above it is not declared as Cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZahlungsbedingungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // The Zahlungsbedingung reference stays null when ZahlungsbedingungID is null, because
            // the relationship is optional.
            var zahlungsbedingung = declaringEntityType.AddNavigation("Zahlungsbedingung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Zahlungsbedingung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Zahlungsbedingung>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // RechnungenZahlungsbedingungen holds the inverse List<Verträge>; on the principal
            // side it lists only the contracts whose ZahlungsbedingungID matches its ID.
            var verträge = principalEntityType.AddNavigation("Verträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Verträge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Verträge", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Verträge>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Puts the entity in table VALDELOR.Verträge. There is no view, function or SQL query
        /// mapping.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name keeps its umlaut, so it must match the database table name with the
            // same character.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Verträge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider writes its save commands for
            // this table without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps GeplanterZeitraum, a ZeitraumType value, into two columns of the contract's own
        /// row.
        /// </summary>
        public static class GeplanterZeitraumComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type is named with the owner path and a "#ZeitraumType" suffix
                // rather than ZeitraumType alone, because Vertragszeitraum uses the same CLR type;
                // the distinct names keep the two complex types apart in the model. nullable:
                // false means every saved contract needs a GeplanterZeitraum instance, even when
                // both of its dates are null. propertyCount 2 matches Bis and Von added below.
                var geplanterZeitraumComplexProperty = declaringType.AddComplexProperty("GeplanterZeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Verträge.GeplanterZeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("GeplanterZeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<GeplanterZeitraum>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                // Bis and Von are added to this ComplexType object, so they belong to this use of
                // ZeitraumType and not to Vertragszeitraum.
                var complexType = geplanterZeitraumComplexProperty.ComplexType;

                // The field looked up here is the private field "bis", not an auto-property field,
                // so renaming that field in ZeitraumType makes this lookup return null. The
                // context can read and write the date through that field.
                var bis = complexType.AddProperty("Bis", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column name is set explicitly, so the model expects a column
                // GeplanterZeitraumBis, and changing this string changes which column the model
                // reads and writes.
                bis.AddAnnotation("Relational:ColumnName", "GeplanterZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis: a nullable DateTime reached through the private field "von".
                // Nothing here requires Von to fall on or before Bis, so a period with Von after
                // Bis is stored as given.
                var von = complexType.AddProperty("Von", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "GeplanterZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table, because its columns live
                // in the same table VALDELOR.Verträge. These values must stay equal to the ones in
                // CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "VALDELOR");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Verträge");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                return geplanterZeitraumComplexProperty;
            }
        }

        /// <summary>
        /// Maps TechDaten, a TechDatenType value, into columns whose names start with TechDaten in
        /// the contract's row. The fields behind its properties are private and named with a
        /// leading underscore, so renaming one breaks its GetField lookup.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable: false means every saved contract needs a TechDaten instance.
                // propertyCount 12 equals the properties added below: three flags and dates for
                // each of archiving and deletion, the creation and change pairs, and the two V5
                // values.
                var techDatenComplexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Verträge.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                var complexType = techDatenComplexProperty.ComplexType;

                // Archiviert is a required bool with sentinel false, while its date and user
                // companions below are nullable. The model does not link a true flag to a filled
                // date or user, so it does not enforce that they agree.
                var archiviert = complexType.AddProperty("Archiviert", typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so an unarchived contract can leave it NULL.
                var archiviertDatum = complexType.AddProperty("ArchiviertDatum", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser, ErstelltUser, GeaendertUser and GeloeschtUser are each limited
                // to four characters by the model, so any user value stored in these columns must
                // fit that size.
                var archiviertUser = complexType.AddProperty("ArchiviertUser", typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only required date in TechDatenType. Its sentinel is
                // default(DateTime), and the model supplies no value, so a contract saved without
                // setting it sends default(DateTime).
                var erstelltDatum = complexType.AddProperty("ErstelltDatum", typeof(System.DateTime),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only string in TechDatenType marked nullable: false, so its
                // column is NOT NULL and a null value is rejected by the database.
                var erstelltUser = complexType.AddProperty("ErstelltUser", typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable and may stay NULL on a
                // contract that has never been changed.
                var geaendertDatum = complexType.AddProperty("GeaendertDatum", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty("GeaendertUser", typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is an ordinary column. This type sets no query filter, so contracts
                // with Geloescht true are still returned by ordinary queries unless a filter is
                // applied there.
                var geloescht = complexType.AddProperty("Geloescht", typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty("GeloeschtDatum", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty("GeloeschtUser", typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName, limited to 50 characters, and V5ID, a nullable int, carry no key,
                // index or relationship here, so the model stores them as plain values.
                var v5DbName = complexType.AddProperty("V5DbName", typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty("V5ID", typeof(int?),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "VALDELOR");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Verträge");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                return techDatenComplexProperty;
            }
        }

        /// <summary>
        /// Maps Vertragszeitraum, the second use of ZeitraumType on the contract. It has its own
        /// complex type name and its own column names, but it shares the private fields "bis" and
        /// "von", so a change to ZeitraumType affects both mappings.
        /// </summary>
        public static class VertragszeitraumComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The "#ZeitraumType" name differs from GeplanterZeitraum's only in the owner
                // path, which keeps the two complex types distinct. As there, nullable: false
                // requires an instance on every saved contract, and propertyCount 2 matches Bis
                // and Von.
                var vertragszeitraumComplexProperty = declaringType.AddComplexProperty("Vertragszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Verträge.Vertragszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Vertragszeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Vertragszeitraum>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                var complexType = vertragszeitraumComplexProperty.ComplexType;

                // Bis uses the same private field "bis" as in GeplanterZeitraum, because both
                // complex properties map the same class.
                var bis = complexType.AddProperty("Bis", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The explicit name VertragszeitraumBis makes this column separate from
                // GeplanterZeitraumBis, so the two periods' end values are stored independently.
                bis.AddAnnotation("Relational:ColumnName", "VertragszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty("Von", typeof(System.DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // VertragszeitraumVon holds the start of this period and, like Bis, may be NULL.
                // The model sets no ordering rule between the two dates.
                von.AddAnnotation("Relational:ColumnName", "VertragszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These table annotations must match those of the entity and of the other complex
                // types, since all columns belong to VALDELOR.Verträge.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "VALDELOR");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Verträge");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                return vertragszeitraumComplexProperty;
            }
        }
    }
}
