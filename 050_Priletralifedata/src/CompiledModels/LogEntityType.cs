/*
 * Builds the runtime metadata for the Log entity in a precompiled EF Core model: seven scalar
 * properties mapped through their compiler-generated backing fields, an identity primary key on
 * ID, an unnamed index on SessionID, a foreign key with navigations in both directions to
 * Sessions, and the table mapping to Common.Log. Create has to run before CreateForeignKey1, which
 * looks up SessionID on this type and the ID key on the principal type with null-forgiving
 * lookups. CreateAnnotations then adds the relational settings. The counts passed to AddEntityType
 * mirror what the calls below add: seven properties, one key, one unnamed index, one foreign key
 * and one navigation on Log.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;
using System.Reflection;
using EntityClasses = Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Stateless holder of static builder methods, marked as EF Core internal infrastructure.
    /// </summary>
    [EntityFrameworkInternal]
    public class LogEntityType
    {
        /// <summary>
        /// With baseEntityType left null, Log is registered with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Log",
                typeof(global::Priletra.life.data.EntityClasses.Log),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the backing field directly instead of going
            // through the property. Throw forbids changing ID once the row is saved. With OnAdd
            // and a sentinel of 0L, a new Log whose ID is still 0 counts as unset, so the database
            // supplies the value.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                maxLength: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0L);
            // The value comes from a SQL Server IDENTITY column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The sentinel equals default(DateTime), the value of a Datum that was never assigned.
            // No ValueGenerated is given, so EF does not expect the database to supply this value.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // None means SQL Server generates nothing for this column; the same holds for the
            // remaining properties.
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed here, unlike the int? properties below, which each
            // pass nullable: true.
            var details = runtimeEntityType.AddProperty(
                "Details",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("Details", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<Details>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            details.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true lets the column hold NULL, matching the int? type. Of the four int?
            // columns, only SessionID is tied to a foreign key in this file.
            var ereignisID = runtimeEntityType.AddProperty(
                "EreignisID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("EreignisID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<EreignisID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            ereignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SessionID is the foreign key column used in CreateForeignKey1 and the column of the
            // index below. A null value leaves a Log row without a Session.
            var sessionID = runtimeEntityType.AddProperty(
                "SessionID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("SessionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<SessionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sessionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnID = runtimeEntityType.AddProperty(
                "TnID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("TnID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<TnID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            tnID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnvID = runtimeEntityType.AddProperty(
                "TnvID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("TnvID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<TnvID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            tnvID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on ID becomes the primary key, so ID values must be unique.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the one index counted by unnamedIndexCount. It covers the foreign key
            // column, so rows can be found by session.
            var index = runtimeEntityType.AddIndex(
                new[] { sessionID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already exist with their properties and keys, since the lookups
        /// here use ! and assume they succeed. Cascade means deleting a Sessions row also deletes
        /// the Log rows that point to it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SessionID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // Reference navigation on the dependent side: Log.Session holds the Sessions row that
            // SessionID points to.
            var session = declaringEntityType.AddNavigation("Session",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Sessions),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetProperty("Session", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Log).GetField("<Session>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on the principal side: Sessions.Log is a List of the Log rows
            // sharing that session's ID.
            var log = principalEntityType.AddNavigation("Log",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Log>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetProperty("Log", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sessions).GetField("<Log>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller gets the foreign key, which now links both navigations to the SessionID
            // property.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Nulls for function, SQL query, view name and view schema state that Log maps to none of
        /// these, only to the table set below.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Log");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps SQL Server saves from using an OUTPUT clause to read back generated
            // values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
