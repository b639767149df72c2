/*
 * Describes the Sessions entity to Entity Framework Core at run time, so the model does not have
 * to be built by convention when the app starts. Create registers the entity type on the shared
 * RuntimeModel, adds its thirteen scalar properties with their column rules, and sets ID as the
 * primary key. CreateAnnotations takes the RuntimeEntityType that Create returned and maps it to
 * table LogAp in schema Common, so Create has to run first. Each property is bound to both its
 * public property and its auto-property backing field.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Only static members, so nothing is instantiated and the class holds no state between the two
    /// calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class SessionsEntityType
    {
        /// <summary>
        /// Returns the entity type after adding it to the model, so the caller can pass it to
        /// CreateAnnotations. A non-null baseEntityType makes Sessions a derived type in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking means EF keeps a copy of the original values and compares them
            // when saving, rather than relying on change notifications from the entity. The 13
            // among the counts equals the number of AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Sessions",
                typeof(global::Priletra.life.data.EntityClasses.Sessions),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                13,
                0,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // ID is filled in by the database on insert. With sentinel 0, an entity whose ID is
            // still 0 counts as new, and EF leaves the value for the database to assign. Setting
            // Throw makes SaveChanges fail if ID is changed once the row is saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column. For example, two new
            // Sessions added with ID 0 each receive a distinct number from the table when
            // inserted.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional text of at most 200 characters. The backing-field name lets EF set the
            // value without going through the property setter.
            var computerDomain = runtimeEntityType.AddProperty(
                "ComputerDomain",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("ComputerDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<ComputerDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            // None means SQL Server creates no identity or sequence for this column. Every
            // property except ID carries the same annotation.
            computerDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var computername = runtimeEntityType.AddProperty(
                "Computername",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Computername", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Computername>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            computername.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime is not nullable, so LastLogin is always stored. The sentinel is
            // default(DateTime), the value an unset LastLogin holds.
            var lastLogin = runtimeEntityType.AddProperty(
                "LastLogin",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("LastLogin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<LastLogin>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastLogin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so a missing LastPing is stored as NULL.
            var lastPing = runtimeEntityType.AddProperty(
                "LastPing",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("LastPing", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<LastPing>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastPing.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Logoff is also nullable DateTime, so it stays NULL until a value is set.
            var logoff = runtimeEntityType.AddProperty(
                "Logoff",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Logoff", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Logoff>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            logoff.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument here, so Name is required. Saving a Sessions row whose Name is
            // null is rejected, even though nullable checks are turned off in this file.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required and capped at 20 characters, a shorter limit than the 200 used for the
            // name-like columns.
            var netFxVersion = runtimeEntityType.AddProperty(
                "NetFxVersion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("NetFxVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<NetFxVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            netFxVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also required with a 20-character limit, like NetFxVersion and SoftwareVersion.
            var oSVersion = runtimeEntityType.AddProperty(
                "OSVersion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("OSVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<OSVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            oSVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable and given no maxLength, so the column length is left to the provider
            // default rather than a fixed cap.
            var properties = runtimeEntityType.AddProperty(
                "Properties",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Properties", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Properties>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            properties.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required, with the same 20-character cap as the other version columns.
            var softwareVersion = runtimeEntityType.AddProperty(
                "SoftwareVersion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("SoftwareVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<SoftwareVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            softwareVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is an optional integer. Null and 0 are different stored values.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of at most 200 characters, like ComputerDomain and Computername.
            var windowsUser = runtimeEntityType.AddProperty(
                "WindowsUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("WindowsUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<WindowsUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            windowsUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key uses only the ID property. Change tracking identifies instances by this key,
            // so two tracked Sessions with the same ID conflict.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary means ID is what identifies a row in update and delete
            // statements.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type still lacks its table mapping until CreateAnnotations is
            // called on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds relational and SQL Server metadata to an entity type that Create has already added
        /// to the model.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function, SQL query and view means the entity is read from and written to a
            // table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is looked up in schema Common rather than the database default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name LogAp differs from the entity name Sessions, so queries against a
            // table called Sessions will not find this data.
            runtimeEntityType.AddAnnotation("Relational:TableName", "LogAp");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, inserts do not read back the IDENTITY value through an OUTPUT clause. EF
            // uses another statement to get the new ID after the insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
