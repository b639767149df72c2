/*
 * Registers the FilterfelderVerträge entity in a precompiled EF Core runtime model, so the model
 * does not have to be built at startup. Each row links one Filterfelder row to one Verträge row
 * and can carry an optional Eintrag string. Create must run first, because both foreign-key
 * methods look up properties by name on the entity type it returns. The principal entity types
 * must already have their keys when those methods run: ID on Filterfelder, and the pair
 * VertragsNr, Version on Verträge. CreateAnnotations then maps the entity to the table
 * FILTER.FilterfelderVerträge.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class FilterfelderVerträgeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the model how many members to expect, and they match what is added
            // below: 5 properties, 2 dependent-side navigations, 2 foreign keys, 2 unnamed indexes
            // and 1 key. Keep them in step when you add or remove members.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderVerträge",
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is generated by SQL Server as an identity column on insert. Because its sentinel
            // is 0, a new entity whose ID is still 0 is treated as unset, and the database assigns
            // the value. Changing ID after the row is saved throws, as set by afterSaveBehavior.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Eintrag is the only nullable property, so a row may exist without any text.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<Eintrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FilterfeldID has no value generation. Its sentinel 0 is simply the int default, and
            // the caller or the Filterfeld navigation must supply a real value.
            var filterfeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("FilterfeldID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<FilterfeldID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            filterfeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VertragVersion and VertragVertragsNr together form the composite reference to
            // Verträge. Neither is generated.
            var vertragVersion = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("VertragVersion", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<VertragVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            vertragVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vertragVertragsNr = runtimeEntityType.AddProperty(
                "VertragVertragsNr",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("VertragVertragsNr", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<VertragVertragsNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            vertragVertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone, so nothing here stops the same Filterfeld and Vertrag
            // pair from being linked twice.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This index covers FilterfeldID, the column of the first foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { filterfeldID });

            // The columns are listed as VertragVertragsNr, then VertragVersion, the same order as
            // the composite foreign key in CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { vertragVertragsNr, vertragVersion });

            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the required link from FilterfeldID to the ID key of Filterfelder. It also adds
        /// navigations on both sides, so Filterfeld and Vertragsmerkmale describe the same
        /// relationship.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With Cascade, deleting a Filterfelder row also deletes its FilterfelderVerträge
            // rows. With required set to true, every row must reference an existing Filterfeld.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Filterfeld is on the dependent side and points to the single Filterfelder row of
            // this link.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("Filterfeld", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<Filterfeld>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // Vertragsmerkmale is the collection on Filterfelder, typed as a List of
            // FilterfelderVerträge, and it holds every row whose FilterfeldID matches.
            var vertragsmerkmale = principalEntityType.AddNavigation("Vertragsmerkmale",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FilterfelderVerträge>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Vertragsmerkmale", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetField("<Vertragsmerkmale>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the required composite link from (VertragVertragsNr, VertragVersion) to the
        /// (VertragsNr, Version) key of Verträge. The columns are matched by position, so
        /// VertragVertragsNr pairs with VertragsNr. For example, a row with 4711 and 2 references
        /// the contract with VertragsNr 4711 and Version 2.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete applies here too, so removing a Verträge row removes its linked rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragVertragsNr")!, declaringEntityType.FindProperty("VertragVersion")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("VertragsNr")!, principalEntityType.FindProperty("Version")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Vertrag is on the dependent side and points to the single Verträge row of this link.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetProperty("Vertrag", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVerträge).GetField("<Vertrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // Merkmale is the collection on Verträge that holds all FilterfelderVerträge rows for
            // that contract version.
            var merkmale = principalEntityType.AddNavigation("Merkmale",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FilterfelderVerträge>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetProperty("Merkmale", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetField("<Merkmale>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping. The null function, SQL query and view entries mean the
        /// entity maps only to the table named here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderVerträge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when it saves rows of this
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
