/*
 * Registers the MietobjekteAufgaben entity in an EF Core RuntimeModel by listing its columns, two
 * embedded complex values, its primary key, its indexes, its two foreign keys and its table
 * mapping, all written out explicitly rather than found by convention. Create must run first,
 * because CreateForeignKey1 and CreateForeignKey2 look up the properties it adds by name
 * ("MietobjektRessourceID", "PersonID"). The principal entity types for Mietobjekte and
 * PersonenBase must also exist before the foreign-key methods run. CreateAnnotations then attaches
 * the schema and table name. The two nested static classes build the TechDaten and Zeitraum
 * complex properties and are called from inside Create. Every method is static and keeps no state
 * of its own; each receives the metadata objects it changes and returns what it built.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as part of EF Core's internal surface. The class holds only static builder
    /// methods and has no instance state.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class MietobjekteAufgabenEntityType
    {
        /// <summary>
        /// Creates the entity type with its scalar properties, both complex properties, the key on
        /// ID and two indexes, in that order, and returns it. Foreign keys and navigations are left
        /// to the separate CreateForeignKey methods, because their principal types may not exist
        /// yet when this runs. baseEntityType is passed straight through, and its default is null.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's storage up front and match what the code below adds.
            // There are 8 scalar properties (ID through ZuständigText) and 2 complex properties
            // (TechDaten, Zeitraum). There are 2 navigations (Mietobjekt, Person), 2 foreign keys
            // and 2 unnamed indexes, all added later, plus 1 key. Adding or removing a member here
            // should be matched by a change to the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MietobjekteAufgaben",
                typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 8,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is filled in by the store on insert (ValueGenerated.OnAdd). A sentinel of 0 means
            // an entity whose ID is still 0 counts as not yet having a key value, so EF lets the
            // database assign one. With afterSaveBehavior Throw, changing ID on an entity that was
            // already saved raises an exception instead of sending an update.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that this column is an IDENTITY column.
            // That makes the OnAdd generation above come from the database.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Bezeichnung has no nullable: true, so it is a required string column capped at 200
            // characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200);
            // A strategy of None means the SQL Server provider generates nothing for this column,
            // and the application supplies the value. The same annotation appears on every other
            // scalar and complex column below.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Details is nullable and has no maxLength, so no length limit is set here. Under SQL
            // Server's defaults for strings without a maximum, that maps to an nvarchar(max)-style
            // column.
            var details = runtimeEntityType.AddProperty(
                "Details",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Details", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Details>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            details.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MietobjektRessourceID is a non-nullable int with sentinel 0. It is the dependent
            // side of the required foreign key set up in CreateForeignKey1 and is also covered by
            // the first index below.
            var mietobjektRessourceID = runtimeEntityType.AddProperty(
                "MietobjektRessourceID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("MietobjektRessourceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<MietobjektRessourceID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            mietobjektRessourceID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PersonID is int?, so a task may have no person: a null value simply means no related
            // PersonenBase row. That nullability matches the optional foreign key in
            // CreateForeignKey2.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("PersonID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<PersonID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a required int with sentinel 0, stored as a plain column with no
            // conversion. StatusText below is a separate column, and nothing here keeps the two in
            // step.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StatusText is an optional string limited to 200 characters.
            var statusText = runtimeEntityType.AddProperty(
                "StatusText",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("StatusText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<StatusText>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                nullable: true);
            statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ZuständigText is an optional string limited to 200 characters, like StatusText.
            var zuständigText = runtimeEntityType.AddProperty(
                "ZuständigText",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("ZuständigText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<ZuständigText>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                nullable: true);
            // It is the only scalar property here whose column name is set explicitly, as the same
            // text as the property name including the non-ASCII character. The other scalar
            // properties carry no column-name annotation.
            zuständigText.AddAnnotation("Relational:ColumnName", "ZuständigText");
            zuständigText.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The complex properties are added after the scalar properties and before the key.
            // Their nested properties belong to their own complex types, not to the entity, which
            // is why propertyCount above is 8 and not 22.
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone, the identity column defined above.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers the key; SetPrimaryKey is what makes it the entity's primary
            // key.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index over the required foreign-key column MietobjektRessourceID. The
            // returned variable is never read, and that unused-variable warning is one of those
            // switched off at the top.
            var index = runtimeEntityType.AddIndex(
                new[] { mietobjektRessourceID });

            // A second unnamed index, over the nullable PersonID column.
            var index0 = runtimeEntityType.AddIndex(
                new[] { personID });

            // The caller receives the entity type and passes it to CreateForeignKey1 and
            // CreateForeignKey2 as declaringEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each task to its Mietobjekte row and adds the navigations on both sides.
        /// declaringEntityType must already contain MietobjektRessourceID from Create.
        /// principalEntityType must already have a key on RessourceID, otherwise FindProperty or
        /// FindKey yields null before AddForeignKey runs.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The principal key used is the one on RessourceID, not an ID column. Cascade means
            // deleting a Mietobjekte row also deletes its tasks. required: true matches the
            // non-nullable int on the dependent side, so every task must point at an existing
            // Mietobjekte row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MietobjektRessourceID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RessourceID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the reference navigation Mietobjekt on the task side (onDependent: true), typed
            // as Mietobjekte. It is bound to that property and its auto-property backing field.
            var mietobjekt = declaringEntityType.AddNavigation("Mietobjekt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mietobjekte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Mietobjekt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Mietobjekt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Adds the inverse collection navigation Aufgaben on the principal (onDependent:
            // false) as List<MietobjekteAufgaben>. Its reflection data is read from the
            // Mietobjekte class, so principalEntityType has to be the entity type of that class.
            var aufgaben = principalEntityType.AddNavigation("Aufgaben",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MietobjekteAufgaben>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mietobjekte).GetProperty("Aufgaben", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mietobjekte).GetField("<Aufgaben>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a reference to it; the navigations
            // are already attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links each task to an optional PersonenBase row through PersonID, keyed on the
        /// principal's ID. It needs the same ordering as CreateForeignKey1: both entity types and
        /// the principal key on ID must already exist.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Unlike CreateForeignKey1, this call passes no deleteBehavior or required argument,
            // so AddForeignKey's defaults apply. That leaves the relationship optional, consistent
            // with the nullable PersonID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Adds the reference navigation Person on the task side, typed as PersonenBase. It
            // uses the task class's Person property and its backing field.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Person", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Person>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Adds the inverse collection MietobjekteAufgaben on PersonenBase, typed as
            // List<MietobjekteAufgaben>. It is read by reflection from PersonenBase.
            var mietobjekteAufgaben = principalEntityType.AddNavigation("MietobjekteAufgaben",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MietobjekteAufgaben>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("MietobjekteAufgaben", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<MietobjekteAufgaben>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations to the entity type passed in, which should be
        /// the one returned by Create.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null entries for function, SQL query, view and view schema record that the
            // entity is mapped to none of these, only to the table below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema QRENT; the same schema is repeated on both complex types
            // further down.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QRENT");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is MietobjekteAufgaben, shared by the entity and both complex types.
            runtimeEntityType.AddAnnotation("Relational:TableName", "MietobjekteAufgaben");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when saving changes to
            // this table. Store-generated values such as ID are then read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property, whose twelve columns are stored in the entity's
        /// own table with a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property to declaringType, fills its complex type with twelve
            /// properties and table annotations, and returns it. It is called from Create with the
            /// freshly created entity type.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type gets the name "...MietobjekteAufgaben.TechDaten#TechDatenType",
                // which ties it to this one declaring property. propertyCount 12 matches the
                // properties added below: Archiviert through V5ID.
                var baseProperty0 = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.MietobjekteAufgaben.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // The nested properties are added to the complex type, not to the entity, so they
                // are counted by the 12 above and not by the entity's 8.
                var complexType = baseProperty0.ComplexType;

                // Archiviert is a required bool with sentinel false. Unlike the entity's
                // properties, it binds to a named private field, _archiviert, not a compiler
                // backing field, and the other TechDatenType members follow the same pattern.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The column name carries the TechDaten prefix. Because the complex type maps to
                // the entity's table, the column sits beside ID and Bezeichnung. With the same
                // annotation, a Zeitraum column such as ZeitraumBis cannot clash with a TechDaten
                // column.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime; null means no archive timestamp is
                // stored.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is an optional string limited to 4 characters, the same limit as
                // the other user columns in this complex type.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is new DateTime(1, 1, 1, 0,
                // 0, 0, 0, Unspecified), which equals default(DateTime), so an unset value is
                // treated as the sentinel.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required and limited to 4 characters. It is the only user column
                // here without nullable: true.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser, both optional, follow the same nullable
                // DateTime and 4-character string pattern as the Archiviert pair.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false, paired with the optional
                // GeloeschtDatum and GeloeschtUser columns below. Nothing in this metadata makes
                // the three depend on each other.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is an optional DateTime, stored in column
                // TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is an optional string limited to 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string limited to 50 characters, longer than the 4
                // allowed for the user columns.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int with no key, index or foreign key attached to it in this
                // model.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(global::System.Nullable<int>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // The complex type repeats the entity's mapping: no function, query or view, and
                // schema QRENT with table MietobjekteAufgaben. This makes its columns resolve to
                // the same table as the entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QRENT");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MietobjekteAufgaben");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create ignores the return value because
                // AddComplexProperty has already attached it.
                return baseProperty0;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property: two date bounds stored in the entity's table as
        /// ZeitraumBis and ZeitraumVon.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Same sequence as TechDatenComplexProperty.Create: add the complex property, add its
            /// two properties with column names, annotate the table mapping and return.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the Bis and Von properties added below. The complex type
                // name is scoped to the Zeitraum property of MietobjekteAufgaben.
                var baseProperty1 = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.MietobjekteAufgaben.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufgaben).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = baseProperty1.ComplexType;

                // Bis is a nullable DateTime bound to the private field bis, which is lowercase
                // with no underscore, unlike the TechDatenType fields.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The Zeitraum prefix puts the column in the entity's table as ZeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von is also nullable and bound to the field von, so either bound may be stored
                // as null. Nothing in this metadata requires Von to precede Bis.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // These are the same mapping annotations as on the TechDaten complex type, so both
                // complex types share the entity's QRENT.MietobjekteAufgaben table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QRENT");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MietobjekteAufgaben");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Zeitraum complex property. Create discards it in the same way as the
                // TechDaten one.
                return baseProperty1;
            }
        }
    }
}
