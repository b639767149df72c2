/*
 * Describes the Certificates entity to Entity Framework Core's runtime model, so the mapping is
 * built from code rather than discovered by convention at startup. Create adds ten scalar
 * properties and an identity primary key to the given model and returns the entity type.
 * CreateAnnotations then takes that returned instance and adds the table, schema and
 * save-behaviour settings, so it must run after Create. Each property is bound both to its public
 * property and to its auto-property backing field, so values can be read and written without going
 * through the property accessors.
 */
namespace Priletra.life.data.CompiledModels
{
    using global::System;
    using global::System.Reflection;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Priletra.life.data.EntityClasses;

    [EntityFrameworkInternal]
    public class CertificatesEntityType
    {
        /// <summary>
        /// Adds the entity to the model and returns it with every scalar property and the primary
        /// key defined. The counts passed first state how many properties, navigations and keys the
        /// entity type will hold, and the ten AddProperty calls below match propertyCount.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Certificates",
                typeof(Certificates),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                keyCount: 1);

            // UserID is generated by the store on insert, and a sentinel of 0 means a new entity
            // whose UserID is still 0 is treated as having no value yet. Afterwards the key cannot
            // change, because Throw makes an attempt to save a modified UserID raise an exception.
            var uSERID = runtimeEntityType.AddProperty(
                "UserID",
                typeof(int),
                propertyInfo: typeof(Certificates).GetProperty("UserID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<UserID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marking UserID as a SQL Server IDENTITY column makes the database produce the value,
            // which is then read back into the entity after insert.
            uSERID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The certificate bytes may be null, and no maxLength is given, so the column size is
            // left unconstrained by this model.
            var certificate = runtimeEntityType.AddProperty(
                "Certificate",
                typeof(byte[]),
                propertyInfo: typeof(Certificates).GetProperty("Certificate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<Certificate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            certificate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Limited to 150 characters, which sets the string column length the model expects for
            // this value.
            var certificateSec = runtimeEntityType.AddProperty(
                "CertificateSec",
                typeof(string),
                propertyInfo: typeof(Certificates).GetProperty("CertificateSec", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<CertificateSec>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            certificateSec.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A sentinel of false means a new entity left at false is treated as unset for this
            // column, matching the bool default.
            var isProtected = runtimeEntityType.AddProperty(
                "IsProtected",
                typeof(bool),
                propertyInfo: typeof(Certificates).GetProperty("IsProtected", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<IsProtected>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isProtected.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so a certificate that has never been used can keep this date empty.
            var lastUsedDate = runtimeEntityType.AddProperty(
                "LastUsedDate",
                typeof(DateTime?),
                propertyInfo: typeof(Certificates).GetProperty("LastUsedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<LastUsedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastUsedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable string of at most 150 characters, configured the same way as
            // CertificateSec.
            var protectedSec = runtimeEntityType.AddProperty(
                "ProtectedSec",
                typeof(string),
                propertyInfo: typeof(Certificates).GetProperty("ProtectedSec", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<ProtectedSec>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            protectedSec.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UploadDate is required, and its sentinel is the smallest DateTime value (year 1,
            // January 1, midnight), which is what an uninitialised DateTime holds.
            var uploadDate = runtimeEntityType.AddProperty(
                "UploadDate",
                typeof(DateTime),
                propertyInfo: typeof(Certificates).GetProperty("UploadDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<UploadDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            uploadDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userAutoSig = runtimeEntityType.AddProperty(
                "UserAutoSig",
                typeof(bool),
                propertyInfo: typeof(Certificates).GetProperty("UserAutoSig", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<UserAutoSig>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            userAutoSig.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ValidFrom and ValidTo are both nullable, so a row may store a validity range with
            // either end or both left open.
            var validFrom = runtimeEntityType.AddProperty(
                "ValidFrom",
                typeof(DateTime?),
                propertyInfo: typeof(Certificates).GetProperty("ValidFrom", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<ValidFrom>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            validFrom.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var validTo = runtimeEntityType.AddProperty(
                "ValidTo",
                typeof(DateTime?),
                propertyInfo: typeof(Certificates).GetProperty("ValidTo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificates).GetField("<ValidTo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            validTo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is made from UserID alone, so each user can have at most one row in
            // this table.
            var key = runtimeEntityType.AddKey(
                new[] { uSERID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the Certificates table in the EMAW schema. The null values for
        /// function, SQL query and view mean it is mapped to a table, not to any of those sources.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Certificates");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not use SQL Server's OUTPUT clause when it reads back
            // store-generated values such as UserID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
