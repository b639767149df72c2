/*
 * Builds the runtime Entity Framework Core metadata for the BetriebeAusbildungsberufe entity: its
 * eight columns, primary key, an index and its mapping to the QBASE.BetriebeAusbildungsberufe SQL
 * Server table. Create must run first, for this type and for Betriebe. CreateForeignKey1 can only
 * then look up BetriebID and the Betriebe ID key and link the two types through a required,
 * cascading many-to-one relationship. CreateAnnotations adds the table mapping and then hands the
 * finished type to the optional Customize hook.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class BetriebeAusbildungsberufeEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added for this type below and in CreateForeignKey1: eight
            // AddProperty calls, one key on ID and one index on BetriebID. They also cover one
            // foreign key and one navigation, Betrieb. The Ausbildungsberufe navigation counts
            // toward Betriebe, not here, because it is added to the principal type. If a member is
            // added or removed, these numbers should be changed to match.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe",
                typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe),
                baseEntityType,
                propertyCount: 8,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound both to its public getter and to the compiler-named
            // auto-property backing field, so EF can set values directly. Because the lookups use
            // DeclaredOnly, a property moved to a base class or turned into a hand-written
            // property would no longer be found by these reflection calls.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is where the value generated on add
            // comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                nullable: true,
                sentinel: null);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other strings, this property is not marked nullable, so a row needs a
            // value here. It is limited to 255 characters.
            var berufsbezeichnung = runtimeEntityType.AddProperty(
                "Berufsbezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("Berufsbezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<Berufsbezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                maxLength: 255);
            berufsbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign key column for the owning Betriebe row; as a non-nullable int it always
            // points to a parent once saved.
            var betriebID = runtimeEntityType.AddProperty(
                "BetriebID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("BetriebID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<BetriebID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                sentinel: 0);
            betriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional code column capped at 20 characters.
            var dKZ = runtimeEntityType.AddProperty(
                "DKZ",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("DKZ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<DKZ>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                nullable: true,
                sentinel: null,
                maxLength: 20);
            dKZ.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text capped at 50 characters; the shown code puts no format on its content.
            var fuehrerscheinklassen = runtimeEntityType.AddProperty(
                "Fuehrerscheinklassen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("Fuehrerscheinklassen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<Fuehrerscheinklassen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                nullable: true,
                sentinel: null,
                maxLength: 50);
            fuehrerscheinklassen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing value is stored as NULL rather than 0.
            var minAlter = runtimeEntityType.AddProperty(
                "MinAlter",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("MinAlter", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<MinAlter>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                nullable: true);
            minAlter.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Also nullable; any meaning of the stored numbers is decided outside this metadata.
            var minSchulabschluss = runtimeEntityType.AddProperty(
                "MinSchulabschluss",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("MinSchulabschluss", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<MinSchulabschluss>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                nullable: true);
            minSchulabschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on ID becomes the primary key that CreateForeignKey1 relies on
            // for the Betriebe side, through the Betriebe type's own ID key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on BetriebID, matching the foreign key, so lookups of
            // all rows for one Betriebe stay indexed.
            var index = runtimeEntityType.AddIndex(
                new[] { betriebID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs both entity types already built by their Create methods, since it finds BetriebID
        /// here and the ID key on the principal by name.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The relationship is required and non-unique, so each row belongs to exactly one
            // Betriebe while a Betriebe can have many rows. With Cascade, deleting a Betriebe also
            // deletes its rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetriebID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent side. Because eagerLoaded is true, EF includes
            // the parent Betriebe whenever rows of this type are queried.
            var betrieb = declaringEntityType.AddNavigation("Betrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Betriebe),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetProperty("Betrieb", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe).GetField("<Betrieb>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                eagerLoaded: true);

            // Collection navigation on Betriebe, typed as List, holding the rows that point back
            // through BetriebID. It is also eager-loaded, so querying Betriebe brings its rows
            // along.
            var ausbildungsberufe = principalEntityType.AddNavigation("Ausbildungsberufe",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BetriebeAusbildungsberufe>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Betriebe).GetProperty("Ausbildungsberufe", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Betriebe).GetField("<Ausbildungsberufe>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query, view and view-schema annotations state that the entity maps to
            // a plain table, not to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the QBASE schema rather than the default one.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BetriebeAusbildungsberufe");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause for SaveChanges on this table. SQL Server then reads the
            // generated IDENTITY value for ID by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

            // Runs last, after all annotations are in place, so a Customize implementation can
            // read or override them.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// A partial method with no return value: if no other part of this class implements it, the
        /// call above does nothing.
        /// </summary>
        static partial void Customize(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType);
    }
}
