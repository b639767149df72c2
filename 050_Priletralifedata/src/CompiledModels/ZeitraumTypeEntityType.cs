/*
 * Builds Entity Framework Core runtime metadata for the ZeitraumType class as an owned part of two
 * owners, SchuldatenBase and ZustaendigkeitenBase. Each owner gets its own registration under a
 * distinct shared-type name. For each owner, Create adds a shadow int key plus nullable Von and
 * Bis date columns. CreateForeignKey1 ties that key to the owner's ID as a one-to-one cascading
 * ownership and adds the owner's Zeitraum navigation. CreateAnnotations maps the type onto the
 * owner's own table and schema. Create must run first, because the later methods look up the
 * properties it adds by name.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Describes the ZeitraumType instance owned by SchuldatenBase; the second class repeats the
    /// same shape for ZustaendigkeitenBase, so a column change usually has to be made in both.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZeitraumType0EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name joins the owner type and navigation with the CLR type after '#', and
            // sharedClrType lets one CLR class be registered twice under different names. The
            // counts must match what follows: three AddProperty calls, one AddForeignKey and one
            // AddKey.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchuldatenBase.Zeitraum#ZeitraumType",
                typeof(ZeitraumType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 3,
                foreignKeyCount: 1,
                keyCount: 1,
                derivedTypesCount: 0);

            // Shadow property: propertyInfo is null, so the value lives only in the change
            // tracker, not on ZeitraumType. It is both primary key and foreign key to the owner;
            // Throw makes a change after saving raise an exception, and sentinel 0 marks the value
            // as unset.
            var sCHUZEZEBIID = runtimeEntityType.AddProperty(
                "SchuldatenBaseID",
                typeof(int),
                propertyInfo: null,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // None keeps SQL Server from treating this key as an identity column, since its value
            // is copied from the owner's ID.
            sCHUZEZEBIID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PreferField makes EF read and write the private field bis directly, bypassing the
            // Bis accessors; the field name must match the class exactly or GetField yields null.
            var zeitraumBis = runtimeEntityType.AddProperty(
                "Bis",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // The owned columns share the owner's table, so a prefixed column name keeps them
            // apart from the owner's own columns.
            zeitraumBis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
            zeitraumBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zeitraumVon = runtimeEntityType.AddProperty(
                "Von",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            zeitraumVon.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
            zeitraumVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Keying on the owner id alone allows at most one Zeitraum per owner row.
            var key = runtimeEntityType.AddKey(
                new[] { sCHUZEZEBIID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Binds the shadow id to the principal's key on ID, which must already be defined.
            // Unique plus ownership makes this a one-to-one owned relation, requiredDependent
            // expects every owner to have a Zeitraum, and Cascade removes it with its owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SchuldatenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent false places the navigation on the owner, backed by the
            // compiler-generated field of its Zeitraum auto-property; eagerLoaded means loading
            // the owner also loads its Zeitraum without an explicit Include.
            var zeitraum = principalEntityType.AddNavigation("Zeitraum",
                runtimeForeignKey,
                onDependent: false,
                typeof(ZeitraumType),
                propertyInfo: typeof(SchuldatenBase).GetProperty("Zeitraum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchuldatenBase).GetField("<Zeitraum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs against the entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name and schema equal the owner's mapping, so the Zeitraum values sit in the
            // owner's row rather than in a table of their own.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchuldatenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }

    /// <summary>
    /// Same layout as the class above, for the Zeitraum owned by ZustaendigkeitenBase; only the
    /// names, key and schema differ.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZeitraumType1EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZustaendigkeitenBase.Zeitraum#ZeitraumType",
                typeof(ZeitraumType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 3,
                foreignKeyCount: 1,
                keyCount: 1,
                derivedTypesCount: 0);

            // Shadow key named after this owner, serving as both primary key and link to
            // ZustaendigkeitenBase.ID, with the same Throw and sentinel rules as the first owner.
            var zUSTZEBAIID = runtimeEntityType.AddProperty(
                "ZustaendigkeitenBaseID",
                typeof(int),
                propertyInfo: null,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            zUSTZEBAIID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zeitraumBis = runtimeEntityType.AddProperty(
                "Bis",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            zeitraumBis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
            zeitraumBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zeitraumVon = runtimeEntityType.AddProperty(
                "Von",
                typeof(Nullable<DateTime>),
                propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            zeitraumVon.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
            zeitraumVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { zUSTZEBAIID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Looks up the property added in Create by its exact name, so renaming it in one place
            // requires renaming it in the other.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZustaendigkeitenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // Adds the Zeitraum navigation on ZustaendigkeitenBase, eager-loaded and accessed
            // through the auto-property's backing field.
            var zeitraum = principalEntityType.AddNavigation("Zeitraum",
                runtimeForeignKey,
                onDependent: false,
                typeof(ZeitraumType),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Zeitraum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Zeitraum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // This owner's table lives in a different schema than the first owner's, so each
            // registration carries its own schema value.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZustaendigkeitenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
