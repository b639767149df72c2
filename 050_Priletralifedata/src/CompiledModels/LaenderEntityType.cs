/*
 * Describes to Entity Framework Core, ready-built, how the Laender class maps to a SQL Server
 * table, so the model does not have to be worked out from the class at startup. Create registers
 * the entity type on a RuntimeModel with eleven scalar properties and a single-column primary key
 * on ID, and returns it. CreateAnnotations takes that returned entity type and adds the
 * table-level settings, so it can only run after Create. Every property is bound by its name as a
 * string to a public property and its backing field, so renaming or retyping a member of Laender
 * must be matched here.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this as Entity Framework internal API, which can change between releases
    /// of that library without notice.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class LaenderEntityType
    {
        /// <summary>
        /// Builds the Laender entity type and its key on the given model. baseEntityType is null
        /// unless the caller passes one. The counts given to AddEntityType tell it what to expect:
        /// this method adds the eleven properties and the one key itself. The properties are added
        /// in this order and each variable is kept so the key can refer to ID at the end.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Laender",
                typeof(global::Priletra.life.data.EntityClasses.Laender),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 4,
                keyCount: 1);

            // ID is the integer identity. With PreferField, EF reads and writes the backing field
            // directly, so any logic in the property setter is bypassed when rows are loaded.
            // ValueGenerated.OnAdd together with sentinel 0 means an ID still at 0 counts as not
            // set and the database supplies it. A new Laender with ID 0 gets its value from the
            // identity column, while a non-zero ID is sent as an explicit value.
            // AfterSaveBehavior.Throw makes EF throw if ID is changed on an entity that has
            // already been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes the SQL Server provider treat ID as an IDENTITY column rather
            // than using a sequence or hi-lo.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Adjektiv is an optional text column of at most 100 characters. ValueGenerated.Never
            // means EF always sends whatever value the entity holds, null included.
            var adjektiv = runtimeEntityType.AddProperty(
                "Adjektiv",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Adjektiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Adjektiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Strategy None on this and each following non-key column keeps SQL Server from
            // treating it as an identity or sequence column.
            adjektiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Code2 and Code3 are both optional and capped at 3 characters. EF uses the cap for
            // the column size and parameter size, so a longer value is rejected or cut by the
            // database, not by this model.
            var code2 = runtimeEntityType.AddProperty(
                "Code2",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Code2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Code2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 3,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            code2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var code3 = runtimeEntityType.AddProperty(
                "Code3",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Code3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Code3>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 3,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            code3.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // HatBundesland is a non-nullable bool. Its sentinel false is the value EF considers
            // unset, which matters only if a database default is configured.
            var hatBundesland = runtimeEntityType.AddProperty(
                "HatBundesland",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("HatBundesland", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<HatBundesland>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            hatBundesland.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // InGeCode is a nullable int, so a missing code is stored as NULL rather than 0.
            var inGeCode = runtimeEntityType.AddProperty(
                "InGeCode",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("InGeCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<InGeCode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            inGeCode.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kurzname gives no nullable argument, so unlike the other strings it is required.
            // Saving a Laender whose Kurzname is null fails at the database because the column
            // does not accept NULL. The cap is 100 characters.
            var kurzname = runtimeEntityType.AddProperty(
                "Kurzname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Kurzname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Kurzname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 100,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            kurzname.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is optional and has the largest cap, 255 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NameBundesland and the two nationality columns that follow are all optional and
            // capped at 50 characters.
            var nameBundesland = runtimeEntityType.AddProperty(
                "NameBundesland",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("NameBundesland", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<NameBundesland>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            nameBundesland.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property name contains a non-ASCII letter, so the string here must match the
            // member in Laender exactly for the GetProperty and GetField lookups to find it.
            var staatsangehörigkeitM = runtimeEntityType.AddProperty(
                "StaatsangehörigkeitM",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("StaatsangehörigkeitM", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<StaatsangehörigkeitM>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            staatsangehörigkeitM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var staatsangehörigkeitW = runtimeEntityType.AddProperty(
                "StaatsangehörigkeitW",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("StaatsangehörigkeitW", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<StaatsangehörigkeitW>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            staatsangehörigkeitW.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds only ID, so ID alone identifies a Laender row and is what change
            // tracking uses to match instances.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking the key as primary makes ID the key that relationships and lookups by key
            // use.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type is what CreateAnnotations expects as its argument.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational and SQL Server settings for the Laender entity as annotations on the
        /// entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery, ViewName and ViewSchema mean queries go to the table,
            // not to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName this maps the entity to the Common.Laender table rather than
            // the default schema. Changing either string changes the SQL EF emits for every query
            // and save.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Laender");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the output clause turned off, the SQL Server provider reads generated values
            // such as ID back without a plain OUTPUT clause on its INSERT and UPDATE statements. A
            // plain OUTPUT clause fails on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
