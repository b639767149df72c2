/*
 * Builds the Entity Framework Core runtime metadata for the SchedulerResources entity, so the
 * model can be used without being rebuilt from conventions at startup. Create registers seven
 * scalar properties, calls TechDatenComplexProperty.Create to attach the TechDaten complex
 * property with its twelve columns, and then sets UniqueID as the primary key. CreateAnnotations
 * maps the entity to the SchedulerResources table in the QBASE schema, and the complex type
 * carries matching table and schema annotations. Create must run before CreateAnnotations, because
 * the annotations are set on the RuntimeEntityType that Create returns.
 */
using System;
using System.Data.Common;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Query;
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
    /// SchedulerResourcesEntity
    /// </summary>
    [EntityFrameworkInternal]
    public class SchedulerResourcesEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it. The property objects are kept in
        /// locals so the key can be built from uniqueID at the end. The complex property is
        /// attached after the scalar properties and before the key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts passed here match the calls below: seven AddProperty calls, one complex
            // property and one AddKey. Keep them in step when a property or key is added or
            // removed. A null baseEntityType registers SchedulerResources with no base entity
            // type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchedulerResources",
                typeof(SchedulerResources),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                keyCount: 1);

            // Each property is bound to both its public property and the backing field of the
            // auto-property, which the compiler names <Name>k__BackingField, so EF can read and
            // write values without going through the setter. DeclaredOnly means both must be
            // declared on SchedulerResources itself, not inherited. ValueGenerated.OnAdd with
            // sentinel 0 makes a new entity whose UniqueID is still 0 count as having no key yet,
            // so the value comes from the database on insert. PropertySaveBehavior.Throw makes
            // SaveChanges throw if the key is changed on an entity that is already saved.
            var uniqueID = runtimeEntityType.AddProperty(
                "UniqueID",
                typeof(int),
                propertyInfo: typeof(SchedulerResources).GetProperty("UniqueID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<UniqueID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks UniqueID as a SQL Server identity column. This is how the OnAdd value
            // generation above is carried out in the database.
            uniqueID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Color is a nullable int. The strategy None means SQL Server generates no value for
            // it, so whatever the entity holds is written as is.
            var color = runtimeEntityType.AddProperty(
                "Color",
                typeof(int?),
                propertyInfo: typeof(SchedulerResources).GetProperty("Color", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<Color>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            color.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(SchedulerResources).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Image is a nullable byte array limited to 20 bytes by maxLength. That limit is part
            // of the metadata EF uses for the column and parameter size.
            var image = runtimeEntityType.AddProperty(
                "Image",
                typeof(byte[]),
                propertyInfo: typeof(SchedulerResources).GetProperty("Image", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<Image>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            image.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var longName = runtimeEntityType.AddProperty(
                "LongName",
                typeof(string),
                propertyInfo: typeof(SchedulerResources).GetProperty("LongName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<LongName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            longName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceID has no nullable: true, so it is registered as a required column. It is
            // limited to 50 characters, unlike Description, LongName and ResourceName, which are
            // nullable and carry no length limit here.
            var resourceID = runtimeEntityType.AddProperty(
                "ResourceID",
                typeof(string),
                propertyInfo: typeof(SchedulerResources).GetProperty("ResourceID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<ResourceID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            resourceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var resourceName = runtimeEntityType.AddProperty(
                "ResourceName",
                typeof(string),
                propertyInfo: typeof(SchedulerResources).GetProperty("ResourceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchedulerResources).GetField("<ResourceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            resourceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TechDaten is stored as a complex property, not as a separate entity. Its properties
            // become columns of the same SchedulerResources row and have no key of their own. The
            // returned RuntimeComplexProperty is not needed here, since it is already attached to
            // runtimeEntityType.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of UniqueID alone. Identity resolution and change tracking
            // for SchedulerResources rely on this single int value.
            var key = runtimeEntityType.AddKey(
                new[] { uniqueID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational mapping after Create has built the type. The null function, SQL
        /// query and view annotations leave the entity mapped only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchedulerResources");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves for this table do not use an OUTPUT clause to read back
            // store-generated values such as the identity UniqueID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property of SchedulerResources and its complex type. It is
        /// called only from SchedulerResourcesEntityType.Create in this document.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // nullable: false means every SchedulerResources instance must carry a TechDaten
                // value. propertyCount 12 matches the twelve AddProperty calls on the complex type
                // below. The third argument is the name of the complex type, built from the entity
                // name, the property name and TechDatenType.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.SchedulerResources.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(SchedulerResources).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SchedulerResources).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);
                // The scalar properties of TechDaten are registered on this complex type, not on
                // the entity type itself.
                var techDatenType = techDaten.ComplexType;

                // Unlike the entity's auto-properties, the TechDatenType properties are bound to
                // explicitly named private fields such as _archiviert. Renaming one of those
                // fields breaks this lookup. Each column name is the prefix TechDaten plus the
                // property name, for example Archiviert → TechDatenArchiviert, so the columns do
                // not clash with the entity's own columns in the shared table. A bool with
                // sentinel false treats false as the unset value.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The nullable date properties use sentinel null, so only a missing value counts
                // as unset. Any actual date, including DateTime.MinValue, counts as set.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns, such as ArchiviertUser, are capped at four characters by
                // maxLength: 4, so longer values exceed the column size.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is new DateTime(1, 1,
                // 1), which equals default(DateTime). An instance that never had the date assigned
                // therefore still holds the sentinel.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable: true, which makes it the only required string in
                // TechDaten. Together with ErstelltDatum it forms the non-optional part of the
                // complex type.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    sentinel: null);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht follows the same pattern as Archiviert: a required bool with sentinel
                // false, and its Datum and User companions below are nullable.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, longer than the four-character user
                // columns, and it may be null.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int mapped to TechDatenV5ID. Its sentinel null means a stored
                // 0 still counts as a set value.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's mapping to SchedulerResources in QBASE, so
                // the complex type's columns resolve to the same table. If CreateAnnotations
                // changes the table or schema, these values must change with it.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "SchedulerResources");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property so callers can reach it. Create in this document
                // discards it.
                return techDaten;
            }
        }
    }
}
