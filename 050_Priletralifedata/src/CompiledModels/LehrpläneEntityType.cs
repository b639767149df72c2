/*
 * Builds the Entity Framework Core runtime metadata for the Lehrpläne entity: its seven scalar
 * properties, primary key, MandantID index, optional link to Mandanten and its table mapping.
 * Create registers the entity type and its properties on a RuntimeModel and returns the new type.
 * CreateForeignKey1 then takes that type together with the Mandanten type and adds the foreign
 * key, with a navigation on each side. CreateAnnotations maps the type to table Lehrpläne in
 * schema ZALLELIO using table-per-type inheritance. CreateForeignKey1 finds MandantID and ID by
 * name, so Create must already have run on this type and Mandanten must already have a key on ID.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public partial class LehrpläneEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it on to CreateForeignKey1 and
        /// CreateAnnotations; with baseEntityType left null, Lehrpläne is a root type rather than a
        /// derived one.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts state up front what the type will hold: propertyCount 7 matches the seven
            // AddProperty calls below, keyCount and unnamedIndexCount 1 match the key and index
            // added at the end, and derivedTypesCount 2 matches the two derived tables named in
            // the ID overrides. Adding a property or index here means raising the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Lehrpläne",
                typeof(global::Priletra.life.data.EntityClasses.Lehrpläne),
                baseEntityType,
                discriminatorValue: "Lehrpläne",
                derivedTypesCount: 2,
                propertyCount: 7,
                navigationCount: 8,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // OnAdd with sentinel 0 means an ID still at 0 counts as unset, so the database
            // assigns it on insert; Throw makes any change to ID on an entity that is already
            // saved raise an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Under table-per-type each derived table repeats the ID column, so ID gets one
            // override entry per derived table, collected in this dictionary.
            var overrides = new global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectDictionary<global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides>();
            // The false and null arguments say the column name is not overridden, so the derived
            // table keeps the column name ID.
            var iDLehrpläneAusbildungsbausteine = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("LehrpläneAusbildungsbausteine", "ZALLELIO"),
                false,
                null);
            // Each override is keyed by the derived table in schema ZALLELIO; both a table name and a
            // schema that differ from the derived type's mapping would leave the override unused.
            overrides.Add(global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("LehrpläneAusbildungsbausteine", "ZALLELIO"), iDLehrpläneAusbildungsbausteine);
            // Built the same way as the override above, for the second derived table.
            var iDLehrpläneQualifizierungsbausteine = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("LehrpläneQualifizierungsbausteine", "ZALLELIO"),
                false,
                null);
            overrides.Add(global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("LehrpläneQualifizierungsbausteine", "ZALLELIO"), iDLehrpläneQualifizierungsbausteine);
            // Attaching the dictionary as the RelationalOverrides annotation is what lets lookups
            // for the two derived tables find these entries.
            iD.AddAnnotation("Relational:RelationalOverrides", overrides);
            // IdentityColumn makes the SQL Server provider treat ID as an identity column,
            // matching the OnAdd generation set on the property.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // Nullable and given no maximum length, so Bemerkungen maps to an unbounded string
            // column.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Each non-key property gets strategy None, so only ID is generated by the database.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // nullable is not passed, so Bezeichnung is required, and it is limited to 200
            // characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Optional like Bemerkungen, but capped at 250 characters.
            var kategorie = runtimeEntityType.AddProperty(
                "Kategorie",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Kategorie", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Kategorie>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            kategorie.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            var lernziel = runtimeEntityType.AddProperty(
                "Lernziel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Lernziel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Lernziel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            lernziel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Nullable int, so a Lehrplan may have no Mandant; this property becomes the foreign
            // key in CreateForeignKey1 and the indexed column below.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key on ID is created first and then promoted to primary key; FindKey in
            // CreateForeignKey1 on the principal side depends on keys made this way.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on MandantID, the one counted by unnamedIndexCount, supporting lookups
            // by Mandant.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create on both types, because it finds properties and keys by name rather
        /// than taking them as arguments.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume MandantID exists here and that Mandanten has a
            // key on its ID property. ClientSetNull with required false means that deleting a
            // tracked Mandant sets MandantID to null on its tracked Lehrpläne in memory instead of
            // deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // Reference navigation on the dependent side, so a Lehrplan reaches its Mandant
            // through the Mandant property and its backing field.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Collection navigation on the principal side, so Mandanten holds its Lehrpläne in a
            // List; both navigations share one foreign key, so EF keeps them in step.
            var lehrpläne = principalEntityType.AddNavigation("Lehrpläne",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Lehrpläne>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Lehrpläne", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Lehrpläne>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table-level mapping of the type, then hands it to the optional Customize hook.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the type mapped only to its
            // table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // TPT keeps each derived type in its own table, joined to this table's rows through
            // the shared ID.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Lehrpläne");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when reading back values
            // such as the generated ID after saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
            // Customize runs last so an implementation can see, and change, all the annotations
            // set above.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// Has no body here; by C# rules, if no other part of the class implements it, the call in
        /// CreateAnnotations is removed and does nothing.
        /// </summary>
        static partial void Customize(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType);
    }
}
