/*
 * Builds the EF Core runtime metadata for the Kontingente entity: its 16 scalar properties, an
 * identity key, two complex properties whose columns sit in the same table, seven optional foreign
 * keys with their navigation pairs, and the table mapping. Create fills in the entity type and
 * must run before the CreateForeignKeyN methods, because they look up the foreign key properties
 * by name on the declaring type and the ID key on a principal type the caller passes in.
 * CreateAnnotations maps the type to table AuftraegePlatzkapazitaeten in schema QBASE, and the two
 * nested complex-property classes repeat that mapping for their own columns. Every CLR member is
 * bound by reflection over declared-only members, so renaming or moving a property or field in the
 * entity or value-type classes means changing the matching string here.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>A class representing the 'Kontingente' runtime mutable entity type.</summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class KontingenteEntityType
    {
        /// <summary>Creates and initializes the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="model">The model to create the entity type in.</param>
        /// <param name="baseEntityType">The base entity type.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // AddEntityType registers the type under its full name and CLR type, and its counts
            // must agree with what this file adds. There are 16 scalar properties (ID through
            // TeilnahmeID), 2 complex properties (TechDaten and Zeitraum), and 7 dependent-side
            // navigations and 7 foreign keys from CreateForeignKey1 to 7. There are also 7 unnamed
            // indexes and 1 primary key. Adding or removing a member means adjusting the matching
            // count here. derivedTypesCount is 0, so no subtypes are expected below this type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Kontingente",
                typeof(global::Priletra.life.data.EntityClasses.Kontingente),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                propertyCount: 16,
                complexPropertyCount: 2,
                navigationCount: 7,
                foreignKeyCount: 7,
                unnamedIndexCount: 7,
                keyCount: 1);
            // ID is an int whose value the database produces on insert (OnAdd). With sentinel 0,
            // an entity whose ID is still 0 counts as having no key yet, so EF leaves the value to
            // the database; a new entity with ID 5 would be sent with 5 as an explicit value
            // instead. PropertySaveBehavior.Throw makes SaveChanges throw if ID is changed on an
            // entity that was already saved. The property and field lookups use DeclaredOnly, so
            // they only match members declared on Kontingente itself, not members inherited from a
            // base class.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column, so
            // inserts leave it out of the column list and read the generated number back into the
            // entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // AbschnittID is a nullable int with a null sentinel. Save as the after-save behavior
            // lets it be changed and written again later. It is the foreign key column wired up in
            // CreateForeignKey1 and gets its own index further down.
            var abschnittID = runtimeEntityType.AddProperty(
                "AbschnittID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("AbschnittID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<AbschnittID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // Strategy None means SQL Server never generates this column, and whatever the
            // application sets is written unchanged, null included.
            abschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Anzahl is a non-null int column. Because its value is never generated, a value of 0
            // is stored like any other number, and an entity created without setting it is saved
            // with 0.
            var anzahl = runtimeEntityType.AddProperty(
                "Anzahl",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Anzahl", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Anzahl>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            // No store-side generation, as with the other plain data columns in this type.
            anzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Anzahl2 is a non-null decimal. The sentinel is cast to decimal so that its type
            // matches the property's CLR type rather than being an int literal.
            var anzahl2 = runtimeEntityType.AddProperty(
                "Anzahl2",
                typeof(decimal),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Anzahl2", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Anzahl2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: (global::System.Decimal)0);
            // The explicit column type decimal(18,0) allows up to 18 digits with none after the
            // decimal point. A value such as 2.5 therefore cannot be stored as given, and only
            // whole values round-trip unchanged.
            anzahl2.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            // No value generation on the decimal column; the application supplies every value.
            anzahl2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // AnzahlEinheit is a required int stored as a plain number. Nothing in this model
            // restricts which values it may hold.
            var anzahlEinheit = runtimeEntityType.AddProperty(
                "AnzahlEinheit",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("AnzahlEinheit", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<AnzahlEinheit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            // Like Anzahl, this column is written exactly as set, including 0.
            anzahlEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // AnzahlReha is a nullable int. Unlike the nullable ...ID columns, it takes part in no
            // foreign key and has no index.
            var anzahlReha = runtimeEntityType.AddProperty(
                "AnzahlReha",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("AnzahlReha", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<AnzahlReha>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for AnzahlReha.
            anzahlReha.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // AuftragID is a nullable int and the foreign key column of CreateForeignKey2. A null
            // value means the row has no related principal for that relationship.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("AuftragID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for AuftragID; it is set from the application or through
            // its navigation.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // DebitorID is the foreign key column of CreateForeignKey3. It points at the same
            // principal type as FirmaID, so one row can reference two different principal rows of
            // that type.
            var debitorID = runtimeEntityType.AddProperty(
                "DebitorID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("DebitorID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<DebitorID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for DebitorID.
            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Eigenschaften is a nullable string without maxLength or a column-type annotation, so
            // the provider uses its default unbounded string column for it.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for Eigenschaften.
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // EreignisIDBestaetigung is a nullable Guid column. No foreign key or index is defined
            // on it here, so it is stored as a plain value.
            var ereignisIDBestaetigung = runtimeEntityType.AddProperty(
                "EreignisIDBestaetigung",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("EreignisIDBestaetigung", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<EreignisIDBestaetigung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // Nullable Guid values are written as set, with no database-side default.
            ereignisIDBestaetigung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The string "EreignsID" must match the CLR property name and its backing field
            // exactly, because both are resolved through reflection by name.
            var ereignsID = runtimeEntityType.AddProperty(
                "EreignsID",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("EreignsID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<EreignsID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for EreignsID.
            ereignsID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // FirmaID is the foreign key column of CreateForeignKey4, which targets the same
            // principal type as DebitorID through different navigations.
            var firmaID = runtimeEntityType.AddProperty(
                "FirmaID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("FirmaID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<FirmaID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for FirmaID.
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Grund is a nullable string limited to 250 characters. The column is created with
            // that length, so a longer value fails at the database when saved.
            var grund = runtimeEntityType.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Grund", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Grund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null,
                maxLength: 250);
            // No store-side generation for Grund.
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // PersonID is the foreign key column of CreateForeignKey5.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("PersonID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<PersonID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for PersonID.
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // ProduktID is the foreign key column of CreateForeignKey6.
            var produktID = runtimeEntityType.AddProperty(
                "ProduktID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("ProduktID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<ProduktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // No store-side generation for ProduktID.
            produktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // TeilnahmeID is the foreign key column of CreateForeignKey7, and the last of the 16
            // scalar properties counted in AddEntityType.
            var teilnahmeID = runtimeEntityType.AddProperty(
                "TeilnahmeID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("TeilnahmeID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<TeilnahmeID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: null);
            // With this property, all scalar properties are in place. The key, the indexes and the
            // later foreign key lookups refer to the local variables and names created above.
            teilnahmeID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Complex properties are added after the scalar properties and before the key. Their
            // values are stored in columns of this same table, so each row holds the TechDaten and
            // Zeitraum values inline.
            KontingenteEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            // Zeitraum contributes two more nullable columns, ZeitraumVon and ZeitraumBis, to the
            // same row.
            KontingenteEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key covers only ID. It is the single key announced by keyCount 1.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey makes this key the identity EF uses to track Kontingente instances.
            // Two tracked instances with the same ID conflict within one context.
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign key column gets its own unnamed, non-unique index. Non-unique is
            // required here because many rows may share a value, for example several rows with
            // AbschnittID 3. A null name leaves the database index name to relational naming
            // conventions.
            var index = runtimeEntityType.AddIndex(
                new[] { abschnittID },
                name: null,
                unique: false);

            // Index on AuftragID, matching the foreign key of CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { auftragID },
                name: null,
                unique: false);

            // Index on DebitorID, matching the foreign key of CreateForeignKey3.
            var index1 = runtimeEntityType.AddIndex(
                new[] { debitorID },
                name: null,
                unique: false);

            // Index on FirmaID, matching the foreign key of CreateForeignKey4.
            var index2 = runtimeEntityType.AddIndex(
                new[] { firmaID },
                name: null,
                unique: false);

            // Index on PersonID, matching the foreign key of CreateForeignKey5.
            var index3 = runtimeEntityType.AddIndex(
                new[] { personID },
                name: null,
                unique: false);

            // Index on ProduktID, matching the foreign key of CreateForeignKey6.
            var index4 = runtimeEntityType.AddIndex(
                new[] { produktID },
                name: null,
                unique: false);

            // Index on TeilnahmeID, matching the foreign key of CreateForeignKey7; this is the
            // seventh index counted by unnamedIndexCount.
            var index5 = runtimeEntityType.AddIndex(
                new[] { teilnahmeID },
                name: null,
                unique: false);

            // The returned type has its properties, complex properties, key and indexes, but no
            // foreign keys, navigations or table mapping yet. Those are added by CreateForeignKey1
            // to 7 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The dependent column is found by name, so Create must already have added
            // AbschnittID; the principal must already have a key on its own ID property, or the
            // null-forgiven lookup yields no key. ClientSetNull means deleting a tracked principal
            // makes EF set AbschnittID to null on the dependents tracked in the same context,
            // without asking the database to cascade. With unique and required false, this is an
            // optional one-to-many relationship.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbschnittID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Abschnitt is the reference navigation on the dependent side. It is typed
            // AuftraegeStufen, so the principalEntityType passed in must be the entity type for
            // that class. eagerLoaded false keeps it out of queries unless it is included, and
            // lazyLoadingEnabled lets a configured lazy loader fetch it on first access.
            var abschnitt = declaringEntityType.AddNavigation("Abschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeStufen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Abschnitt", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Abschnitt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente on AuftraegeStufen is a List of this entity. EF
            // fixes it up with the dependent rows it tracks that share the principal's ID. Its
            // reflection lookups run against AuftraegeStufen, not Kontingente.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeStufen).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeStufen).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned to the caller once both of its navigations are attached.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // AuftragID references the ID key of the principal passed in, with the same optional,
            // client-set-null rules as the other six relationships.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Auftrag is typed Auftraege, so the principal passed in must be the entity type for
            // Auftraege. It is lazily loadable, and not loaded unless requested.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Auftrag", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente is declared on Auftraege, so it lists the rows
            // whose AuftragID equals that Auftraege row's ID.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the AuftragID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // DebitorID references the principal's ID key. This is one of two relationships from
            // Kontingente to FirmenBase; CreateForeignKey4 adds the other, through FirmaID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // The dependent-side navigation for DebitorID is named FirmenBase, the same as its
            // type. It is kept apart from the Firma navigation that FirmaID uses.
            var firmenBase = declaringEntityType.AddNavigation("FirmenBase",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("FirmenBase", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<FirmenBase>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection for DebitorID is named Debitor on FirmenBase. Because
            // FirmenBase holds two collections of Kontingente, each relationship needs its own
            // distinct collection name, and this one cannot share the name Kontingente.
            var debitor = principalEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Debitor", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<Debitor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the DebitorID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FirmaID references the ID key of the same principal type as DebitorID. A row may
            // point at two different FirmenBase rows or at the same one twice, and each foreign
            // key is handled on its own.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Firma is the dependent-side navigation for FirmaID, typed FirmenBase.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Firma", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Firma>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente on FirmenBase collects only rows linked through
            // FirmaID; rows linked through DebitorID appear in Debitor instead.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the FirmaID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // PersonID references the principal's ID key as an optional relationship. Deleting a
            // tracked principal nulls PersonID on the dependents tracked in the same context.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Person is typed PersonenBase, so the principal passed in must be the entity type for
            // that class.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Person", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Person>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente is declared on PersonenBase and holds the rows
            // whose PersonID matches.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the PersonID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey6(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ProduktID references the principal's ID key, with the same optional, client-set-null
            // behavior.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Produkt is typed Produkte, so the principal passed in must be the entity type for
            // Produkte.
            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Produkt", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Produkt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente on Produkte holds the rows whose ProduktID
            // matches.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the ProduktID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>Creates the foreign key in the 'Kontingente' runtime mutable entity type.</summary>
        /// <param name="declaringEntityType">The entity type declaring the foreign key.</param>
        /// <param name="principalEntityType">The entity type referenced by the foreign key.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey7(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // TeilnahmeID references the principal's ID key. This is the seventh foreign key
            // counted by foreignKeyCount in Create.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Teilnahme is typed Teilnahmeverlauf, so the principal passed in must be the entity
            // type for that class.
            var teilnahme = declaringEntityType.AddNavigation("Teilnahme",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Teilnahme", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Teilnahme>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Kontingente is declared on Teilnahmeverlauf and holds the
            // rows whose TeilnahmeID matches.
            var kontingente = principalEntityType.AddNavigation("Kontingente",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontingente>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Kontingente", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Kontingente>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the TeilnahmeID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations to the entity type built by Create. The table
        /// name differs from the entity name, so SQL for Kontingente targets
        /// QBASE.AuftraegePlatzkapazitaeten.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the type is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QBASE qualifies the table. The nested complex types repeat the same schema,
            // so a change here must be made there too.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            // A null SQL query means the type reads from its table, not from a defining raw SQL
            // query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name that every column of this type, including the TechDaten and Zeitraum
            // columns, belongs to.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegePlatzkapazitaeten");
            // A null view name means no view mapping; reads and writes both use the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view there is no view schema either.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not use an OUTPUT clause
            // on saves. Generated values such as the identity ID are read back by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>Defines the 'TechDaten' complex property of the 'Kontingente' runtime mutable entity type.</summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of type TechDatenType, with 12 scalar members.
            /// Each member is stored in a column of the owning table, with its name prefixed by
            /// TechDaten.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type name combines the owning entity, the property and the value
                // type, which ties this complex type to the TechDaten property of Kontingente.
                // propertyCount 12 must equal the members added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Kontingente.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("TechDaten", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // Members go on the complex type, not on the entity type, so they do not count
                // toward the entity's 16 properties.
                var complexType = runtimeComplexProperty.ComplexType;

                // Archiviert is a non-null bool bound to the field _archiviert. By default EF
                // reads and writes such a mapped field directly, so any logic in the property's
                // setter is not run when entities are materialized.
                var archiviert = complexType.AddProperty("Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                // The explicit column name keeps the prefix, so the table column is
                // TechDatenArchiviert, not Archiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // No store-side generation; the bool is written as set, false included.
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // ArchiviertDatum is a nullable DateTime; null is stored as NULL.
                var archiviertDatum = complexType.AddProperty("ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column TechDatenArchiviertDatum.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                // No store-side generation for ArchiviertDatum.
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // ArchiviertUser is a nullable string limited to 4 characters, so a 5-character
                // value fails at the database on save.
                var archiviertUser = complexType.AddProperty("ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null,
                    maxLength: 4);
                // Column TechDatenArchiviertUser.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                // No store-side generation for ArchiviertUser.
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // ErstelltDatum is a non-null DateTime whose sentinel is the default DateTime
                // (year 1, month 1, day 1). Since it is never generated, an unset value is written
                // as that default rather than filled in by the database.
                var erstelltDatum = complexType.AddProperty("ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                // Column TechDatenErstelltDatum.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                // No store-side generation, so the creation date must be set by the application.
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // ErstelltUser is not marked nullable, so its column is NOT NULL and saving with
                // null fails. It is also limited to 4 characters.
                var erstelltUser = complexType.AddProperty("ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null,
                    maxLength: 4);
                // Column TechDatenErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                // No store-side generation for ErstelltUser.
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // GeaendertDatum is a nullable DateTime backed by _geaendertDatum.
                var geaendertDatum = complexType.AddProperty("GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column TechDatenGeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                // No store-side generation for GeaendertDatum.
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // GeaendertUser is nullable and limited to 4 characters, like the other user
                // columns.
                var geaendertUser = complexType.AddProperty("GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null,
                    maxLength: 4);
                // Column TechDatenGeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                // No store-side generation for GeaendertUser.
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Geloescht is a non-null bool with sentinel false. Nothing in this model filters
                // rows on it.
                var geloescht = complexType.AddProperty("Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                // Column TechDatenGeloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                // No store-side generation for Geloescht.
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // GeloeschtDatum is a nullable DateTime backed by _geloeschtDatum.
                var geloeschtDatum = complexType.AddProperty("GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column TechDatenGeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                // No store-side generation for GeloeschtDatum.
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // GeloeschtUser is nullable and limited to 4 characters.
                var geloeschtUser = complexType.AddProperty("GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null,
                    maxLength: 4);
                // Column TechDatenGeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                // No store-side generation for GeloeschtUser.
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // V5DbName is a nullable string limited to 50 characters, backed by _v5DbName.
                var v5DbName = complexType.AddProperty("V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null,
                    maxLength: 50);
                // Column TechDatenV5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                // No store-side generation for V5DbName.
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // V5ID is a nullable int stored as a plain value. No foreign key or index uses it.
                var v5ID = complexType.AddProperty("V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column TechDatenV5ID; this is the twelfth member counted by propertyCount.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                // No store-side generation for V5ID.
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type carries its own mapping annotations. A null function name means
                // no function mapping, matching the owning entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // The schema must stay equal to the entity's QBASE so that the TechDaten columns
                // resolve to the same table.
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                // No defining SQL query, matching the entity.
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // The same table name as CreateAnnotations, which puts all twelve TechDaten
                // columns in the owning row.
                complexType.AddAnnotation("Relational:TableName", "AuftraegePlatzkapazitaeten");
                // No view mapping for the complex type.
                complexType.AddAnnotation("Relational:ViewName", null);
                // No view schema for the complex type.
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; Create in the outer class calls this without using
                // the result.
                return runtimeComplexProperty;
            }
        }

        /// <summary>Defines the 'Zeitraum' complex property of the 'Kontingente' runtime mutable entity type.</summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Adds Zeitraum as a complex property of type ZeitraumType with two nullable DateTime
            /// members, Von and Bis. They are stored as the columns ZeitraumVon and ZeitraumBis of
            /// the owning table.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The name ties this complex type to the Zeitraum property of Kontingente.
                // propertyCount 2 must match the members added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty("Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Kontingente.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontingente).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);

                // Von and Bis are added to the complex type, not to the entity type.
                var complexType = runtimeComplexProperty.ComplexType;

                // Bis binds to the lowercase field bis on ZeitraumType. It is nullable, so a row
                // may have no Bis value. No rule here ties it to Von.
                var bis = complexType.AddProperty("Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column ZeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                // No store-side generation for Bis.
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Von binds to the field von and is nullable.
                var von = complexType.AddProperty("Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: null);
                // Column ZeitraumVon.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                // No store-side generation for Von.
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The mapping annotations mirror the entity's, with no function mapping.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // Schema QBASE, kept equal to the entity's so the columns land in the same table.
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                // No defining SQL query.
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // The same table as the owning entity.
                complexType.AddAnnotation("Relational:TableName", "AuftraegePlatzkapazitaeten");
                // No view mapping.
                complexType.AddAnnotation("Relational:ViewName", null);
                // No view schema.
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Zeitraum complex property once both members and the mapping are in
                // place.
                return runtimeComplexProperty;
            }
        }
    }
}
