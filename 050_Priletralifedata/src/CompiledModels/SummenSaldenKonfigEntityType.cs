/*
 * Builds the Entity Framework Core runtime metadata for the SummenSaldenKonfig entity on a
 * RuntimeModel. Create registers the entity type with its seven scalar properties, its primary key
 * on ID and a non-unique index on WirtschaftsjahrID, and returns the type. CreateForeignKey1 then
 * links WirtschaftsjahrID to the ID key of the Wirtschaftsjahre entity and adds the navigations on
 * both sides. CreateAnnotations maps the type to the SummenSaldenKonfig table in the QCASH schema.
 * Create must already have run for both entity types before CreateForeignKey1, because it looks up
 * properties and the principal key by name.
 */
namespace Priletra.life.data.CompiledModels
{
    using global::System;
    using global::System.Reflection;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::Microsoft.EntityFrameworkCore;
    using global::Microsoft.EntityFrameworkCore.Metadata;
    using global::Microsoft.EntityFrameworkCore.ChangeTracking;
    using global::Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// Holds only static methods; each one adds to the RuntimeModel or RuntimeEntityType objects
    /// passed in, and the class keeps no state of its own.
    /// </summary>
    [EntityFrameworkInternal]
    public class SummenSaldenKonfigEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the type without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's member storage up front and must match what is added
            // below: seven properties, one key, one unnamed index, one foreign key and one
            // navigation (Wirtschaftsjahr). The SummenSaldenKonfigs collection navigation is added
            // to the principal type and is not counted here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SummenSaldenKonfig",
                typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound to both its public getter and the auto-property backing
            // field, looked up with DeclaredOnly. A member that is renamed, or inherited instead
            // of declared on SummenSaldenKonfig, gives null here. With OnAdd and sentinel 0, an ID
            // of 0 counts as unset, so the value comes from the database on insert. Throw makes
            // SaveChanges fail if ID is changed on an entity that is already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // Marks ID as a SQL Server identity column, which is the source of the value on
            // insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is the only property passed nullable: true, and it has no length limit,
            // unlike Bezeichnung.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);

            // None keeps SQL Server from generating values for this column; the remaining
            // properties carry the same annotation.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is limited to 200 characters and is not nullable, because nullable keeps
            // its default here.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200);

            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EA is a plain int with sentinel 0, so 0 is treated as the unset CLR default.
            var eA = runtimeEntityType.AddProperty(
                "EA",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("EA", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<EA>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);

            eA.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontoBis and KontoVon are independent ints, and nothing in this metadata ties one
            // value to the other.
            var kontoBis = runtimeEntityType.AddProperty(
                "KontoBis",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("KontoBis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<KontoBis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);

            kontoBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kontoVon = runtimeEntityType.AddProperty(
                "KontoVon",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("KontoVon", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<KontoVon>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);

            kontoVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WirtschaftsjahrID becomes the foreign key column in CreateForeignKey1. Because it is
            // a non-nullable int, each row refers to a year.
            var wirtschaftsjahrID = runtimeEntityType.AddProperty(
                "WirtschaftsjahrID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("WirtschaftsjahrID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<WirtschaftsjahrID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);

            wirtschaftsjahrID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key covers ID alone, and it is used as the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });

            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique, so many configurations can share one WirtschaftsjahrID. It
            // also backs lookups through the foreign key. It has no name, which matches
            // unnamedIndexCount: 1.
            var index = runtimeEntityType.AddIndex(
                new[] { wirtschaftsjahrID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the WirtschaftsjahrID property on the declaring type and a key on ID in the
        /// principal type. Both come from the earlier Create calls.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Restrict means a Wirtschaftsjahre row that still has SummenSaldenKonfig rows is not
            // cascade-deleted, and the delete fails. unique: false makes the link one-to-many from
            // year to configurations.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WirtschaftsjahrID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false);

            // onDependent: true puts this reference navigation on SummenSaldenKonfig, so each
            // configuration points to its one Wirtschaftsjahre.
            var wirtschaftsjahr = declaringEntityType.AddNavigation("Wirtschaftsjahr",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetProperty("Wirtschaftsjahr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SummenSaldenKonfig).GetField("<Wirtschaftsjahr>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This is the inverse collection on Wirtschaftsjahre. Its List<SummenSaldenKonfig>
            // type is the type the collection is materialized with.
            var summenSaldenKonfigs = principalEntityType.AddNavigation("SummenSaldenKonfigs",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.SummenSaldenKonfig>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("SummenSaldenKonfigs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<SummenSaldenKonfigs>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The caller receives the key with both navigations already attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs after Create, on the type that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the entity mapped to a table
            // only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SummenSaldenKonfig");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read back the generated
            // ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
