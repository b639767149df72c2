#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal API, meant to be called from model-building code; using
    /// it elsewhere triggers EF Core's internal-usage analyzer warning.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MessagesEntityType
    {
        /// <summary>
        /// Registers Messages on model and wires its properties and key; the entity type is
        /// complete only after this returns and CreateAnnotations has run on the result. With
        /// baseEntityType left null, the type is a root with no base type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // These counts presize the entity's metadata and match the calls below: 17 AddProperty
            // calls, one AddKey and no foreign keys. Keep them in step whenever a property is
            // added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Messages",
                typeof(Priletra.life.data.EntityClasses.Messages),
                baseEntityType,
                propertyCount: 17,
                foreignKeyCount: 0,
                keyCount: 1);

            // Id is the key. PropertySaveBehavior.Throw makes EF Core throw if a tracked entity's
            // Id is changed after it has been saved, so keys can't be altered in place.
            // ValueGenerated.OnAdd with the sentinel means an Id still equal to the sentinel when
            // the entity is added counts as unset and gets a generated value, while any other Id
            // is inserted as given. The lookups use DeclaredOnly, so the property and its
            // compiler-named backing field must be declared on Messages itself; renaming either
            // means regenerating this code.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(System.Guid),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("Id", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"));
            // None turns off the SQL Server identity and sequence strategies, so the database does
            // not produce Id; the value generated on add comes from EF Core's client-side Guid
            // generator.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text column: nullable true lets Body be null in both the class and the
            // table, and Save means later changes to it are written on SaveChanges.
            var body = runtimeEntityType.AddProperty(
                "Body",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("Body", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<Body>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            // Every property in this method carries this same None annotation, so no column is an
            // identity column and Id is the only property with any generated value.
            body.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ConversationId, FromUserID and ToUserID are nullable Guid columns, but with
            // foreignKeyCount 0 they are plain values: EF Core enforces no relationship through
            // them and loads no related entity.
            var conversationId = runtimeEntityType.AddProperty(
                "ConversationId",
                typeof(System.Nullable<System.Guid>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("ConversationId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<ConversationId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            conversationId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CreateDate is a required DateTime with no value generation and no default-value
            // annotation, so the sentinel only marks the CLR default; an entity saved without
            // setting it stores that default date, not a time supplied by the database.
            var createDate = runtimeEntityType.AddProperty(
                "CreateDate",
                typeof(System.DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("CreateDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<CreateDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
            createDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other string properties, CreateMethode has no nullable argument, so it is
            // mapped as a required column and a null value is not accepted when the row is
            // written.
            var createMethode = runtimeEntityType.AddProperty(
                "CreateMethode",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("CreateMethode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<CreateMethode>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            createMethode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DeliveryDate may be null, unlike CreateDate, which always carries a value in the
            // row.
            var deliveryDate = runtimeEntityType.AddProperty(
                "DeliveryDate",
                typeof(System.Nullable<System.DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("DeliveryDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<DeliveryDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            deliveryDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DeliveryMethode, ErrorCount, MessageForm and State are non-nullable int columns
            // whose sentinel 0 is the CLR default; none of them is generated, so 0 is stored for
            // any of them that is never assigned.
            var deliveryMethode = runtimeEntityType.AddProperty(
                "DeliveryMethode",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("DeliveryMethode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<DeliveryMethode>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            deliveryMethode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ErrorCount and LastError are ordinary saved columns; nothing in this mapping
            // increments or clears them, so any counting is left to code that sets the properties.
            var errorCount = runtimeEntityType.AddProperty(
                "ErrorCount",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("ErrorCount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<ErrorCount>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            errorCount.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // FromUserAddress and ToUserAddress are optional strings kept beside the ID columns;
            // the mapping ties neither to the other, so a row may hold an address, an ID, both or
            // neither.
            var fromUserAddress = runtimeEntityType.AddProperty(
                "FromUserAddress",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("FromUserAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<FromUserAddress>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            fromUserAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var fromUserID = runtimeEntityType.AddProperty(
                "FromUserID",
                typeof(System.Nullable<System.Guid>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("FromUserID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<FromUserID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            fromUserID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lastError = runtimeEntityType.AddProperty(
                "LastError",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("LastError", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<LastError>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            lastError.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var messageForm = runtimeEntityType.AddProperty(
                "MessageForm",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("MessageForm", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<MessageForm>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            messageForm.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("State", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<State>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var subject = runtimeEntityType.AddProperty(
                "Subject",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("Subject", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<Subject>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            subject.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var toUserAddress = runtimeEntityType.AddProperty(
                "ToUserAddress",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("ToUserAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<ToUserAddress>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            toUserAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var toUserID = runtimeEntityType.AddProperty(
                "ToUserID",
                typeof(System.Nullable<System.Guid>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("ToUserID", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<ToUserID>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            toUserID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var userMessage = runtimeEntityType.AddProperty(
                "UserMessage",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetProperty("UserMessage", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Messages).GetField("<UserMessage>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                nullable: true);
            userMessage.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object returned above rather than from a name,
            // so Id must be added before this call; AddKey only declares the key, and
            // SetPrimaryKey then makes it the primary key EF Core uses to identify tracked
            // entities and to target updates and deletes.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the finished set of properties and key, and must pass this same
            // object to CreateAnnotations to give it its table mapping.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to table Messages in schema VELNONIX. The null function, query and view
        /// entries mean rows are read from and written to that table directly, never through a
        /// view, a function or raw SQL.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema must exist in the target database; queries are always qualified with it,
            // as VELNONIX.Messages.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Messages");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider write INSERT and UPDATE statements without an
            // OUTPUT clause. SQL Server rejects an OUTPUT clause without INTO on tables that have
            // enabled triggers, so this setting keeps saves working in that case, at the cost of a
            // slightly different statement shape.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
