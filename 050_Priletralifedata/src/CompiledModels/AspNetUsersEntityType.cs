/*
 * Registers the AspNetUsers entity class with an EF Core runtime model in two steps. Create adds
 * 35 scalar properties, each bound by reflection to its public property and backing field, and
 * makes Id the primary key. CreateAnnotations then maps the finished type to the table AspNetUsers
 * in schema VELNONIX. CreateAnnotations works on the RuntimeEntityType that Create returns, so
 * Create has to run first. Neither method keeps state; everything they build is stored on the
 * RuntimeModel and RuntimeEntityType passed in. Nullable reference analysis is off for the file,
 * so a null base type is allowed without warnings.
 */
using System;
using System.Reflection;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static members. The EF Core internal attribute marks it as framework
    /// infrastructure rather than an application API.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class AspNetUsersEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it with every scalar property and the
        /// primary key in place, but with no relational annotations yet. A null baseEntityType, the
        /// default, registers AspNetUsers with no base type. Each property follows the same
        /// pattern: name, CLR type, reflected property and backing field, then nullability, length
        /// or sentinel settings, then a SQL Server annotation.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts state how many members the type will hold. propertyCount 35 matches the
            // 35 AddProperty calls below and keyCount 1 matches the single AddKey, so editing
            // those calls means updating these numbers as well. No navigations are added in
            // Create.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AspNetUsers",
                typeof(AspNetUsers),
                baseEntityType,
                propertyCount: 35,
                navigationCount: 6,
                keyCount: 1);

            // Id is added first as the key property. The other properties follow in ordinal name
            // order, so AccountDeleteDate comes before AccountDeleted because 'D' sorts before
            // 'd'. Id is a non-nullable string capped at 128 characters.
            // PropertySaveBehavior.Throw makes EF Core raise an error if the key is changed after
            // the entity has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128);
            // Strategy None means SQL Server supplies no identity or sequence value for Id, so the
            // store does not generate the key. Every property in this method gets the same
            // annotation, so none of them is store-generated through SQL Server's strategy.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The reflection lookups use DeclaredOnly, so they find only members declared directly
            // on AspNetUsers and return null for a member moved to a base class. The field name is
            // the backing field of an auto-property. The sentinel 0 is the value EF Core treats as
            // "not set", and it equals the CLR default for int.
            var accessFailedCount = runtimeEntityType.AddProperty(
                "AccessFailedCount",
                typeof(int),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccessFailedCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccessFailedCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            accessFailedCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime? with nullable: true, so null means no date. Each value-type
            // property in this method gets either nullable: true or a sentinel, never both.
            var accountDeleteDate = runtimeEntityType.AddProperty(
                "AccountDeleteDate",
                typeof(DateTime?),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountDeleteDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountDeleteDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            accountDeleteDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a plain int? with no converter, so the mapping puts no limits on the
            // number of days beyond the int range.
            var accountDeleteDelayDays = runtimeEntityType.AddProperty(
                "AccountDeleteDelayDays",
                typeof(int?),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountDeleteDelayDays", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountDeleteDelayDays>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            accountDeleteDelayDays.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The bool sentinel is false, the CLR default, so a newly created AspNetUsers object
            // reads as unset for this flag until it is set to true.
            var accountDeleted = runtimeEntityType.AddProperty(
                "AccountDeleted",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            accountDeleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var accountLockDate = runtimeEntityType.AddProperty(
                "AccountLockDate",
                typeof(DateTime?),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountLockDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountLockDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            accountLockDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain nullable int with no enum type or converter attached, so any int value or
            // null fits this mapping.
            var accountLockReason = runtimeEntityType.AddProperty(
                "AccountLockReason",
                typeof(int?),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountLockReason", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountLockReason>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            accountLockReason.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var accountLocked = runtimeEntityType.AddProperty(
                "AccountLocked",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("AccountLocked", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<AccountLocked>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            accountLocked.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable DateTime. Its sentinel, new DateTime(1, 1, 1) with Unspecified kind,
            // equals DateTime.MinValue, the CLR default. A user whose Birthday is never assigned
            // therefore carries that date rather than null.
            var birthday = runtimeEntityType.AddProperty(
                "Birthday",
                typeof(DateTime),
                propertyInfo: typeof(AspNetUsers).GetProperty("Birthday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Birthday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            birthday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // City, Country, State and Street are separate nullable strings with no maxLength, so
            // the model sets no length limit on them.
            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("City", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<City>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            city.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Country", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Country>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            country.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Email allows null and at most 256 characters. That is the same cap as UserName, but
            // unlike UserName, Email may be empty.
            var email = runtimeEntityType.AddProperty(
                "Email",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Email", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Email>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            email.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var emailConfirmed = runtimeEntityType.AddProperty(
                "EmailConfirmed",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("EmailConfirmed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<EmailConfirmed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            emailConfirmed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var firstname = runtimeEntityType.AddProperty(
                "Firstname",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Firstname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Firstname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firstname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IBAN is one of only five properties with a maxLength: Id 128, Email 256, IBAN 40,
            // PostalCode 10 and UserName 256. Every other string has no length limit in this
            // model.
            var iban = runtimeEntityType.AddProperty(
                "IBAN",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("IBAN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<IBAN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40);
            iban.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var language = runtimeEntityType.AddProperty(
                "Language",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Language", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Language>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            language.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastname = runtimeEntityType.AddProperty(
                "Lastname",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Lastname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Lastname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lockoutEnabled = runtimeEntityType.AddProperty(
                "LockoutEnabled",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("LockoutEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<LockoutEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            lockoutEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain DateTime? with no value converter, so nothing in this mapping adjusts or
            // checks the DateTimeKind. Any UTC handling depends on the code that sets the value.
            var lockoutEndDateUtc = runtimeEntityType.AddProperty(
                "LockoutEndDateUtc",
                typeof(DateTime?),
                propertyInfo: typeof(AspNetUsers).GetProperty("LockoutEndDateUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<LockoutEndDateUtc>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lockoutEndDateUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mobilephone, Phone and PhoneNumber are three independent nullable strings, each with
            // its own column mapping and no length cap.
            var mobilephone = runtimeEntityType.AddProperty(
                "Mobilephone",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Mobilephone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Mobilephone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mobilephone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PasswordHash is nullable with no maxLength, so a user row can exist without a hash.
            // The mapping sets no length limit on the stored text.
            var passwordHash = runtimeEntityType.AddProperty(
                "PasswordHash",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("PasswordHash", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<PasswordHash>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            passwordHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var phone = runtimeEntityType.AddProperty(
                "Phone",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Phone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Phone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            phone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var phoneNumber = runtimeEntityType.AddProperty(
                "PhoneNumber",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("PhoneNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<PhoneNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            phoneNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PhoneNumberConfirmed is a non-nullable bool with sentinel false, like
            // EmailConfirmed, and it does not depend on whether PhoneNumber holds a value.
            var phoneNumberConfirmed = runtimeEntityType.AddProperty(
                "PhoneNumberConfirmed",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("PhoneNumberConfirmed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<PhoneNumberConfirmed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            phoneNumberConfirmed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PostalCode is capped at 10 characters and may be null. A longer value exceeds the
            // column length declared here.
            var postalCode = runtimeEntityType.AddProperty(
                "PostalCode",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("PostalCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<PostalCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            postalCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PrimaryCommunicationType is a required int with sentinel 0.
            // SecondaryCommunicationType below is an int? marked nullable, so only the secondary
            // one can be absent.
            var primaryCommunicationType = runtimeEntityType.AddProperty(
                "PrimaryCommunicationType",
                typeof(int),
                propertyInfo: typeof(AspNetUsers).GetProperty("PrimaryCommunicationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<PrimaryCommunicationType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            primaryCommunicationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RecoveryAnswer and RecoveryQuestion are stored as two independent nullable strings
            // with no length cap. The mapping ties neither one to the other, so either may be null
            // on its own.
            var recoveryAnswer = runtimeEntityType.AddProperty(
                "RecoveryAnswer",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("RecoveryAnswer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<RecoveryAnswer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            recoveryAnswer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var recoveryQuestion = runtimeEntityType.AddProperty(
                "RecoveryQuestion",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("RecoveryQuestion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<RecoveryQuestion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            recoveryQuestion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var secondaryCommunicationType = runtimeEntityType.AddProperty(
                "SecondaryCommunicationType",
                typeof(int?),
                propertyInfo: typeof(AspNetUsers).GetProperty("SecondaryCommunicationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<SecondaryCommunicationType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            secondaryCommunicationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SecurityStamp is a nullable string with no maxLength, so null is a valid stored
            // value at this level.
            var securityStamp = runtimeEntityType.AddProperty(
                "SecurityStamp",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("SecurityStamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<SecurityStamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            securityStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int with sentinel 0 and no converter, so 0 is both the CLR default and
            // the value EF Core reads as unset.
            var sex = runtimeEntityType.AddProperty(
                "Sex",
                typeof(int),
                propertyInfo: typeof(AspNetUsers).GetProperty("Sex", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Sex>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            sex.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var street = runtimeEntityType.AddProperty(
                "Street",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("Street", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<Street>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            street.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TwoFactorEnabled is a required bool with sentinel false. LockoutEnabled,
            // AccountLocked and AccountDeleted use the same setting.
            var twoFactorEnabled = runtimeEntityType.AddProperty(
                "TwoFactorEnabled",
                typeof(bool),
                propertyInfo: typeof(AspNetUsers).GetProperty("TwoFactorEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<TwoFactorEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            twoFactorEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Apart from Id, UserName is the only string without nullable: true, so it is
            // required. It is capped at 256 characters, like Email.
            var userName = runtimeEntityType.AddProperty(
                "UserName",
                typeof(string),
                propertyInfo: typeof(AspNetUsers).GetProperty("UserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AspNetUsers).GetField("<UserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 256);
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id RuntimeProperty returned earlier, so the Id property
            // has to be added before this call. The key is then made primary, and with keyCount 1
            // it is the only key on the type.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type has properties and a primary key but no table mapping.
            // CreateAnnotations has to be given this same instance to add that mapping.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational mapping to an entity type that Create has already built. The null
        /// values for function name, SQL query, view name and view schema mean the type maps to a
        /// table, not to a function, a raw query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Puts the table in schema VELNONIX rather than the database's default schema, so
            // queries and commands for AspNetUsers are qualified with that schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity class name AspNetUsers. Changing this string
            // points every query and save for the type at a different table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AspNetUsers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause set to false, EF Core's SQL Server provider saves to this
            // table without an OUTPUT clause. It uses another method to read back any values the
            // database produces.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
