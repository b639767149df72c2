/*
 * Builds the runtime Entity Framework Core metadata for TechDatenType, an owned value type whose
 * columns are stored in the FilterCategoriesBase table under schema FILTER. Create registers the
 * type, its thirteen properties and a key on the shadow column FilterCategoriesBaseID.
 * CreateForeignKey1 then ties that key to the owner's ID and adds the TechDaten navigation on the
 * owner. CreateAnnotations sets the table mapping and runs the Customize hook. The foreign key
 * step looks up properties and keys on both entity types, so Create must already have run for the
 * owner and for this type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class TechDatenType2EntityType
    {
        /// <summary>
        /// Registers the type under a shared-type name built from owner and navigation, so the CLR
        /// class is not the type's identity. The counts passed match what the code adds: thirteen
        /// AddProperty calls here, one key here, and the one foreign key that CreateForeignKey1
        /// adds later.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking finds changes by comparing current values with a copy taken when
            // the entity was loaded, so the class needs no change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterCategoriesBase.TechDaten#TechDatenType",
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                baseEntityType,
                sharedClrType: true,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyCount: 13,
                foreignKeyCount: 1,
                keyCount: 1);

            // Without propertyInfo or fieldInfo this is a shadow property: its value lives only in
            // the change tracker and serves as both key and foreign key. Throw makes SaveChanges
            // fail if the value is changed after it was saved, and a value of 0 counts as not yet
            // set.
            var fK1 = runtimeEntityType.AddProperty(
                "FilterCategoriesBaseID",
                typeof(int),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // None means the database does not generate this value; it comes from the owner's ID
            // through the foreign key.
            fK1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PreferField makes EF read and write the private backing field directly, so property
            // accessor logic is bypassed when rows are materialized. Every mapped member below
            // uses the same mode. The sentinel false is the value EF treats as unset.
            var archiviert = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            // The TechDaten prefix keeps the owned columns distinct from the owner's own columns
            // in the shared table.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime maps to a NULL-able column and needs no sentinel, because null
            // already means no value.
            var archiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 4 becomes the column length, so stored user values hold at most four
            // characters.
            var archiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), 0001-01-01 with kind Unspecified. EF treats that
            // value as unset.
            var erstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other user columns, this one is declared non-nullable, so the column is
            // NOT NULL and a row cannot be saved without it.
            var erstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 4);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like the other nullable date columns, a null here means the event never happened.
            var geaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with false as its sentinel, matching Archiviert.
            var geloescht = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only string property with a length of 50 rather than 4.
            var v5DbName = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int, so the column accepts NULL and no sentinel is needed.
            var v5ID = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key consists of the foreign key alone, so each owner row can hold at most one
            // TechDaten entry.
            var key = runtimeEntityType.AddKey(
                new[] { fK1 });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the owned type to its owner. It can only run after Create has added
        /// FilterCategoriesBaseID and the principal already has a key on its ID property, because
        /// both are looked up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unique, required and requiredDependent together make the relationship exactly
            // one-to-one. Every FilterCategoriesBase has one TechDaten and every TechDaten has one
            // owner. Ownership marks the type as owned, and Cascade removes the owned part
            // whenever the owner is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterCategoriesBaseID")! }, 
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, 
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent false places the navigation on the principal; TechDatenType gets no
            // navigation back to its owner. eagerLoaded makes EF load TechDaten whenever
            // FilterCategoriesBase is queried, without an explicit Include. EF accesses it through
            // the auto-property's backing field.
            var techDaten = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterCategoriesBase).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterCategoriesBase).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the type and its relationship exist, then passes the
        /// type to the Customize hook.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery and ViewName leave the type mapped to a table only, not
            // to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // This is the same table name as the owner, so the owned columns sit in the owner's
            // rows instead of in a separate table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterCategoriesBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");

            // Customize runs last, so any customization sees, and can change, all mapping set
            // above.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// A partial method without a body. If no other partial part implements it, the call to it
        /// in CreateAnnotations is dropped and has no effect.
        /// </summary>
        static partial void Customize(RuntimeEntityType runtimeEntityType);
    }
}
