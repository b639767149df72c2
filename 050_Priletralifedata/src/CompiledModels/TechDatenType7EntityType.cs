/*
 * Builds the runtime EF Core metadata for the TechDatenType value, which is owned by
 * ZustaendigkeitenBase and stored in that owner's table instead of its own. Create registers the
 * entity type, its thirteen properties and its primary key. CreateForeignKey1 then links it to the
 * owner through the same key column and adds the owner's TechDaten navigation. CreateAnnotations
 * maps the type to table QBASE.ZustaendigkeitenBase. CreateForeignKey1 looks up properties that
 * Create added, so Create must run on the declaring type first.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class TechDatenType7EntityType
    {
        /// <summary>
        /// Returns the entity type with scalar properties and key filled in but no relationship
        /// yet. The counts passed to AddEntityType let the model size its storage up front, so
        /// adding or removing a property, key or foreign key means changing them to match.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The name has the form owner type, '#', value type. With sharedClrType true,
            // TechDatenType is registered under this owner-specific name, so the same CLR type can
            // be mapped separately for other owners.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZustaendigkeitenBase.TechDaten#TechDatenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 13,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // A shadow property: no propertyInfo or fieldInfo, so the value lives only in EF's
            // change tracker and not on TechDatenType. It is both the primary key and the foreign
            // key to the owner. PropertySaveBehavior.Throw makes EF throw if the value changes
            // after the row is saved, and sentinel 0 is the value EF reads as unset.
            var zustaendigkeitenBaseID = runtimeEntityType.AddProperty(
                "ZustaendigkeitenBaseID",
                typeof(int),
                propertyInfo: null,
                fieldInfo: null,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // None means EF expects no identity or sequence here; the value comes from the owner's
            // ID through the foreign key.
            zustaendigkeitenBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both the public property and the private backing field are given, so EF can read and
            // write the field directly without going through the property's accessors. A sentinel
            // of false means EF treats an unset flag and an explicit false the same way.
            var archiviert = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // Every column gets the TechDaten prefix because all of them share the owner's table;
            // the prefix keeps them apart from the owner's own columns.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with no sentinel: null stands for "not archived yet".
            var archiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 4 limits the column to four characters, and a longer value fails when it
            // is saved. The same limit is set on each of the four user-name strings.
            var archiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other dates this one is a non-nullable DateTime. Its sentinel is
            // DateTime.MinValue (0001-01-01), which EF reads as unset, so a value that was never
            // assigned counts as not set.
            var erstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other user strings, nullable is not passed, so this column is required; a
            // null value fails when it is saved.
            var erstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 4);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as the Archiviert trio: a flag with sentinel false, followed by a
            // nullable date and a nullable user of at most four characters.
            var geloescht = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of at most 50 characters, the only string here whose limit is not 4.
            var v5DbName = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int, so no sentinel is needed; null means no value.
            var v5ID = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only the shadow ZustaendigkeitenBaseID, so each owner row has at most
            // one TechDaten.
            var key = runtimeEntityType.AddKey(
                new[] { zustaendigkeitenBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this after Create has run for both entity types. The null-forgiving lookups assume
        /// the declaring type has ZustaendigkeitenBaseID and the principal has a key on exactly its
        /// ID property. If either is missing, null is passed on to AddForeignKey.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique gives a one-to-one link, required means a TechDaten cannot exist without its
            // owner, and ownership: true makes TechDatenType owned by ZustaendigkeitenBase.
            // Cascade removes the owned data together with the owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZustaendigkeitenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // onDependent false puts the navigation on the principal,
            // ZustaendigkeitenBase.TechDaten. EF writes it through the compiler-generated backing
            // field of that auto-property. eagerLoaded true makes queries for the owner load
            // TechDaten without an explicit Include.
            var tech_daten = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZustaendigkeitenBase).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZustaendigkeitenBase).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Called separately from Create; until it runs, the entity type has no table mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query and view name mean the type is read from and written
            // to a table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the owner's, which is what stores TechDaten as extra columns
            // in each ZustaendigkeitenBase row.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZustaendigkeitenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
