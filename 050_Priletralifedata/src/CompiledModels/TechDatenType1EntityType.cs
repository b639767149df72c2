/*
 * Builds the Entity Framework Core runtime metadata for TechDatenType, a value type that EntryBase
 * owns through its TechDaten property and that is stored in columns of the EntryBase row. Create
 * registers the type under a shared-type name and adds its properties, each with a
 * TechDaten-prefixed column name. It also sets the key on EntryBaseID. CreateForeignKey1 must run
 * after Create, because it looks up EntryBaseID on the owned type and ID on EntryBase to build the
 * ownership link and the TechDaten navigation. CreateAnnotations then points the owned type at the
 * ZALLELIO.EntryBase table.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods that fill a RuntimeModel passed in by the caller. The
    /// attribute marks the class as Entity Framework internal API, so its shape follows the EF Core
    /// version in use rather than application rules.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class TechDatenType1EntityType
    {
        /// <summary>
        /// Adds the owned entity type to model and returns it with all properties and the primary
        /// key set, but with no foreign key yet. CreateForeignKey1 attaches it to EntryBase, and
        /// CreateAnnotations maps it to a table. baseEntityType stays null for this type because it
        /// has no base entity.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The name joins the owner type, the navigation and the CLR type, as in
            // "EntryBase.TechDaten#TechDatenType". With sharedClrType true, TechDatenType could be
            // owned elsewhere under another name without clashing. The counts presize the metadata
            // and must match the AddProperty, AddForeignKey and AddKey calls that follow. There
            // are 13 properties, from EntryBaseID to V5ID.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EntryBase.TechDaten#TechDatenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 13,
                foreignKeyCount: 1,
                keyCount: 1);

            // EntryBaseID has no propertyInfo or fieldInfo, so it is a shadow property that exists
            // only in the change tracker. Its value is taken from the owning EntryBase through the
            // foreign key. With afterSaveBehavior Throw, changing it after the row is saved raises
            // an exception. The sentinel 0L is the value EF treats as not yet set.
            var eNTRYBASEID = runtimeEntityType.AddProperty(
                "EntryBaseID",
                typeof(long),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Strategy None keeps SQL Server from treating this long key as an identity column.
            // The value must come from the owner's ID, not from the database.
            eNTRYBASEID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Each mapped property names both the public property and its private backing field,
            // for example Archiviert and _archiviert. EF can then read and write the field
            // directly and skip any setter logic. The sentinel false is the CLR default for bool.
            var aRCHIVIERT = runtimeEntityType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            // The prefix keeps owned columns from colliding with EntryBase's own columns in the
            // shared table. For example, Archiviert becomes TechDatenArchiviert.
            aRCHIVIERT.AddAnnotation("Relational:ColumnName", @"TechDatenArchiviert");
            aRCHIVIERT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a nullable DateTime, so the column allows NULL, and no sentinel is needed
            // because null already means unset.
            var aRCHIVIERTDATUM = runtimeEntityType.AddProperty(
                "ArchiviertDatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            aRCHIVIERTDATUM.AddAnnotation("Relational:ColumnName", @"TechDatenArchiviertDatum");
            aRCHIVIERTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 4 limits the TechDatenArchiviertUser column to four characters. The same
            // limit applies to ErstelltUser, GeaendertUser and GeloeschtUser.
            var aRCHIVIERTUSER = runtimeEntityType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            aRCHIVIERTUSER.AddAnnotation("Relational:ColumnName", @"TechDatenArchiviertUser");
            aRCHIVIERTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ErstelltDatum is the only non-nullable DateTime here, so its column is NOT NULL. The
            // sentinel is default(DateTime) with Unspecified kind, which EF treats as the
            // not-yet-set value.
            var eRSTELLTDATUM = runtimeEntityType.AddProperty(
                "ErstelltDatum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            eRSTELLTDATUM.AddAnnotation("Relational:ColumnName", @"TechDatenErstelltDatum");
            eRSTELLTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other user columns, ErstelltUser is declared non-nullable, so the column
            // must hold a value of at most four characters on every row.
            var eRSTELLTUSER = runtimeEntityType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 4);
            eRSTELLTUSER.AddAnnotation("Relational:ColumnName", @"TechDatenErstelltUser");
            eRSTELLTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This follows the same pattern as ArchiviertDatum: a nullable timestamp with a
            // prefixed column and no value generation.
            var gEAENDERTDATUM = runtimeEntityType.AddProperty(
                "GeaendertDatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            gEAENDERTDATUM.AddAnnotation("Relational:ColumnName", @"TechDatenGeaendertDatum");
            gEAENDERTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a nullable user column, also limited to four characters.
            var gEAENDERTUSER = runtimeEntityType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            gEAENDERTUSER.AddAnnotation("Relational:ColumnName", @"TechDatenGeaendertUser");
            gEAENDERTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Geloescht is a non-nullable bool with sentinel false, so a fresh instance counts as
            // not set until it is flagged true.
            var gELOESCHT = runtimeEntityType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            gELOESCHT.AddAnnotation("Relational:ColumnName", @"TechDatenGeloescht");
            gELOESCHT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This pairs with Geloescht and GeloeschtUser and is nullable, so it stays NULL until
            // a value is assigned.
            var gELOESCHTDATUM = runtimeEntityType.AddProperty(
                "GeloeschtDatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            gELOESCHTDATUM.AddAnnotation("Relational:ColumnName", @"TechDatenGeloeschtDatum");
            gELOESCHTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var gELOESCHTUSER = runtimeEntityType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            gELOESCHTUSER.AddAnnotation("Relational:ColumnName", @"TechDatenGeloeschtUser");
            gELOESCHTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // V5DbName is the only string here with a 50-character limit instead of 4, and it is
            // nullable.
            var v5DBNAME = runtimeEntityType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            v5DBNAME.AddAnnotation("Relational:ColumnName", @"TechDatenV5DbName");
            v5DBNAME.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // V5ID is a nullable int with no sentinel. It maps to TechDatenV5ID and allows NULL.
            var v5ID = runtimeEntityType.AddProperty(
                "V5ID",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            v5ID.AddAnnotation("Relational:ColumnName", @"TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key uses only the shadow EntryBaseID. Each owned instance therefore shares its
            // identity with exactly one EntryBase row.
            var key = runtimeEntityType.AddKey(
                new[] { eNTRYBASEID });
            // Adding the key is not enough on its own. SetPrimaryKey makes it the identity that
            // the change tracker and the ownership foreign key rely on.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the owned type's EntryBaseID to EntryBase's ID key and returns the new foreign
        /// key. declaringEntityType must already have gone through Create, and principalEntityType
        /// must already define ID as a key, because both are looked up by name.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The flags make this a required one-to-one ownership. unique allows one TechDatenType
            // per EntryBase. required makes the key always point to an owner. requiredDependent
            // means every EntryBase must carry a TechDaten instance. Cascade deletes the owned
            // data together with its owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EntryBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation lives on the principal (onDependent false), so EntryBase.TechDaten
            // reaches the owned value. There is no back-reference from TechDatenType. EF binds it
            // to the auto-property's backing field. With eagerLoaded true, TechDaten is loaded
            // with every EntryBase query without an Include.
            var tECHDATEN = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EntryBase).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EntryBase).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // The returned key lets the caller connect further metadata to this ownership link.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the owned type into the owner's table, which is EntryBase in the ZALLELIO schema. Null
        /// function, SQL query and view names mean it is read from the table alone.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", @"ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is the owner's table, so TechDatenType is table-split into EntryBase
            // rows instead of getting its own table. That is why every column carries the
            // TechDaten prefix.
            runtimeEntityType.AddAnnotation("Relational:TableName", @"EntryBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // ZALLELIO is the schema used for the table. The dbo view schema applies only if a
            // ViewName is set, and here ViewName is null.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", @"dbo");
        }
    }
}
