/*
 * Registers the AiContentLogEntry entity with an EF Core runtime model for SQL Server: seven
 * scalar properties, an identity primary key, two unique indexes, two foreign keys with their
 * navigations, and its table mapping. Create must run first, because both foreign-key methods look
 * up the RequestId and SessionId properties it adds. Each foreign-key method also expects its
 * principal type to already have a key on a property of the same name. CreateAnnotations only
 * attaches table-level settings and can run once the entity type exists.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder with no state; the model-building code calls its methods with the shared
    /// RuntimeModel and entity types.
    /// </summary>
    [EntityFrameworkInternal]
    public class AiContentLogEntryEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match the members added below (7 properties, 2 navigations, 2 foreign
            // keys, 2 unnamed indexes, 1 key), so they must be changed together with any added or
            // removed member.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AiContentLogEntry",
                typeof(AiContentLogEntry),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // A sentinel of 0 means an unsaved entity with ID 0 gets its value from the database
            // on insert, and PropertySaveBehavior.Throw makes EF reject any change to ID after the
            // row is saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(long),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // An IDENTITY column, so SQL Server assigns the key during insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var inputText = runtimeEntityType.AddProperty(
                "InputText",
                typeof(string),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("InputText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<InputText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The three free-text columns are unbounded nvarchar(max) and nullable, so a null or
            // empty prompt or response is stored as given.
            inputText.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            inputText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ValueGenerated.Never means the application must set RequestId itself; the unique
            // index and the required foreign key below both depend on it.
            var requestId = runtimeEntityType.AddProperty(
                "RequestId",
                typeof(Guid),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("RequestId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<RequestId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            requestId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var responseText = runtimeEntityType.AddProperty(
                "ResponseText",
                typeof(string),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("ResponseText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<ResponseText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            responseText.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            responseText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so a log entry may exist outside any session; StepNumber is nullable for
            // the same reason.
            var sessionId = runtimeEntityType.AddProperty(
                "SessionId",
                typeof(Guid?),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("SessionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<SessionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sessionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var stepNumber = runtimeEntityType.AddProperty(
                "StepNumber",
                typeof(int?),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("StepNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<StepNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            stepNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userInstructions = runtimeEntityType.AddProperty(
                "UserInstructions",
                typeof(string),
                propertyInfo: typeof(AiContentLogEntry).GetProperty("UserInstructions", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AiContentLogEntry).GetField("<UserInstructions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            userInstructions.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            userInstructions.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // With the unique foreign key below, this lets at most one log entry exist for each
            // RequestId.
            var index = runtimeEntityType.AddIndex(
                new[] { requestId },
                unique: true);

            var index0 = runtimeEntityType.AddIndex(
                new[] { sessionId, stepNumber },
                unique: true);
            // Uniqueness applies only to rows where both columns are non-null. For example, two
            // entries with the same session and StepNumber 3 are rejected, but two entries in that
            // session with null StepNumber are both allowed.
            index0.AddAnnotation("Relational:Filter", "[SessionId] IS NOT NULL AND [StepNumber] IS NOT NULL");

            return runtimeEntityType;
        }

        /// <summary>
        /// Links RequestId to the principal's key on its own RequestId, giving a required
        /// one-to-one relation with AiUsageLedgerEntry. FindKey returns null if the principal has
        /// no such key, so that key must exist before this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete here means deleting the principal row also removes the log entry that
            // shares its RequestId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RequestId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RequestId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // FieldDuringConstruction makes EF write the backing field when it materializes an
            // entity and go through the property at other times.
            var usageLedgerEntry = declaringEntityType.AddNavigation("UsageLedgerEntry",
                runtimeForeignKey,
                onDependent: true,
                typeof(AiUsageLedgerEntry),
                typeof(AiContentLogEntry).GetProperty("UsageLedgerEntry", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(AiContentLogEntry).GetField("<UsageLedgerEntry>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional many-to-one link from SessionId to the AiSession key on the same column; many
        /// log entries can point to one session.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Since this relation is neither required nor unique, entries with a null SessionId
            // have no principal, and deleting a session cascades to its entries.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SessionId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("SessionId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            var session = declaringEntityType.AddNavigation("Session",
                runtimeForeignKey,
                onDependent: true,
                typeof(AiSession),
                typeof(AiContentLogEntry).GetProperty("Session", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(AiContentLogEntry).GetField("<Session>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the AiContentLog table in the QBASE schema rather than to a function,
        /// view or SQL query, which the null annotations leave unset.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AiContentLog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF does not use an OUTPUT clause when it saves rows and
            // reads back store-generated values such as ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
