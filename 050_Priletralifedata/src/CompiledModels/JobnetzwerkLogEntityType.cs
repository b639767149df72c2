/*
 * Builds, at runtime, Entity Framework Core's SQL Server mapping for the JobnetzwerkLog entity, in
 * place of building it from the model configuration at startup. Create registers the entity's
 * seven scalar properties, its primary key and one index. CreateForeignKey1 then links
 * JobnetzwerkTeilnehmerID to the principal's ID and adds a navigation on each side.
 * CreateAnnotations sets the table and schema. CreateForeignKey1 looks up properties by name on
 * both entity types, so Create must already have run for this entity and for the principal.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class JobnetzwerkLogEntityType
    {
        /// <summary>
        /// Returns the entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations later. The counts given to AddEntityType must match what is added:
        /// seven properties, one key and one index here, plus the foreign key and navigation added
        /// in CreateForeignKey1.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.JobnetzwerkLog",
                typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 0,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is the key, and the database generates it on insert. The sentinel 0 marks a new
            // entity whose ID is not yet set, so an entity with ID 0 gets a generated value. The
            // Throw save behavior makes changing ID after the row is saved raise an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                nullable: false,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn makes SQL Server assign ID through an identity column, so inserts
            // leave ID out.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Aktion is capped at 20 characters. It does not pass nullable: true, unlike
            // BewerberID and Zusatzinfos, so it is mapped as required.
            var aktion = runtimeEntityType.AddProperty(
                "Aktion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("Aktion", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<Aktion>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                maxLength: 20);
            // A strategy of None on non-key columns stops SQL Server from generating values for
            // them; every non-key property below repeats it.
            aktion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BewerberID is an optional string of at most 32 characters.
            var bewerberID = runtimeEntityType.AddProperty(
                "BewerberID",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("BewerberID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<BewerberID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                nullable: true,
                maxLength: 32);
            bewerberID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Datum is a non-nullable DateTime. Its sentinel is the default DateTime value with
            // unspecified kind, so an unset Datum compares equal to that default.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("Datum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // JobnetzwerkTeilnehmerID is the foreign key column set up in CreateForeignKey1. As an
            // int with sentinel 0, it has no null state, and the relationship is marked required.
            var jobnetzwerkTeilnehmerID = runtimeEntityType.AddProperty(
                "JobnetzwerkTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("JobnetzwerkTeilnehmerID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<JobnetzwerkTeilnehmerID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                sentinel: 0);
            jobnetzwerkTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VermittlerID is a nullable Guid, so a log row may carry no value for it.
            var vermittlerID = runtimeEntityType.AddProperty(
                "VermittlerID",
                typeof(global::System.Nullable<global::System.Guid>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("VermittlerID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<VermittlerID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                nullable: true);
            vermittlerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Zusatzinfos has no maxLength, unlike Aktion and BewerberID, so its length is not
            // limited here.
            var zusatzinfos = runtimeEntityType.AddProperty(
                "Zusatzinfos",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("Zusatzinfos", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<Zusatzinfos>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                nullable: true);
            zusatzinfos.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone. It must be registered before SetPrimaryKey can use it.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on the foreign key column lets many log rows share one
            // JobnetzwerkTeilnehmerID and speeds up finding them. This is the single unnamed index
            // declared in AddEntityType.
            var index = runtimeEntityType.AddIndex(
                new[] { jobnetzwerkTeilnehmerID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already hold their properties and keys. The principal needs an ID
        /// property and a key made of exactly that property, or the lookups find nothing.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade delete removes a principal's log rows when the principal is deleted. unique:
            // false allows many log rows per principal, and required: true matches the
            // non-nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("JobnetzwerkTeilnehmerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The dependent-side navigation lets a JobnetzwerkLog reach its principal through the
            // Jobnetzwerk property, resolved through its auto-property backing field.
            var jobnetzwerk = declaringEntityType.AddNavigation("Jobnetzwerk",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Jobnetzwerk),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetProperty("Jobnetzwerk", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.JobnetzwerkLog).GetField("<Jobnetzwerk>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic));
            // The principal-side collection navigation exposes all of a Jobnetzwerk's log rows as
            // List<JobnetzwerkLog> in its Log property. Both navigations share the same foreign
            // key, so the relationship reads from either end.
            var log = principalEntityType.AddNavigation("Log",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.JobnetzwerkLog>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("Log", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<Log>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies relational mappings after the entity and its relationships exist. The null
        /// function, query and view entries mean the entity maps only to a table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Rows live in table JobnetzwerkLog under schema JNW.
            runtimeEntityType.AddAnnotation("Relational:Schema", "JNW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "JobnetzwerkLog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting UseSqlOutputClause to false makes SQL Server saves for this table skip an
            // OUTPUT clause when reading back values such as the generated ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
