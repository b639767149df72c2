/*
 * Builds the read-only EF Core runtime metadata for the Countries entity, so the model is loaded
 * ready-made instead of being built by convention at startup. Create registers the entity type on
 * the given RuntimeModel, adds its eleven scalar properties with their lengths, nullability and
 * column names, sets ID as the primary key, and returns the entity type. CreateAnnotations then
 * takes that returned type and attaches the table mapping, so Create must run first. The only
 * state the two methods share is the model passed in and the entity type it hands back.
 */
namespace Priletra.life.data.CompiledModels {
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CountriesEntityType
    {
        /// <summary>
        /// baseEntityType stays null unless Countries is mapped as a derived entity, and the
        /// returned entity type is the object CreateAnnotations must receive next.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The name string and the CLR type identify the entity. propertyCount matches the
            // eleven AddProperty calls below and keyCount the single key on ID, so adding or
            // removing a property or key here means changing these counts to match.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Countries",
                typeof(global::Priletra.life.data.EntityClasses.Countries),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 1,
                keyCount: 1);

            // Each property is bound both to its public property and to the auto-property's
            // backing field, so EF Core can read and write the value without calling the setter.
            // DeclaredOnly finds only members declared on Countries itself, so a member moved to a
            // base class would no longer be found. For ID, OnAdd with sentinel 0 means an entity
            // whose ID is still 0 gets its key from the database on insert. Throw makes any change
            // to ID after the row is saved an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which is where the OnAdd
            // value comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Code2 and Code3 are nullable strings capped at 3 characters, and that length sets
            // their column size and parameter size on SQL Server.
            var code2 = runtimeEntityType.AddProperty(
                "Code2",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("Code2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<Code2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 3);
            // None on this and every later property means SQL Server generates no value for the
            // column, so what the entity holds is what gets written.
            code2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var code3 = runtimeEntityType.AddProperty(
                "Code3",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("Code3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<Code3>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 3);
            code3.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // For a bool, the sentinel false is also the type's default, so a new entity with
            // HasState unset stores false.
            var hasState = runtimeEntityType.AddProperty(
                "HasState",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("HasState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<HasState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            hasState.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var isRegisterAllowed = runtimeEntityType.AddProperty(
                "IsRegisterAllowed",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("IsRegisterAllowed", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<IsRegisterAllowed>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            isRegisterAllowed.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name allows up to 255 characters and null.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NameState has no maxLength, so its column length is unbounded, unlike the other name
            // columns.
            var nameState = runtimeEntityType.AddProperty(
                "NameState",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("NameState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<NameState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            nameState.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var nameStateen = runtimeEntityType.AddProperty(
                "NameStateen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("NameStateen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<NameStateen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The CLR name and the column name differ here, so NameStateen reads and writes the
            // column NameState_en. Without this annotation the mapping would look for a column
            // named NameStateen.
            nameStateen.AddAnnotation("Relational:ColumnName", "NameState_en");
            nameStateen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var nameen = runtimeEntityType.AddProperty(
                "Nameen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("Nameen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<Nameen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            // The same renaming applies here: Nameen maps to the column Name_en and keeps Name's
            // 255-character limit.
            nameen.AddAnnotation("Relational:ColumnName", "Name_en");
            nameen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ShortName is capped at 100 characters, which is shorter than Name.
            var shortName = runtimeEntityType.AddProperty(
                "ShortName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("ShortName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<ShortName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            shortName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var shortNameen = runtimeEntityType.AddProperty(
                "ShortNameen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetProperty("ShortNameen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Countries).GetField("<ShortNameen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            // ShortNameen maps to the column ShortName_en with the same 100-character cap as
            // ShortName.
            shortNameen.AddAnnotation("Relational:ColumnName", "ShortName_en");
            shortNameen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key has a single column, ID. Registering it is one step and making it primary is
            // a separate one, so SetPrimaryKey needs the object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Once this is the primary key, ID's Throw after-save behaviour becomes the rule that
            // a saved country's identity cannot change.
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Applies the table-level mapping once the entity exists: the Countries table in the
        /// VELNONIX schema. The null function, query and view entries state that the entity maps to
        /// the table and to none of those.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is fixed as VELNONIX, so the tables must exist under that schema; the
            // default schema is not used.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            // A null SqlQuery means the entity is not backed by a raw SQL query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Combined with the schema above, queries and saves target the table
            // VELNONIX.Countries.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Countries");
            // Null view entries leave the entity mapped only to the table and not to any view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, SQL Server saves read back the generated ID by other
            // means than an OUTPUT clause on the INSERT or UPDATE statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
