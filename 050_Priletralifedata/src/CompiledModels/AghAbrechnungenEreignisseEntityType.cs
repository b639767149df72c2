/*
 * Builds the runtime Entity Framework Core metadata for the AghAbrechnungenEreignisse entity, a
 * row that points at one AghAbrechnungen row and one Ereignisse row and carries optional sums for
 * that pair. Create registers the type on the RuntimeModel with its nine scalar properties,
 * primary key and two indexes. CreateForeignKey1 and CreateForeignKey2 then add the two required
 * relationships and the navigations on both ends, and CreateAnnotations maps the type to table
 * EMAW.AghAbrechnungenEreignisse. The foreign-key methods find properties by name, so Create must
 * already have run on the declaring type, and each principal type must already have its key. No
 * state is kept between calls; everything is stored on the model objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods and no instance state; the model-building code that calls
    /// them decides the order, subject to the property and key lookups noted on the foreign-key
    /// methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class AghAbrechnungenEreignisseEntityType
    {
        /// <summary>
        /// Returns the new entity type without relationships or table mapping; those are added by
        /// the other three methods once every entity type in the model exists.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are capacity hints for the type's internal collections and match what
            // this class adds: nine AddProperty calls, the two navigations declared on this type
            // (Abrechnung and Ereignis), two foreign keys, two indexes and one key. Adding a
            // member means raising the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse",
                typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // PreferField with the auto-property backing field makes EF read and write the field
            // directly, bypassing the setter. If the property stops being an auto-property,
            // GetField returns null for that name.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Identity strategy plus OnAdd means SQL Server assigns the ID on insert. With
            // sentinel 0, an entity whose ID is still 0 is treated as new and the database value
            // is read back. AfterSaveBehavior.Throw makes any change to ID after saving raise an
            // exception rather than be sent as an update.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // ValueGenerated.Never means the caller must set AbrechnungID, usually by assigning
            // the Abrechnung navigation. It stays updatable after save, so a row can be moved to
            // another Abrechnung.
            var abrechnungID = runtimeEntityType.AddProperty(
                "AbrechnungID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("AbrechnungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<AbrechnungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Strategy None keeps this int column from being treated as an identity column, even
            // though it is an integer.
            abrechnungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable Guid that the application supplies; it is the dependent side of the
            // relationship built in CreateForeignKey2.
            var ereignisEreignisID = runtimeEntityType.AddProperty(
                "EreignisEreignisID",
                typeof(Guid),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("EreignisEreignisID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<EreignisEreignisID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // As with AbrechnungID, None stops SQL Server from generating this column's value.
            ereignisEreignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The first of four nullable decimal sums. Null in the property maps to NULL in the
            // column, separate from a stored 0.
            var summeFK = runtimeEntityType.AddProperty(
                "SummeFK",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeFK", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeFK>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // decimal(18,2) fixes precision 18 and scale 2: up to 16 digits before the point and 2
            // after, for example 1234567890123456.78. Values with more fractional digits do not
            // keep them in the column.
            summeFK.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            // None on every non-key column keeps the provider from applying any generation
            // strategy to it.
            summeFK.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same nullable decimal(18,2) mapping as SummeFK.
            var summeGesamt = runtimeEntityType.AddProperty(
                "SummeGesamt",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeGesamt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeGesamt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Same column type as the other sums, so values from all four can be compared and
            // added at the same scale.
            summeGesamt.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeGesamt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same nullable decimal(18,2) mapping, with a different backing field and column.
            var summeMAE = runtimeEntityType.AddProperty(
                "SummeMAE",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeMAE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeMAE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Scale 2 again. A sum such as 0.125 cannot keep its third decimal digit in this
            // column.
            summeMAE.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeMAE.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The last of the four decimal sums, mapped the same way.
            var summeMKP = runtimeEntityType.AddProperty(
                "SummeMKP",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeMKP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeMKP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            summeMKP.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeMKP.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable whole-number sum. With no ColumnType annotation, the provider's default
            // int mapping applies.
            var summeTNT = runtimeEntityType.AddProperty(
                "SummeTNT",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeTNT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeTNT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            summeTNT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable double with no ColumnType annotation, so SQL Server's default float
            // mapping for double applies and fractional values keep binary floating-point
            // precision.
            var summeTnStunden = runtimeEntityType.AddProperty(
                "SummeTnStunden",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("SummeTnStunden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<SummeTnStunden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            summeTnStunden.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column primary key on the identity ID. It is the only key, which matches
            // keyCount 1.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on the foreign-key column. It serves the lookups that
            // load an Abrechnung's Ereignisse collection and the cascade deletes from that side.
            // Being non-unique, many rows may share one AbrechnungID.
            var index = runtimeEntityType.AddIndex(
                new[] { abrechnungID });

            // The matching index for the second foreign key. Neither index is unique, so the same
            // AbrechnungID and EreignisEreignisID pair may appear in more than one row.
            var index0 = runtimeEntityType.AddIndex(
                new[] { ereignisEreignisID });

            // The returned instance is the declaringEntityType later passed to the foreign-key
            // methods and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// principalEntityType must be the AghAbrechnungen runtime type, because its Ereignisse
        /// navigation is looked up by reflection on that CLR class.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty("AbrechnungID") only succeeds after Create has run. FindKey looks up
            // the principal's key over ID, which the principal's own Create must already have
            // added. Cascade means deleting an AghAbrechnungen row also deletes its rows here.
            // Required means AbrechnungID cannot point at nothing.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbrechnungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation on this dependent type. Setting Abrechnung lets EF fill
            // AbrechnungID from the principal's key when saving.
            var abrechnung = declaringEntityType.AddNavigation("Abrechnung",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("Abrechnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<Abrechnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection navigation on the principal, typed as List. EF adds and removes items
            // in this list as it tracks dependents, so Abrechnung and Ereignisse stay in step.
            var ereignisse = principalEntityType.AddNavigation("Ereignisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungen).GetProperty("Ereignisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungen).GetField("<Ereignisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The foreign key is returned for the caller; the navigations are reachable through it
            // and the two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but principalEntityType must be the Ereignisse
        /// runtime type, whose key is on EreignisID rather than ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent Guid column is matched to the principal's EreignisID key, so the key
            // types must agree. Cascade means deleting an Ereignisse row removes every row here
            // that points at it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EreignisEreignisID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("EreignisID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation back to the Ereignisse entity. It is the second of the two
            // navigations counted in Create.
            var ereignis = declaringEntityType.AddNavigation("Ereignis",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Ereignisse),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetProperty("Ereignis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse).GetField("<Ereignis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Ereignisse. It is added to the principal type and so is
            // not counted in this type's navigationCount.
            var aghAbrechnungenEreignisse = principalEntityType.AddNavigation("AghAbrechnungenEreignisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AghAbrechnungenEreignisse>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ereignisse).GetProperty("AghAbrechnungenEreignisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ereignisse).GetField("<AghAbrechnungenEreignisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Call after Create. Nothing else in this class sets table, schema or view, so the type
        /// has no relational mapping until this runs.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function, SQL query, view name and view schema mean the type maps only to the
            // table below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All SQL for this entity is schema-qualified with EMAW, not the connection's default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity name; renaming either does not change the other.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AghAbrechnungenEreignisse");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false makes SQL Server inserts and updates for this table read back values such as
            // the generated ID without an OUTPUT clause. SQL Server rejects a plain OUTPUT clause
            // on a table with enabled triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
