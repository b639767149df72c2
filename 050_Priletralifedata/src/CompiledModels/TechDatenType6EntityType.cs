/*
 * Builds the runtime metadata that Entity Framework Core uses for the owned TechDatenType, whose
 * data sits in extra columns of the SchuldatenBase table rather than in a table of its own. Create
 * registers the type with its thirteen properties and its key, and CreateForeignKey1 ties that key
 * to the owner's ID and adds the TechDaten navigation on SchuldatenBase. CreateAnnotations then
 * maps the type to the table and schema. CreateForeignKey1 looks up SchuldatenBaseID by name, so
 * Create must already have run on the same entity type when it is called.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core infrastructure, so it is meant to be called by the
    /// model set-up code rather than by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class TechDatenType6EntityType
    {
        /// <summary>
        /// Adds the owned type to the model and returns it, along with one property per column and
        /// a primary key. The properties are added but the foreign key is not, so the entity type
        /// stays incomplete until CreateForeignKey1 is called on it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name is a path of the form Owner.Navigation#Type, and sharedClrType is true, so
            // several entity types may share the TechDatenType CLR class and are told apart by
            // this name. The counts size the metadata up front: thirteen AddProperty calls, one
            // key and one foreign key follow.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchuldatenBase.TechDaten#TechDatenType",
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                baseEntityType,
                sharedClrType: true,
                indexerPropertyInfo: null,
                propertyCount: 13,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                keyCount: 1);

            // SchuldatenBaseID has no propertyInfo or fieldInfo, so it is a shadow property held
            // only by the change tracker. With sentinel 0, a value of 0 counts as unset, and the
            // Throw save behaviour makes any change to the value after saving fail.
            var sCHULDATENBASEID = runtimeEntityType.AddProperty(
                "SchuldatenBaseID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // No identity or sequence is used for the key; its value comes through the ownership
            // foreign key from the owner's ID.
            sCHULDATENBASEID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each mapped property gets both the public property and its underscore backing field.
            // DeclaredOnly restricts the lookup to members declared on TechDatenType itself, and
            // sentinel false means false is the unset value for this non-nullable bool.
            var archiviert = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);

            // Each column is renamed with a TechDaten prefix, so Archiviert is stored as
            // TechDatenArchiviert and stays distinct from other columns in the shared
            // SchuldatenBase table.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The date is a nullable DateTime, so the column accepts NULL. No sentinel is given
            // here, because null already marks an unset value.
            var archiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 4 limits the user string to four characters, so a value such as "ABCDE"
            // does not fit the column.
            var archiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);

            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ErstelltDatum is a non-nullable DateTime, and its sentinel is DateTime's default
            // value, 0001-01-01 with unspecified kind. An instance that never had this value set
            // therefore looks unset to EF.
            var erstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other user strings, this one has no nullable argument, so the column is
            // required and still limited to four characters.
            var erstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 4);

            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);

            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Geloescht follows the same pattern as Archiviert: a required bool with false as the
            // unset value, followed by a nullable date and a four-character user.
            var geloescht = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);

            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);

            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // V5DbName is the only string given a longer limit, 50 characters, and it stays
            // nullable.
            var v5DbName = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);

            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // V5ID is a nullable int, so a missing value is stored as NULL rather than as 0.
            var v5ID = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key reuses the shadow SchuldatenBaseID, which is also the foreign key
            // column, giving a one-to-one mapping with the owner's row.
            var key = runtimeEntityType.AddKey(
                new[] { sCHULDATENBASEID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the owned type to its owner and returns the new foreign key. Both FindProperty
        /// calls use the null-forgiving operator, so the principal must already have a key on its
        /// ID property and the dependent must already have SchuldatenBaseID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique with required and requiredDependent makes the link strictly one-to-one: every
            // owner has exactly one TechDaten and every TechDaten has exactly one owner. ownership
            // marks TechDatenType as owned, and Cascade removes the owned data whenever its owner
            // is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SchuldatenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation is declared on the principal (onDependent false), so only
            // SchuldatenBase can reach TechDaten. eagerLoaded true makes every query for the owner
            // load these columns along with it. The field passed is the backing field of the
            // TechDaten auto-property.
            var tech = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(SchuldatenBase).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SchuldatenBase).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping on the entity type; the values are only stored here, so the
        /// caller has to apply them in the right order.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery and ViewName are null, which leaves the plain table as the
            // only relational source for this type.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The owned type names the same table as its owner, so its columns are read and
            // written as part of each SchuldatenBase row in schema ZALLELIO.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchuldatenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
