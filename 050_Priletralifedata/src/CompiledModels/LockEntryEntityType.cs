/*
 * Builds the Entity Framework Core runtime metadata for the LockEntry entity as part of a compiled
 * model. Create registers the entity type with six mapped properties and a single-column key, then
 * returns it. CreateAnnotations attaches the relational mapping that places the entity in the
 * Common.LockEntry table. CreateAnnotations works on the type that Create returns, so Create has
 * to run first.
 */
using System;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class LockEntryEntityType
    {
        /// <summary>
        /// When baseEntityType is left null, LockEntry is registered as a root type with no
        /// inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts describe the shape built below: six AddProperty calls, no foreign keys,
            // no unnamed indexes and the single AddKey call.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.LockEntry",
                typeof(global::Priletra.life.data.EntityClasses.LockEntry),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 6,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // With OnAdd and a sentinel of 0, an entity whose Id is still 0 is treated as new, and
            // the database supplies the value on insert. The Throw save behaviour makes EF raise
            // an exception if Id is changed after the entity has been saved. The backing field
            // lets EF read and write the value without going through the property.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps Id to a SQL Server IDENTITY column, which is where the OnAdd
            // value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Data is capped at 500 characters. It has no sentinel, so a null string is simply
            // stored as null.
            var data = runtimeEntityType.AddProperty(
                "Data",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("Data", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<Data>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500);
            data.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PrimaryKey is an ordinary long column despite its name. The entity's key is Id, and
            // this value is always supplied by the application.
            var primaryKey = runtimeEntityType.AddProperty(
                "PrimaryKey",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("PrimaryKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<PrimaryKey>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0L);
            primaryKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TableName is limited to 128 characters.
            var tableName = runtimeEntityType.AddProperty(
                "TableName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("TableName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<TableName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            tableName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the default DateTime value, which EF uses to recognise an unset
            // Time.
            var time = runtimeEntityType.AddProperty(
                "Time",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("Time", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<Time>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            time.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the default Guid value. The None strategy below means the database
            // never generates UId, so the application must set it.
            var uId = runtimeEntityType.AddProperty(
                "UId",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetProperty("UId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LockEntry).GetField("<UId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            uId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id is the only key column, so EF tracks the identity of each LockEntry by Id alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Relational annotations are kept separate from Create and are applied once the entity
        /// type exists.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query and view name together mean the entity maps only to
            // the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name, this targets [Common].[LockEntry] rather than the
            // default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LockEntry");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server inserts do not use an OUTPUT clause, so EF Core reads the
            // generated Id back by a different statement pattern.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
