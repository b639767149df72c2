/*
 * Describes to Entity Framework Core's runtime model how the AnwesenheitsschluesselMassnahmen
 * class maps to a SQL Server table, including its nine properties, two indexes, three foreign keys
 * and table annotations. Create registers the entity type and its scalar properties on the
 * RuntimeModel passed in and returns the type. The CreateForeignKey methods then look those
 * properties up by name, link them to a principal type's ID key, and add navigations on both ends
 * where present. CreateAnnotations sets the table and schema. Create must run before any
 * CreateForeignKey call, and the class keeps no state of its own: every result lives in the model.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Tags the class with EF Core's internal-API attribute, so referencing it from application
    /// code draws the EF1001 analyzer warning.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AnwesenheitsschluesselMassnahmenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it, so the same instance can be handed to
        /// the foreign-key and annotation methods. baseEntityType defaults to null. When one is
        /// given, the new type derives from it, and members not declared here can be inherited from
        /// it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added below and in CreateForeignKey1–3. There are nine
            // AddProperty calls and two navigations declared on this type (Anwesenheitsschluessel
            // and Auftrag). There are also three foreign keys, two unnamed indexes and no keys, so
            // changing the mapped members goes together with changing the matching count. The
            // discriminator value is the string stored for this type where types in a hierarchy
            // are told apart.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen",
                typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen),
                baseEntityType,
                discriminatorValue: "AnwesenheitsschluesselMassnahmen",
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 0);

            // This is the only nullable property: int? with nullable true and no sentinel, so null
            // marks a missing value and backs the optional relationship in CreateForeignKey1.
            // propertyInfo is searched only among public instance members declared on this exact
            // class (DeclaredOnly). fieldInfo expects the auto-property backing field name, so if
            // the property is renamed or given its own field, GetField returns null.
            var anwesenheitsschluesselID = runtimeEntityType.AddProperty(
                "AnwesenheitsschluesselID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("AnwesenheitsschluesselID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<AnwesenheitsschluesselID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None means SQL Server is not expected to generate this column, for example
            // as an IDENTITY, so the application supplies each value.
            anwesenheitsschluesselID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // sentinel 0 is the value EF Core compares against to decide whether this non-nullable
            // int was set. A new entity still holding 0 counts as unset, while 42 counts as
            // assigned. This column carries the required foreign key built in CreateForeignKey2.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("AuftragID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This and the following bool properties share one shape: non-nullable, sentinel
            // false, and no value generation. A flag that still holds false therefore counts as
            // unset.
            var istAUBFolgeSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBFolgeSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstAUBFolgeSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstAUBFolgeSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAUBFolgeSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istAUBKindkrankSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBKindkrankSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstAUBKindkrankSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstAUBKindkrankSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAUBKindkrankSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istAUBSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstAUBSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstAUBSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAUBSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istTätigkeitSchlüssel = runtimeEntityType.AddProperty(
                "IstTätigkeitSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstTätigkeitSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstTätigkeitSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istTätigkeitSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istUnterrichtSchlüssel = runtimeEntityType.AddProperty(
                "IstUnterrichtSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstUnterrichtSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstUnterrichtSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istUnterrichtSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istUrlaubSchlüssel = runtimeEntityType.AddProperty(
                "IstUrlaubSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("IstUrlaubSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<IstUrlaubSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istUrlaubSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Untermenue is mapped exactly like the Ist… flags above: a non-nullable bool with
            // sentinel false.
            var untermenue = runtimeEntityType.AddProperty(
                "Untermenue",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("Untermenue", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<Untermenue>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            untermenue.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // There is one single-column index per foreign-key column. Neither is unique, so many
            // rows may share an AnwesenheitsschluesselID or an AuftragID, as the one-to-many
            // relationships below require.
            var anwesenheitsschluesselID0 = runtimeEntityType.AddIndex(
                new[] { anwesenheitsschluesselID });

            var auftragID0 = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // The returned type is the declaringEntityType that the CreateForeignKey methods and
            // CreateAnnotations expect. Those methods find properties by name, so they only work
            // on a type already filled by this method.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AnwesenheitsschluesselID to the ID key of principalEntityType as an optional
        /// one-to-many relationship. FindKey needs the principal to already have a key on its ID
        /// property.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull and required false, deleting a principal makes EF Core set
            // AnwesenheitsschluesselID to null on dependents tracked by the context. The database
            // is not asked to cascade, so rows that are not loaded are left alone. unique false
            // allows many dependents per principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnwesenheitsschluesselID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // This is the reference from each row to its single Anwesenheitsschluessel, read and
            // written through the auto-property backing field.
            var anwesenheitsschluessel = declaringEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This inverse collection is declared on the principal type, Anwesenheitsschluessel,
            // typed List<AnwesenheitsschluesselMassnahmen>. It counts toward that type's
            // navigations, not the two counted in Create.
            var anwesenheitsschluesselMassnahmen = principalEntityType.AddNavigation("AnwesenheitsschluesselMassnahmen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitsschluesselMassnahmen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitsschluesselMassnahmen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but required: AuftragID is a non-nullable int, so every
        /// row has to refer to an existing Auftraege principal.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With Cascade, deleting an Auftraege principal makes EF Core delete the tracked
            // AnwesenheitsschluesselMassnahmen rows that refer to it as well.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // This reference from each row to its Auftraege principal is stored in the Auftrag
            // property.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetProperty("Auftrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Auftraege is named Anwesenheitsschluessel but holds
            // AnwesenheitsschluesselMassnahmen items. Code that walks from an Auftraege object to
            // these rows has to use that property name.
            var anwesenheitsschluessel = principalEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties this type's ID to the principal's ID one-to-one, with cascade delete and no
        /// navigations. Create adds no ID property. RuntimeEntityType.FindProperty also searches
        /// base types, so ID has to come from the baseEntityType given to Create.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With unique true, each ID matches at most one principal row, and Cascade removes the
            // dependent when that principal is deleted. For example, deleting principal ID 5
            // deletes the row with ID 5 here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false,
                ownership: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational annotations once the entity type exists. The null function, SQL
        /// query, view and view schema entries leave the type mapped to its table only.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not the default dbo. Queries and migrations
            // must use this schema name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the class name. Together with the schema above, rows are read
            // from and written to ZALLELIO.AnwesenheitsschluesselMassnahmen.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitsschluesselMassnahmen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves to this table read back database values without an
            // OUTPUT clause. SQL Server rejects a plain OUTPUT clause on tables that have
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
