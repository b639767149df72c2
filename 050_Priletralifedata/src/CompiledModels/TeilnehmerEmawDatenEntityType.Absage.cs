/*
 * Builds part of the EF Core runtime model for TeilnehmerEmawDaten: its required many-to-one link
 * to Verfahrenszweige, its table mapping, and two complex properties of type Ereignis.
 * CreateForeignKey2 adds the foreign key first and then attaches a navigation to each end of it,
 * so both entity types must already hold the properties it looks up. CreateAnnotations maps the
 * entity to table TeilnehmerEmawDaten in schema EMAW. Both complex-property builders give their
 * Ereignis type the same schema and table, so the three columns of each are stored in the entity's
 * own row. The two builders differ only in the member name and the column prefix.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        /// <summary>
        /// Links each TeilnehmerEmawDaten row through VerfahrenszweigNummer to the Verfahrenszweige
        /// key on Nummer, and returns that foreign key. FindProperty and FindKey return null when a
        /// name is absent, so both entity types must have these properties and the Nummer key added
        /// before this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With unique false, many dependents can share one principal. With required true,
            // VerfahrenszweigNummer must point to an existing Verfahrenszweig, and Cascade means
            // deleting that Verfahrenszweig also deletes its TeilnehmerEmawDaten rows. With
            // requiredDependent false, a Verfahrenszweig may have none.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VerfahrenszweigNummer") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Nummer") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);
            // Adds the reference navigation on the dependent side. PreferField makes EF read and
            // write the auto-property backing field directly, so the property setter is bypassed
            // when entities are materialized. Because eagerLoaded is false, the navigation stays
            // null until Include or lazy loading fills it.
            var teilnehmerEmawDaten =
                declaringEntityType.AddNavigation("Verfahrenszweig",
                runtimeForeignKey,
                onDependent: true,
                typeof(Verfahrenszweige),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("Verfahrenszweig", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<Verfahrenszweig>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Adds the collection navigation on the principal side over the same foreign key. EF
            // fills the List<TeilnehmerEmawDaten> through its backing field when related rows are
            // loaded.
            var verfahrenszweige =
                principalEntityType.AddNavigation("TeilnehmerEmawDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<TeilnehmerEmawDaten>),
                propertyInfo: typeof(Verfahrenszweige).GetProperty("TeilnehmerEmawDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Verfahrenszweige).GetField("<TeilnehmerEmawDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table EMAW.TeilnehmerEmawDaten. The null function, SQL query and
        /// view annotations mean it maps to none of those.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider writes INSERT and UPDATE statements without an
            // OUTPUT clause whenever it needs values back from the database.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the AbsageAA complex property. Create must be given the TeilnehmerEmawDaten
        /// entity type, because it reflects on that class for the property and its backing field.
        /// </summary>
        public static class AbsageAAComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // With nullable false, the AbsageAA object itself must be present when saving,
                // while its own Datum and ID may be null. propertyCount 3 must match the three
                // AddProperty calls below. Snapshot tracking detects changes by comparing current
                // values with stored original values.
                var complexProperty = declaringType.AddComplexProperty(
                    "AbsageAA",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AbsageAA#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("AbsageAA", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<AbsageAA>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    nullable: false,
                    collection: false,
                    propertyCount: 3);
                var ereignis = complexProperty.ComplexType;
                var datum = ereignis.AddProperty(
                    "Datum",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Column names join the member name and the Ereignis field, so AbsageAA.Datum
                // becomes column AbsageAADatum. This keeps the two Ereignis instances from
                // colliding in the shared row.
                datum.AddAnnotation("Relational:ColumnName", "AbsageAADatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Erledigt is a non-nullable bool, so its column always holds a value. The
                // sentinel false is the value EF treats as not set, and with strategy None below
                // nothing is generated for it.
                var erledigt = ereignis.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "AbsageAAErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ID is given no backing field, so despite PreferField, EF reads and writes it
                // through the ID property accessors.
                var id = ereignis.AddProperty(
                    "ID",
                    typeof(Nullable<Guid>),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                id.AddAnnotation("Relational:ColumnName", "AbsageAAID");
                id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Repeats the entity's schema and table on the complex type, which places its
                // three columns in EMAW.TeilnehmerEmawDaten and not in a table of their own.
                ereignis.AddAnnotation("Relational:FunctionName", null);
                ereignis.AddAnnotation("Relational:Schema", "EMAW");
                ereignis.AddAnnotation("Relational:SqlQuery", null);
                ereignis.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                ereignis.AddAnnotation("Relational:ViewName", null);
                ereignis.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }

        /// <summary>
        /// Has the same shape as AbsageAAComplexProperty but for the AbsageTräger member; only the
        /// member name and the column prefix differ.
        /// </summary>
        public static class AbsageTrägerComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The type name AbsageTräger#Ereignis keeps this Ereignis complex type distinct
                // from the one under AbsageAA, although both use the same CLR class.
                var complexProperty = declaringType.AddComplexProperty(
                    "AbsageTräger",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AbsageTräger#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("AbsageTräger", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<AbsageTräger>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    nullable: false,
                    collection: false,
                    propertyCount: 3);
                var ereignis = complexProperty.ComplexType;
                var datum = ereignis.AddProperty(
                    "Datum",
                    typeof(Nullable<DateTime>),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // AbsageTräger.Datum maps to column AbsageTrägerDatum. Any change to a prefix here
                // must match the database column, or reads and writes fail against the real table.
                datum.AddAnnotation("Relational:ColumnName", "AbsageTrägerDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var erledigt = ereignis.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "AbsageTrägerErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // As with AbsageAA, ID has no field here and goes through the property accessors.
                var id = ereignis.AddProperty(
                    "ID",
                    typeof(Nullable<Guid>),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                id.AddAnnotation("Relational:ColumnName", "AbsageTrägerID");
                id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // These are the same table and schema annotations as on the entity, so
                // AbsageTrägerDatum, AbsageTrägerErledigt and AbsageTrägerID live in the
                // TeilnehmerEmawDaten row.
                ereignis.AddAnnotation("Relational:FunctionName", null);
                ereignis.AddAnnotation("Relational:Schema", "EMAW");
                ereignis.AddAnnotation("Relational:SqlQuery", null);
                ereignis.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                ereignis.AddAnnotation("Relational:ViewName", null);
                ereignis.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }
    }
}
