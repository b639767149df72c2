/*
 * Builds the read-only Entity Framework Core metadata for the UnregisteredUsers entity and maps it
 * to a SQL Server table. Create registers the entity type on a RuntimeModel, adds its 16 scalar
 * properties, each bound by reflection to a public auto-property and its backing field, and makes
 * the integer ID the primary key. CreateAnnotations then attaches the relational mapping (schema,
 * table name, no view, function or SQL query) to the entity type that Create returned. Create has
 * to run first, because CreateAnnotations only decorates an entity type that already exists.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this type as part of Entity Framework Core's internal surface.
    /// Application code should not call it directly; the runtime model that owns it calls it.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class UnregisteredUsersEntityType
    {
        /// <summary>
        /// Registers the entity with the model, adds each column in turn and sets the key, then
        /// returns the entity type so the caller can pass it to CreateAnnotations. baseEntityType
        /// defaults to null, which registers UnregisteredUsers as a root type with no inheritance
        /// parent.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here size the entity's internal collections ahead of time.
            // propertyCount 16 equals the number of AddProperty calls below, so adding or removing
            // a column means changing this figure as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.UnregisteredUsers",
                typeof(Priletra.life.data.EntityClasses.UnregisteredUsers),
                baseEntityType,
                propertyCount: 16,
                navigationCount: 1,
                keyCount: 1);

            // ID is the key column. ValueGenerated.OnAdd with sentinel 0 means an entity whose ID
            // is still the int default 0 counts as new, and the database supplies the value on
            // insert. For example, a new object saved with ID = 0 gets the next identity value
            // written back. PropertySaveBehavior.Throw makes any change to ID after the row is
            // saved throw instead of updating the key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider to treat ID as an IDENTITY column. That
            // is what lets OnAdd generation above come from the database rather than from a
            // client-side generator.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Every property lookup uses DeclaredOnly. It only finds a public instance property
            // declared on UnregisteredUsers itself with exactly this name, plus the compiler-named
            // backing field "<City>k__BackingField" of an auto-property. If the member is renamed,
            // or moved to a base class, the lookup returns null. nullable: true lets the column
            // store NULL.
            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("City", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<City>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None on each non-key column means SQL Server generates nothing for it. The
            // value the application sets is the value written.
            city.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Country", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Country>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            country.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Email, Firstname, Language and Lastname omit nullable, so they take AddProperty's
            // default of non-nullable. Those columns are required, and saving one of them as null
            // fails. The other string columns pass nullable: true explicitly.
            var email = runtimeEntityType.AddProperty(
                "Email",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Email", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Email>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            email.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var firstname = runtimeEntityType.AddProperty(
                "Firstname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Firstname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Firstname>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            firstname.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IBAN is the only property here with a maxLength, 40. That length is the limit the
            // provider can use when it types the column and sizes parameters for it; the other
            // strings get no length limit from this model.
            var iBAN = runtimeEntityType.AddProperty(
                "IBAN",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("IBAN", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<IBAN>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40);
            iBAN.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var language = runtimeEntityType.AddProperty(
                "Language",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Language", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Language>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            language.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lastname = runtimeEntityType.AddProperty(
                "Lastname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Lastname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Lastname>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            lastname.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var mobilephone = runtimeEntityType.AddProperty(
                "Mobilephone",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Mobilephone", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Mobilephone>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            mobilephone.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var phone = runtimeEntityType.AddProperty(
                "Phone",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Phone", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Phone>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            phone.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var postalCode = runtimeEntityType.AddProperty(
                "PostalCode",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("PostalCode", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<PostalCode>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            postalCode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PrimaryCommunicationType is a non-nullable int and so is always present. sentinel 0
            // matches the int default, which is the value EF Core reads as "not set" for this
            // property. No value generation is configured for it, so 0 is stored as an ordinary
            // value.
            var primaryCommunicationType = runtimeEntityType.AddProperty(
                "PrimaryCommunicationType",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("PrimaryCommunicationType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<PrimaryCommunicationType>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            primaryCommunicationType.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SecondaryCommunicationType is int? with nullable: true, so null means "no value" and
            // the column is optional. Unlike PrimaryCommunicationType it needs no sentinel,
            // because null already marks the unset state.
            var secondaryCommunicationType = runtimeEntityType.AddProperty(
                "SecondaryCommunicationType",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("SecondaryCommunicationType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<SecondaryCommunicationType>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            secondaryCommunicationType.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Sex uses the same setup as PrimaryCommunicationType: a required int whose sentinel 0
            // is also its CLR default.
            var sex = runtimeEntityType.AddProperty(
                "Sex",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Sex", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Sex>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            sex.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("State", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<State>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var street = runtimeEntityType.AddProperty(
                "Street",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetProperty("Street", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnregisteredUsers).GetField("<Street>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            street.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds the single ID property, so each row is identified by ID alone. The key
            // can only be built after iD exists, which is why it comes after all AddProperty
            // calls.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary is what EF Core uses for change tracking and identity
            // resolution. Two tracked instances with the same ID count as the same entity.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the fully populated entity type and is expected to pass it on to
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational and SQL Server annotations that say where the entity lives in the
        /// database. It runs separately from Create and changes the type passed in rather than
        /// returning a new one.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are all set to null. That leaves the
            // table as the entity's only mapping, with no table-valued function, raw SQL query or
            // view behind it.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and commands qualify the table with this fixed schema name rather than the
            // connection's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity's class name. Renaming the table in the database
            // needs a matching change here, or queries target the old name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "UnregisteredUsers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, SQL Server inserts and updates for this table do not
            // use an OUTPUT clause to read back the generated ID. The provider falls back to a
            // separate way of fetching database-generated values after each statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
