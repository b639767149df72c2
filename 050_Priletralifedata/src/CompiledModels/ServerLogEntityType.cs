/*
 * Builds the runtime EF Core metadata for the ServerLog entity. Create registers the entity type
 * on a RuntimeModel with five scalar properties and a primary key on Id. CreateAnnotations then
 * adds the relational table mapping to that same entity type, so it needs the object Create
 * returns and must run after it. Each property is bound to both its public property and its
 * auto-property backing field, and EF Core reads and writes through the field.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class ServerLogEntityType
    {
        /// <summary>
        /// baseEntityType is passed straight to AddEntityType, so ServerLog becomes a derived type
        /// whenever a base is supplied; by default it is a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declared here must match what follows: five AddProperty calls, no
            // navigations or complex properties, and one AddKey. Snapshot tracking means changes
            // are found by comparing against values captured when the entity was loaded.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ServerLog",
                typeof(Priletra.life.data.EntityClasses.ServerLog),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                discriminatorProperty: null,
                discriminatorValue: null,
                propertyCount: 5,
                navigationCount: 0,
                complexPropertyCount: 0,
                keyCount: 1);

            // Id is generated on insert, and the sentinel 0L marks it as unset. For example, a new
            // ServerLog with Id 0 is sent without an Id, and the value the database assigns is
            // read back. After saving, the Throw behavior makes any attempt to change Id fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Marks Id as a SQL Server IDENTITY column, which is where the OnAdd value above comes
            // from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CreateDate is never generated, so the application must set it. Its sentinel is
            // DateTime's default value, 0001-01-01.
            var createDate = runtimeEntityType.AddProperty(
                "CreateDate",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetProperty("CreateDate", BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetField("<CreateDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // None means SQL Server applies no identity or sequence to this column.
            createDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Details is a non-nullable string, so a null value breaks the required-column rule.
            var details = runtimeEntityType.AddProperty(
                "Details",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetProperty("Details", BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetField("<Details>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            details.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MessageId is the only nullable property. It is a Guid?, so a log entry may have no
            // message id.
            var messageId = runtimeEntityType.AddProperty(
                "MessageId",
                typeof(Guid?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetProperty("MessageId", BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetField("<MessageId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            messageId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Title is required in the same way as Details.
            var title = runtimeEntityType.AddProperty(
                "Title",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetProperty("Title", BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ServerLog).GetField("<Title>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance |
                        BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            title.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only Id, so Id alone identifies a ServerLog row.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key primary is what lets Id's OnAdd generation and its Throw-after-save
            // rule identify the row in the change tracker.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the entity type that CreateAnnotations expects.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to table VELNONIX.ServerLog. The null function, query and view annotations
        /// mean it maps to a plain table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName, this maps the entity to the schema-qualified table
            // VELNONIX.ServerLog.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ServerLog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core does not use a SQL OUTPUT clause to read back the generated Id
            // after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
