/*
 * Builds Entity Framework Core runtime metadata that maps BerufsdatenWerdegang onto the SQL Server
 * table ZALLELIO.BerufsdatenWerdegang. Create registers the entity type with seven scalar
 * properties, the identity primary key and three foreign-key indexes. It also adds two complex
 * properties, TechDaten and Zeitraum, whose members are stored as prefixed columns in the same
 * row. CreateForeignKey1 to CreateForeignKey3 then link this type to KontakteAnsprechpartner,
 * Berufsdaten and Kontakte and add a navigation at each end. They look up properties and keys by
 * name, so they need this type from Create and a principal type whose key is already registered;
 * CreateAnnotations adds the table mapping as a separate step.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal infrastructure surface. The
    /// class holds only static builders and no state, so nothing here is ever instantiated.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class BerufsdatenWerdegangEntityType
    {
        /// <summary>
        /// Registers the entity type and everything it directly owns on the given model, then
        /// returns it for the foreign-key and annotation steps. baseEntityType defaults to null,
        /// which makes this a root type with no base entity.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts agree with what this file adds to the type: seven AddProperty calls, two
            // complex-property helpers, three dependent-side navigations from the CreateForeignKey
            // methods, three foreign keys, three AddIndex calls and one key. Adding or removing a
            // member means changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BerufsdatenWerdegang",
                typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 2,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ValueGenerated.OnAdd lets the database supply the key on insert. Sentinel 0 is the
            // value EF Core treats as not yet set, so an entity whose ID is still 0 receives a
            // generated ID. PropertySaveBehavior.Throw makes EF Core raise an exception if ID is
            // changed on an entity that has already been saved, instead of rewriting the key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column. Every other property in this
            // file is annotated None, so the database generates no value for them and the
            // application must supply it.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // This is a nullable int because the link to KontakteAnsprechpartner is optional
            // (required: false in CreateForeignKey1). Null means there is no related row.
            var ansprechpartnerBetriebID = runtimeEntityType.AddProperty(
                "AnsprechpartnerBetriebID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("AnsprechpartnerBetriebID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<AnsprechpartnerBetriebID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true);
            ansprechpartnerBetriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Optional free text. Unlike Tätigkeit, no maximum length is recorded for it in this
            // metadata.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Not nullable, so every row must carry a value. CreateForeignKey2 uses this column
            // against the principal's TeilnehmerID key. Sentinel 0 is the value that EF Core
            // treats as unset.
            var berufsdatenTeilnehmerID = runtimeEntityType.AddProperty(
                "BerufsdatenTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("BerufsdatenTeilnehmerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<BerufsdatenTeilnehmerID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            berufsdatenTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Optional link to a Kontakte row, used by CreateForeignKey3. Null leaves the Betrieb
            // navigation empty.
            var betriebID = runtimeEntityType.AddProperty(
                "BetriebID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("BetriebID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<BetriebID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true);
            betriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // There is no nullable flag, so the string is required, and it is capped at 200
            // characters.
            var tätigkeit = runtimeEntityType.AddProperty(
                "Tätigkeit",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Tätigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Tätigkeit>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                maxLength: 200);
            tätigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The CLR property is an int too, so no value conversion is declared. The column
            // stores the property's integer as is, with 0 as the unset sentinel.
            var tätigkeitsart = runtimeEntityType.AddProperty(
                "Tätigkeitsart",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Tätigkeitsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Tätigkeitsart>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            tätigkeitsart.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The two helpers attach TechDaten and Zeitraum to this entity type after the scalar
            // properties. The RuntimeComplexProperty objects they return are not needed further in
            // this method.
            global::Priletra.life.data.CompiledModels.BerufsdatenWerdegangEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BerufsdatenWerdegangEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key has a single column, ID. SetPrimaryKey takes the key object that
            // AddKey returns, so the two calls must stay in this order.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets one unnamed single-column index:
            // AnsprechpartnerBetriebID, BerufsdatenTeilnehmerID and BetriebID. These are the three
            // indexes counted by unnamedIndexCount. They are created before the foreign keys that
            // later use the same columns.
            var index = runtimeEntityType.AddIndex(
                new[] { ansprechpartnerBetriebID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { berufsdatenTeilnehmerID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { betriebID });

            // No relationships or table mapping are set here. CreateForeignKey1 to
            // CreateForeignKey3 and CreateAnnotations take the returned type as their argument to
            // add them.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AnsprechpartnerBetriebID to the key on the ID property of a
        /// KontakteAnsprechpartner principal and adds a navigation at both ends. Both lookups go by
        /// name and their results are forced non-null with '!', so the declaring type must come
        /// from Create and the principal must already have its ID key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Restrict leaves dependent rows untouched when the principal is deleted, so EF Core
            // neither cascades the delete nor sets AnsprechpartnerBetriebID to null. required:
            // false matches the nullable column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnsprechpartnerBetriebID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: false);

            // Dependent-side reference: BerufsdatenWerdegang.AnsprechpartnerBetrieb holds the
            // single related KontakteAnsprechpartner. The property and its auto-property backing
            // field are found by exact name, so renaming either in the entity class must be
            // repeated here.
            var ansprechpartnerBetrieb = declaringEntityType.AddNavigation("AnsprechpartnerBetrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("AnsprechpartnerBetrieb", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<AnsprechpartnerBetrieb>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // Principal-side collection on KontakteAnsprechpartner, declared as
            // List<BerufsdatenWerdegang>. Its property and field are looked up on the principal
            // class, not on BerufsdatenWerdegang.
            var berufsdatenWerdegang = principalEntityType.AddNavigation("BerufsdatenWerdegang",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("BerufsdatenWerdegang", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<BerufsdatenWerdegang>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // Only the foreign key is returned; the two navigations remain attached to their
            // entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from BerufsdatenTeilnehmerID to the key on the principal's TeilnehmerID
        /// property. The Berufsdaten principal must therefore have its key registered on
        /// TeilnehmerID, not on an ID property.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade with required: true means that deleting a Berufsdaten also deletes its
            // tracked Werdegang rows. For example, a Berufsdaten with two loaded Werdegang rows
            // that is removed takes both of those rows with it when changes are saved.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BerufsdatenTeilnehmerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnehmerID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference named Berufsdaten, typed to the Berufsdaten class and bound
            // to the entity's auto-property backing field.
            var berufsdaten = declaringEntityType.AddNavigation("Berufsdaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Berufsdaten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Berufsdaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Berufsdaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // On this principal the collection is called Werdegang, not BerufsdatenWerdegang as on
            // the other two principals. The name passed here must match the Berufsdaten class
            // exactly.
            var werdegang = principalEntityType.AddNavigation("Werdegang",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berufsdaten).GetProperty("Werdegang", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berufsdaten).GetField("<Werdegang>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Has the same shape as CreateForeignKey1, but the optional link runs from BetriebID to
        /// the ID key of a Kontakte principal.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Restrict again: removing a Kontakte leaves BetriebID on the dependent rows as it is.
            // required: false matches the nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetriebID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: false);

            // Betrieb is typed to Kontakte, separate from AnsprechpartnerBetrieb. One row can
            // therefore reference a Kontakte and a KontakteAnsprechpartner at the same time
            // through two independent columns.
            var betrieb = declaringEntityType.AddNavigation("Betrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Betrieb", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Betrieb>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            // Kontakte and KontakteAnsprechpartner each get a collection named
            // BerufsdatenWerdegang. The name can repeat because each navigation lives on its own
            // principal type.
            var berufsdatenWerdegang = principalEntityType.AddNavigation("BerufsdatenWerdegang",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("BerufsdatenWerdegang", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<BerufsdatenWerdegang>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table mapping is ZALLELIO.BerufsdatenWerdegang, with no view, function or raw SQL source.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null entries state that the entity maps to no function, SQL query or view, which
            // leaves the table as its only source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give ZALLELIO.BerufsdatenWerdegang. Both complex
            // types below repeat these two values, so a change here has to be made in all three
            // places.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BerufsdatenWerdegang");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core does not use an OUTPUT clause to read generated values, such as
            // the new identity ID, back from inserts and updates to this table. It uses a
            // different statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property. Its twelve members are stored as columns of the
        /// owning table, each name carrying a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The arguments are the property name, its CLR type, the complex type's name in
                // entity.property#Type form, and the CLR type again. propertyCount 12 matches the
                // members added below: the Archiviert group (3), the Erstellt group (2), the
                // Geaendert group (2), the Geloescht group (3) and the V5 pair (2); 3+2+2+3+2 =
                // 12.
                var tDProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.BerufsdatenWerdegang.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // Every member below is added to this complex type, not to the entity, so it is
                // reached through the TechDaten property of a BerufsdatenWerdegang.
                var complexType = tDProperty.ComplexType;

                // TechDatenType members are bound to named private fields such as _archiviert, not
                // to auto-property backing fields. A field renamed in that class must be renamed
                // here as well. Archiviert is a required bool whose sentinel is false.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                // Column names are the complex property name plus the member name, so Archiviert
                // on TechDaten is stored in TechDatenArchiviert. Every member in both complex
                // types follows this pattern.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, so null is a valid stored value. Nothing in this metadata ties it to
                // the value of Archiviert.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The archive, change and delete user columns are nullable and hold at most 4
                // characters. ErstelltUser has the same 4-character limit but is required.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // This is the only non-nullable date in TechDaten. Its sentinel equals
                // default(DateTime), so a value that was never assigned looks unset to EF Core.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Like Archiviert, this is a required bool with sentinel false, stored in
                // TechDatenGeloescht.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and allows up to 50 characters, more than the 4-character
                // user columns. V5ID below is an optional int.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owning table mapping so its columns resolve to
                // ZALLELIO.BerufsdatenWerdegang. A different table here would not match the mapping
                // of the declaring entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BerufsdatenWerdegang");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which does not keep the result.
                return tDProperty;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property with two nullable DateTime members, Von and Bis,
        /// stored as ZeitraumVon and ZeitraumBis.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the two members added below. The complex type name uses
                // the same entity.property#Type form as TechDaten.
                var zProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.BerufsdatenWerdegang.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenWerdegang).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);

                var complexType = zProperty.ComplexType;

                // ZeitraumType's fields are named bis and von, with no underscore, unlike those of
                // TechDatenType. Both are nullable, and no rule in this metadata requires Von to
                // come before Bis.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Uses the same schema and table as CreateAnnotations and TechDaten, so both
                // Zeitraum columns stay in the BerufsdatenWerdegang row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BerufsdatenWerdegang");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which discards it just as it does the TechDaten result.
                return zProperty;
            }
        }
    }
}
