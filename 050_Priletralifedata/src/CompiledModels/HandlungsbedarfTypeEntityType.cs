/*
 * Describes to Entity Framework Core, at runtime, how the value type HandlungsbedarfType is stored
 * inside its owner EintraegeBase, sharing the owner's table and key. Create registers the type
 * with its properties and primary key. CreateForeignKey1 links it to the owner and adds the
 * owner's navigation. CreateAnnotations maps it to a table and schema. Create must run before
 * CreateForeignKey1, because that method looks up "EintraegeBaseID" on the type. The principal
 * must already have an "ID" property with a key on it.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;


#pragma warning disable 219, 612, 618
#nullable restore
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and no state; each call works on the RuntimeModel or entity types
    /// it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class HandlungsbedarfTypeEntityType
    {
        /// <summary>
        /// The CLR type is shared (sharedClrType: true), so the entity is registered under the
        /// owner-qualified name "EintraegeBase.Handlungsbedarf#HandlungsbedarfType" rather than by
        /// type alone. The counts must agree with what is added: six properties (EintraegeBaseID
        /// plus five mapped ones), one key here, and one foreign key added later in
        /// CreateForeignKey1.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeBase.Handlungsbedarf#HandlungsbedarfType",
                typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 6,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                keyCount: 1
            );

            // EintraegeBaseID has no property or field info, so it is a shadow property whose
            // value lives only in the change tracker. It is never generated because its value
            // comes from the owner's ID. A sentinel of 0L means the value 0 counts as unset. Throw
            // after save means changing this key on a saved entity raises an error.
            var eintraegeBaseID = runtimeEntityType.AddProperty(
                "EintraegeBaseID",
                typeof(long),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0L,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Turns off any SQL Server identity or sequence for this column, since the key value
            // is taken from the owner rather than produced by the database.
            eintraegeBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Reads and writes go through the private field _bezeichnung, while the public
            // property is used where EF needs it. Null is allowed and is also the sentinel.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetField("_bezeichnung", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            // The "Handlungsbedarf" prefix keeps these columns apart from the owner's own columns
            // in the shared table, for example Bezeichnung becomes HandlungsbedarfBezeichnung.
            bezeichnung.AddAnnotation("Relational:ColumnName", "HandlungsbedarfBezeichnung");
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetField("_datum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            datum.AddAnnotation("Relational:ColumnName", "HandlungsbedarfDatum");
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status, ZustaendigkeitArt and ZustaendigkeitUser follow the same pattern: a nullable
            // int backed by a private field, with a prefixed column name.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetField("_status", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            status.AddAnnotation("Relational:ColumnName", "HandlungsbedarfStatus");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustaendigkeitArt = runtimeEntityType.AddProperty(
                "ZustaendigkeitArt",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetProperty("ZustaendigkeitArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetField("_zustaendigkeitArt", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            zustaendigkeitArt.AddAnnotation("Relational:ColumnName", "HandlungsbedarfZustaendigkeitArt");
            zustaendigkeitArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustaendigkeitUser = runtimeEntityType.AddProperty(
                "ZustaendigkeitUser",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetProperty("ZustaendigkeitUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType).GetField("_zustaendigkeitUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            zustaendigkeitUser.AddAnnotation("Relational:ColumnName", "HandlungsbedarfZustaendigkeitUser");
            zustaendigkeitUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is the owner's ID alone, so there is at most one Handlungsbedarf per
            // EintraegeBase row.
            var key = runtimeEntityType.AddKey(
                new[] { eintraegeBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Maps the dependent's EintraegeBaseID to the principal's key on ID. Ownership makes
            // this an owned type, and unique makes the link one-to-one. Cascade deletes the value
            // together with its owner. Required and requiredDependent mean the key must be set and
            // the owner always carries a Handlungsbedarf value. If the principal has no key on ID,
            // FindKey yields null and the foreign key cannot be built.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EintraegeBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation lives on the principal (onDependent: false) and uses the
            // compiler-backed field of the auto-property Handlungsbedarf. With eagerLoaded set, it
            // is loaded with every owner query without an explicit Include.
            var handlungsbedarf = principalEntityType.AddNavigation("Handlungsbedarf",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.ValueTypeClasses.HandlungsbedarfType),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Handlungsbedarf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Handlungsbedarf>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name match the owner's, which is what places these columns in
            // the EintraegeBase table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
