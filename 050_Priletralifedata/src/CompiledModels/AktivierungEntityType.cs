/*
 * Builds the Entity Framework Core runtime metadata for the Aktivierung entity. Create adds the
 * entity type with six scalar properties, attaches the TechDaten complex property, makes ID the
 * primary key and indexes each of the three foreign-key columns. CreateForeignKey1,
 * CreateForeignKey2 and CreateForeignKey3 each link one of those columns to the ID key of another
 * entity type and add a navigation on both ends. They work only after Create has run on the
 * declaring type and after the principal types have their ID keys. CreateAnnotations maps the
 * entity to the Aktivierung table in schema QBASE, the same table the TechDaten columns use.
 */
using System.CodeDom.Compiler;
using System.Reflection;

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class AktivierungEntityType
    {
        /// <summary>
        /// Returns the new entity type after adding its properties, complex property, key and
        /// indexes, in that order. The key and indexes use the property objects created here, so
        /// the properties have to come first. baseEntityType defaults to null, which registers
        /// Aktivierung without a base type, and derivedTypesCount 0 records that no type derives
        /// from it.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's storage and match what is added later. That is six
            // properties and one complex property (TechDaten) below, one key and three unnamed
            // indexes. The three foreign keys and three navigations are added by the
            // CreateForeignKey methods, one of each per method.
            var aktivierung = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Aktivierung",
                typeof(global::Priletra.life.data.EntityClasses.Aktivierung),
                baseEntityType,
                derivedTypesCount: 0,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // The database fills ID on insert: ValueGenerated.OnAdd plus the IdentityColumn
            // strategy below make it an identity column. The sentinel 0 tells EF that an ID of 0
            // means no value yet. For example, a new Aktivierung with ID 0 is inserted without an
            // ID and receives the number SQL Server assigns, while an ID of 5 counts as set and is
            // sent as is. afterSaveBehavior Throw makes SaveChanges fail if ID is changed on an
            // entity that has already been saved.
            var id = aktivierung.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn is the only strategy other than None in this entity; every other
            // property and every TechDaten member uses None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Grund is a string without nullable: true and without a maximum length, so it is a
            // required column whose size the model leaves open.
            var grund = aktivierung.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("Grund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<Grund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantID is a required int with sentinel 0. CreateForeignKey1 makes it the required
            // foreign key to the principal's ID, so every Aktivierung references one Mandanten.
            var mandantID = aktivierung.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PersonID is int? and nullable, which lets CreateForeignKey2 make the relationship
            // optional: null means the Aktivierung has no Person.
            var personID = aktivierung.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("PersonID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<PersonID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a required int with sentinel 0. It takes part in no key, index or foreign
            // key here.
            var status = aktivierung.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is the optional foreign key used by CreateForeignKey3; null means
            // there is no linked Teilnahmeverlauf.
            var teilnahmeverlaufID = aktivierung.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TechDaten is added after the six scalar properties. The complex property it returns
            // is not kept, because nothing later in Create refers to it.
            TechDatenComplexProperty.Create(aktivierung);

            // The primary key is built from the id property object created above, so ID has to be
            // added before this call.
            var key = aktivierung.AddKey(
                new[] { id });
            aktivierung.SetPrimaryKey(key);

            // Three non-unique, unnamed indexes, one per foreign-key column, account for
            // unnamedIndexCount 3. They are non-unique because many Aktivierung rows may point at
            // the same Mandanten, person or Teilnahmeverlauf, which the foreign keys with unique:
            // false also allow.
            var index = aktivierung.AddIndex(
                new[] { mandantID },
                name: null,
                unique: false);

            var index0 = aktivierung.AddIndex(
                new[] { personID },
                name: null,
                unique: false);

            var index1 = aktivierung.AddIndex(
                new[] { teilnahmeverlaufID },
                name: null,
                unique: false);

            return aktivierung;
        }

        /// <summary>
        /// Links Aktivierung.MandantID to the ID key of principalEntityType, which the navigation
        /// types show to be Mandanten. The result of FindKey is asserted non-null with !, so the
        /// principal must already have a key on ID. required: true with DeleteBehavior.Cascade
        /// means that deleting a Mandanten makes EF delete its dependent Aktivierung entities too.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var foreignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Mandant is the reference navigation on the dependent side. eagerLoaded false keeps
            // it out of queries unless it is requested, and lazyLoadingEnabled true lets a
            // lazy-loading setup fill it on first access.
            var mandant = declaringEntityType.AddNavigation(
                "Mandant",
                foreignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection is the List<Aktivierung> property named Aktivierung on
            // Mandanten. Neither navigation object is used afterwards; only the foreign key is
            // returned.
            var aktivierung = principalEntityType.AddNavigation(
                "Aktivierung",
                foreignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Aktivierung>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Aktivierung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Aktivierung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return foreignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1 but for PersonID, and optional. With required: false and
        /// ClientSetNull, deleting a tracked PersonenBase makes EF set PersonID to null on its
        /// tracked Aktivierung entities instead of deleting them, and the database is not told to
        /// cascade.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var foreignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // The Person navigation is typed PersonenBase, so principalEntityType is expected to
            // be the entity type whose Aktivierung property is looked up on PersonenBase below.
            var person = declaringEntityType.AddNavigation(
                "Person",
                foreignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("Person", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<Person>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Inverse collection on PersonenBase; each of the three principal types exposes a
            // collection under the same name, Aktivierung.
            var aktivierung = principalEntityType.AddNavigation(
                "Aktivierung",
                foreignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Aktivierung>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Aktivierung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Aktivierung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return foreignKey;
        }

        /// <summary>
        /// Optional link from TeilnahmeverlaufID to the ID of a Teilnahmeverlauf, with the same
        /// ClientSetNull behaviour as the PersonID link. When a tracked Teilnahmeverlauf is
        /// deleted, its tracked Aktivierung entities keep existing with TeilnahmeverlaufID set to
        /// null.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var foreignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            var teilnahmeverlauf = declaringEntityType.AddNavigation(
                "Teilnahmeverlauf",
                foreignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Aktivierung).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var aktivierung = principalEntityType.AddNavigation(
                "Aktivierung",
                foreignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Aktivierung>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Aktivierung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Aktivierung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return foreignKey;
        }

        /// <summary>
        /// Adds the relational mapping of the entity itself: table Aktivierung in schema QBASE. The
        /// null function, SQL query and view entries mean the entity is mapped to none of these.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Aktivierung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider leaves the OUTPUT clause out
            // of its INSERT and UPDATE statements for this table, so values such as the identity
            // ID are read back by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
