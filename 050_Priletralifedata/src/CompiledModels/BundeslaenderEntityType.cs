/*
 * Describes to Entity Framework Core how the Bundeslaender entity maps to SQL Server, using
 * runtime metadata objects rather than conventions. Create registers the type on a RuntimeModel
 * with its five properties, primary key and LandID index. CreateForeignKey1 then links LandID to
 * the ID key of Laender and adds navigations on both sides. It looks up those properties and keys
 * by name, so both entity types must already exist when it runs. CreateAnnotations maps the type
 * to the Common.Bundeslaender table.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class BundeslaenderEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts declare up front how many members of each kind the type holds. This
            // method adds five properties, one key and one unnamed index, and CreateForeignKey1
            // adds the single foreign key. Adding or removing a member here means changing the
            // matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Bundeslaender",
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender),
                baseEntityType,
                discriminatorProperty: null,
                derivedTypesCount: 0,
                propertyCount: 5,
                navigationCount: 3,
                skipNavigationCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                servicePropertyCount: 0,
                keyCount: 1);

            // Each property names both the public property and its auto-property backing field,
            // and PreferField makes EF read and write the field directly. The lookup strings must
            // match the C# member names exactly, including the umlaut in Schlüssel.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd);
            // Makes ID a SQL Server IDENTITY column, which supplies the OnAdd value set above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // LandID is the foreign key column set in CreateForeignKey1. It is a non-nullable int,
            // so every row must name a Laender row.
            var landID = runtimeEntityType.AddProperty(
                "LandID",
                typeof(int),
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("LandID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<LandID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // Marks LandID, like the remaining columns, as having no value generation, so the
            // application must always supply its value.
            landID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LsbNr is an optional int, so the column allows NULL.
            var lsbNr = runtimeEntityType.AddProperty(
                "LsbNr",
                typeof(int?),
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("LsbNr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<LsbNr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            lsbNr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is optional and limited to 30 characters, which sets the column length and the
            // size of query parameters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 30);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Schlüssel sets no nullable flag, so it stays required, and it is limited to 2
            // characters.
            var schlüssel = runtimeEntityType.AddProperty(
                "Schlüssel",
                typeof(string),
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("Schlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<Schlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 2);
            schlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone. CreateForeignKey1 finds the ID key on Laender in the
            // same way, by its property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on LandID lets many Bundeslaender rows share one Land and speeds
            // up lookups from a Laender to its rows.
            var index = runtimeEntityType.AddIndex(
                new[] { landID },
                unique: false);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Links LandID to the ID key of Laender. required and non-unique make this
            // one-to-many, with one Laender for many Bundeslaender. Cascade means deleting a
            // Laender also deletes its Bundeslaender rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LandID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent side. It is not eager-loaded, so it stays
            // empty unless it is included in a query or loaded lazily.
            var land = declaringEntityType.AddNavigation("Land",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Laender),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("Land", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<Land>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Collection navigation on the principal side, typed as List<Bundeslaender>. Its
            // property and backing-field names contain the umlaut and must match the Laender class
            // exactly.
            var bundesländer = principalEntityType.AddNavigation("Bundesländer",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Bundeslaender>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Bundesländer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Bundesländer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned with both navigations already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs after Create, on the entity type that Create returned, to attach relational mapping
        /// settings.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view settings map the type only to the table below
            // and not to any function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is in the Common schema rather than the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Bundeslaender");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Inserts read the identity value back without a SQL Server OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
