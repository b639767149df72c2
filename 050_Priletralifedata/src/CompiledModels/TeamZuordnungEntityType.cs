/*
 * Builds Entity Framework Core runtime metadata for the TeamZuordnung entity, which links a person
 * row to a team row and carries an optional Eigenschaften text. Create adds the entity type with
 * its four scalar properties, primary key and two indexes. CreateForeignKey1 and CreateForeignKey2
 * then find properties by name on the entity types passed in, so they only work after Create and
 * the principal types' own Create calls have run. CreateAnnotations maps the type to a SQL Server
 * table. The class holds no state; each method acts only on the model objects it receives.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class TeamZuordnungEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // These counts match what the methods here add to this type: one key, four properties,
            // two unnamed indexes, and, when the foreign-key methods get this type as the
            // declaring type, two foreign keys and the two reference navigations Person and Team.
            // The collection navigations are added to the principal types, not counted here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeamZuordnung",
                typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung),
                baseEntityType,
                keyCount: 1,
                foreignKeyCount: 2,
                propertyCount: 4,
                navigationCount: 2,
                complexPropertyCount: 0,
                unnamedIndexCount: 2,
                namedIndexCount: 0);

            // ID is read and written through the compiler-generated backing field of the
            // auto-property. OnAdd with sentinel 0 means a new entity whose ID is still 0 counts
            // as having no value, so the database supplies it on insert. afterSaveBehavior Throw
            // makes EF Core raise an exception if ID changes on an entity that is already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The database generates ID as a SQL Server IDENTITY column, so an insert does not
            // send a value for it.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Eigenschaften is the only nullable property. It has no sentinel because a null
            // string already means unset, and it is never generated, so EF Core saves whatever the
            // entity holds.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PersonID is required and set by the application. It is the dependent side of
            // CreateForeignKey1, so it must hold the ID of an existing person row.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("PersonID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<PersonID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // The column in the database is MitarbeiterID, so renaming the PersonID property does
            // not rename the column, and raw SQL must use the column name.
            personID.AddAnnotation("Relational:ColumnName", "MitarbeiterID");
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeamID has no column-name annotation, so it maps to a column of the same name. It is
            // the dependent side of CreateForeignKey2.
            var teamID = runtimeEntityType.AddProperty(
                "TeamID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("TeamID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<TeamID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            teamID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone; PersonID and TeamID are not part of any key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Both indexes are non-unique, so one person can have many rows here. Nothing in this
            // metadata stops two rows from holding the same person and team.
            var index = runtimeEntityType.AddIndex(
                new[] { personID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { teamID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links PersonID to the principal's key on its ID property. If the principal has no key on
        /// exactly that property, FindKey returns null. Restrict means deleting a person does not
        /// cascade to these rows. required true means PersonID must match an existing person, and
        /// unique false makes the link one person to many rows.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                unique: false,
                required: true,
                requiredDependent: false);

            // Person is the reference navigation on this side, typed as PersonenBase. With
            // FieldDuringConstruction, EF Core writes the backing field when it materializes an
            // entity and uses the property otherwise. With lazy loading enabled, Person is loaded
            // on first access when the context has lazy-loading proxies turned on.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("Person", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<Person>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Adds the collection side on PersonenBase as a List of these rows. The reflection
            // names are case-sensitive and must match the spelling Teamzuordnung, or GetProperty
            // and GetField return null.
            var teamzuordnung = principalEntityType.AddNavigation("Teamzuordnung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TeamZuordnung>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Teamzuordnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Teamzuordnung>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but it links TeamID to the ID key of the Teams entity
        /// with the same Restrict, required and one-to-many settings.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeamID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                unique: false,
                required: true,
                requiredDependent: false);

            // Team is the reference navigation on this side. Like Person, it is populated through
            // its backing field during materialization and can be lazily loaded.
            var team = declaringEntityType.AddNavigation("Team",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teams),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetProperty("Team", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeamZuordnung).GetField("<Team>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Zuordnungen is the collection of these rows on the Teams class. Its name differs
            // from the Teamzuordnung collection on PersonenBase, so code that walks both sides
            // must use each name.
            var zuordnungen = principalEntityType.AddNavigation("Zuordnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TeamZuordnung>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teams).GetProperty("Zuordnungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teams).GetField("<Zuordnungen>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table TeamZuordnung in schema QBASE. The null function, SQL query
        /// and view annotations mean the entity is read and written only through that table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeamZuordnung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off for this table, EF Core does not use OUTPUT in its INSERT
            // and UPDATE statements. It reads values such as the identity ID back by another
            // statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
