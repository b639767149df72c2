/*
 * Builds the runtime EF Core metadata for the Geräte entity, so the model is assembled from these
 * calls rather than from conventions at startup. Create adds six scalar columns, then two complex
 * properties: Controlling, which holds L1 and L2, and TechDaten. It then adds the primary key on
 * ID and an index on MandantenID, and each nested Create fills the complex type its parent has
 * just made. CreateForeignKey1 then links MandantenID to the ID key of Mandanten and adds the
 * navigations on both sides, so both entity types must already exist. CreateAnnotations and the
 * complex types' own annotations all name table Geräte in schema QBASE, so every value lives in
 * one Geräte row under its own column name.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the type as EF Core internal API, meant to be called while the model is assembled
    /// rather than by application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class GeräteEntityType
    {
        /// <summary>
        /// Adds the Geräte entity type to model and returns it with its scalar properties, complex
        /// properties, primary key and index in place. The foreign key and navigations are added
        /// afterwards by CreateForeignKey1, and the table mapping by CreateAnnotations.
        /// baseEntityType is passed straight through, and the default null means Geräte has no base
        /// entity type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts give the expected number of each kind of member, and they match what is
            // added for this type. That is six scalar properties (ID, Beschreibung, Bezeichnung,
            // MandantenID, RaumID, Seriennummer), two complex properties (Controlling, TechDaten),
            // one key and one index. The one foreign key and the Mandant navigation come from
            // CreateForeignKey1. Adding or removing a member means updating the matching count
            // here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Geräte",
                typeof(Priletra.life.data.EntityClasses.Geräte),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 2,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is the key column. OnAdd with sentinel 0 means an entity added while ID is still
            // 0 gets its value from the database, and a non-zero value counts as explicitly set.
            // afterSaveBehavior Throw makes a change to ID on an entity that has already been
            // saved fail when saving.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn makes the SQL Server provider treat ID as an IDENTITY column, which
            // is where the OnAdd value above comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is the only nullable string among the scalar properties. Bezeichnung
            // and Seriennummer are added without nullable, so the model treats them as NOT NULL
            // columns.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true);
            // Strategy None on each non-key property tells the SQL Server provider to produce no
            // identity or sequence value for it, so the stored value is whatever the entity holds
            // at save time.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so Bezeichnung is non-nullable in the model and has
            // no length limit set here.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantenID is the int foreign key that CreateForeignKey1 points at Mandanten, and
            // it is the only column of the index below. It has no value generation, so an entity
            // saved without setting it carries 0. The exception is when the Mandant navigation is
            // set, because EF then fills MandantenID from that Mandanten's ID.
            var mandantenID = runtimeEntityType.AddProperty(
                "MandantenID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("MandantenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<MandantenID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            mandantenID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RaumID is a nullable int, so null is a valid stored value. No key, index or
            // relationship is built on it in this type.
            var raumID = runtimeEntityType.AddProperty(
                "RaumID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("RaumID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<RaumID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true);
            raumID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Seriennummer, like Bezeichnung, is a required string with no maximum length in this
            // model.
            var seriennummer = runtimeEntityType.AddProperty(
                "Seriennummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("Seriennummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<Seriennummer>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);
            seriennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Complex properties are added after the scalar ones and before the key. Each Create
            // call attaches its whole nested structure to runtimeEntityType, and the return values
            // are not kept because the entity type already holds them.
            GeräteEntityType.ControllingComplexProperty.Create(runtimeEntityType);

            // TechDaten is built the same way, and its twelve columns also land in the Geräte
            // table.
            GeräteEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // A key can only be built from properties already on the type, which is why it follows
            // the AddProperty calls. It consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making it the primary key fixes ID as the identity EF tracks each Geräte instance
            // by. Two tracked instances with the same ID therefore conflict.
            runtimeEntityType.SetPrimaryKey(key);

            // This is the unnamed index counted by unnamedIndexCount 1 above. It is non-unique and
            // covers MandantenID only, so many Geräte rows may share one Mandant.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantenID });

            // The returned type still lacks its foreign key and table annotations until
            // CreateForeignKey1 and CreateAnnotations are called with it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires Geräte to Mandanten. declaringEntityType must be the Geräte type and
        /// principalEntityType the Mandanten type, and both must already be created because
        /// properties and the key are looked up by name. The ! operators only silence nullable
        /// warnings, so a lookup that returns null is passed on rather than caught here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The foreign key runs from MandantenID to Mandanten's key on ID, which FindKey needs
            // to exist already. required true means each Geräte must reference a Mandant. Cascade
            // means deleting a Mandant also deletes the Geräte that reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Mandant is the reference navigation on the dependent side (onDependent true), typed
            // Mandanten and accessed through its auto-property backing field. Setting it lets EF
            // copy the principal's ID into MandantenID.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // Geraete is the inverse collection on Mandanten, typed List<Geräte>, so loading a
            // Mandant with its Geraete fills that list. GetProperty and GetField look it up by
            // this exact name on Mandanten.
            var geraete = principalEntityType.AddNavigation("Geraete",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.Geräte>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Geraete", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Geraete>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // Only the foreign key is returned. Both navigations stay reachable from it and from
            // the two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping once the entity is built. The null FunctionName, SqlQuery,
        /// ViewName and ViewSchema mean Geräte is not mapped to a function, a raw SQL query or a
        /// view.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table Geräte in schema QBASE is the entity's only mapping, and the complex types
            // below name the same table and schema.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Geräte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to use an OUTPUT clause when saving this
            // table, so database-generated values such as ID are read back without one.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Builds the Controlling complex property, a value object with no key of its own whose
        /// columns sit in the Geräte row, together with its two nested levels, L1 and L2.
        /// </summary>
        public static class ControllingComplexProperty
        {
            /// <summary>
            /// Called from GeräteEntityType.Create with the Geräte type. It returns the complex
            /// property only after its nested complex type has been filled.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 0 and complexPropertyCount 2 mean ControllingType contributes no
                // columns directly, only the L1 and L2 complex properties added below. The name
                // string is the complex type's model name, built from the owning path, as the
                // distinct L1 and L2 names further down show for a shared CLR type.
                var controlling = declaringType.AddComplexProperty(
                    "Controlling",
                    typeof(Priletra.life.data.ValueTypeClasses.ControllingType),
                    "Priletra.life.data.EntityClasses.Geräte.Controlling#ControllingType",
                    typeof(Priletra.life.data.ValueTypeClasses.ControllingType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("Controlling", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<Controlling>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 0,
                    complexPropertyCount: 2);

                // The nested properties are added to this complex type, not to the entity, so L1
                // and L2 belong to Controlling.
                var controllingComplexType = controlling.ComplexType;

                // L1 and L2 share the CLR type ControllingLevelType, but each gets its own complex
                // type with separate columns.
                Priletra.life.data.CompiledModels.GeräteEntityType.ControllingComplexProperty.L1ComplexProperty.Create(controllingComplexType);

                Priletra.life.data.CompiledModels.GeräteEntityType.ControllingComplexProperty.L2ComplexProperty.Create(controllingComplexType);

                // These annotations map the Controlling complex type to the same table and schema
                // as CreateAnnotations, because its columns live in that row.
                controllingComplexType.AddAnnotation("Relational:FunctionName", null);
                controllingComplexType.AddAnnotation("Relational:Schema", "QBASE");
                controllingComplexType.AddAnnotation("Relational:SqlQuery", null);
                controllingComplexType.AddAnnotation("Relational:TableName", "Geräte");
                controllingComplexType.AddAnnotation("Relational:ViewName", null);
                controllingComplexType.AddAnnotation("Relational:ViewSchema", null);

                return controlling;
            }

            /// <summary>
            /// Adds the first Controlling level, L1, with six nullable members.
            /// </summary>
            public static class L1ComplexProperty
            {
                public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexType declaringType)
                {
                    // _l1 is a named private field rather than an auto-property backing field, so
                    // EF reads and writes L1 through it. Renaming _l1 in ControllingType makes
                    // GetField return null here. propertyCount 6 matches the six AddProperty calls
                    // below.
                    var l1 = declaringType.AddComplexProperty(
                        "L1",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Geräte.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l1", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        propertyCount: 6);

                    var l1ComplexType = l1.ComplexType;

                    // Each level property is nullable, so an L1 with nothing set stores NULL in
                    // all six of its columns.
                    var l1Benutzer = l1ComplexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    // The explicit column name joins Controlling, L1 and the member name without
                    // separators, giving ControllingL1Benutzer. L2 uses the ControllingL2 prefix
                    // instead, so the same ControllingLevelType member maps to a different column
                    // for each level.
                    l1Benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    l1Benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    // StatusDatum and Termin are nullable DateTime, StatusProzent is a nullable
                    // double and StatusWert is a nullable int. Each one takes the ControllingL1
                    // column prefix in the same way.
                    var l1StatusDatum = l1ComplexType.AddProperty(
                        "StatusDatum",
                        typeof(global::System.DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l1StatusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    l1StatusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l1StatusProzent = l1ComplexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l1StatusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    l1StatusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l1StatusText = l1ComplexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l1StatusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    l1StatusText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l1StatusWert = l1ComplexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l1StatusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    l1StatusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l1Termin = l1ComplexType.AddProperty(
                        "Termin",
                        typeof(global::System.DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l1Termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    l1Termin.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    // Same table mapping as Controlling, so the six L1 columns are part of the
                    // Geräte row.
                    l1ComplexType.AddAnnotation("Relational:FunctionName", null);
                    l1ComplexType.AddAnnotation("Relational:Schema", "QBASE");
                    l1ComplexType.AddAnnotation("Relational:SqlQuery", null);
                    l1ComplexType.AddAnnotation("Relational:TableName", "Geräte");
                    l1ComplexType.AddAnnotation("Relational:ViewName", null);
                    l1ComplexType.AddAnnotation("Relational:ViewSchema", null);

                    // The caller does not use this return value, since the property is already
                    // attached to Controlling's complex type.
                    return l1;
                }
            }

            /// <summary>
            /// Mirrors L1 for the second level: the member list and types are identical, and only
            /// the L2 path, the _l2 field and the ControllingL2 column prefix differ. A change to
            /// ControllingLevelType therefore needs the same edit in both classes.
            /// </summary>
            public static class L2ComplexProperty
            {
                public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexType declaringType)
                {
                    // The complex type name ends in L2#ControllingLevelType, which keeps it apart
                    // from the L1 complex type built from the same CLR type.
                    var l2 = declaringType.AddComplexProperty(
                        "L2",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Geräte.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l2", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        propertyCount: 6);

                    var l2ComplexType = l2.ComplexType;

                    var l2Benutzer = l2ComplexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    // For example, Benutzer of L2 is stored in ControllingL2Benutzer, while the
                    // same member of L1 goes to ControllingL1Benutzer.
                    l2Benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    l2Benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l2StatusDatum = l2ComplexType.AddProperty(
                        "StatusDatum",
                        typeof(global::System.DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l2StatusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    l2StatusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l2StatusProzent = l2ComplexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l2StatusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    l2StatusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l2StatusText = l2ComplexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l2StatusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    l2StatusText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l2StatusWert = l2ComplexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l2StatusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    l2StatusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    var l2Termin = l2ComplexType.AddProperty(
                        "Termin",
                        typeof(global::System.DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                        nullable: true);
                    l2Termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    l2Termin.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                    // Also mapped to Geräte, which keeps all twelve Controlling columns, six per
                    // level, in one row.
                    l2ComplexType.AddAnnotation("Relational:FunctionName", null);
                    l2ComplexType.AddAnnotation("Relational:Schema", "QBASE");
                    l2ComplexType.AddAnnotation("Relational:SqlQuery", null);
                    l2ComplexType.AddAnnotation("Relational:TableName", "Geräte");
                    l2ComplexType.AddAnnotation("Relational:ViewName", null);
                    l2ComplexType.AddAnnotation("Relational:ViewSchema", null);

                    return l2;
                }
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve columns whose names all start with
        /// TechDaten, stored in the Geräte row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from GeräteEntityType.Create after Controlling, and it returns the finished
            /// complex property.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. No complex property
                // count is passed, so TechDatenType has no nested levels.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Geräte.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Geräte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                var techDatenComplexType = techDaten.ComplexType;

                // Archiviert and Geloescht are non-nullable bools whose sentinel false is the CLR
                // default. Their columns are therefore NOT NULL, and a flag that was never set is
                // stored as false.
                var archiviert = techDatenComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum, like GeaendertDatum and GeloeschtDatum, is a nullable DateTime,
                // so NULL is stored until a value is set.
                var archiviertDatum = techDatenComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser, ErstelltUser, GeaendertUser and GeloeschtUser each have
                // maxLength 4, so a five-character value is longer than the model allows for these
                // columns.
                var archiviertUser = techDatenComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel, 1
                // January of year 1 with Unspecified kind, equals default(DateTime). Nothing
                // generates a value for it, so an entity that never set it is saved with that
                // date.
                var erstelltDatum = techDatenComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: false,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser passes no nullable argument and is therefore the only NOT NULL user
                // column. The other three user columns accept null.
                var erstelltUser = techDatenComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht follows the same bool rules as Archiviert, with sentinel false and a
                // NOT NULL column.
                var geloescht = techDatenComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName allows null and at most 50 characters, the longest limit in TechDaten.
                var v5DbName = techDatenComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no key, index or relationship on it, so this model
                // accepts null and repeated values.
                var v5ID = techDatenComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Maps TechDaten to the Geräte table as well, so all its TechDaten-prefixed
                // columns share the entity's row.
                techDatenComplexType.AddAnnotation("Relational:FunctionName", null);
                techDatenComplexType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenComplexType.AddAnnotation("Relational:SqlQuery", null);
                techDatenComplexType.AddAnnotation("Relational:TableName", "Geräte");
                techDatenComplexType.AddAnnotation("Relational:ViewName", null);
                techDatenComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to GeräteEntityType.Create, which does not keep it because the entity
                // type already holds the property.
                return techDaten;
            }
        }
    }
}
