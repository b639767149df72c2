/*
 * Registers the EinträgeThemen entity in an Entity Framework Core runtime model for SQL Server. It
 * adds eleven scalar properties, the TechDaten complex property with twelve columns, the ID
 * primary key, an index on MandantID, an optional relationship to Mandanten and the table mapping.
 * Create builds the entity type and, through TechDatenComplexProperty.Create, its complex type.
 * CreateForeignKey1 then ties MandantID to the ID key of the principal type and adds a navigation
 * on each side, and CreateAnnotations attaches schema and table. Create must have run on both
 * entity types before CreateForeignKey1, because that method finds properties and keys by name
 * that Create adds.
 */
using System;

namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable

    /// <summary>
    /// Holds only static methods and no state, so each call works entirely on the RuntimeModel or
    /// RuntimeEntityType passed in. The attribute marks the class as EF Core internal
    /// infrastructure.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class EinträgeThemenEntityType
    {
        /// <summary>
        /// Fills in the entity type in a fixed order: scalar properties, then the complex property,
        /// then the primary key, then the index. The key and index need property objects returned
        /// by earlier steps, so they cannot move above them. baseEntityType is passed through
        /// unchanged, and null means no base type. The returned entity type is what
        /// CreateForeignKey1 and CreateAnnotations take.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections in advance and match what follows: eleven
            // AddProperty calls, one complex property, one navigation (Mandant, added later in
            // CreateForeignKey1), one key, one foreign key and one unnamed index. When a property
            // is added or removed below, keep the matching count in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EinträgeThemen",
                typeof(Priletra.life.data.EntityClasses.EinträgeThemen),
                baseEntityType,
                propertyCount: 11,
                complexPropertyCount: 1,
                navigationCount: 1,
                keyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1);

            // ID is the store-generated key. ValueGenerated.OnAdd with sentinel 0 means that an
            // entity still holding ID 0 when added counts as having no key yet and gets one from
            // the database. afterSaveBehavior Throw makes any change to ID after saving raise an
            // exception. Example: a new row with ID 0 is inserted without an ID and comes back
            // with the value SQL Server assigned, while a new row with ID 42 would try to insert
            // 42 itself.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column, so the
            // OnAdd value comes from the database and not from the client.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is optional and has no maxLength, so on SQL Server it maps to an
            // unbounded string column, unlike Thema further down.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("Beschreibung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<Beschreibung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None states that this column has no identity or sequence behaviour. Every
            // non-key property below repeats the same annotation.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The seven Ist… flags from here through IstVerlausErfolgskontrolle share one shape: a
            // non-nullable bool whose sentinel false equals the CLR default of bool. Adding
            // another flag takes its own AddProperty, its annotation and a higher propertyCount.
            var istAusbildungsdoku = runtimeEntityType.AddProperty(
                "IstAusbildungsdoku",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstAusbildungsdoku", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstAusbildungsdoku>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAusbildungsdoku.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Only the string arguments have to match the entity's member names exactly, umlaut
            // included, since GetProperty and GetField return null on a mismatch. The local
            // variable name has no effect.
            var istGesprachsnotizen = runtimeEntityType.AddProperty(
                "IstGesprächsnotizen",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstGesprächsnotizen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstGesprächsnotizen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istGesprachsnotizen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istNotizen = runtimeEntityType.AddProperty(
                "IstNotizen",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstNotizen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstNotizen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istNotizen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istPBetreuung = runtimeEntityType.AddProperty(
                "IstPBetreuung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstPBetreuung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstPBetreuung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istPBetreuung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The same applies as for IstGesprächsnotizen: the strings keep the ä, while the local
            // name does not.
            var istSozPudBetreuung = runtimeEntityType.AddProperty(
                "IstSozPädBetreuung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstSozPädBetreuung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstSozPädBetreuung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istSozPudBetreuung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istTBetreuung = runtimeEntityType.AddProperty(
                "IstTBetreuung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstTBetreuung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstTBetreuung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istTBetreuung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The name string must stay spelled exactly as the member on the entity class, or the
            // reflection lookups find nothing.
            var istVerlausErfolgskontrolle = runtimeEntityType.AddProperty(
                "IstVerlausErfolgskontrolle",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("IstVerlausErfolgskontrolle", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<IstVerlausErfolgskontrolle>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istVerlausErfolgskontrolle.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantID is a nullable int, so a row may belong to no Mandanten row. It is the
            // dependent column of the foreign key built in CreateForeignKey1 and the only column
            // of the index added at the end of Create.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("MandantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<MandantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Thema omits nullable: true, so it is required, and maxLength 500 bounds the column
            // to 500 characters.
            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("Thema", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<Thema>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 500);
            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The twelve TechDaten properties live on a separate complex type, so they do not
            // count toward this entity's propertyCount of eleven.
            EinträgeThemenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is ID alone. AddKey only registers the key, and SetPrimaryKey then
            // makes it the primary one, which FindKey can later locate by its property list.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index over the foreign-key column MandantID. No name is given, so EF
            // Core conventions choose it.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The foreign key and its navigations are not on the type yet at this point;
            // CreateForeignKey1 adds them.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the single foreign key from this entity's MandantID to the key over ID on
        /// principalEntityType, then attaches both navigations to it. Both entity types must
        /// already hold their properties and primary keys. The returned foreign key has its
        /// navigations attached.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey return null when the name or key is missing. The ! does
            // nothing at run time, so a missing MandantID or a missing key over exactly {ID} on
            // the principal passes null on into AddForeignKey.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Mandant is the reference navigation on the dependent side (onDependent: true), typed
            // Mandanten. Unlike the scalar properties, its reflection lookups include NonPublic,
            // so a non-public Mandant property or backing field is still found.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection lives on Mandanten (onDependent: false) and holds the
            // EinträgeThemen rows whose MandantID equals that Mandanten's ID. Its declared type
            // List<EinträgeThemen> has to match the property on Mandanten.
            var einträgeThemen = principalEntityType.AddNavigation("EinträgeThemen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EinträgeThemen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("EinträgeThemen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<EinträgeThemen>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table mapping: the entity lives in schema ZALLELIO, table EinträgeThemen, and is mapped to
        /// a table, not a function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EinträgeThemen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false makes the SQL Server provider read back store-generated values, such as the
            // identity ID, without an OUTPUT clause in its INSERT and UPDATE statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property. Its values are stored as columns of the entity's
        /// own table, each named by a ColumnName annotation that prefixes TechDaten, and the
        /// complex value has no key of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from Create before the primary key is set. declaringType must be the
            /// EinträgeThemen entity type, because the property and field are looked up on that
            /// class.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument names the complex type by owning type, property and CLR type,
                // joined with . and #, which keeps it distinct from any other use of
                // TechDatenType. propertyCount 12 matches the AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.EinträgeThemen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.EinträgeThemen).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // The columns are added to the ComplexType that AddComplexProperty created, not to
                // the property itself.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // TechDatenType keeps its values in explicit fields with a leading underscore
                // instead of auto-property backing fields, so fieldInfo names _archiviert and the
                // like. A renamed field makes the matching GetField return null.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Without this annotation the column name would come from convention. Here each of
                // the twelve columns is named explicitly as TechDaten plus the property name, for
                // example TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so a row that was never archived can leave it
                // empty, independent of the Archiviert flag.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The four-character limit applies to all three *User columns with nullable: true,
                // ArchiviertUser, GeaendertUser and GeloeschtUser, and to ErstelltUser, which is
                // required.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable DateTime here. Its sentinel is
                // default(DateTime), that is DateTime.MinValue with Unspecified kind, which is
                // what an unset field holds.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, ErstelltUser omits nullable: true, so every row
                // needs a value of at most four characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The Geaendert pair, a nullable date and a nullable user, has no bool flag,
                // unlike the Archiviert and Geloescht groups.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht, GeloeschtDatum and GeloeschtUser repeat the Archiviert trio's shape:
                // a bool with sentinel false, a nullable date and a nullable four-character user
                // column.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is nullable and holds up to 50 characters, the only longer text in the
                // complex type; V5ID below is a nullable int.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owning entity's table mapping because its columns
                // are stored in that same table, ZALLELIO.EinträgeThemen; these values must change
                // whenever the entity's own annotations do.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", (string)null!);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", (string)null!);
                runtimeComplexType.AddAnnotation("Relational:TableName", "EinträgeThemen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", (string)null!);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", (string)null!);

                // Create ignores this return value; the complex property is already attached to
                // declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
