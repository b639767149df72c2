/*
 * Builds Entity Framework Core runtime metadata for the TechDatenType value object, which is
 * stored as an owned part of each FirmenBase entity. Create registers the type, its thirteen
 * properties (twelve backed by fields on TechDatenType plus a FirmenBaseID shadow key) and its
 * primary key. CreateForeignKey1 then ties it to FirmenBase as a required one-to-one owned
 * dependent and adds the TechDaten navigation on the owner. CreateAnnotations maps it onto the
 * FirmenBase table in schema QBASE. Create must run before the other two, because they look up the
 * entity type and the FirmenBaseID property it adds.
 */
namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable CS9113
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    #pragma warning restore CS9113
    public class TechDatenType3EntityType
    {
        #pragma warning disable CA2064
        /// <summary>
        /// Registers the owned type under a shared-type name built from owner, navigation and CLR
        /// type, so TechDatenType is identified by where it is used and not by its CLR type alone.
        /// Snapshot tracking means changes are found by comparing current field values with a copy
        /// taken at load time. The property, key and foreign key counts presize the type and must
        /// match what this method and CreateForeignKey1 actually add: 13 properties, 1 key, 1
        /// foreign key.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        #pragma warning restore CA2064
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FirmenBase.TechDaten#TechDatenType", typeof(Priletra.life.data.ValueTypeClasses.TechDatenType), baseEntityType, true, Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot, propertyCount: 13, keyCount: 1, foreignKeyCount: 1);

            // FirmenBaseID gets no property or field info, so it is a shadow property whose value
            // lives only in the change tracker. Throw as after-save behavior makes any change to
            // it after the row is saved fail, and sentinel 0 means an int of 0 is treated as not
            // yet set.
            var FirmenBaseID = runtimeEntityType.AddProperty(
                "FirmenBaseID", typeof(int), afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, sentinel: 0);
            // No identity or sequence strategy: the value is not generated here but copied from
            // the owner's key through the foreign key built in CreateForeignKey1.
            FirmenBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Both the public property and the private _archiviert field are looked up with
            // DeclaredOnly, so they must be declared on TechDatenType itself; PreferField makes EF
            // read and write the field directly and skip any setter logic. The false sentinel
            // marks false as the unset value.
            var Archiviert = runtimeEntityType.AddProperty(
                "Archiviert", typeof(bool), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, sentinel: false);
            // Every owned column carries the TechDaten prefix, which keeps these columns apart
            // from the owner's own columns in the shared FirmenBase table.
            Archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            Archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Declared nullable, so a NULL column loads as a null DateTime? and not as a default
            // date.
            var ArchiviertDatum = runtimeEntityType.AddProperty(
                "ArchiviertDatum", typeof(System.Nullable<System.DateTime>), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true);
            ArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            ArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ArchiviertUser = runtimeEntityType.AddProperty(
                "ArchiviertUser", typeof(string), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, maxLength: 4);
            ArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            ArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable date whose sentinel is the default DateTime value, so an unset creation
            // date is recognized by comparing with default(DateTime).
            var ErstelltDatum = runtimeEntityType.AddProperty(
                "ErstelltDatum", typeof(System.DateTime), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
            ErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            ErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other user columns this one is not marked nullable, so a creation user is
            // required; it shares the four-character limit.
            var ErstelltUser = runtimeEntityType.AddProperty(
                "ErstelltUser", typeof(string), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, maxLength: 4);
            ErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            ErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Change date and user are nullable, matching a row that has never been edited.
            var GeaendertDatum = runtimeEntityType.AddProperty(
                "GeaendertDatum", typeof(System.Nullable<System.DateTime>), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true);
            GeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            GeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var GeaendertUser = runtimeEntityType.AddProperty(
                "GeaendertUser", typeof(string), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, maxLength: 4);
            GeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            GeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same field-backed bool pattern as Archiviert, with false as sentinel.
            var Geloescht = runtimeEntityType.AddProperty(
                "Geloescht", typeof(bool), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, sentinel: false);
            Geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            Geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Deletion date and user are nullable like their archive counterparts, so a row that
            // is not deleted can leave them empty.
            var GeloeschtDatum = runtimeEntityType.AddProperty(
                "GeloeschtDatum", typeof(System.Nullable<System.DateTime>), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true);
            GeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            GeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var GeloeschtUser = runtimeEntityType.AddProperty(
                "GeloeschtUser", typeof(string), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, maxLength: 4);
            GeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            GeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Allows up to 50 characters, more than the four used by the user columns.
            var V5DbName = runtimeEntityType.AddProperty(
                "V5DbName", typeof(string), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, maxLength: 50);
            V5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            V5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so rows without a value store NULL rather than 0.
            var V5ID = runtimeEntityType.AddProperty(
                "V5ID", typeof(System.Nullable<int>), propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance), propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true);
            V5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            V5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is the shadow FirmenBaseID alone, so each owner has at most one TechDaten
            // entry and the key value equals the owner's ID.
            var key = runtimeEntityType.AddKey(
                new[] { FirmenBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Joins the dependent's FirmenBaseID to the principal's key on ID. Unique plus required
        /// plus requiredDependent make the relation exactly one to one in both directions,
        /// ownership marks TechDatenType as owned by FirmenBase, and cascade deletes the owned data
        /// together with its owner.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmenBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation is added to the principal (onDependent false), giving
            // FirmenBase.TechDaten; its field is the compiler-made backing field of an
            // auto-property. Eager loading means the owned data comes with every FirmenBase query
            // without an explicit Include.
            var TechDaten = principalEntityType.AddNavigation("TechDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                 eagerLoaded: true);

            // Returned so the model builder can keep a handle on the relation it created.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to table FirmenBase in schema QBASE, the same row that holds the owner, so
        /// each TechDaten value is read and written as columns of its FirmenBase row. The null
        /// function, SQL query and view name entries leave it mapped to the table only.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FirmenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
