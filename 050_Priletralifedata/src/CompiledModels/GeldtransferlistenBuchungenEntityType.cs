/*
 * Builds the runtime metadata that Entity Framework Core uses for the GeldtransferlistenBuchungen
 * entity. That metadata covers its scalar columns, the TechDaten complex property, its primary
 * key, one index per foreign-key column, four relationships and its SQL Server table mapping.
 * Create registers the entity type and its properties on a RuntimeModel. CreateForeignKey1 through
 * CreateForeignKey4 then look those properties up by name, link them to the ID key of
 * Geldtransferlisten, Kontakte, Praktika and Teilnahmeverlauf, and add a navigation on both ends.
 * CreateAnnotations attaches the table, schema and provider settings. The foreign-key methods
 * resolve properties and keys with FindProperty and FindKey, so Create must have run for this type
 * and for each principal type before they are called.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Carries Entity Framework Core's internal-API attribute. The class holds only static builders
    /// and keeps no instance state, so model-building code calls its methods by type name.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class GeldtransferlistenBuchungenEntityType
    {
        /// <summary>
        /// Registers the entity type on the given model and returns it, so the caller can pass it
        /// on to the foreign-key and annotation methods. baseEntityType defaults to null, which
        /// makes this a root type rather than a derived one. The order is fixed: properties first,
        /// then the complex property, then the key and indexes. AddKey and AddIndex take the
        /// property objects that AddProperty returned, so they cannot come earlier.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many members of each kind it will hold.
            // propertyCount 7 matches the seven AddProperty calls below. keyCount, foreignKeyCount
            // and unnamedIndexCount match the single key, the four CreateForeignKey methods and
            // the four AddIndex calls. The string is the entity type's name in the model, equal to
            // the CLR type's full name.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen",
                typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 5,
                complexPropertyCount: 1,
                keyCount: 1,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                namedIndexCount: 0);

            // Key column. ValueGenerated.OnAdd with sentinel 0 means an entity whose ID is still 0
            // when it is added counts as having no key yet, so the database supplies the value on
            // insert. For example, a new booking created with ID 0 has its ID filled from the
            // identity column after SaveChanges. PreferField makes EF read and write the
            // compiler's backing field of the auto-property rather than calling the property
            // accessors.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is what supplies the OnAdd value
            // described above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign-key column to Geldtransferlisten. It is a non-nullable int, so every booking
            // must name a list, and CreateForeignKey1 finds it by this exact name. With
            // ValueGenerated.Never and before-save behavior Save, the value set in code is written
            // on insert. Sentinel 0 is the CLR default of int.
            var geldtransferlisteID = runtimeEntityType.AddProperty(
                "GeldtransferlisteID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("GeldtransferlisteID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<GeldtransferlisteID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int column as an identity column.
            // Each of the other non-key properties below carries the same annotation for the same
            // reason.
            geldtransferlisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so a booking may exist without a Kontakt; null here means the
            // relationship built by CreateForeignKey2 is absent. No sentinel argument is passed,
            // so the unset value is null.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("KontaktID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<KontaktID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable long rather than int. EF pairs a foreign-key property with the principal
            // key, so this type has to be compatible with the ID key of Praktika that
            // CreateForeignKey3 links it to.
            var praktikumID = runtimeEntityType.AddProperty(
                "PraktikumID",
                typeof(long?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("PraktikumID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<PraktikumID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            praktikumID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to Teilnahmeverlauf, resolved by name in CreateForeignKey4. It follows
            // the same null rule as KontaktID.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 4 characters. The length is part of the column mapping,
            // so a value longer than 4 characters does not fit the column.
            var transferUser = runtimeEntityType.AddProperty(
                "TransferUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("TransferUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<TransferUser>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            transferUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so null is a valid stored value for a booking without a transfer
            // date.
            var transferdatum = runtimeEntityType.AddProperty(
                "Transferdatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("Transferdatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<Transferdatum>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            transferdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property after the scalar properties and before the key.
            // Its twelve members are stored as columns of this same table, with a TechDaten prefix
            // on each column name.
            global::Priletra.life.data.CompiledModels.GeldtransferlistenBuchungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey makes this key the one EF uses for identity tracking, so two tracked
            // instances with the same ID conflict inside one context.
            runtimeEntityType.SetPrimaryKey(key);

            // One single-column index per foreign-key column, in the same order as
            // CreateForeignKey1 to 4. AddIndex is called without a name or unique flag, so the
            // index is unnamed and non-unique, and many bookings may share one
            // GeldtransferlisteID.
            var geldtransferlisteIDIndex = runtimeEntityType.AddIndex(
                new[] { geldtransferlisteID });

            // The indexes on the nullable columns KontaktID, PraktikumID and TeilnahmeverlaufID
            // are non-unique as well, so any number of bookings can hold null or the same value in
            // them.
            var kontaktIDIndex = runtimeEntityType.AddIndex(
                new[] { kontaktID });

            var praktikumIDIndex = runtimeEntityType.AddIndex(
                new[] { praktikumID });

            var teilnahmeverlaufIDIndex = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // Returned so the caller can run the CreateForeignKey methods and CreateAnnotations on
            // the same object.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links GeldtransferlisteID to the ID key of Geldtransferlisten. declaringEntityType must
        /// be the type returned by Create, and principalEntityType the Geldtransferlisten type,
        /// each with its ID property and key already registered. The lookups go by name, so a
        /// property renamed in only one place makes FindProperty return null.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade with required true: deleting a Geldtransferlisten also deletes the bookings
            // that depend on it. The relationship cannot be left empty, which matches the
            // non-nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GeldtransferlisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the booking side (onDependent true) that holds the owning
            // Geldtransferlisten. EF keeps it in step with GeldtransferlisteID for tracked
            // entities, accessing it through its auto-property backing field.
            var geldtransferliste = declaringEntityType.AddNavigation("Geldtransferliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("Geldtransferliste", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<Geldtransferliste>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Inverse collection navigation on the principal side (onDependent false), typed as a
            // List of bookings. Because both ends are declared on the same foreign key, fix-up
            // adds a tracked booking to Buchungen when its Geldtransferliste is set, and sets
            // Geldtransferliste when the booking is added to Buchungen.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Buchungen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Buchungen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from KontaktID to the ID key of Kontakte. Unlike CreateForeignKey1, no
        /// delete behavior or required flag is passed, so the defaults of AddForeignKey apply and a
        /// booking can exist with KontaktID null.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference to the related Kontakte entity. It stays null when KontaktID is null or
            // the related entity has not been loaded or attached.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("Kontakt", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<Kontakt>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Kontakte gets a collection named GeldtransferlistenBuchungen. The same navigation
            // name is used on Praktika and Teilnahmeverlauf, which works because each is declared
            // on a different principal type.
            var geldtransferlistenBuchungen = principalEntityType.AddNavigation("GeldtransferlistenBuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("GeldtransferlistenBuchungen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<GeldtransferlistenBuchungen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from PraktikumID to the ID key of Praktika, built the same way as
        /// CreateForeignKey2. FindKey returns a key only if Praktika registered one on exactly the
        /// single property ID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PraktikumID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var praktikum = declaringEntityType.AddNavigation("Praktikum",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Praktika),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("Praktikum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<Praktikum>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Collection of bookings on Praktika. For tracked entities, EF adds or removes entries
            // here as PraktikumID changes on the bookings.
            var geldtransferlistenBuchungen = principalEntityType.AddNavigation("GeldtransferlistenBuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Praktika).GetProperty("GeldtransferlistenBuchungen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Praktika).GetField("<GeldtransferlistenBuchungen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from TeilnahmeverlaufID to the ID key of Teilnahmeverlauf. Like the other
        /// optional relationships, it keeps the default delete behavior.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // The navigation and the principal CLR type share the name Teilnahmeverlauf. The
            // typeof names the entity class, while the string names the property on the booking.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Inverse collection on Teilnahmeverlauf, read and written through its auto-property
            // backing field as PreferField specifies.
            var geldtransferlistenBuchungen = principalEntityType.AddNavigation("GeldtransferlistenBuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("GeldtransferlistenBuchungen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<GeldtransferlistenBuchungen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational and SQL Server settings to the entity type and is called with
        /// the object that Create returned. Together these annotations map the type to table
        /// GeldtransferlistenBuchungen in schema QCASH.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null values record that no function, SQL query or view mapping exists, so
            // queries and saves for this type go to the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "GeldtransferlistenBuchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause for this table. The SQL Server provider then reads back
            // the generated ID after an insert by other SQL instead of OUTPUT INSERTED.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested static holder for the builder of the TechDaten complex property, which the
        /// entity's Create calls by its qualified name.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten of type TechDatenType to the declaring entity, together with its
            /// twelve scalar members. A complex property has no key of its own: its values are
            /// stored as columns of the owner's row and are loaded and saved with that row. Returns
            /// the RuntimeComplexProperty.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The string is the complex type's name in the model: owner type plus property
                // name plus #TechDatenType. This keeps it apart from any other use of
                // TechDatenType. propertyCount 12 matches the twelve AddProperty calls below.
                var complexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetProperty("TechDaten", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // The members below are added to the complex type rather than to the entity type.
                // That is what groups them under TechDaten instead of making them ordinary entity
                // properties.
                var complexType = complexProperty.ComplexType;

                // Unlike the entity's properties, these use named private fields such as
                // _archiviert as backing fields. GetField looks each one up by exact name, so
                // renaming a field in TechDatenType needs the same change here. Sentinel false is
                // the CLR default of bool.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                // Each column name prefixes the member with TechDaten, so Archiviert is stored in
                // the column TechDatenArchiviert of the booking table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date. The mapping places no link between it and the Archiviert flag, so
                // any combination of the two values is stored as given.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // Column TechDatenArchiviertDatum, following the same prefix rule.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string capped at 4 characters, the same limit as the other user
                // columns.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime. Its sentinel new DateTime(1, 1, 1, …) with Kind
                // Unspecified is the CLR default of DateTime, so a value the application never set
                // equals the sentinel rather than being null.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                // Column TechDatenErstelltDatum. It is the only date column of TechDaten that
                // cannot hold NULL.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, so unlike the other user columns it is a
                // required string, still limited to 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser below are both nullable, so a row can be stored
                // with either one, both or neither set.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same shape as ArchiviertUser: nullable and at most 4 characters.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Boolean with sentinel false, like Archiviert. It maps to the plain column
                // TechDatenGeloescht.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date stored in TechDatenGeloeschtDatum, independent of the Geloescht
                // flag in this mapping.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string limited to 4 characters, stored in TechDatenGeloeschtUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string capped at 50 characters, a wider limit than the 4 used by the
                // user columns.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable int with no value generation; the strategy None below keeps it from
                // becoming an identity column.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the owner's table and schema on the complex type, so its columns resolve
                // to GeldtransferlistenBuchungen in QCASH together with the entity's own columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "GeldtransferlistenBuchungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to the entity's Create, which calls this method as a statement. The
                // property stays reachable afterward through the entity type it was added to.
                return complexProperty;
            }
        }
    }
}
