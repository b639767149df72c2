/*
 * Describes to Entity Framework Core how the AnwesenheitTn entity is stored in SQL Server. Create
 * registers sixteen scalar properties, a three-column primary key and four single-column indexes
 * on the entity. Each of the five CreateForeignKeyN methods ties one of those properties to the
 * "ID" key of a principal entity type and adds a navigation on both ends. CreateAnnotations sets
 * the schema, table and save options. Create must run before the foreign-key methods, because they
 * look properties up by name on the entity Create returned, and each principal type must already
 * have its "ID" key.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal API surface. Its static methods
    /// are meant to be called while the model is assembled, not from application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AnwesenheitTnEntityType // Priletra.life.data.EntityClasses.AnwesenheitTn
    {
        /// <summary>
        /// Builds the runtime entity for table ZALLELIO.AnwesenheitTn with its properties, composite
        /// primary key and indexes. Foreign keys are added separately through CreateForeignKeyN
        /// once all entity types exist.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts tell the runtime entity how many members of each kind to expect. They
            // cover what Create and the CreateForeignKeyN methods add, so adding or removing a
            // property, index or foreign key should keep them in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitTn",
                typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn),
                baseEntityType,
                propertyCount: 16,
                navigationCount: 6,
                foreignKeyCount: 5,
                unnamedIndexCount: 4,
                keyCount: 1);

            // First column of the primary key. PreferField makes EF read and write the hidden
            // field C# creates for the auto-property, bypassing the setter, so the property must
            // stay an auto-property for the field lookup to find anything. A sentinel of 0 is the
            // value EF treats as "not set". Because the column is part of the key,
            // afterSaveBehavior Throw makes EF refuse to save a change to it once the row exists.
            var tEILNAHMEVERLAUFID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw);
            // Setting the strategy to None stops SQL Server from creating this value as an
            // IDENTITY column. The caller must supply TeilnahmeverlaufID before the first save,
            // and that value must match an existing Teilnahmeverlauf, since CreateForeignKey5
            // makes this column a required foreign key.
            tEILNAHMEVERLAUFID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Second column of the primary key. No nullable argument is passed, but DateTime is a
            // value type, so the property can never be null. The sentinel is DateTime.MinValue
            // with Unspecified kind, so an unassigned Datum counts as "not set" and is not a real
            // date. As with the other key columns, changing it after the row is saved throws.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // No generation strategy applies, so Datum is always supplied by the caller and is
            // never produced by the database.
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Third column of the primary key, a non-null int with sentinel 0. beforeSaveBehavior
            // Save means the value given on insert is written. afterSaveBehavior Throw means it
            // can't be changed afterwards. Moving a row to another Herkunft therefore means
            // deleting it and inserting a new row.
            var hERKUNFT = runtimeEntityType.AddProperty(
                "Herkunft",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("Herkunft", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<Herkunft>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw);
            // Herkunft is supplied by the application. The database does not generate it.
            hERKUNFT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable column that CreateForeignKey1 uses as a foreign key to the principal's ID.
            // Null means the row points to no key record. That is why the sentinel is null and not
            // 0, because 0 would be treated as a reference to ID 0.
            var aNWESENHEITSSCHLUESSELID = runtimeEntityType.AddProperty(
                "AnwesenheitsschluesselID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("AnwesenheitsschluesselID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<AnwesenheitsschluesselID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Foreign-key values are copied from the referenced record or set directly; the
            // database never generates them.
            aNWESENHEITSSCHLUESSELID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key used by CreateForeignKey2. It points to the same principal type
            // as AnwesenheitsschluesselID but through its own navigation pair, so both columns can
            // reference different records, or the same one, independently.
            var aNWESENHEITSSCHLUESSELSEKUNDÄRID = runtimeEntityType.AddProperty(
                "AnwesenheitsschluesselSekundärID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("AnwesenheitsschluesselSekundärID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<AnwesenheitsschluesselSekundärID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // As with the other nullable columns here, no value generation applies.
            aNWESENHEITSSCHLUESSELSEKUNDÄRID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Plain nullable int. It takes part in no key, index or foreign key in this class.
            // Null here is distinct from 0: null means no value was stored.
            var aWMINUTEN = runtimeEntityType.AddProperty(
                "AwMinuten",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("AwMinuten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<AwMinuten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // The value is stored exactly as the application sets it.
            aWMINUTEN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Secondary counterpart of AwMinuten with the same shape: a nullable int with no key,
            // index or relation.
            var aWMINUTENSEKUNDÄR = runtimeEntityType.AddProperty(
                "AwMinutenSekundär",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("AwMinutenSekundär", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<AwMinutenSekundär>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            aWMINUTENSEKUNDÄR.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int that takes part in no key, index or relation. As with AwMinuten, null
            // and 0 are different stored values.
            var fEHLMINUTEN = runtimeEntityType.AddProperty(
                "FehlMinuten",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("FehlMinuten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<FehlMinuten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            fEHLMINUTEN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Secondary counterpart of FehlMinuten, also nullable and unrelated to any key or
            // index.
            var fEHLMINUTENSEKUNDÄR = runtimeEntityType.AddProperty(
                "FehlMinutenSekundär",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("FehlMinutenSekundär", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<FehlMinutenSekundär>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            fEHLMINUTENSEKUNDÄR.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable long, unlike the int Herkunft in the primary key. It belongs to no key,
            // index or foreign key here, so EF enforces no link between the two values.
            var hERKUNFTID = runtimeEntityType.AddProperty(
                "HerkunftID",
                typeof(long?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("HerkunftID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<HerkunftID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            hERKUNFTID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-null DateTime outside the key. It has no afterSaveBehavior, so unlike Datum it
            // may be changed and saved on an existing row. The MinValue sentinel marks it as "not
            // set".
            var letzteAenderung = runtimeEntityType.AddProperty(
                "LetzteAenderung",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("LetzteAenderung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<LetzteAenderung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // The database does not fill it in, so the application must set it before every save
            // that should record it.
            letzteAenderung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-null int outside the key, with 0 as the "not set" sentinel. It is not declared
            // as a foreign key, so EF does not check that the value refers to any other entity.
            var letzteAenderungUser = runtimeEntityType.AddProperty(
                "LetzteAenderungUser",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("LetzteAenderungUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<LetzteAenderungUser>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // No value generation applies.
            letzteAenderungUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int with no key, index or relation. Null means no planned value is stored.
            var pLANAWMINUTEN = runtimeEntityType.AddProperty(
                "PlanAwMinuten",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("PlanAwMinuten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<PlanAwMinuten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            pLANAWMINUTEN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Secondary counterpart of PlanAwMinuten, nullable and independent of any key.
            var pLANAWMINUTENSEKUNDÄR = runtimeEntityType.AddProperty(
                "PlanAwMinutenSekundär",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("PlanAwMinutenSekundär", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<PlanAwMinutenSekundär>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            pLANAWMINUTENSEKUNDÄR.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key used by CreateForeignKey3. Null leaves the row without a
            // planning reference.
            var pLANUNGSSCHLUESSELID = runtimeEntityType.AddProperty(
                "PlanungsschluesselID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("PlanungsschluesselID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<PlanungsschluesselID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            pLANUNGSSCHLUESSELID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign key used by CreateForeignKey4, the secondary planning reference.
            var pLANUNGSSCHLUESSELSEKUNDÄRID = runtimeEntityType.AddProperty(
                "PlanungsschluesselSekundärID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("PlanungsschluesselSekundärID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<PlanungsschluesselSekundärID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No value generation applies.
            pLANUNGSSCHLUESSELSEKUNDÄRID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key columns are fixed in this order: TeilnahmeverlaufID, Datum, Herkunft. Code
            // that looks the key up or compares key values must use the same order. For example,
            // two rows with TeilnahmeverlaufID 7 and the same Datum are different entities when
            // one has Herkunft 1 and the other Herkunft 2, but a second row with all three values
            // equal clashes in the change tracker.
            var key = runtimeEntityType.AddKey(
                new[] { tEILNAHMEVERLAUFID, datum, hERKUNFT });
            // The change tracker uses the primary key to resolve identity, so each tracked
            // AnwesenheitTn is identified by its three-part value.
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the four nullable foreign-key columns gets its own non-unique single-column
            // index. TeilnahmeverlaufID gets no separate index here; it is already the leading
            // column of the primary key.
            var index = runtimeEntityType.AddIndex(
                new[] { aNWESENHEITSSCHLUESSELID });

            // Non-unique index on the secondary attendance key, so many rows may share one value.
            var index0 = runtimeEntityType.AddIndex(
                new[] { aNWESENHEITSSCHLUESSELSEKUNDÄRID });

            // Non-unique index on the planning key column used by CreateForeignKey3.
            var index1 = runtimeEntityType.AddIndex(
                new[] { pLANUNGSSCHLUESSELID });

            // Non-unique index on the secondary planning key column used by CreateForeignKey4.
            var index2 = runtimeEntityType.AddIndex(
                new[] { pLANUNGSSCHLUESSELSEKUNDÄRID });

            // The returned entity type is the one later passed to the CreateForeignKeyN methods as
            // declaringEntityType and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AnwesenheitsschluesselID to the principal's "ID" key. The principal must be the
        /// Anwesenheitsschluessel entity type, because the inverse navigation is read from that
        /// class. Both lookups rely on the named property and key existing; the null-forgiving
        /// operators only silence warnings and check nothing. No delete behavior or required flag
        /// is passed, unlike CreateForeignKey5, so the relation stays optional to match the
        /// nullable column.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnwesenheitsschluesselID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation on the dependent side. With eagerLoaded false it is not
            // included in queries automatically, and it is filled on first access only when lazy
            // loading is enabled for the context.
            var anwesenheitsschluessel = declaringEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Inverse collection on the principal. A List lets EF add each AnwesenheitTn whose
            // AnwesenheitsschluesselID equals that record's ID. For example, a row with
            // AnwesenheitsschluesselID 3 ends up in the AnwesenheitTn list of key record 3.
            var anwesenheitTn = principalEntityType.AddNavigation("AnwesenheitTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The returned key lets the caller finish wiring the model; the navigations are
            // already attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Second optional relation to the same principal type, through
        /// AnwesenheitsschluesselSekundärID. Because four relations target one principal type, each
        /// needs its own navigation names so EF can tell them apart. For example, a row with
        /// primary key 3 and secondary key 5 appears in record 3's AnwesenheitTn list and in record
        /// 5's AnwesenheitTnSek list.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnwesenheitsschluesselSekundärID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Dependent-side reference for the secondary key. It is lazy-loadable and not eagerly
            // included.
            var anwesenheitsschluesselSekundär = declaringEntityType.AddNavigation("AnwesenheitsschluesselSekundär",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("AnwesenheitsschluesselSekundär", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<AnwesenheitsschluesselSekundär>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Principal-side collection holding the rows that use this record as their secondary
            // key. Its name differs from the primary relation's collection, so the two sets are
            // kept apart.
            var anwesenheitTnSek = principalEntityType.AddNavigation("AnwesenheitTnSek",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTnSek", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTnSek>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the key for the secondary attendance relation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional relation from PlanungsschluesselID to the principal's "ID". The navigation type
        /// shows that this principal is also the Anwesenheitsschluessel entity type, so a planning
        /// key and an attendance key are records of the same kind, held in separate columns.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PlanungsschluesselID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Dependent-side reference to the planning key record. It is lazy-loadable and not
            // eagerly included.
            var planungsschluessel = declaringEntityType.AddNavigation("Planungsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("Planungsschluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<Planungsschluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Principal-side collection of rows that use this record as their planning key.
            var anwesenheitTnPlanung = principalEntityType.AddNavigation("AnwesenheitTnPlanung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTnPlanung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTnPlanung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the key for the planning relation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Fourth optional relation to the same principal type, through
        /// PlanungsschluesselSekundärID. As with the other three, a null column leaves the row
        /// unlinked.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PlanungsschluesselSekundärID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Dependent-side reference for the secondary planning key. It is lazy-loadable and not
            // eagerly included.
            var planungsschluesselSekundär = declaringEntityType.AddNavigation("PlanungsschluesselSekundär",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("PlanungsschluesselSekundär", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<PlanungsschluesselSekundär>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Principal-side collection for the secondary planning relation, named PlanungTnSek,
            // unlike the collection names of the other three relations.
            var planungTnSek = principalEntityType.AddNavigation("PlanungTnSek",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("PlanungTnSek", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<PlanungTnSek>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the key for the secondary planning relation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relation here. TeilnahmeverlaufID is non-null and also the first key
        /// column, so every row must belong to a Teilnahmeverlauf. With Cascade, deleting a tracked
        /// Teilnahmeverlauf makes EF delete its tracked AnwesenheitTn rows as well, instead of
        /// trying to clear a key column that cannot be cleared.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference to the owning Teilnahmeverlauf. It is lazy-loadable and not
            // eagerly included.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitTn).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Collection on Teilnahmeverlauf holding all its attendance rows. The
            // principalEntityType passed in must therefore be the Teilnahmeverlauf entity type.
            var anwesenheit = principalEntityType.AddNavigation("Anwesenheit",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Anwesenheit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Anwesenheit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the required relation's key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping annotations to the entity returned by Create. The entity
        /// is mapped to a plain table, with no function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not read through a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name must match the database exactly, because queries and
            // updates target ZALLELIO.AnwesenheitTn.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            // A null SQL query means reads go against the table, not a defining SQL query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitTn");
            // Null view name and view schema mean the entity is not mapped to a view, so reads and
            // writes both use the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this false, saves do not use a plain OUTPUT clause to read back values. SQL
            // Server rejects that clause on a table with enabled triggers, so this setting lets
            // saves run in that case.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

        }
    }
}
