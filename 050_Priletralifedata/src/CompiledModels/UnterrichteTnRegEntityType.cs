/*
 * Describes to Entity Framework Core at run time how UnterrichteTnReg objects map onto table
 * ZALLELIO.UnterrichteTnReg on SQL Server. Create registers six scalar properties, the two complex
 * values AbweichenderZeitraum and TechDaten, the ID primary key and two non-unique indexes; the
 * members of both complex values become prefixed columns of the same table. CreateForeignKey1 and
 * CreateForeignKey2 then link TeilnahmeverlaufID and UnterrichtID to the ID keys of
 * Teilnahmeverlauf and Unterrichte and add navigations on both ends, and CreateAnnotations adds
 * the table mapping. The foreign-key methods find properties by name, so Create must already have
 * run for this type and each principal type must already have its ID key.
 */
namespace Priletra.life.data.CompiledModels;

[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
public class UnterrichteTnRegEntityType
{
    /// <summary>
    /// Builds the runtime entity type and returns it without relationships or table annotations,
    /// which CreateForeignKey1, CreateForeignKey2 and CreateAnnotations add later. The order inside
    /// matters: the properties are added first, because AddKey and AddIndex take the property
    /// objects returned here. baseEntityType defaults to null, which registers the type with no
    /// base type.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
    {
        // The property, complex property, foreign key, unnamed index and key counts match what
        // this file adds: six AddProperty calls, two complex properties, two foreign keys, two
        // AddIndex calls and one key. When adding or removing a member below, change the matching
        // count as well.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.UnterrichteTnReg",
            typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg),
            baseEntityType,
            propertyCount: 6,
            complexPropertyCount: 2,
            navigationCount: 4,
            foreignKeyCount: 2,
            unnamedIndexCount: 2,
            keyCount: 1);

        // The primary-key column. PreferField makes EF read and write the auto-property's backing
        // field rather than the property, and the `!` assumes both lookups succeed, so renaming
        // the property in UnterrichteTnReg means changing this name too. A sentinel of 0 marks an
        // unset ID: a new entity with ID 0 gets its value on insert (ValueGenerated.OnAdd).
        // Because afterSaveBehavior is Throw, changing ID on an entity that is already saved
        // raises an error rather than being written.
        var iD = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
        // IdentityColumn means SQL Server produces the ID on insert. The other properties below
        // use strategy None, so their values always come from the application.
        iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // The only nullable scalar here, a string with no maximum length set, so a row may hold
        // null for it. A null providerPropertyType means no conversion to a different database
        // type.
        var bemerkungen = runtimeEntityType.AddProperty(
            "Bemerkungen",
            typeof(string),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            providerPropertyType: null,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // A non-null int that EF stores unchanged. Its numeric meanings are not defined in this
        // file, and 0 is its sentinel, just as for the other int columns.
        var status = runtimeEntityType.AddProperty(
            "Status",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Foreign-key column toward Teilnahmeverlauf. CreateForeignKey1 looks it up by this exact
        // name, and the first index in Create is built on it. Because it is a non-nullable int,
        // every row must point at some Teilnahmeverlauf.
        var teilnahmeverlaufID = runtimeEntityType.AddProperty(
            "TeilnahmeverlaufID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Foreign-key column toward Unterrichte. CreateForeignKey2 looks it up by this name, and
        // the second index covers it. Like TeilnahmeverlaufID it cannot be null.
        var unterrichtID = runtimeEntityType.AddProperty(
            "UnterrichtID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("UnterrichtID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<UnterrichtID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        unterrichtID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // A non-nullable bool with sentinel false, saved both on insert and on later updates. The
        // name contains a non-ASCII letter, which the reflection lookups must match exactly.
        var übernahmeDoku = runtimeEntityType.AddProperty(
            "ÜbernahmeDoku",
            typeof(bool),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("ÜbernahmeDoku", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<ÜbernahmeDoku>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: false);
        übernahmeDoku.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Both complex properties are added through the nested classes below, and they must be
        // added after the scalar properties are declared. Their members are stored as columns of
        // this same table, with no separate table and no key of their own.
        global::Priletra.life.data.CompiledModels.UnterrichteTnRegEntityType.AbweichenderZeitraumComplexProperty.Create(runtimeEntityType);
        global::Priletra.life.data.CompiledModels.UnterrichteTnRegEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

        // The key has ID as its only member. CreateForeignKey1 and CreateForeignKey2 on other
        // entity types look up principal keys by a property named "ID", so other types point at
        // this one the same way.
        var key = runtimeEntityType.AddKey(
            new[] { iD });
        runtimeEntityType.SetPrimaryKey(key);

        // Non-unique index on TeilnahmeverlaufID. Many rows may share one Teilnahmeverlauf, for
        // example ten registrations of the same course history, and all ten keep the same value
        // here. With a null name, EF derives the index name itself.
        var index = runtimeEntityType.AddIndex(
            new[] { teilnahmeverlaufID },
            name: null,
            unique: false);

        // Non-unique index on UnterrichtID, so lookups of all rows for one Unterrichte row can use
        // it. As with the first index, several rows may hold the same value.
        var index0 = runtimeEntityType.AddIndex(
            new[] { unterrichtID },
            name: null,
            unique: false);

        // The caller receives the type without foreign keys and without table annotations, so
        // those methods still have to be called on it.
        return runtimeEntityType;
    }

    /// <summary>
    /// Links this entity (the dependent) to Teilnahmeverlauf (the principal) through
    /// TeilnahmeverlaufID, and adds the navigations on both ends. Both lookups use `!`. If Create
    /// has not run on declaringEntityType, or the principal has no key on its ID property, a null
    /// reaches AddForeignKey.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // required: true matches the non-nullable TeilnahmeverlaufID column. With Cascade,
        // deleting a Teilnahmeverlauf also deletes the UnterrichteTnReg rows that point at it, so
        // removing one history with five registrations removes all five.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // onDependent: true puts this single-valued navigation on UnterrichteTnReg, where it holds
        // the one Teilnahmeverlauf that the foreign key points at. EF fills it through the
        // auto-property's backing field.
        var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
            runtimeForeignKey,
            onDependent: true,
            typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        // The inverse navigation is added to the principal type, not to this one:
        // Teilnahmeverlauf.UnterrichteTnReg is a List holding every registration whose
        // TeilnahmeverlaufID equals that history's ID. Its reflection lookups are made on
        // Teilnahmeverlauf.
        var unterrichteTnReg = principalEntityType.AddNavigation("UnterrichteTnReg",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.UnterrichteTnReg>),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("UnterrichteTnReg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<UnterrichteTnReg>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        // The foreign key returned is the same object both navigations were attached to.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Works like CreateForeignKey1, but links UnterrichtID to the ID key of Unterrichte. The same
    /// preconditions apply: Create must already have run on the dependent type, and the principal
    /// must already have its ID key.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // Required foreign key with cascading delete. Deleting an Unterrichte row also deletes
        // every UnterrichteTnReg row with that UnterrichtID.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UnterrichtID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // Dependent-side navigation named Unterricht, whose type is Unterrichte. The navigation
        // name and the class name differ, and the reflection lookups use the navigation name.
        var unterricht = declaringEntityType.AddNavigation("Unterricht",
            runtimeForeignKey,
            onDependent: true,
            typeof(global::Priletra.life.data.EntityClasses.Unterrichte),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("Unterricht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<Unterricht>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        // Principal-side collection on Unterrichte, named TnReg rather than after this entity. It
        // is looked up by that name on Unterrichte, so renaming it there means changing this line.
        var tnReg = principalEntityType.AddNavigation("TnReg",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.UnterrichteTnReg>),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Unterrichte).GetProperty("TnReg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Unterrichte).GetField("<TnReg>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity to table ZALLELIO.UnterrichteTnReg as a plain table. The null values for
    /// function, SQL query and views mean it is never read from those.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "UnterrichteTnReg");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }

    /// <summary>
    /// Holds the setup for the AbweichenderZeitraum complex property, a ZeitraumType value with two
    /// nullable dates. It is called only from Create.
    /// </summary>
    public static class AbweichenderZeitraumComplexProperty
    {
        /// <summary>
        /// Adds the complex property to declaringType and returns it. Its two members become the
        /// columns AbweichenderZeitraumVon and AbweichenderZeitraumBis of the owning table.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
        {
            // nullable: false requires a ZeitraumType instance to be present on every entity, even
            // though both of its dates may be null. The name string after the type identifies this
            // complex type in the model by owner, property and type. ZeitraumType appears twice,
            // as the declared CLR type and as the type that is actually stored.
            var property = declaringType.AddComplexProperty(
                "AbweichenderZeitraum",
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                "Priletra.life.data.EntityClasses.UnterrichteTnReg.AbweichenderZeitraum#ZeitraumType",
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("AbweichenderZeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<AbweichenderZeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                propertyCount: 2);

            // Properties are added to the complex type, not to the entity. Only the entity-level
            // property object is returned at the end.
            var complexType = property.ComplexType;

            // A nullable date, so a period without an end is stored as null in its column. EF uses
            // the private field bis, not the property, when it reads or writes.
            var bis = complexType.AddProperty(
                "Bis",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Without an explicit column name, the mapping for this member would not get this
            // prefixed name. The prefix keeps it distinct from any other complex value that also
            // has a Bis member.
            bis.AddAnnotation("Relational:ColumnName", "AbweichenderZeitraumBis");
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Start of the period, also nullable and reached through the private field von.
            // Nothing in this mapping requires Von to come before Bis. For example, Von 2024-05-01
            // with Bis 2024-04-01 is stored as given.
            var von = complexType.AddProperty(
                "Von",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Stored as AbweichenderZeitraumVon, alongside AbweichenderZeitraumBis, in the same
            // row.
            von.AddAnnotation("Relational:ColumnName", "AbweichenderZeitraumVon");
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex type repeats the owner's schema and table name, so its columns resolve
            // to ZALLELIO.UnterrichteTnReg. If the entity's table in CreateAnnotations is changed,
            // these entries must change with it.
            complexType.AddAnnotation("Relational:FunctionName", null);
            complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
            complexType.AddAnnotation("Relational:SqlQuery", null);
            complexType.AddAnnotation("Relational:TableName", "UnterrichteTnReg");
            complexType.AddAnnotation("Relational:ViewName", null);
            complexType.AddAnnotation("Relational:ViewSchema", null);

            // Create ignores the value returned here. Callers that need the complex type can reach
            // it through ComplexType on the returned property.
            return property;
        }
    }

    /// <summary>
    /// Holds the setup for the TechDaten complex property, a TechDatenType value whose twelve
    /// members become TechDaten-prefixed columns of the owning table. It is called only from
    /// Create.
    /// </summary>
    public static class TechDatenComplexProperty
    {
        /// <summary>
        /// Adds the TechDaten complex property and all twelve of its members, each with an explicit
        /// column name, then maps the complex type to the same table as the entity.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
        {
            // propertyCount: 12 matches the twelve AddProperty calls below. nullable: false means
            // each entity must carry a TechDatenType instance. Unlike ZeitraumType, its members
            // are reached through underscore-prefixed private fields.
            var property = declaringType.AddComplexProperty(
                "TechDaten",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                "Priletra.life.data.EntityClasses.UnterrichteTnReg.TechDaten#TechDatenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                propertyCount: 12);

            // All members below are added to this complex type. Each one gets a TechDaten-prefixed
            // column name and value-generation strategy None.
            var complexType = property.ComplexType;

            // Non-nullable flag with sentinel false, read and written through _archiviert.
            // Together with ArchiviertDatum and ArchiviertUser it forms one group of three
            // columns, but nothing in the mapping forces the three to agree.
            var archiviert = complexType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable timestamp, so an entity that was never archived can hold null here while
            // Archiviert is false.
            var archiviertDatum = complexType.AddProperty(
                "ArchiviertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 4 characters, so a 5-character value such as "ABCDE" does
            // not fit the column. The other user columns ErstelltUser, GeaendertUser and
            // GeloeschtUser share this limit.
            var archiviertUser = complexType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only non-nullable date in TechDaten. Its sentinel is year 1, January 1,
            // midnight, which is default(DateTime). The value is never generated, so an entity
            // saved without setting it stores that default date.
            var erstelltDatum = complexType.AddProperty(
                "ErstelltDatum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable string of at most 4 characters. Unlike the other user columns, a row
            // cannot leave it null, so every insert must supply a value.
            var erstelltUser = complexType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable timestamp, set through _geaendertDatum. Null is allowed, for example for a
            // row that has not been changed since it was created.
            var geaendertDatum = complexType.AddProperty(
                "GeaendertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, limited to 4 characters like the other user columns, and reached through
            // _geaendertUser.
            var geaendertUser = complexType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag with sentinel false. It maps to column TechDatenGeloescht like any
            // other bool, and this mapping adds no query filter based on it.
            var geloescht = complexType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable timestamp paired with Geloescht. As with the archive group, Geloescht,
            // GeloeschtDatum and GeloeschtUser are independent columns.
            var geloeschtDatum = complexType.AddProperty(
                "GeloeschtDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable and limited to 4 characters, matching ArchiviertUser and GeaendertUser.
            var geloeschtUser = complexType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string with a 50-character limit, the longest limit among the TechDaten
            // strings. It is stored as TechDatenV5DbName.
            var v5DbName = complexType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so unlike the int columns of the entity it can hold null. It has no
            // sentinel and no value generation.
            var v5id = complexType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            v5id.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // As for AbweichenderZeitraum, the complex type is placed in the owner's schema and
            // table, so all twelve columns live in ZALLELIO.UnterrichteTnReg.
            complexType.AddAnnotation("Relational:FunctionName", null);
            complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
            complexType.AddAnnotation("Relational:SqlQuery", null);
            complexType.AddAnnotation("Relational:TableName", "UnterrichteTnReg");
            complexType.AddAnnotation("Relational:ViewName", null);
            complexType.AddAnnotation("Relational:ViewSchema", null);

            // Returned for callers that need it. Create in the outer class ignores it, just as it
            // does for AbweichenderZeitraum.
            return property;
        }
    }
}
